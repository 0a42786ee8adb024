// Stand-in for the Google Play billing service (not the vendor's code): the products of
// GoogleBilling/catalogue.json with their prices, and the purchases completed in this run.
// Every answer arrives on a later frame through Host.Post.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleBilling
{
	public class Product { public string productId; public string price; }

	// TESTS ONLY: purchases complete (paid) while this is set; off after Host.Reset.
	public static bool completePurchasesForTests;

	static readonly List<Product> catalogue = StandInData.Load<List<Product>>("GoogleBilling", "catalogue.json");
	static readonly List<string> purchases = new List<string>();

	public static event Action billingStartedEvent;
	public static event Action<List<Product>> inventoryQueryFinishedEvent;
	public static event Action<List<string>> purchasesQueryFinishedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	static GoogleBilling()
	{
		Host.Resetting += () => { purchases.Clear(); completePurchasesForTests = false; };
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

	// the product ids bought in this run
	public static void queryPurchases()
	{
		List<string> owned = new List<string>(purchases);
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
			else if (!completePurchasesForTests)
			{
				purchaseFailedEvent?.Invoke("UNPAID");
			}
			else
			{
				purchases.Add(productId);
				purchaseSucceededEvent?.Invoke(productId);
			}
		});
	}
}
