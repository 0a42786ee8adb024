// Stand-in for the Amazon in-app purchasing SDK (not the vendor's code): the game's requests.
// AmazonIAPManager does the work and answers through its events on a later frame.
using UnityEngine;

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus)
	{
		AmazonIAPManager.itemDataRequest(skus);
	}

	public static void initiatePurchaseRequest(string sku)
	{
		AmazonIAPManager.purchaseRequest(sku);
	}

	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
