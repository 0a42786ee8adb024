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
		alpha = shown ? 1 : 0;
		setUp (manager);
	}

	// one quad over the whole screen
	protected override void build ()
	{
		addSprite (new CUISpriteArea (textures ["Fade"], 0, 0, Common.setScreenW, Common.setScreenH, textureSize));
	}

	internal void shutDownFade ()
	{
		StopAllCoroutines ();
		alpha = 0;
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
		alpha = 0;
		showMenu (true);
		while (alpha < 1) {
			yield return null;
			alpha = Math.Min (1, alpha + Time.deltaTime);
		}
	}
}
