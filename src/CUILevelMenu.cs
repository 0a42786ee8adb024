// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUILevelMenu : CUIManagerSprites {
	internal void setUp (CUIManagerMain manager, int page) {}
	internal void rebuild () {}
	internal void unlockLevel (int levelIndex) {}
}
