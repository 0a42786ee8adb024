using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AmazonIAPTests
{
	// A run on amazon after its first second: started, and connected if it connects.
	static CUIManagerMain start(string dataPath = null, bool debug = false)
	{
		CUIManagerMain main = Game.Start("amazon", dataPath, debug: debug);
		Host.Run(1f);
		return main;
	}

	static bool connected()
	{
		return Host.Labels.Any(l => l.StartsWith("CLARC_IAP Start() >> SERVER init early"));
	}

	// The scene's licence as PatternIAP reads it at Start, and a stored one.
	static CUIManagerMain startHolding(License scene, bool stored)
	{
		CUIManagerMain main = Game.Start("amazon", debug: true);
		main.initialLicense = scene;
		if (stored) PlayerPrefs.SetInt("license", 1000);
		PlayerPrefs.Save();
		Host.Run(1f);
		Assert.False(connected());
		return main;
	}

	// The shop's price query (also the OUYA tests').
	internal static void showsPrice(CUIManagerMain main, string price)
	{
		main.purchaseManager.connectStore(false);
		Host.Run(1f);
		Assert.True(main.menuShop.purchaseReady);
		Assert.Equal(price, main.menuShop.priceText);
	}

	// The shop's purchase (also the OUYA tests'): unpaid it fails and keeps Trial; paid by the
	// test's own call it unlocks the full game.
	internal static void buyUnpaidThenPaid(CUIManagerMain main, Action pay)
	{
		main.purchaseManager.connectStore(false);
		Host.Run(1f);
		main.purchaseManager.buyLicense(0);
		Host.Run(1f);
		Assert.Equal("Purchase failed", main.menuShop.messageText);
		Assert.Equal(License.Trial, main.license);

		pay();
		main.purchaseManager.buyLicense(0);
		Host.Run(1f);
		Assert.Equal("Full game unlocked", main.menuShop.messageText);
		Assert.Equal(License.Full, main.license);
	}

	[Fact]
	public void StartConnectsAndReadsTheReceiptsUnlessALicenceIsHeld()
	{
		CUIManagerMain main = start(debug: true);
		Assert.True(connected());
		Assert.Contains(Host.Labels, l => l.StartsWith("CLARC_IAP purchaseUpdateRequestSuccessfulEvent() >> RECEIPTS"));
		Assert.Equal(License.Trial, main.license);

		Assert.Equal(License.Full, startHolding(License.Trial, true).license);
		Assert.Equal(License.Full, startHolding(License.Full, false).license);
		Assert.Equal(License.Demo, startHolding(License.Demo, false).license);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ConnectingShowsTheCataloguePriceTag()
	{
		showsPrice(start(), "$2.99");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyingFailsUnpaidAndUnlocksWhenPaid()
	{
		string data = Game.NewDataPath();
		buyUnpaidThenPaid(start(data), () => AmazonIAPManager.completePurchases = true);

		// the stored licence: the next start on that data folder does not connect
		CUIManagerMain main = start(data, true);
		Assert.False(connected());
		Assert.Equal(License.Full, main.license);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RestoreSetsTheLicenceOfTheReceiptsAndCallsBack()
	{
		string data = Game.NewDataPath();
		CUIManagerMain main = start(data);
		int calls = 0;
		main.purchaseManager.setStoreCallback(() => calls++);
		main.purchaseManager.restoreLicense();
		Host.Run(2f);
		Assert.Equal(1, calls);
		Assert.Equal(License.Trial, main.license);

		// bought, then the device's licence lost: the store still holds the receipt
		buyUnpaidThenPaid(main, () => AmazonIAPManager.completePurchases = true);
		PlayerPrefs.DeleteKey("license");
		PlayerPrefs.Save();
		main = start(data);
		main.purchaseManager.setStoreCallback(() => calls++);
		main.purchaseManager.restoreLicense();
		Host.Run(2f);
		Assert.Equal(2, calls);
		Assert.Equal(License.Full, main.license);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ConnectingLateInitsTheStoreAndTheWaitTimesOut()
	{
		// not connected at start (a stored licence): connectStore inits late, then asks the price
		showsPrice(startHolding(License.Trial, true), "$2.99");

		// disconnected and connected again: the SDK reported itself once this run, so the wait
		// ends only at PatternIAP.timeOut (300 s)
		CUIManagerMain main = start(debug: true);
		main.purchaseManager.disconnectStore();
		main.purchaseManager.connectStore(false);
		Host.Run(299f);
		Assert.Matches(@"^CLARC_IAP waitForIAP\(\) [\d.,]+$", lastStep());
		Host.Run(2f);
		Assert.StartsWith("CLARC_IAP unlockGame() << UNLOCK? False", lastStep());
		Assert.False(main.menuShop.purchaseReady);
		Assert.Empty(Host.Errors);
	}

	static string lastStep()
	{
		return Host.Labels.Last(l => l.StartsWith("CLARC_IAP"));
	}
}
