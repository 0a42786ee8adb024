// SKELETON (state part fixed; the sprites are to be written): the shop's purchase state.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIShopMenu : CUIManagerSprites {
	internal bool ongoingPurchase;
	// the buy button shows once the store has given a price
	internal bool purchaseReady;
	internal string priceText;
	internal string messageText;

	internal void setUp (CUIManagerMain manager) {}
	internal void rebuild () {}

	internal void setPurchaseReady (float priceCents)
	{
		setPurchaseReady ((priceCents / 100f).ToString ("0.00"));
	}

	internal void setPurchaseReady (string priceTag)
	{
		purchaseReady = true;
		priceText = priceTag;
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
		if (priceText != null) GUILayout.Label (priceText);
		if (messageText != null) GUILayout.Label (messageText);
	}
}
