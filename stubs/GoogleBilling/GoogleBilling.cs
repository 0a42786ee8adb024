// Stand-in for the Google Play billing service (not the vendor's code): the products of
// GoogleBilling/catalogue.json with their prices, and the purchases completed for the data folder.
// Every answer arrives on a later frame through Host.Post.
// Host.Reset starts it over, except for the completed purchases: they belong to the store's
// account of the device, so a restart of the game on the same data folder keeps them (for as
// long as the process runs); a new data folder has none.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleBilling
{
	public class Product { public string productId; public string price; }

	// FOR TESTS ONLY: a test's own call sets it to have purchases complete (paid). Off by default
	// and after Host.Reset; nothing in the game or the example sets it.
	public static bool completePurchases;

	static readonly List<Product> catalogue = StandInData.Load<List<Product>>("GoogleBilling", "catalogue.json");
	static readonly Dictionary<string, List<string>> purchasesByFolder = new Dictionary<string, List<string>>();

	public static event Action billingStartedEvent;
	public static event Action<List<Product>> inventoryQueryFinishedEvent;
	public static event Action<List<string>> purchasesQueryFinishedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	static GoogleBilling()
	{
		Host.Resetting += () => completePurchases = false;
	}

	// billing is available once started
	public static void init()
	{
		Host.Post(() => billingStartedEvent?.Invoke());
	}

	// the catalogue's products among those asked for
	public static void queryInventory(string[] productIds)
	{
		Host.Post(() => inventoryQueryFinishedEvent?.Invoke(catalogue.FindAll(p => Array.IndexOf(productIds, p.productId) >= 0)));
	}

	// the product ids bought on this data folder
	public static void queryPurchases()
	{
		List<string> owned = new List<string>(StandInData.ForDataFolder(purchasesByFolder));
		Host.Post(() => purchasesQueryFinishedEvent?.Invoke(owned));
	}

	// unpaid unless a test has set purchases to complete
	public static void purchase(string productId)
	{
		Host.Post(() =>
		{
			if (!catalogue.Exists(p => p.productId == productId))
			{
				purchaseFailedEvent?.Invoke("ITEM_UNAVAILABLE");
			}
			else if (!completePurchases)
			{
				purchaseFailedEvent?.Invoke("UNPAID");
			}
			else
			{
				StandInData.ForDataFolder(purchasesByFolder).Add(productId);
				purchaseSucceededEvent?.Invoke(productId);
			}
		});
	}
}
