using UnityEngine;
using Xunit;

public class GoogleIAPTests
{
	[Fact]
	public void StartReadsThePurchasesAndKeepsTrial()
	{
		CUIManagerMain game = Game.Start("googleplay", debug: true);
		Host.Run(1f);

		Assert.Equal(License.Trial, game.license);
		Assert.Contains(Host.Labels, l => l.StartsWith("IAP GOOGLE ready"));
		Assert.Contains(Host.Labels, l => l.StartsWith("RECEIPTS CALLBACK 0 found"));
		Assert.Contains(Host.Labels, l => l.Contains("unlockGame() << UNLOCK? False"));
		Assert.Empty(Host.Errors);
	}

	// the shop's connect after the start: the price query
	static CUIManagerMain StartShop()
	{
		CUIManagerMain game = Game.Start("googleplay");
		Host.Run(1f);
		game.purchaseManager.connectStore(false);
		Host.Run(1f);
		return game;
	}

	[Fact]
	public void ConnectShowsTheCataloguePrice()
	{
		CUIManagerMain game = StartShop();

		Assert.True(game.menuShop.purchaseReady);
		Assert.Equal("$1.99", game.menuShop.priceText);
		Assert.Contains("$1.99", Host.Labels);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyFailsUnpaidAndUnlocksWhenCompleted()
	{
		CUIManagerMain game = StartShop();

		// unpaid
		game.purchaseManager.buyLicense(0);
		Host.Run(1f);
		Assert.Equal("Purchase failed", game.menuShop.messageText);
		Assert.Equal(License.Trial, game.license);

		// the test's completed purchase
		GoogleBilling.completePurchasesForTests = true;
		game.purchaseManager.buyLicense(0);
		Host.Run(1f);
		Assert.Equal("Full game unlocked", game.menuShop.messageText);
		Assert.Contains("Full game unlocked", Host.Labels);
		Assert.Equal(License.Full, game.license);
		Assert.Empty(Host.Errors);
	}
}
