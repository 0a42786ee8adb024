using UnityEngine;
using Xunit;

/// <summary>
/// The menus as the manager sets them up: sprites of the UI atlas batched into each menu's mesh.
/// </summary>
public class MenuTests
{
	static Mesh meshOf (CUIManagerSprites menu)
	{
		return menu.GetComponent<MeshFilter> ().mesh;
	}

	// each level sprite of a level menu (after the box): o open, x locked (atlas u 0.625 or 0.75)
	static string levels (CUILevelMenu menu)
	{
		Vector2[] uv = meshOf (menu).uv;
		string shown = "";
		for (int i = 4; i < uv.Length; i += 4) shown += uv [i].x == 0.625f ? "o" : uv [i].x == 0.75f ? "x" : "?";
		return shown;
	}

	[Fact]
	public void AtlasFrameBecomesQuad ()
	{
		CUIManagerMain manager = Game.Start ("windows");

		// the logo frame (640, 680, 384x192 of 1024) at the top middle of 1920x1080
		Mesh logo = meshOf (manager.clarkLogo);
		Assert.Equal (new[] { new Vector3 (768, 0, 10), new Vector3 (1152, 0, 10), new Vector3 (1152, -192, 10), new Vector3 (768, -192, 10) }, logo.vertices);
		Assert.Equal (new[] { new Vector2 (0.625f, 1 - 680 / 1024f), new Vector2 (1, 1 - 680 / 1024f), new Vector2 (1, 1 - 872 / 1024f), new Vector2 (0.625f, 1 - 872 / 1024f) }, logo.uv);
		Assert.Equal (new[] { 0, 1, 3, 3, 1, 2 }, logo.triangles);

		// a second sprite's quad follows the first
		int[] triangles = meshOf (manager.menuLevel_A).triangles;
		Assert.Equal (9 * 6, triangles.Length);
		Assert.Equal (new[] { 4, 5, 7, 7, 5, 6 }, triangles [6..12]);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void LevelMenusShowUnlockedLevels ()
	{
		CUIManagerMain manager = Game.Start ("windows");
		Host.Frame ();
		Assert.Equal ("oooooooo", levels (manager.menuLevel_A));
		Assert.Equal ("oooooooo", levels (manager.menuLevel_B));
		Assert.Equal ("oooooooooo", levels (manager.menuLevel_C));

		// only levels 0-9 unlocked
		manager.levelsUnlocked = 9;
		manager.resetAllLevels ();
		Assert.Equal ("oooooooo", levels (manager.menuLevel_A));
		Assert.Equal ("ooxxxxxx", levels (manager.menuLevel_B));
		Assert.Equal ("xxxxxxxxxx", levels (manager.menuLevel_C));

		// leaving level 12 opens its sprite at once, no other sprite changes
		Vector3[] vertices = meshOf (manager.menuLevel_B).vertices;
		manager.unlockedLevels [12] = true;
		manager.menuLevel_B.unlockLevel (12);
		Assert.Equal ("ooxxoxxx", levels (manager.menuLevel_B));
		Assert.Equal (vertices, meshOf (manager.menuLevel_B).vertices);

		manager.unlockAllLevels ();
		Assert.Equal ("oooooooo", levels (manager.menuLevel_B));
		Assert.Equal ("oooooooooo", levels (manager.menuLevel_C));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void ShopShowsPriceAndMessages ()
	{
		CUIManagerMain manager = Game.Start ("ouya");
		Host.Run (3);
		CUIShopMenu shop = manager.menuShop;
		int sprites = meshOf (shop).vertices.Length / 4;

		// the store's price shows the buy button
		shop.setPurchaseReady (199f);
		Host.Frame ();
		Assert.Contains ("1.99", Host.Labels);
		Assert.Equal (sprites + 1, meshOf (shop).vertices.Length / 4);

		// a paid purchase waits for the licence
		shop.setPurchaseMessage (true);
		Host.Frame ();
		Assert.True (shop.ongoingPurchase);
		Assert.Contains ("Purchase complete", Host.Labels);
		shop.setReceiptMessage (true);
		Host.Frame ();
		Assert.False (shop.ongoingPurchase);
		Assert.Contains ("Full game unlocked", Host.Labels);

		shop.setPurchaseMessage (false);
		Host.Frame ();
		Assert.False (shop.ongoingPurchase);
		Assert.Contains ("Purchase failed", Host.Labels);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void HudHides ()
	{
		CUIManagerMain manager = Game.Start ("windows");

		// the middle box in the high density's size
		Vector3[] hud = meshOf (manager.menuHud).vertices;
		Assert.Equal (384 * 1.3f, hud [1].x - hud [0].x, 3);

		manager.hideGUI (true);
		Assert.Empty (meshOf (manager.menuHud).vertices);
		manager.hideGUI (false);
		Assert.Equal (4, meshOf (manager.menuHud).vertices.Length);

		// the next menu moves in over the HUD
		manager.menuNext.moveMenuIn (Menu.Hud);
		Assert.Empty (meshOf (manager.menuHud).vertices);
		Assert.Equal (4, meshOf (manager.menuNext).vertices.Length);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void LoadingScreenShowsAndGoes ()
	{
		CUIManagerMain manager = Game.Start ("windows");
		Host.Frame ();
		int sprites = meshOf (manager.menuMain).vertices.Length / 4;

		manager.showLoadingScreen (true);
		Assert.Equal (sprites + 1, meshOf (manager.menuMain).vertices.Length / 4);

		Application.LoadLevel (1);
		Host.Frame ();
		Assert.False (manager.menuMain.loading);
		Assert.Equal (sprites, meshOf (manager.menuMain).vertices.Length / 4);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void LeavingALevelFadesToOpaqueAndShutDownClears ()
	{
		CUIManagerMain manager = Game.Start ("windows");
		ManagerTests.EnterLevel (6, new Vector3 (0, 0, 0));
		Material fade = manager.levelFader.GetComponent<MeshRenderer> ().material;

		// from clear to opaque over about a second
		manager.leaveLevel (6);
		Assert.Equal (0f, fade.color.a);
		Host.Run (0.5f);
		Assert.InRange (fade.color.a, 0.4f, 0.6f);
		Host.Run (0.55f);
		Assert.Equal (1f, fade.color.a);

		manager.levelFader.shutDownFade ();
		Assert.Equal (0f, fade.color.a);
		Assert.Empty (Host.Errors);
	}
}
