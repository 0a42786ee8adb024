using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Amazon Appstore module. It buys and checks a single SKU, amazonLicenseFull, and calls
/// unlockGame(true) when a purchase or receipt for that SKU is seen.
/// </summary>
public class AmazoneIAP : PatternIAP
{
    //
    // PATTERN CLASS
    //
    
    // amazon internal SKU
    private static string amazonLicenseFull = "com.lanbetra.clarc.full_license";
    /// <summary>
    /// SKUs sent with each item data request; filled once by createInternalProduct in Awake.
    /// </summary>
    private string[] internalSkus;
    /// <summary>
    /// Last receipt list from the store; null until the first purchase updates answer.
    /// </summary>
    private List<AmazonReceipt> receipts;

    public override void Awake()
	{
        // check for android environment
        if(Application.platform == RuntimePlatform.Android && Common.mainManager.androidEnvironment == AndroidEnvironment.Amazon)
        {
            // The module runs only on Android with the Amazon environment; when disabled, the
            // store events below are never subscribed.
            this.enabled = true;
        }
        else
        {
            this.enabled = false;
        }

        // log debug
        if (debug)
        {
            setDebugMessage("CLARC_IAP Awake() >> MODULE Amazon active? " + this.enabled);
        }

        // load IAP module
        if (enabled)
        {
            // assign quick access manager
            mainManager = Common.mainManager;
            shopMenu = mainManager.menuShop;

            // add internal skus
            createInternalProduct();

            // listen to store events
            AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
            // These events are static, so every += here needs the matching -= in OnDestroy.
            AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
            AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent;
            AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
            AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
            AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
            AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
            AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
        }
    }

    public override void OnDestroy()
    {
        // Unsubscribes only when Awake subscribed. This relies on enabled still holding the value
        // Awake gave it; otherwise the static events keep pointing at a destroyed component.
        if (enabled)
        {
         // remove event handlers
         AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
         AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
         AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent;
         AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
         AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
         AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
         AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
         AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
        }
    }

    /// <summary>
    /// create internal products
    /// </summary>
    protected override void createInternalProduct()
    {
        // create store products
        internalSkus = new string[] {amazonLicenseFull };
    }

    /// <summary>
    /// internal initialization
    /// </summary>
    protected override void initIAP()
    {
        // log debug
        if (bugConsole)
        {
            setDebugMessage("CLARC_IAP initIAP() >> Amazon AppStore");
        }

        // Cleared by waitForIAP when it ends; while set, its wait loop keeps polling.
        requestIAP = true;

        // connect to store one time only
        AmazonIAP.initiateItemDataRequest(internalSkus);

        // launch store connection timer
        StartCoroutine(waitForIAP(timeOut));
    }

    /// <summary>
    /// manual license restore option in shop
    /// </summary>
    public override bool restoreLicense()
    {
        // log debug
        if (debug)
        {
            setDebugMessage("CLARC_IAP restoreLicense()");
        }

        // Returns true at once; the restore itself starts one second later in delayRestore.
        StartCoroutine(delayRestore());

        return true;
    }

    IEnumerator delayRestore()
    {
        // WaitForSeconds uses scaled time, so this delay does not pass while Time.timeScale is 0.
        yield return new WaitForSeconds(1f);

        // log debug
        if (bugGUI)
        {
            setDebugMessage("CLARC_IAP delayRestore() >> RESTORE requested");
        }

        checkForServerLicense();
    }

    /// <summary>
    /// give a feedback for each product request
    /// </summary>
    /// <returns><c>true</c>, if products was retreived, <c>false</c> otherwise.</returns>
    protected override bool retreiveReceipts()
    {
        // log debug
        if (debug)
        {
            setDebugMessage("CLARC_IAP retreiveReceipts()");
        }

        requestReceipts = true;
        // requestReceipts is set before the scan and cleared at its end, and the scan runs
        // synchronously, so the result is applied when this returns.
        queryLocalReceipts();

        return true;
    }

    /// <summary>
    /// retreives all products
    /// </summary>
    protected override bool retreiveProducts()
    {
		// log debug
		if(debug) {setDebugMessage("CLARC_IAP retreiveProducts() "+amazonLicenseFull);}

        // try get products
        requestProducts = true;

        // Results arrive in itemDataRequestFinishedEvent or itemDataRequestFailedEvent, which act
        // only while requestProducts is true.
        AmazonIAP.initiateItemDataRequest(internalSkus);

            // launch wait timer
            StartCoroutine(waitForProducts(timeOut));

            return true;

    }

    /// <summary>
    /// buy an application product
    /// </summary>
    protected override bool purchaseProduct(int productIndex)
    {
            // test validity
            if(serverValid == true && productsValid == true)
            {
			// log debug
			if(debug) {setDebugMessage("CLARC_IAP purchaseProduct() "+amazonLicenseFull);}

                // request purchases
                AmazonIAP.initiatePurchaseRequest(amazonLicenseFull);

                // True only means the request was sent; the result comes back through
                // purchaseSuccessfulEvent or purchaseFailedEvent.
                return true;
            }
            else
            {
				// log debug
				if(debug) {setDebugMessage("CLARC_IAP purchaseProduct() failed");}
                // A purchase is sent only after both the store connection and the product lookup
                // succeeded.
                return false;
            }
    }

    /// <summary>
    /// Validates the local receipts.
    /// </summary>
    void queryLocalReceipts()
    {
        // log debug
        if (bugConsole) {Debug.Log("CLARC_IAP queryLocalReceipts()");}

        // test valid receipts
        if (receipts != null)
        {
            // receipts holds the list from the last purchaseUpdatesRequestSuccessfulEvent; while
            // it is null the scan is skipped.
            foreach(AmazonReceipt currentReceipt in receipts)
            {
                // log receipt debug
                if (debug)
                {
                    setDebugMessage("RECEIPT-ID " + currentReceipt.sku);
                }

                // test receipt is valid
                if (currentReceipt.sku == amazonLicenseFull)
                {
                    // log receipt debug
                    if (debug)
                    {
                        setDebugMessage("RECEIPT valid " + currentReceipt.sku);
                    }

                    // send callback
                    receiptsValid = true;
                }
            }
        }

        // log debug
        if (bugConsole)
        {
            Debug.Log("CLARC_IAP waitForReceipts() >> RECEIPTS valid? " + receiptsValid);
        }

        // set game pay license
        if (receiptsValid)
        {
            // receiptsValid is never set back to false in this method, so a license found earlier
            // keeps this branch even when receipts is null or no longer lists the SKU.
            unlockGame(true);
        }
        else
        {
            unlockGame(false);
        }

        // update preference
        requestReceipts = false;

        // relay coroutine state
        if (storeCallback != null)
        {
            // send back receipt result for restore request coming from shop menu
            consumeStoreCallback();
        }
    }

    /// <summary>
    /// wait timer end
    /// </summary>
    protected override IEnumerator waitForIAP(float timeLimit)
    {
        // log debug
        if (debug)
        {
            setDebugMessage("CLARC_IAP waitForIAP()");
        }

        float timeStart = Time.time;

        // Leaves on the first of three exits: requestIAP cleared, serverCall set by
        // onSdkAvailableEvent, or timeLimit passed. Time.time is scaled, so with timeLimit 10 and
        // a start at 3.0 the wait ends at 13.0 of game time, and it does not advance while
        // Time.timeScale is 0.
        while (requestIAP && !serverCall && (Time.time - timeStart) < timeLimit)
        {
            yield return null;
        }

        // log debug
        if (debug)
        {
            setDebugMessage("CLARC_IAP waitForIAP() >> TIMER stop");
        }

        // check for complete state
        if (serverCall == true)
        {
            // log debug
            if (bugGUI)
            {
                setDebugMessage("CLARC_IAP waitForIAP() >> STORE Amazon answering");
            }

            if (serverValid == true)
            {
                // log debug
                if (debug)
                {
                    setDebugMessage("CLARC_IAP waitForIAP() >> STORE Amazon valid");
                }

                // start store connection
                connectStore(true);
            }
            else
            {
                // log debug
                if (bugGUI)
                {
                    setDebugMessage("CLARC_IAP waitForIAP() >> STORE Amazon missing");
                }

                // bypass store
                unlockGame(false);
            }
        }
        else
        {
            // log debug
            if (bugGUI)
            {
                // A timeout takes the same path as a missing store.
                setDebugMessage("CLARC_IAP waitForIAP() >> TIMER hits limit " + timeLimit);
            }

            // bypass store
            unlockGame(false);
        }

        // update state
        requestIAP = false;
    }

	/// <summary>
    /// called when the store SDK is available.
    /// </summary>
    /// <param name="isTestMode">If set to <c>true</c>, the SDK runs in test mode.</param>
    void onSdkAvailableEvent(bool isTestMode) 
    {
        // log debug
        if (debug)
        {
            setDebugMessage("CLARC_IAP onSdkAvailableEvent() >> IAP test " + isTestMode);
			AmazonIAP.Log("onSdkAvailableEvent. isTestMode: " + isTestMode);

        }

        // set call backs
        serverValid = true;
        // Setting serverCall ends the waitForIAP loop; serverValid set alongside sends it to
        // connectStore.
        serverCall = true;
    }

    /// <summary>
    /// called when the user id is received
    /// </summary>
    /// <param name="userId">User identifier.</param>
    void onGetUserIdResponseEvent (string userId)
	{
        // log debug
        if (debug)
        {
            // The user id is only logged; nothing here stores it.
            setDebugMessage("CLARC_IAP onGetUserIdResponseEvent() >> USER: " + userId);

            AmazonIAP.Log ("onGetUserIdResponseEvent: " + userId);
		}
    }

    /// <summary>
    /// called when the Amazon system has item data ready to send. Will be
    /// called even if the sku list is empty or incorrect.
    /// </summary>
    void itemDataRequestFinishedEvent (List<string> unavailableSkus, List<AmazonItem> availableItems)
    {
		if (debug)
			AmazonIAP.Log ( "itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count + ", avaiable items: " + availableItems.Count );

        // sort through items
        if (requestProducts == true)
        {
            // This handler never sets productsValid back to false, so a match from an earlier
            // answer stays valid; only itemDataRequestFailedEvent clears it.
            if (availableItems != null)
            {
						// log result
						if(debug) {setDebugMessage("PRODUCTS CALLBACK "+availableItems.Count+" found on server");}

                // check all available items
                foreach (AmazonItem currentItem in availableItems)
                {
                    // log item variables
					if(debug) {setDebugMessage("PRODUCT-ID "+currentItem.sku);}

                    // test database item SKUs compared to retrieved store item SKUs
                    if (currentItem.sku == amazonLicenseFull)
                    {
                        // log debug
                        if(debug)
                        {
                            setDebugMessage("PRODUCT valid");
                        }

                        // validate product
                        productsValid = true;

                        // update products confirmation
                        if(debug)
                        {
                            setDebugMessage("PRODUCT price " + currentItem.price);
                        }

                        // If several items match, the price of the last one is kept.
                        licensePriceTag = currentItem.price;
                    }

                }

                // log debug
                if(productsValid == false && debug)
                {
                    setDebugMessage("PRODUCT not valid");
                }
            }

            // Marks the request as answered even when availableItems is null.
            productsCall = true;
        }
    }
    
    /// <summary>
    /// called when the Amazon system fails to retrieve item data.
    /// </summary>
    void itemDataRequestFailedEvent ()
    {
        // log debug
        if (debug)
        {
            AmazonIAP.Log("itemDataRequestFailedEvent");
        }

        if(requestProducts == true)
        {
            // log debug
            if(debug)
            {
                setDebugMessage("PRODUCTS server fail");
            }

            // purchaseProduct refuses to buy while this is false.
            productsValid = false;
            productsCall = true;

            // feedback
            if(fromShop)
            {shopMenu.setReceiptMessage(false);}
        }
    }
    
    /// <summary>
    /// Called when a purchase completes successfully. 
    /// </summary>
    void purchaseSuccessfulEvent(AmazonReceipt receipt)
    {
            // log debug
            if(debug)
            {AmazonIAP.Log("purchaseSuccessfulEvent: " + receipt);}

        // log debug
        if(debug)
        {
            // The shop is told the purchase succeeded before the SKU is checked; any other SKU
            // falls through to a full receipt scan.
            setDebugMessage("CLARC_IAP purchaseSuccessfulEvent() >> RECEIPT: " + receipt.ToString());
        }

        // send receipt message as a purchase result
        shopMenu.setPurchaseMessage(true);

        // update store
        if (receipt.sku == amazonLicenseFull)
        {
            // log debug
            if (debug)
            {
                setDebugMessage("PURCHASE valid license");
            }

            // update status
            receiptsValid = true;
            // receiptsCall is set here without a receipts query, since this receipt already
            // carries the license SKU.
            receiptsCall = true;

            // set game pay license
            unlockGame(true);
        }
        else
        {
            // search all receipts
            retreiveReceipts();
        }
    }
    
    /// <summary>
    /// Called when the user cancels or a purchase fails.  If the user
    /// cancels, the reason string, will be "USER_CANCELED".  Check the
    /// possible reason codes for other error conditions.
    /// </summary>
    /// <param name="reason">Reason.</param>
    void purchaseFailedEvent (string reason)
    {
		if(debug) {
			AmazonIAP.Log ("purchaseFailedEvent: " + reason);}

		// log debug
		if(debug)
		{
			setDebugMessage("CLARC_IAP purchaseFailedEvent() >> ERROR: " + reason);
		}

		// send purchase error message
		shopMenu.setPurchaseMessage(false);
    }
    
    /// <summary>
    /// Called when the Amazon system has completes the sending of receipts based on a request sent from the client.
    /// </summary>
    void purchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
    {
        // save Receipts to variable for future access
        this.receipts = receipts;

        // log debug
        if (debug)
        {
            setDebugMessage("CLARC_IAP purchaseUpdateRequestSuccessfulEvent() >> RECEIPTS: " );
            foreach (AmazonReceipt receipt in receipts)
            {
            setDebugMessage(receipt.ToString());
            }

			AmazonIAP.Log ("purchaseUpdatesRequestSuccessfulEvent. revoked skus: " + revokedSkus.Count);
			
			foreach (var receipt in receipts) {
				AmazonIAP.Log (receipt.ToString ());
			}
        }

        // check for license already validated 
        if (mainManager.license != License.Full)
        {
            // search all receipts
            retreiveReceipts();
        }
    }


	/// <summary>
    /// Called when the Amazon system fails to retreive User receipts.
    /// </summary>
    void purchaseUpdatesRequestFailedEvent()
    {
        // log debug
        if (debug)
        {
            setDebugMessage("CLARC_IAP purchaseUpdateRequestFailedEvent() >> UPDATE failed");

            AmazonIAP.Log("purchaseUpdatesRequestFailedEvent");
        }
    }
}
