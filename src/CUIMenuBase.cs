using UnityEngine;

/// <summary>
/// What the menus share: one sprite batch of the UI atlas, built again from the current state on
/// rebuild, and drawn only while the menu is shown (a hidden menu's mesh is empty).
/// </summary>
public class CUIMenuBase : CUIManagerSprites
{
	protected CUIManagerMain manager;
	internal bool shown = true;
	// the size of the menu's sprites
	protected float scale = 1;

	internal void setUp (CUIManagerMain manager)
	{
		this.manager = manager;
		setUp ();
		textures = loadTextures ("UIAtlas");
		rebuild ();
	}

	internal void rebuild ()
	{
		uiMaterial.mainTexture = menuTexture ();
		clearMesh ();
		if (shown) {
			build ();
		}
		updateMesh ();
	}

	internal void showMenu (bool show)
	{
		shown = show;
		rebuild ();
	}

	// shows this menu and hides the one it comes from
	internal void moveMenuIn (Menu from)
	{
		showMenu (true);
		switch (from) {
		case Menu.Next:
			manager.menuNext.showMenu (false);
			break;
		case Menu.Hud:
			manager.menuHud.showMenu (false);
			break;
		}
	}

	// the texts of the current language; the controls menu shows the input device's controls
	protected virtual Texture menuTexture ()
	{
		return Common.textureManager.languageTexture;
	}

	protected virtual BoxStyle boxStyle ()
	{
		return BoxStyle.Standard;
	}

	// the menu's box: the long one at the bottom middle, the others in the middle of the screen
	protected virtual void build ()
	{
		string box = "Box" + boxStyle ();
		float h = textures [box].frameH * scale;
		float y = boxStyle () == BoxStyle.Long ? Common.setScreenH - h : (Common.setScreenH - h) / 2;
		addCentred (box, y, scale);
	}

	// a frame of the atlas centred across the screen, its top at y
	protected void addCentred (string frameName, float y, float frameScale)
	{
		CUISpriteInfo frame = textures [frameName];
		float w = frame.frameW * frameScale;
		addSprite (new CUISpriteArea (frame, (Common.setScreenW - w) / 2, y, w, frame.frameH * frameScale, textureSize));
	}
}
