// Stand-in for the OUYA SDK's in-app purchasing (not the vendor's code). The SDK starts with the
// game and is ready after its first frame. It answers the registered listeners on a later frame
// (Host.Post): products from its catalogue (OuyaSDK/catalogue.json), the receipts held for the
// data folder, and purchases unpaid unless a test has set completePurchases.
// Host.Reset starts it over, except for the completed purchases: they belong to the store's
// account of the device, so a restart of the game on the same data folder keeps them (for as
// long as the process runs); a new data folder has none.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class OuyaSDK
{
	public interface IGetProductsListener
	{
		void OuyaGetProductsOnSuccess(List<Product> products);
		void OuyaGetProductsOnFailure(int errorCode, string errorMessage);
		void OuyaGetProductsOnCancel();
	}

	public interface IPurchaseListener
	{
		void OuyaPurchaseOnSuccess(Product product);
		void OuyaPurchaseOnFailure(int errorCode, string errorMessage);
		void OuyaPurchaseOnCancel();
	}

	public interface IGetReceiptsListener
	{
		void OuyaGetReceiptsOnSuccess(List<Receipt> receipts);
		void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage);
		void OuyaGetReceiptsOnCancel();
	}

	public class Purchasable
	{
		public string productId;
	}

	public class Product
	{
		public string identifier;
		public int priceInCents;
	}

	public class Receipt
	{
		public string identifier;
	}

	// FOR TESTS ONLY: a test's own call sets it to have purchases complete (paid). Off by default
	// and after Host.Reset; nothing in the game or the example sets it.
	public static bool completePurchases;

	// the error code of an unpaid purchase (as HTTP's "payment required")
	const int notPaid = 402;

	static readonly List<Product> catalogue = StandInData.Load<List<Product>>("OuyaSDK", "catalogue.json");
	static readonly Dictionary<string, List<Receipt>> receiptsByFolder = new Dictionary<string, List<Receipt>>();
	static readonly List<IGetProductsListener> productsListeners = new List<IGetProductsListener>();
	static readonly List<IPurchaseListener> purchaseListeners = new List<IPurchaseListener>();
	static readonly List<IGetReceiptsListener> receiptsListeners = new List<IGetReceiptsListener>();

	static OuyaSDK()
	{
		Host.Resetting += () =>
		{
			completePurchases = false;
			productsListeners.Clear();
			purchaseListeners.Clear();
			receiptsListeners.Clear();
		};
	}

	public static void registerGetProductsListener(IGetProductsListener listener) { productsListeners.Add(listener); }
	public static void registerPurchaseListener(IPurchaseListener listener) { purchaseListeners.Add(listener); }
	public static void registerGetReceiptsListener(IGetReceiptsListener listener) { receiptsListeners.Add(listener); }
	public static void unregisterGetProductsListener(IGetProductsListener listener) { productsListeners.Remove(listener); }
	public static void unregisterPurchaseListener(IPurchaseListener listener) { purchaseListeners.Remove(listener); }
	public static void unregisterGetReceiptsListener(IGetReceiptsListener listener) { receiptsListeners.Remove(listener); }

	// ready after the game's first frame
	public static bool isIAPInitComplete()
	{
		return Host.frameCount > 1;
	}

	public static void requestProductList(List<Purchasable> products)
	{
		// the catalogue's products of those asked for
		List<Product> found = catalogue.FindAll(p => products.Exists(asked => asked.productId == p.identifier));
		Host.Post(() =>
		{
			foreach (IGetProductsListener listener in productsListeners.ToArray()) listener.OuyaGetProductsOnSuccess(found);
		});
	}

	public static void requestReceiptList()
	{
		List<Receipt> receipts = new List<Receipt>(StandInData.ForDataFolder(receiptsByFolder));
		Host.Post(() =>
		{
			foreach (IGetReceiptsListener listener in receiptsListeners.ToArray()) listener.OuyaGetReceiptsOnSuccess(receipts);
		});
	}

	public static void requestPurchase(Purchasable purchasable)
	{
		Product product = catalogue.Find(p => p.identifier == purchasable.productId);

		// unpaid (or not in the catalogue): failed, no receipt
		if (!completePurchases || product == null)
		{
			string message = completePurchases ? "unknown product " + purchasable.productId : "not paid";
			Host.Post(() =>
			{
				foreach (IPurchaseListener listener in purchaseListeners.ToArray()) listener.OuyaPurchaseOnFailure(notPaid, message);
			});
			return;
		}

		StandInData.ForDataFolder(receiptsByFolder).Add(new Receipt { identifier = product.identifier });
		Host.Post(() =>
		{
			foreach (IPurchaseListener listener in purchaseListeners.ToArray()) listener.OuyaPurchaseOnSuccess(product);
		});
	}
}
