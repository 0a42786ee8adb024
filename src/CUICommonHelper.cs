// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class CUICommonHelper {
	internal static void loadLevel (int scene, bool loadingScreen, bool fade) {}
}
