using System.Globalization;
using UnityEngine;

public class CUIShopMenu : CUIMenuBase {
	internal bool ongoingPurchase;
	// the buy button shows once the store has given a price
	internal bool purchaseReady;
	internal string priceText;
	internal string messageText;

	GUIStyle labelStyle = new GUIStyle ();

	// the box and, once there is a price, the buy button
	protected override void build ()
	{
		base.build ();
		if (purchaseReady) {
			addCentred ("BuyButton", Common.setScreenH * 0.75f, 1);
		}
	}

	internal void setPurchaseReady (float priceCents)
	{
		setPurchaseReady ((priceCents / 100f).ToString ("0.00", CultureInfo.InvariantCulture));
	}

	internal void setPurchaseReady (string priceTag)
	{
		purchaseReady = true;
		priceText = priceTag;
		// only a shop that was set up is enabled and has a mesh
		if (enabled) {
			rebuild ();
		}
	}

	// a successful purchase waits for the licence
	internal void setPurchaseMessage (bool valid)
	{
		ongoingPurchase = valid;
		messageText = valid ? "Purchase complete" : "Purchase failed";
	}

	internal void setReceiptMessage (bool valid)
	{
		ongoingPurchase = false;
		messageText = valid ? "Full game unlocked" : "No licence found";
	}

	void OnGUI ()
	{
		labelStyle.fontSize = Common.mainManager.fontCollection.fontSize;
		if (priceText != null) GUILayout.Label (priceText, labelStyle);
		if (messageText != null) GUILayout.Label (messageText, labelStyle);
	}
}
