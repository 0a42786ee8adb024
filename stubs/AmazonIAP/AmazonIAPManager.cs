// Stand-in for the Amazon in-app purchasing SDK (not the vendor's code): the store's side. It
// answers the requests of AmazonIAP from its catalogue (AmazonIAP/catalogue.json) through these
// events, on a later frame (Host.Post). Once first asked in a run, the SDK reports itself
// available, the user id and, by itself, the purchase updates (the receipts held for the data
// folder). Purchases answer unpaid unless a test has set completePurchases.
// Host.Reset starts it over, except for the completed purchases: they belong to the store's
// account of the device, so a restart of the game on the same data folder keeps them (for as
// long as the process runs); a new data folder has none.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAPManager
{
	// the store never fails a request here, so these two are never raised
#pragma warning disable 0067
	public static event Action itemDataRequestFailedEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
#pragma warning restore 0067
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent;
	public static event Action<string> onGetUserIdResponseEvent;

	// FOR TESTS ONLY: a test's own call sets it to have purchases complete (paid). Off by default
	// and after Host.Reset; nothing in the game or the example sets it.
	public static bool completePurchases;

	static readonly List<AmazonItem> catalogue = StandInData.Load<List<AmazonItem>>("AmazonIAP", "catalogue.json");
	static readonly Dictionary<string, List<AmazonReceipt>> receiptsByFolder = new Dictionary<string, List<AmazonReceipt>>();
	static bool started;

	static AmazonIAPManager()
	{
		Host.Resetting += () =>
		{
			started = false;
			completePurchases = false;
		};
	}

	internal static void itemDataRequest(string[] skus)
	{
		start();

		// the catalogue's items, and the skus it does not hold
		List<string> unavailable = new List<string>();
		List<AmazonItem> available = new List<AmazonItem>();
		foreach (string sku in skus)
		{
			AmazonItem item = catalogue.Find(i => i.sku == sku);
			if (item != null) available.Add(item);
			else unavailable.Add(sku);
		}
		Host.Post(() => itemDataRequestFinishedEvent?.Invoke(unavailable, available));
	}

	internal static void purchaseRequest(string sku)
	{
		start();

		// unpaid (or not in the catalogue): failed, no receipt
		if (!completePurchases || catalogue.Find(i => i.sku == sku) == null)
		{
			string reason = completePurchases ? "unknown sku " + sku : "not paid";
			Host.Post(() => purchaseFailedEvent?.Invoke(reason));
			return;
		}

		AmazonReceipt receipt = new AmazonReceipt { sku = sku };
		StandInData.ForDataFolder(receiptsByFolder).Add(receipt);
		Host.Post(() => purchaseSuccessfulEvent?.Invoke(receipt));
	}

	// the SDK starts when first asked: available (a stand-in, so in test mode), the user signed in
	// on this machine, and the receipts of the purchases completed so far
	static void start()
	{
		if (started) return;
		started = true;

		List<AmazonReceipt> updates = new List<AmazonReceipt>(StandInData.ForDataFolder(receiptsByFolder));
		Host.Post(() =>
		{
			onSdkAvailableEvent?.Invoke(true);
			onGetUserIdResponseEvent?.Invoke(Environment.UserName);
			purchaseUpdatesRequestSuccessfulEvent?.Invoke(new List<string>(), updates);
		});
	}
}
