// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUITextureManager {
	internal CUITextureManager (CUIManagerMain manager) {}
	internal void loadGenericTextures () {}
	internal void mapControlsTextures (InputDevice device) {}
	internal void loadLanguageTextures (DialogLanguage language) {}
}
