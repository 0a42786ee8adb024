using UnityEngine;

public class CUIControlsMenu : CUIMenuBase
{
	// the controls of the current input device
	protected override Texture menuTexture ()
	{
		return Common.textureManager.controlsTexture;
	}
}
