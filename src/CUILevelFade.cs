using System;
using System.Collections;
using UnityEngine;

public class CUILevelFade : CUIMenuBase
{
	// 0 clear, 1 opaque
	internal float alpha;

	internal void setUp (CUIManagerMain manager, bool shown)
	{
		this.shown = shown;
		setUp (manager);
		setAlpha (shown ? 1 : 0);
	}

	// one quad over the whole screen
	protected override void build ()
	{
		addSprite (new CUISpriteArea (textures ["Fade"], 0, 0, Common.setScreenW, Common.setScreenH, textureSize));
	}

	internal void shutDownFade ()
	{
		StopAllCoroutines ();
		setAlpha (0);
		showMenu (false);
	}

	internal void startFadeOut ()
	{
		StopAllCoroutines ();
		StartCoroutine (fadeOut ());
	}

	// from clear to opaque over a second
	IEnumerator fadeOut ()
	{
		setAlpha (0);
		showMenu (true);
		while (alpha < 1) {
			yield return null;
			setAlpha (Math.Min (1, alpha + Time.deltaTime));
		}
	}

	// the fader's material carries the alpha
	void setAlpha (float value)
	{
		alpha = value;
		Color color = uiMaterial.color;
		color.a = alpha;
		uiMaterial.color = color;
	}
}
