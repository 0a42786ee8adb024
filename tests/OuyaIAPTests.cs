/*
 * Runs the purchase flow for the "ouya" platform word; each test starts a game and lets one
 * simulated second pass before checking receipts, price or a purchase through AmazonIAPTests'
 * helpers.
 */
using UnityEngine;
using Xunit;

public class OuyaIAPTests
{
	static CUIManagerMain start(bool debug = false)
	{
		CUIManagerMain main = Game.Start("ouya", debug: debug);
		Host.Run(1f);
		return main;
	}

	[Fact]
	public void StartWaitsForTheSdkAndReadsTheReceipts()
	{
		CUIManagerMain main = start(true);
		Assert.Contains(Host.Labels, l => l.StartsWith("IAP OUYA ready"));
		// A fresh data folder holds no purchase, hence 0 receipts and a Trial licence.
		Assert.Contains(Host.Labels, l => l.StartsWith("RECEIPTS CALLBACK 0 found on server"));
		Assert.Equal(License.Trial, main.license);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ConnectingShowsTheCataloguePrice()
	{
		// 299 cents in the catalogue
		AmazonIAPTests.showsPrice(start(), "2.99");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyingFailsUnpaidAndUnlocksWhenPaid()
	{
		AmazonIAPTests.buyUnpaidThenPaid(start(), () => OuyaSDK.completePurchases = true);
		Assert.Empty(Host.Errors);
	}
}
