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

	[Fact]
	public void BuyFailsUnpaidAndUnlocksWhenCompleted()
	{
		AmazonIAPTests.buyUnpaidThenPaid(start(), () => GoogleBilling.completePurchasesForTests = true);
		Assert.Contains("Full game unlocked", Host.Labels);
		Assert.Empty(Host.Errors);
	}
}
