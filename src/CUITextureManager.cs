using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the textures the menus show from Resources: the UI atlas, the controls picture of the
/// input device in use and the texts of the chosen language.
/// </summary>
public class CUITextureManager
{
	// the textures the menus show: the atlas of the UI, the controls of the input device, the
	// language's texts
	internal Texture uiTexture;
	internal Texture controlsTexture;
	internal Texture languageTexture;

	internal CUITextureManager (CUIManagerMain manager)
	{
	}

	internal void loadGenericTextures ()
	{
		uiTexture = Resources.Load ("UIAtlas", typeof(Texture)) as Texture;
	}

	// Controls_TouchScreen, Controls_Controller or Controls_MouseKey
	internal void mapControlsTextures (InputDevice device)
	{
		controlsTexture = Resources.Load ("Controls_" + device, typeof(Texture)) as Texture;
	}

	// Language_Eng and so on
	internal void loadLanguageTextures (DialogLanguage language)
	{
		languageTexture = Resources.Load ("Language_" + language, typeof(Texture)) as Texture;
	}
}
