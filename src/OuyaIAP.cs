/*
 * Runs the license store flow for the Ouya console on top of PatternIAP. Awake turns the component
 * on only on Android with the Ouya environment, registers it for product, purchase and receipt
 * results, and builds the one purchasable. initIAP starts waitForIAP, which polls the SDK until
 * IAP init completes or the timeout passes, then calls connectStore(true) or falls back to
 * unlockGame(false). The request methods call the SDK and start the base class timers. The
 * listener callbacks set the shared Call and Valid flags that those timers poll, and drop results
 * unless the matching request flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OuyaIAP : PatternIAP, OuyaSDK.IGetProductsListener, OuyaSDK.IPurchaseListener, OuyaSDK.IGetReceiptsListener
{	// member values
	private OuyaSDK.Purchasable internalPurchasable;
	private List<OuyaSDK.Product> m_products = new List<OuyaSDK.Product>();
	/// <summary>
	/// Product id matched against returned products, purchase results and receipts.
	/// </summary>
	private static string ouyaLicenseFull = "clark_full_license_test";


	/// <summary>
	/// The enabled state set here also decides whether OnDestroy unregisters the listeners.
	/// </summary>
	public override void Awake (){
		if (Application.platform == RuntimePlatform.Android && Common.mainManager.androidEnvironment == AndroidEnvironment.Ouya){
			this.enabled = true;
		}
		else {
			this.enabled = false;
		}

		if (debug) setDebugMessage("OUYA IAP active " + this.enabled);

		if (this.enabled){
			this.mainManager = Common.mainManager;
			this.shopMenu = mainManager.menuShop;

			OuyaSDK.registerGetProductsListener(this);
			OuyaSDK.registerPurchaseListener(this);
			OuyaSDK.registerGetReceiptsListener(this);

			// Must run before retreiveProducts or purchaseProduct, which both read
			// internalPurchasable.
			createInternalProduct();
		}
	}

	public override void OnDestroy (){
		if (this.enabled){
			OuyaSDK.unregisterGetProductsListener(this);
			OuyaSDK.unregisterPurchaseListener(this);
			OuyaSDK.unregisterGetReceiptsListener(this);
		}
	}

	protected override void createInternalProduct(){
		// create requested product
		this.internalPurchasable = new OuyaSDK.Purchasable();
		this.internalPurchasable.productId = ouyaLicenseFull;
	}

	/// <summary>
	/// Makes no SDK call itself; waitForIAP polls isIAPInitComplete while requestIAP stays true.
	/// </summary>
	protected override void initIAP(){
		if (debug) setDebugMessage("IAP OUYA Init");

		// set flag
		this.requestIAP = true;

		// start timer
		StartCoroutine(waitForIAP(PatternIAP.timeOut));
	}

	/// <summary>
	/// Returns true in every case, so the base checkForServerLicense never takes its
	/// unlockGame(false) branch from here.
	/// </summary>
	protected override bool retreiveReceipts(){
		if (debug) setDebugMessage("RECEIPTS request");

		// set flag
		this.requestReceipts = true;

		// start load request, result arrives in callback
		OuyaSDK.requestReceiptList();

		// start timer
		StartCoroutine(waitForReceipts(PatternIAP.timeOut));

		return true;
	}

	protected override bool retreiveProducts(){
		if (debug) setDebugMessage("PRODUCTS request ouya gameobject list");

		// sdk request
		List<OuyaSDK.Purchasable> tmpList = new List<OuyaSDK.Purchasable>();
		tmpList.Add (this.internalPurchasable);

		// set flag
		this.requestProducts = true;

		// receive product
		OuyaSDK.requestProductList(tmpList);

		// start timer
		StartCoroutine(waitForProducts(PatternIAP.timeOut));

		return true;
	}

	/// <summary>
	/// Needs serverValid from waitForIAP and productsValid from a products callback. productIndex
	/// only shows up in debug output; the single internalPurchasable is requested whatever its
	/// value.
	/// </summary>
	protected override bool purchaseProduct(int productIndex){
		// can only start purchase process if validation is done
		if (serverValid && productsValid){

			if (debug){
				if (debug) setDebugMessage("PURCHASE request " + internalPurchasable.productId);
			}

			OuyaSDK.requestPurchase(this.internalPurchasable);

			return true;
		}
		else {
			if (debug) setDebugMessage("PURCHASE request failed " + productIndex);
			if (debug) setDebugMessage("    IAP ready: "+ OuyaSDK.isIAPInitComplete());
			if (debug) setDebugMessage("    product valid: "+ productsValid);
			if (debug) setDebugMessage("    product index range: "+ (productIndex < m_products.Count));
			// The range checks come before the indexing, so a bad index logs false instead of
			// throwing.
			if (debug) setDebugMessage("    product on index: "+ (productIndex >= 0 && productIndex < m_products.Count && m_products[productIndex] != null));

			return false;
		}
	}

	// server init
	protected override IEnumerator waitForIAP(float timeLimit){
		// prepare
		if (debug) setDebugMessage("IAP OUYA init");

		this.serverCall = false;
		this.serverValid = false;

		// timer thread
		float timeStart = Time.time;

		// Polls every frame and stops when requestIAP is cleared, init completes, or timeLimit
		// passes. With timeOut at 300 that is at most 300 seconds of waiting.
		while (this.requestIAP && !OuyaSDK.isIAPInitComplete() && Time.time - timeStart < timeLimit){
			yield return null;
		}

		// check for callback
		if (OuyaSDK.isIAPInitComplete()){
			// serverValid must be set before connectStore, or connectStore would take its late
			// path and call initIAP again.
			this.serverValid = true;
			this.serverCall = true;

			if (debug) setDebugMessage("IAP OUYA ready");

			// extra call
			connectStore(true);
		}
		else {
			if (debug) setDebugMessage("IAP OUYA timeout " + Time.time);

			// switch presets = demo
			unlockGame(false);
		}

		// stop flag when timer is done anyway
		this.requestIAP = false;
	}

	/// <summary>
	/// Callbacks that arrive while requestProducts is false are ignored. productsValid stays true
	/// once any product matches, and if several match, the last one's price is kept.
	/// </summary>
	public void OuyaGetProductsOnSuccess (List<OuyaSDK.Product> products){
		if (this.requestProducts){
			if (debug) setDebugMessage("PRODUCTS CALLBACK " + products.Count.ToString()  + " found on server");

			foreach (OuyaSDK.Product p in products){
				if (debug) setDebugMessage("PRODUCT-ID " + p.identifier);

				if (p.identifier == this.internalPurchasable.productId){
					if (debug) setDebugMessage("PRODUCT valid");

					// flag
					this.productsValid = true;
					if (debug) setDebugMessage("PRODUCT price " + p.priceInCents.ToString());
					// A price above zero makes waitForProducts show the buy button with this
					// value.
					this.licensePrice = p.priceInCents;
				}
			}

			if (!productsValid){
				if (debug) setDebugMessage("PRODUCT not valid");

				// reset global thread
				this.productsValid = false;
			}

			// timeout flag
			productsCall = true;
		}
	}

	public void OuyaGetProductsOnFailure (int errorCode, string errorMessage){
		if (this.requestProducts){
			if (debug) setDebugMessage("PRODUCTS CALLBACK server fail");

			// reset global thread
			this.productsValid = false;

			// timeout flag
			productsCall = true;
		}
	}

	public void OuyaGetProductsOnCancel (){
		if (this.requestProducts){
			if (debug) setDebugMessage("PRODUCTS CALLBACK server cancel");

			// reset global thread
			this.productsValid = false;

			// timeout flag
			productsCall = true;
		}
	}

	/// <summary>
	/// Not gated by requestReceipts. A match sets receiptsCall, so a running waitForReceipts also
	/// ends and unlocks. Any other product starts a new receipt request and timer, and that timer
	/// decides the unlock.
	/// </summary>
	public void OuyaPurchaseOnSuccess (OuyaSDK.Product product){
		if (debug) setDebugMessage("PURCHASE CALLBACK success");

		shopMenu.setPurchaseMessage(true);

		if (product.identifier == this.internalPurchasable.productId){
			// on purchase product is returned individualy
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
	/// The license is left as it is, and fromShop stays set until the next unlockGame.
	/// </summary>
	public void OuyaPurchaseOnFailure (int errorCode, string errorMessage){
		if (debug) setDebugMessage("PURCHASE CALLBACK server fail");

		shopMenu.setPurchaseMessage(false);

		// do nothing
	}

	public void OuyaPurchaseOnCancel (){
		if (debug) setDebugMessage("PURCHASE CALLBACK server cancel");

		shopMenu.setPurchaseMessage(false);

		// do nothing
	}

	/// <summary>
	/// receiptsValid only turns true on a match; otherwise it keeps the false set by
	/// waitForReceipts. Setting receiptsCall ends that timer early.
	/// </summary>
	public void OuyaGetReceiptsOnSuccess (List<OuyaSDK.Receipt> receipts){
		if (this.requestReceipts){
			if (debug) setDebugMessage("RECEIPTS CALLBACK " + receipts.Count.ToString()  + " found on server");

			foreach (OuyaSDK.Receipt r in receipts){
				if (debug) setDebugMessage("RECEIPT-ID " + r.identifier);

				if (r.identifier == this.internalPurchasable.productId){
					if (debug) setDebugMessage("RECEIPT valid " + r.identifier);

					// flag
					receiptsValid = true;
				}
			}

			if (!receiptsValid){
				if (debug) setDebugMessage("RECEIPT not valid");

				receiptsValid = false;
			}
			// timeout flag
			receiptsCall = true;
		}
	}

	/// <summary>
	/// When the request came from the shop, the shop gets the failure message here and again from
	/// waitForReceipts' unlockGame(false), which then clears fromShop.
	/// </summary>
	public void OuyaGetReceiptsOnFailure (int errorCode, string errorMessage){
		if (this.requestReceipts){
			if (debug) setDebugMessage("RECEIPTS CALLBACK server fail");

			// reset global thread
			receiptsValid = false;

			// timeout flag
			receiptsCall = true;

			// shop feedback
			if (fromShop) shopMenu.setReceiptMessage(false);
		}
	}

	public void OuyaGetReceiptsOnCancel (){
		if (this.requestReceipts){
			if (debug) setDebugMessage("RECEIPTS CALLBACK server cancel");

			// reset global thread
			receiptsValid = false;

			// timeout flag
			receiptsCall = true;

			// shop feedback
			if (fromShop) shopMenu.setReceiptMessage(false);
		}
	}
}
