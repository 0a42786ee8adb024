/*
 * Connects the shop to Google Play billing, but only on Android in the GooglePlay environment;
 * anywhere else the component disables itself in Awake and subscribes to nothing. Each request
 * sets its request flag, calls GoogleBilling and starts a coroutine limited by PatternIAP.timeOut.
 * The billing events then set the valid and call flags that the coroutines watch. Product and
 * receipt answers that arrive without a pending request are ignored. The single product
 * full_license is queried, matched among receipts and bought.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoogleIAP : PatternIAP
{	// member values
	private string[] internalProducts;
	/// <summary>
	/// The only product id: it is queried, compared with the returned products, receipts and
	/// purchases, and bought.
	/// </summary>
	private static string googleLicenseFull = "full_license";


	/// <summary>
	/// Reads Common.mainManager for both the environment check and the shop menu, so the manager
	/// must have filled Common before this runs.
	/// </summary>
	public override void Awake (){
		if (Application.platform == RuntimePlatform.Android && Common.mainManager.androidEnvironment == AndroidEnvironment.GooglePlay){
			this.enabled = true;
		}
		else {
			this.enabled = false;
		}

		if (debug) setDebugMessage("GOOGLE IAP active " + this.enabled);

		if (this.enabled){
			this.mainManager = Common.mainManager;
			this.shopMenu = mainManager.menuShop;

			// listen to billing events
			GoogleBilling.billingStartedEvent += billingStartedEvent;
			GoogleBilling.inventoryQueryFinishedEvent += inventoryQueryFinishedEvent;
			GoogleBilling.purchasesQueryFinishedEvent += purchasesQueryFinishedEvent;
			GoogleBilling.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleBilling.purchaseFailedEvent += purchaseFailedEvent;

			createInternalProduct();
		}
	}

	/// <summary>
	/// Treats enabled as the sign that Awake subscribed, so these removals mirror its additions.
	/// </summary>
	public override void OnDestroy (){
		if (this.enabled){
			GoogleBilling.billingStartedEvent -= billingStartedEvent;
			GoogleBilling.inventoryQueryFinishedEvent -= inventoryQueryFinishedEvent;
			GoogleBilling.purchasesQueryFinishedEvent -= purchasesQueryFinishedEvent;
			GoogleBilling.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleBilling.purchaseFailedEvent -= purchaseFailedEvent;
		}
	}

	protected override void createInternalProduct(){
		// create requested product
		this.internalProducts = new string[] { googleLicenseFull };
	}

	protected override void initIAP(){
		if (debug) setDebugMessage("IAP GOOGLE Init");

		// set flag
		this.requestIAP = true;

		// start billing, result arrives in callback
		GoogleBilling.init();

		// start timer
		StartCoroutine(waitForIAP(PatternIAP.timeOut));
	}

	protected override bool retreiveReceipts(){
		if (debug) setDebugMessage("RECEIPTS request");

		// set flag
		this.requestReceipts = true;

		// start load request, result arrives in callback
		GoogleBilling.queryPurchases();

		// start timer
		StartCoroutine(waitForReceipts(PatternIAP.timeOut));

		return true;
	}

	protected override bool retreiveProducts(){
		if (debug) setDebugMessage("PRODUCTS request " + googleLicenseFull);

		// set flag
		this.requestProducts = true;

		// receive product
		GoogleBilling.queryInventory(this.internalProducts);

		// start timer
		StartCoroutine(waitForProducts(PatternIAP.timeOut));

		return true;
	}

	/// <summary>
	/// Returns false without touching billing until billing has started and the product query found
	/// full_license; productIndex is only logged, and the one license is bought whatever its value.
	/// </summary>
	protected override bool purchaseProduct(int productIndex){
		// can only start purchase process if validation is done
		if (serverValid && productsValid){
			if (debug) setDebugMessage("PURCHASE request " + googleLicenseFull);

			GoogleBilling.purchase(googleLicenseFull);

			return true;
		}
		else {
			if (debug) setDebugMessage("PURCHASE request failed " + productIndex);
			if (debug) setDebugMessage("    billing ready: " + serverValid);
			if (debug) setDebugMessage("    product valid: " + productsValid);

			return false;
		}
	}

	// server init
	protected override IEnumerator waitForIAP(float timeLimit){
		if (debug) setDebugMessage("IAP GOOGLE wait");

		// timer thread
		float timeStart = Time.time;

		// Ends when billingStartedEvent sets serverCall, when requestIAP is cleared, or after
		// timeLimit seconds; billing that starts after the limit still leads to the
		// unlockGame(false) branch.
		while (this.requestIAP && !this.serverCall && Time.time - timeStart < timeLimit){
			yield return null;
		}

		// check for callback
		if (this.serverCall && this.serverValid){
			if (debug) setDebugMessage("IAP GOOGLE ready");

			// extra call
			connectStore(true);
		}
		else {
			if (debug) setDebugMessage("IAP GOOGLE timeout " + Time.time);

			// switch presets = demo
			unlockGame(false);
		}

		// stop flag when timer is done anyway
		this.requestIAP = false;
	}

	void billingStartedEvent (){
		if (debug) setDebugMessage("BILLING CALLBACK started");

		// set call backs
		this.serverValid = true;
		this.serverCall = true;
	}

	/// <summary>
	/// productsCall is set whether or not full_license was found, recording that the answer came;
	/// productsValid only ever becomes true here.
	/// </summary>
	void inventoryQueryFinishedEvent (List<GoogleBilling.Product> products){
		if (this.requestProducts){
			if (debug) setDebugMessage("PRODUCTS CALLBACK " + products.Count.ToString() + " found on server");

			foreach (GoogleBilling.Product p in products){
				if (debug) setDebugMessage("PRODUCT-ID " + p.productId);

				if (p.productId == googleLicenseFull){
					if (debug) setDebugMessage("PRODUCT valid");

					// flag
					this.productsValid = true;
					if (debug) setDebugMessage("PRODUCT price " + p.price);
					// The store's price string is kept as it arrives, without parsing.
					this.licensePriceTag = p.price;
				}
			}

			if (!productsValid && debug) setDebugMessage("PRODUCT not valid");

			// timeout flag
			productsCall = true;
		}
	}

	/// <summary>
	/// Handles receipts the same way as products: only while a request is pending, and receiptsCall
	/// is set even when no license is owned.
	/// </summary>
	void purchasesQueryFinishedEvent (List<string> productIds){
		if (this.requestReceipts){
			if (debug) setDebugMessage("RECEIPTS CALLBACK " + productIds.Count.ToString() + " found on server");

			foreach (string id in productIds){
				if (debug) setDebugMessage("RECEIPT-ID " + id);

				if (id == googleLicenseFull){
					if (debug) setDebugMessage("RECEIPT valid " + id);

					// flag
					receiptsValid = true;
				}
			}

			if (!receiptsValid && debug) setDebugMessage("RECEIPT not valid");

			// timeout flag
			receiptsCall = true;
		}
	}

	/// <summary>
	/// The shop shows success before the id is checked; an id other than full_license starts a
	/// fresh receipt query instead of unlocking.
	/// </summary>
	void purchaseSucceededEvent (string productId){
		if (debug) setDebugMessage("PURCHASE CALLBACK success " + productId);

		shopMenu.setPurchaseMessage(true);

		if (productId == googleLicenseFull){
			if (debug) setDebugMessage("PURCHASE valid license");

			// fast
			this.receiptsValid = true;

			// timeout flag
			receiptsCall = true;

			// load level and close shop
			unlockGame(true);
		}
		else {
			// get receipt list to sync
			retreiveReceipts();
		}
	}

	/// <summary>
	/// A failure only updates the shop message; the request flags are left as they are.
	/// </summary>
	void purchaseFailedEvent (string reason){
		if (debug) setDebugMessage("PURCHASE CALLBACK fail " + reason);

		shopMenu.setPurchaseMessage(false);
	}
}
