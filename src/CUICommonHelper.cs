using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene loading shared by the menus and the manager.
/// </summary>
public static class CUICommonHelper
{
	internal static void loadLevel (int scene, bool loadingScreen, bool fade)
	{
		CUIManagerMain manager = Common.mainManager;

		if (loadingScreen)
		{
			manager.showLoadingScreen (true);
		}
		if (fade)
		{
			manager.menuFader.startFadeOut ();
		}

		Application.LoadLevel (scene);

		// the player's controller is switched on once the new scene's brain has connected
		manager.StartCoroutine (manager.waitForSceneConnection ());
	}
}
