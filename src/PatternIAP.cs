using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// IMPORTANT: this pattern contains a mini debug module
/// switched by the debug flag, messages are collected by "setDebugMessage()"
/// and shown in OnGUI
/// </summary>
/// 

public class PatternIAP : MonoBehaviour, IPurchase
{	// member values
	/// <summary>
	/// Seconds measured against Time.time; each store request waits at most five minutes.
	/// </summary>
	protected const float timeOut = 300f;	// waiting time for callback
	protected CUIManagerMain mainManager;
	protected CUIShopMenu shopMenu;
	protected bool fromShop = false;

	/// <summary>
	/// Request flags gate the store callbacks; each Call flag marks an answer and ends its wait
	/// loop, each Valid flag holds the answer.
	/// </summary>
	protected bool requestIAP = false;
	protected bool requestReceipts = false;
	protected bool requestProducts = false;
	protected bool serverCall = false;
	protected bool serverValid = false;
	protected bool productsCall = false;
	protected bool productsValid = false;
	protected bool receiptsCall = false;
	protected bool receiptsValid = false;
	/// <summary>
	/// Makes the next successful connectStore query products instead of checking receipts.
	/// </summary>
	protected bool lateInit = false;		// iap is started during game

	// enables new debug methods in consumer
	public bool debug = false;	// clock message system in Ouya iap
	public bool bugConsole = false;	// Debug Console in Storeiap behaviour
	public bool bugGUI = false;		// GUI display in Storeiap
	/// <summary>
	/// A positive price in cents wins; the tag is only used when the price is not positive.
	/// </summary>
	protected float licensePrice = 0f;	// extra value to simplify use of tag or int from differen stores
	protected string licensePriceTag =  null;
	protected GenericCallback storeCallback = null;
	protected bool restoreOnConnection = false;


	// debug view
	protected List<string> debugList = new List<string>();
	protected Player player = Player.P01;


	public virtual void Awake(){
	}

	public virtual void OnDestroy(){
	}

	/// <summary>
	/// The debug displays are forced off without debug. The storage check runs only when no local
	/// license is found, and the server is only contacted when both fail.
	/// </summary>
	public virtual void Start(){
		if (!debug){
			this.bugConsole = false;
			this.bugGUI = false;
		}

		if (debug) setDebugMessage("CLARC_IAP Start() >> LOCAL license check");

		// check local settings
		if (!(checkForLocalLicense() || checkForStorageLicense())){	// use || to prevent double connection
			if (debug) setDebugMessage("CLARC_IAP Start() >> SERVER init early");
			// setup communication
			initIAP();
		}
	}

	public void setStoreCallback(GenericCallback callback){
		if (debug) setDebugMessage("CLARC_IAP setStoreCallback()");
		storeCallback = callback;
	}

	/// <summary>
	/// Cleared after firing so it runs once; callers check for null first.
	/// </summary>
	protected void consumeStoreCallback(){
		if (debug) setDebugMessage("CLARC_IAP consumeStoreCallback()");

		// fire
		storeCallback();
		// clean
		storeCallback = null;
	}


	// manager calls to init
	public virtual void connectStore(bool gameStart){
		// Without a valid server the init is retried, and lateInit makes the resulting
		// connectStore(true) from waitForIAP query products.
		if (serverValid){
			if (gameStart && !lateInit){
				if (debug) setDebugMessage("CLARC_IAP connectStore() >> SERVER license check");
				// initialized at game start

				// call a receipts
				retreiveReceipts();
			}
			else {	// later init from purchase method
				lateInit = false;
				if (debug) setDebugMessage("CLARC_IAP connectStore() >> PRODUCTS query on connect");

				// check for consumable only works on this moment -> after purchase close
				retreiveProducts();
			}
		}
		else {
			if (debug) setDebugMessage("CLARC_IAP connectStore() >> SERVER init late");
			// late startup, so check server again!
			lateInit = true;

			initIAP();
		}
	}

	/// <summary>
	/// fromShop enables shop feedback in unlockGame, which resets it afterwards.
	/// </summary>
	public virtual void buyLicense(int productIndex){
		if (debug) setDebugMessage("CLARC_IAP buyLicense() >> PURCHASE called by shop button");

		fromShop = true;
		purchaseProduct(productIndex);
	}

	// manager calls to finalize
	public virtual bool restoreLicense(){
		if (debug) setDebugMessage("CLARC_IAP restoreLicense() >> STUMP");

		return false;
	}

	/// <summary>
	/// Coroutines stop before the flags reset, so no wait loop reads a half-cleared state.
	/// </summary>
	public virtual void disconnectStore(){
		if (debug) setDebugMessage("CLARC_IAP disconnectStore()");

		// stop all corotines, reset them with triggers
		StopAllCoroutines();

		// call reset in pattern
		requestIAP = false;
		requestReceipts = false;
		requestProducts = false;
		serverCall = false;
		serverValid = false;
		productsCall = false;
		productsValid = false;
		receiptsCall = false;
		receiptsValid = false;
		lateInit = false;
	}

	// setup stuff
	protected virtual bool checkForLocalLicense(){
		if (mainManager.initialLicense == License.Full){
			if (debug) setDebugMessage("CLARC_IAP checkForLocalLicense() << PRESET license found");

			// unlock right after this (store it as extra) 
			storeLicense();

			// essential unlocking step
			unlockGame(true);

			// no server checks
			return true;
		}

		if (mainManager.initialLicense == License.Demo){
			if (debug) setDebugMessage("CLARC_IAP checkForLocalLicense() << DEMO license restricted");

			// essential step to demo 
			unlockGame(false);

			// no server checks
			return true;
		}

		if (PlayerPrefs.HasKey("license") && PlayerPrefs.GetInt("license") > 0){
			if (debug) setDebugMessage("CLARC_IAP checkForLocalLicense() << P-PREF license found");

			// essential unlocking step
			unlockGame(true);

			// no server checks
			return true;
		}

		if (debug) setDebugMessage("CLARC_IAP checkForLocalLicense() << MISSING local licence");

		// full game run needed
		return false;
	}

	protected virtual void checkForServerLicense(){
		if (debug) setDebugMessage("CLARC_IAP checkForServerLicense()");

		// receiptVerify
		if (!retreiveReceipts()){
			if (debug) setDebugMessage("CLARC_IAP checkForServerLicense() << SERVER not connected");

			unlockGame(false);
		}
	}

	// stump
	protected virtual bool checkForStorageLicense(){
		if (debug) setDebugMessage("CLARC_IAP checkForStorageLicense() << STUMP");

		return false;
	}

	protected virtual void createInternalProduct(){
		if (debug) setDebugMessage("CLARC_IAP createInternalProduct() << STUMP");
	}

	protected virtual void initIAP(){
		if (debug) setDebugMessage("CLARC_IAP initIAP() << STUMP");
	}

	protected virtual bool retreiveReceipts(){
		if (bugConsole) Debug.Log("CLARC_IAP retreiveReceipts() << STUMP");

		return false;
	}
	protected virtual bool retreiveProducts(){
		if (debug) setDebugMessage("CLARC_IAP retreiveProducts() << STUMP");

		return false;
	}

	protected virtual bool purchaseProduct(int productIndex){
		if (debug) setDebugMessage("CLARC_IAP purchaseProduct() << STUMP");

		return false;
	}

	protected virtual IEnumerator waitForIAP(float timeLimit){
		if (debug) setDebugMessage("CLARC_IAP waitForIAP() << STUMP");

		yield return new WaitForSeconds(timeLimit);
	}

	/// <summary>
	/// Runs synchronously up to its first yield, so the flags are cleared right when the wait
	/// starts and older answers are discarded.
	/// </summary>
	protected virtual IEnumerator waitForReceipts(float timeLimit){
		// start timer
		if (debug) setDebugMessage("CLARC_IAP waitForReceipts() >> TIMER start");

		receiptsCall = false;
		receiptsValid = false;
		float timeStart = Time.time;

		while (!receiptsCall && Time.time - timeStart < timeLimit){
			yield return null;
		}

		// notify ride after timer stop, timer never runs longer
		if (debug) setDebugMessage("CLARC_IAP waitForReceipts() >> TIMER stop before timeout? " + this.receiptsCall);

		// Every outcome ends in unlockGame, and a pending store callback is consumed afterwards.
		if (receiptsCall){
			if (debug) setDebugMessage("CLARC_IAP waitForReceipts() >> RECEIPTS valid? " + this.receiptsValid);

			// check for valid id in list
			if (receiptsValid){
				unlockGame(true);
			}
			else {
				// init shop on non-license error after a waiting time (first check comes in automatically, which prevents another waiting time)
				unlockGame(false);
			}
		}
		else {
			if (debug) setDebugMessage("CLARC_IAP waitForReceipts() >> TIMER hits limit: " + timeLimit);

			// unlock game on connection timeout
			unlockGame(false);
		}

		// cleanup
		requestReceipts = false;

		// using ouya shop has unsafe server connection, so did we passo on callback?
		if (storeCallback != null) consumeStoreCallback();
	}


	/// <summary>
	/// With a valid product but neither a positive price nor a tag, no button is shown.
	/// </summary>
	protected virtual IEnumerator waitForProducts(float timeLimit){
		// start timer
		if (debug) setDebugMessage("CLARC_IAP waitForProducts() >> TIMER start");

		this.productsCall = false;
		this.productsValid = false;
		float timeStart = Time.time;

		while (!productsCall && Time.time - timeStart < timeLimit){
			yield return null;
		}

		// notify ride after timer stop, timer never runs longer
		if (debug) setDebugMessage("CLARC_IAP waitForProducts() >> TIMER stop before timeout? " + this.productsCall);

		if (productsCall){
			if (debug) setDebugMessage("CLARC_IAP waitForProducts() >> PRODUCTS valid? " + this.productsValid);

			// check for valid id in list
			if (this.productsValid){	// check vor valid id on given key
				// ready shop button
				if (this.licensePrice > 0f){
					showBuyButton(true, this.licensePrice, null);
				}
				else if (licensePriceTag != null) {
					showBuyButton(true, -1f, licensePriceTag);
				}
			}
			else {
				// no server = no SDK = no button
				showBuyButton(false, 0f, null);
			}
		}
		else {
			if (debug) setDebugMessage("CLARC_IAP waitForProducts() >>TIMER hits limit: " + timeLimit);

			showBuyButton(false, 0f, null);
		}

		// cleanup
		requestProducts = false;
	}

	protected virtual void showBuyButton(bool show, float priceCents, string priceTag){
		if (debug) setDebugMessage("CLARC_IAP showBuyButton() << SHOW? " + show);

		if (show){
			if (priceCents > 0f){
				shopMenu.setPurchaseReady(priceCents);
			}
			else if (priceTag != null){
				shopMenu.setPurchaseReady(priceTag);
			}
		}
	}

	/// <summary>
	/// Unlocking stores the license and sets Full, except when the initial license is Demo, which
	/// stays Demo. Locking restores the initial license; values outside the four cases leave it
	/// unchanged.
	/// </summary>
	protected virtual void unlockGame(bool unlock){
		// feedback when shop is used
		if (debug) setDebugMessage("CLARC_IAP unlockGame() << UNLOCK? " + unlock);

		if (unlock){
			// store license
			storeLicense();

			// init the game where store server told us to, but thanks him before
			if (fromShop && shopMenu.ongoingPurchase){
				shopMenu.setReceiptMessage(true);
			}

			// nothing happens when game was loaded on clark script, but loads full game during demo run
			if (this.mainManager.initialLicense != License.Demo){
				this.mainManager.setLicense(License.Full);
			}
			else {
				// shop can become open, but server is still checking
				this.mainManager.setLicense(License.Demo);
			}
		}
		else {	// all receipts mismatched on the waiting time, so we can fire a shop
			// feedback when shop is used
			if (fromShop){
				shopMenu.setReceiptMessage(false);
			}

			switch (this.mainManager.initialLicense){
			case License.Trial:
				this.mainManager.setLicense(License.Trial);
				break;
			case License.TrialExtended:
				this.mainManager.setLicense(License.TrialExtended);
				break;
			case License.Demo:
				this.mainManager.setLicense(License.Demo);
				break;
			// probably never needed
			case License.Full:
				this.mainManager.setLicense(License.Full);
				break;
			}
		}

		// reset check
		fromShop = false;
	}

	/// <summary>
	/// Save flushes the pref to disk so the license survives an abrupt exit.
	/// </summary>
	protected virtual void storeLicense(){
		if (debug) setDebugMessage("CLARC_IAP storeLicense() << NEW LICENSE stored");

		// magic 1000 doesn't have a special external meaning at all, its old school
		PlayerPrefs.SetInt("license", 1000);
		PlayerPrefs.Save();
	}

	// important API util
	protected void OnGUI(){
		// basic development commands
		if (mainManager.develop){
			// Development shortcuts, active only when mainManager.develop is set. This one deletes
			// the stored license and falls back to Trial with reset levels.
			if (ControlFreak.GetButtonDown(ControllerButton.LT, player) || Input.GetKeyDown(KeyCode.U)){
				if (PlayerPrefs.HasKey("license")) PlayerPrefs.DeleteKey("license");
				PlayerPrefs.Save();

				this.mainManager.setLicense(License.Trial);
				this.mainManager.resetAllLevels();
			}
			if (ControlFreak.GetButtonDown(ControllerButton.RT, player) || Input.GetKeyDown(KeyCode.I)){
				// switch playmode
				this.mainManager.setLicense(License.Full);
			}
			if (ControlFreak.GetButtonDown(ControllerButton.LB, player) || Input.GetKeyDown(KeyCode.O)){
				// reset levels
				this.mainManager.resetAllLevels();
			}
			if (ControlFreak.GetButtonDown(ControllerButton.RB, player) || Input.GetKeyDown(KeyCode.P)){
				// unlock levels
				this.mainManager.unlockAllLevels();
			}
		}

		// X clears the log; messages are listed in one column indented 100 pixels.
		if (debug){
			if (ControlFreak.GetButtonDown(ControllerButton.X, player)){
				this.debugList.Clear();
				setDebugMessage("CLEARED debug messages");
			}

			GUILayout.BeginHorizontal();
			GUILayout.Space(100f);
			GUILayout.BeginVertical();

			foreach (string s in debugList){
				GUILayout.Label(s);
			}

			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}
	}

	// convenience methods
	protected void setDebugMessage(string meassage){
		// At most 31 entries: the 31st addition triggers a clear on the next call, restarting at
		// one. Each entry gets Time.time appended.
		if (debugList.Count > 30){
			this.debugList.Clear();
		}

		this.debugList.Add(meassage + " " + Time.time);
	}
}
