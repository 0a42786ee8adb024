using UnityEngine;

/// <summary>
/// State shared by the scripts. The main manager fills it at Awake.
/// </summary>
public static class Common {
	// managers
	internal static CUIManagerMain mainManager;
	internal static CUITextureManager textureManager;
	internal static CUIPadInputOuya padInput;
	internal static ClarkCameraControl cameraControl;
	internal static bool usesOuyaSDK;

	// input
	internal static InputDevice inputDevice;
	internal static InputHandlerInterface inputHandler;

	// screen
	internal static bool saveTVFrame;
	internal static bool scale720p;
	internal static int nativeScreenW, nativeScreenH;
	internal static float setScreenW, setScreenH;
	internal static float screenScale;
	internal static Camera menuCamera;

	// null until the first setLanguage loads one
	internal static DialogLanguage? language;

	// the player's figure in a level scene
	internal static Transform clarkFigure_trans;
}
