// The engine's part (not game code): builds the objects and fills the fields that the Unity scene
// holds, as the player would load it. The tests build the same scene through this class.
using System;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Sets the platform of a platform word (amazon, ouya, googleplay, gamestick, osx, windows) and
	/// builds the game's scene: the manager object with its components, and the menu objects.
	/// </summary>
	public static CUIManagerMain Build(string platformWord, bool develop = false, bool debug = false)
	{
		CUIManagerMain manager = null;
		TargetDevice device = TargetDevice.PC;
		AndroidEnvironment environment = AndroidEnvironment.GooglePlay;
		switch (platformWord)
		{
		case "amazon": environment = AndroidEnvironment.Amazon; device = TargetDevice.Mobile; break;
		case "googleplay": environment = AndroidEnvironment.GooglePlay; device = TargetDevice.Mobile; break;
		case "ouya": environment = AndroidEnvironment.Ouya; device = TargetDevice.Console; break;
		case "gamestick": environment = AndroidEnvironment.GameStick; device = TargetDevice.Console; break;
		case "osx": Host.SetPlatform(RuntimePlatform.OSXPlayer); break;
		case "windows": Host.SetPlatform(RuntimePlatform.WindowsPlayer); break;
		default: throw new ArgumentException("unknown platform word: " + platformWord);
		}
		if (device != TargetDevice.PC) Host.SetPlatform(RuntimePlatform.Android);

		Host.BuildScene(() =>
		{
			GameObject root = new GameObject("MainManager");
			manager = root.AddComponent<CUIManagerMain>();
			manager.targetDevice = device;
			manager.androidEnvironment = environment;
			manager.develop = develop;
			manager.initialLicense = License.Trial;
			manager.mat_sellboard = new Material(Shader.Find("Diffuse"));
			root.AddComponent<InputHandlerTouch>();
			root.AddComponent<InputHandlerOuya>();
			root.AddComponent<CUIPadInputOuya>();
			root.AddComponent<AmazoneIAP>().debug = debug;
			root.AddComponent<OuyaIAP>().debug = debug;
			root.AddComponent<GoogleIAP>().debug = debug;
			AGCMainInitializer gameCircle = root.AddComponent<AGCMainInitializer>();
			gameCircle.debugMainInit = debug;
			gameCircle.debugWisperSync = debug;
			gameCircle.debugAchievments = debug;
			manager.fontCollection = root.AddComponent<UtilityFontCollection>();
			manager.menuAudioManager = Child<CUIAudioManager>(root, "MenuAudio");

			manager.menuMain = Menu<CUIMainMenu>(root, "MenuMain");
			manager.menuLevel_A = Menu<CUILevelMenu>(root, "MenuLevel_A");
			manager.menuLevel_B = Menu<CUILevelMenu>(root, "MenuLevel_B");
			manager.menuLevel_C = Menu<CUILevelMenu>(root, "MenuLevel_C");
			manager.menuControls = Menu<CUIControlsMenu>(root, "MenuControls");
			manager.menuOptions = Menu<CUIOptionsMenu>(root, "MenuOptions");
			manager.menuNext = Menu<CUINextMenu>(root, "MenuNext");
			manager.menuShop = Menu<CUIShopMenu>(root, "MenuShop");
			manager.menuCredits = Menu<CUICreditsMenu>(root, "MenuCredits");
			manager.menuDownload = Menu<CUIDownloadMenu>(root, "MenuDownload");
			manager.menuGame = Menu<CUIGameMenu>(root, "MenuGame");
			manager.menuHud = Menu<CUIHudMenu>(root, "MenuHud");
			manager.menuPopUpLeave = Menu<CUIPopUpMenu>(root, "MenuPopUpLeave");
			manager.menuPopUpRestore = Menu<CUIPopUpMenu>(root, "MenuPopUpRestore");
			manager.levelFader = Menu<CUILevelFade>(root, "LevelFader");
			manager.menuFader = Menu<CUILevelFade>(root, "MenuFader");
			manager.serverFade = Menu<CUILevelFade>(root, "ServerFade");
			manager.clarkLogo = Menu<CUIClarkLogo>(root, "ClarkLogo");
		});
		return manager;
	}

	static T Child<T>(GameObject root, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = root.transform;
		return go.AddComponent<T>();
	}

	// Each sprite batch on its own object of the UI layer, with the UI material (the menus set its
	// texture when they build).
	static T Menu<T>(GameObject root, string name) where T : CUIManagerSprites
	{
		T menu = Child<T>(root, name);
		menu.gameObject.layer = 24;
		menu.uiMaterial = new Material(Shader.Find("Unlit/Transparent"));
		return menu;
	}
}
