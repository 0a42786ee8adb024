// SKELETON
using System.Collections.Generic;
public static class OuyaSDK {
	public interface IGetProductsListener { void OuyaGetProductsOnSuccess (List<Product> products); void OuyaGetProductsOnFailure (int errorCode, string errorMessage); void OuyaGetProductsOnCancel (); }
	public interface IPurchaseListener { void OuyaPurchaseOnSuccess (Product product); void OuyaPurchaseOnFailure (int errorCode, string errorMessage); void OuyaPurchaseOnCancel (); }
	public interface IGetReceiptsListener { void OuyaGetReceiptsOnSuccess (List<Receipt> receipts); void OuyaGetReceiptsOnFailure (int errorCode, string errorMessage); void OuyaGetReceiptsOnCancel (); }
	public class Purchasable { public string productId; }
	public class Product { public string identifier; public int priceInCents; }
	public class Receipt { public string identifier; }
	public static void registerGetProductsListener (IGetProductsListener l) {}
	public static void registerPurchaseListener (IPurchaseListener l) {}
	public static void registerGetReceiptsListener (IGetReceiptsListener l) {}
	public static void unregisterGetProductsListener (IGetProductsListener l) {}
	public static void unregisterPurchaseListener (IPurchaseListener l) {}
	public static void unregisterGetReceiptsListener (IGetReceiptsListener l) {}
	public static void requestReceiptList () {}
	public static void requestProductList (List<Purchasable> products) {}
	public static void requestPurchase (Purchasable product) {}
	public static bool isIAPInitComplete () { return false; }
}
