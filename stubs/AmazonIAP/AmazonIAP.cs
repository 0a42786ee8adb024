// SKELETON
using System;
using System.Collections.Generic;
public static class AmazonIAP {
	public static void initiateItemDataRequest (string[] skus) {}
	public static void initiatePurchaseRequest (string sku) {}
	public static void Log (string message) {}
}
public static class AmazonIAPManager {
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent;
	public static event Action<string> onGetUserIdResponseEvent;
}
public class AmazonItem { public string sku; public string price; }
public class AmazonReceipt { public string sku; }
