// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIHudMenu : CUIManagerSprites {
	internal void setUp (CUIManagerMain manager, float density) {}
	internal void rebuild () {}
	internal void hideMenu (bool hide) {}
}
