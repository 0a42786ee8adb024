// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIShopMenu : CUIManagerSprites {
	internal bool ongoingPurchase;
	internal void setUp (CUIManagerMain manager) {}
	internal void rebuild () {}
	internal void setReceiptMessage (bool valid) {}
	internal void setPurchaseMessage (bool valid) {}
	internal void setPurchaseReady (float priceCents) {}
	internal void setPurchaseReady (string priceTag) {}
}
