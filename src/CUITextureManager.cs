// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUITextureManager {
	// the textures the menus show: the atlas of the UI, the controls of the input device, the
	// language's texts
	internal Texture uiTexture;
	internal Texture controlsTexture;
	internal Texture languageTexture;

	internal CUITextureManager (CUIManagerMain manager) {}
	internal void loadGenericTextures () {}
	internal void mapControlsTextures (InputDevice device) {}
	internal void loadLanguageTextures (DialogLanguage language) {}
}
