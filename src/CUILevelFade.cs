// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUILevelFade : CUIManagerSprites {
	internal void setUp (CUIManagerMain manager, bool shown) {}
	internal void shutDownFade () {}
	internal void startFadeOut () {}
}
