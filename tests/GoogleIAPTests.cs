/*
 * Drives the in-app purchase flow for the "googleplay" platform word through Game.Start and the
 * Host's simulated time, checking the labels the game prints. The first test buys, drops the
 * stored licence and restarts on the same data folder; the second uses the AmazonIAPTests helper
 * to check the catalogue price.
 */
using UnityEngine;
using Xunit;

public class GoogleIAPTests
{
	[Fact]
	public void StartReadsThePurchasesAndKeepsTrial()
	{
		string data = Game.NewDataPath();
		// The folder is kept so the restart below runs against the same data as the purchase.
		CUIManagerMain game = Game.Start("googleplay", data, debug: true);
		Host.Run(1f);

		Assert.Equal(License.Trial, game.license);
		Assert.Contains(Host.Labels, l => l.StartsWith("IAP GOOGLE ready"));
		Assert.Contains(Host.Labels, l => l.StartsWith("RECEIPTS CALLBACK 0 found"));
		Assert.Contains(Host.Labels, l => l.Contains("unlockGame() << UNLOCK? False"));

		// bought, then the device's licence lost: the next start on that data folder finds the purchase
		AmazonIAPTests.buyUnpaidThenPaid(game, () => GoogleBilling.completePurchases = true);
		Assert.Contains("Full game unlocked", Host.Labels);
		// With the "license" key gone, the Full licence after the restart can only come from the
		// receipt read, which now finds 1 purchase.
		PlayerPrefs.DeleteKey("license");
		PlayerPrefs.Save();
		game = Game.Start("googleplay", data, debug: true);
		Host.Run(1f);
		Assert.Contains(Host.Labels, l => l.StartsWith("RECEIPTS CALLBACK 1 found"));
		Assert.Equal(License.Full, game.license);
		Assert.Empty(Host.Errors);
	}

	static CUIManagerMain start()
	{
		CUIManagerMain game = Game.Start("googleplay");
		Host.Run(1f);
		return game;
	}

	[Fact]
	public void ConnectShowsTheCataloguePrice()
	{
		AmazonIAPTests.showsPrice(start(), "$1.99");
		Assert.Contains("$1.99", Host.Labels);
		Assert.Empty(Host.Errors);
	}
}
