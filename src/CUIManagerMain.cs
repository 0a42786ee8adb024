/*
 * Boots and coordinates the menu layer of the game. Awake runs once: it keeps this object across
 * scene loads and publishes itself, the chosen input handler, the screen sizes and the texture
 * manager through static Common fields. It then loads or creates the binary save file, builds a
 * top-most orthographic UI camera and calls setUp on the menus with this manager. Start and Update
 * poll controllers through ControlFreak, switch the active input device and control textures when
 * a controller connects or disconnects, and rebuild menus after each switch. Level progress lives
 * in unlockedLevels and levelCurrentIndex; leaveLevel and the license and cloud methods change it,
 * writeStateManually persists it and SyncGameToCloud mirrors the unlocked count.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CUIManagerMain : MonoBehaviour
{
	public bool splitForGooglePlay = false;

	/// <summary>
	/// When pressExpire is set, Awake quits once the current UTC day count passes this value
	/// converted from seconds to whole days.
	/// </summary>
	public int unixExpirationSeconds = 1401628141;
	public bool pressExpire = false;
	public string linkShopURL = "http://www.studio.example/";
	public string linkDesura = "http://www.studio.example/";
	public string linkGreenlight = "http://www.studio.example/";
	public string linkGog = "http://www.studio.example/";


	/// <summary>
	/// Chooses the HUD text scale that Awake passes to menuHud.setUp: High 1.3, Medium 1.15, Low
	/// 1.0.
	/// </summary>
	public PixelDensity pixelDensity = PixelDensity.High;
	/// <summary>
	/// Render height Awake requests: P720, P480 and P1080 pick that height, with the width keeping
	/// the native aspect ratio. NATIVE keeps the device size and a screenScale of 1.
	/// </summary>
	public OverrideResolution overrideResolution = OverrideResolution.P1080;

	/// <summary>
	/// Selects the starting input device and handler in Awake, and which fallback Update uses when
	/// a controller disconnects.
	/// </summary>
	public TargetDevice targetDevice = TargetDevice.Console;
	public AndroidEnvironment androidEnvironment = AndroidEnvironment.Ouya;
	public AndroidBTHD androidBTHD = AndroidBTHD.MogaProB;
	public PCSeller pcSeller = PCSeller.None;
	public WindowsVersion windows = WindowsVersion.Default;

	/// <summary>
	/// Deadzone type, radius and scanning flag handed to ControlFreak in Start.
	/// </summary>
	DeadzoneType deadzoneType = DeadzoneType.CircularClip;
	float deadzone = 0.25f;
	bool continiousScanning = true;

	public Material mat_sellboard;

	// the majority of menus by name
	public CUIMainMenu menuMain;
	public CUILevelMenu menuLevel_A, menuLevel_B, menuLevel_C;
	public CUIControlsMenu menuControls;
	public CUIOptionsMenu menuOptions;
	public CUINextMenu menuNext;
	public CUIShopMenu menuShop;
	public CUICreditsMenu menuCredits;
	public CUIDownloadMenu menuDownload;
	public CUIGameMenu menuGame;
	public CUIHudMenu menuHud;
	public CUIPopUpMenu menuPopUpLeave, menuPopUpRestore;

	// fade bars
	public CUILevelFade levelFader, menuFader, serverFade;

	// main menu independents
	public CUIClarkLogo clarkLogo;

	// specific things
	public CUIAudioManager menuAudioManager;
	public CUIManagerSprites[] shopSprites, logoSprites;
	public CUIManagerSprites downloadBackdrop, levelBackdrop, mainBackdrop;

	public UtilityFontCollection fontCollection;
	InputHandlerInterface touchInputHandler, deviceInputHandler;

	/// <summary>
	/// Size of unlockedLevels and of the save record; leaveLevel also treats an index equal to it
	/// as past the last unlockable entry.
	/// </summary>
	internal const int levelCount = 26;
	internal const int cutSceneCount = 8;
	/// <summary>
	/// Highest index marked unlocked when a fresh save is created or levels are reset; levelCount-1
	/// means all 26 entries start unlocked.
	/// </summary>
	public int levelsUnlocked = levelCount-1;
	public int levelsFree = 6;

	public License initialLicense;
	internal License license;
	internal IPurchase purchaseManager;
	internal bool usesIAP;
	internal bool usesAGC;
	public bool develop = false;
	
	GameObject uiCameraHolder;
	Camera uiCamera;

	public enum  ScreenResolution {P720, P1080};

	string filePath; string pathStart;

	const int UI_LAYER = 24;
	/// <summary>
	/// Bit mask for layer 24, so the UI camera renders only objects on that layer.
	/// </summary>
	LayerMask uiLayer = 1 << UI_LAYER;

	// level saves
	internal GameStateLevelSave levelSaver;
	/// <summary>
	/// Decides how leaveLevel spreads levels over the level menus. Above 2, indices below 13 go to
	/// menu A and the rest to B. Otherwise indices below 8 go to A, below 16 to B, and the rest to
	/// C.
	/// </summary>
	internal int levelMenuLines = 2;

	// level unlocks
	public bool unlockable = false;
	internal int  levelCurrentIndex;
	/// <summary>
	/// Per-level unlock flags, allocated in Awake with levelCount entries and saved in index order
	/// by writeStateManually.
	/// </summary>
	internal bool[] unlockedLevels;

	// control 
	ClarkControlBrain brainControl;

	internal SaveDataType saveType = SaveDataType.ManualBinary;
	internal DeployPlatform platform = DeployPlatform.Generic;

	DialogLanguage initialLanguage = DialogLanguage.Eng;
	
	internal void Awake ()
	{
		// Whole days since the Unix epoch in UTC; for example 172800000 ms gives 2.
		long cleanTime = GetGMTInMS()/86400000;
		// The same day count taken from the configured seconds, so both sides compare in whole
		// days.
		long cleanDate = unixExpirationSeconds/(24*3600);
		
		if(pressExpire && cleanTime>cleanDate)
		{
			Application.Quit();
		}

		// first thing to do
		DontDestroyOnLoad (gameObject);
		
		Common.mainManager = this;
		
		// initialize control input variables
		touchInputHandler = GetComponent<InputHandlerTouch> ();
		deviceInputHandler = GetComponent<InputHandlerOuya>();
		
		// initialize control manager
		Common.padInput = GetComponent<CUIPadInputOuya>();
		Common.padInput.setActive (true);
		
		// license starts from the inspector value and may later change through setLicense, while
		// initialLicense keeps the configured value and still drives the shop and seller checks
		// below.
		license = initialLicense;
		switch (Application.platform) {
			
		case RuntimePlatform.Android:
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			// A purchase backend is chosen only for licenses other than Full and Demo; usesIAP
			// then decides whether the shop menu is set up and rebuilt.
			if(initialLicense != License.Full && initialLicense != License.Demo)
			{
				switch(androidEnvironment)
				{
				case AndroidEnvironment.GooglePlay:
					purchaseManager = GetComponent<GoogleIAP>();
					usesIAP = true;
					break;
				case AndroidEnvironment.Amazon:
					SetKindleScreen();
					purchaseManager = GetComponent<AmazoneIAP>();
					usesIAP = true;
					break;
				case AndroidEnvironment.Ouya:
					Common.usesOuyaSDK = true;
					purchaseManager = GetComponent<OuyaIAP>();
					usesIAP = true;
					break;
				case AndroidEnvironment.GameStick:
					break;
				default:
					break;
				}
			}
			break;
			
		case RuntimePlatform.WindowsPlayer:
			break;
		}
		
		switch (targetDevice) {
		case TargetDevice.Mobile:
			Common.inputDevice = InputDevice.TouchScreen;
			Common.inputHandler = touchInputHandler;
			break;
		case TargetDevice.Console:
			Common.inputDevice = InputDevice.Controller;
			Common.inputHandler = deviceInputHandler;
			break;
		case TargetDevice.PC:
			Common.inputDevice = InputDevice.MouseKey;
			Common.inputHandler = deviceInputHandler;
			break;
		default:
			Common.inputDevice = InputDevice.Controller;
			Common.inputHandler = deviceInputHandler;
			break;
		}
		
		// decide the text size depending on screen density
		float density = 1;
		switch (pixelDensity) {
		case PixelDensity.High:
			density = 1.3f;
			break;
		case PixelDensity.Medium:
			density = 1.15f;
			break;
		case PixelDensity.Low:
			density = 1.0f;
			break;
		default:
			break;
		}
		
		Common.saveTVFrame = targetDevice == TargetDevice.Console;
		
		Common.scale720p = overrideResolution == OverrideResolution.P720;
		
		Common.nativeScreenW = Screen.width;
		Common.nativeScreenH = Screen.height;
		
		if(overrideResolution != OverrideResolution.NATIVE)
		{
			float h;
			switch(overrideResolution)
			{
			case OverrideResolution.P720:
				h = 720;
				break;
			case OverrideResolution.P480:
				h = 480;
				break;
			default:
			case OverrideResolution.P1080:
				h = 1080;
				break;
			}

			// Keeps the native aspect ratio: a 2560x1440 screen at P1080 gives w = 1080/1440*2560
			// = 1920.
			float w = h/Common.nativeScreenH*Common.nativeScreenW;
			
			Screen.SetResolution((int)w, (int)h, true);
			
			Common.setScreenW = w;
			Common.setScreenH = h;

			// Factor from native to requested pixels, 0.75 in the example above.
			Common.screenScale = h/Common.nativeScreenH;
		}
		else
		{
			Common.setScreenW = Common.nativeScreenW;
			Common.setScreenH = Common.nativeScreenH;
			
			Common.screenScale = 1;
		}

		Application.targetFrameRate = 60;
		
		// read the previously saved system state
		unlockedLevels = new bool[levelCount];
		
		// The save file is the persistent data path plus /SaveLevel.csg; per-level files use the
		// same base followed by an index, as resetAllLevels shows.
		pathStart = getPathGeneric ();
		filePath = pathStart + ".csg";

		bool createGame = false;
		// A missing file or a failed read leaves createGame false, and the defaults below then
		// reassign the current index and every unlock flag before writing.
		if(System.IO.File.Exists (filePath)){
			createGame = readStateManually ();
		}
		
		if (!createGame){
			// A fresh game starts at level index 1 with a Full license and at 2 otherwise;
			// resetAllLevels uses the same rule.
			if(license == License.Full)
			{
				levelCurrentIndex = 1;
			}
			else
			{
				levelCurrentIndex = 2;
			}
			
			// Indices up to levelsUnlocked inclusive are unlocked; with the default of 25, every
			// one of the 26 entries is true.
			for (int i = 0; i < unlockedLevels.Length; i++) {
				if(i <= levelsUnlocked)
				{
					unlockedLevels[i] = true;
				}
				else
				{
					unlockedLevels[i] = false;
				}
				
			}

			// Writes the new state at once so the next launch finds a file.
			writeStateManually();

			SyncGameToCloud();
		}

		// setting the font size before rest of it all
		fontCollection.setFonts (Common.setScreenW);
		
		// The texture manager is created after the fonts and before setLanguage, which loads
		// language textures through it.
		Common.textureManager = new CUITextureManager (this);

		Common.textureManager.loadGenericTextures ();
		Common.textureManager.mapControlsTextures (Common.inputDevice);

		// atAwake true skips the menu rebuild, because the menus are set up only further down.
		setLanguage (initialLanguage, true);
		
		// Seller links and price tags apply only to the Demo license; any other license falls back
		// to the blank tag.
		if (initialLicense != License.Demo) {
			pcSeller = PCSeller.None;
		}
		// Each seller replaces linkShopURL with its own link and loads its price tag texture from
		// Resources into the shared sellboard material.
		switch (pcSeller) {
		case PCSeller.None:
			mat_sellboard.mainTexture = 
				Resources.Load ("PriceTag_Blank", typeof(Texture))as Texture;
			break;
		case PCSeller.Greenlight:
			linkShopURL = linkGreenlight;
			mat_sellboard.mainTexture = 
				Resources.Load ("PriceTag_Blank_GetIntoGreenlight", typeof(Texture))as Texture;
			break;
		case PCSeller.Desura:
			linkShopURL = linkDesura;
			mat_sellboard.mainTexture = 
				Resources.Load ("PriceTag_Blank_Desura", typeof(Texture))as Texture;
			break;
		case PCSeller.Gog:
			linkShopURL = linkGog;
			mat_sellboard.mainTexture = 
				Resources.Load ("PriceTag_Blank_GOG", typeof(Texture))as Texture;
			break;
		default:
			break;
		}

		// Reapplies the silent mode, which readStateManually may have just restored.
		menuAudioManager.setSilentMode (menuAudioManager.silentMode);
		
		// The UI camera is a child of this persistent object, so it survives scene loads as well.
		uiCameraHolder = new GameObject ();
		uiCameraHolder.transform.parent = gameObject.transform;
		uiCameraHolder.AddComponent ("Camera");
		uiCamera = uiCameraHolder.camera;

		Common.menuCamera = uiCamera;
		uiCamera.name = "UICamera";
		// Clearing only depth draws the menus over what earlier cameras rendered, and depth 100
		// orders this camera after cameras with a lower depth.
		uiCamera.clearFlags = CameraClearFlags.Depth;
		uiCamera.nearClipPlane = 0.3f;
		uiCamera.farClipPlane = 50.0f;
		uiCamera.depth = 100;
		uiCamera.rect = new Rect (0.0f, 0.0f, 1.0f, 1.0f);
		uiCamera.orthographic = true;
		// Half the screen height as orthographic size, with the camera centred at (w/2, -h/2),
		// makes one world unit one pixel. The top-left corner sits at the origin and y grows
		// downward as negative values.
		uiCamera.orthographicSize = Screen.height / 2;
		uiCamera.transform.position = new Vector3 (Screen.width / 2, -Screen.height / 2, -10.0f);
		uiCamera.cullingMask = uiLayer;

		// Each menu gets this manager; the level menus also get their page number 1 to 3, and the
		// HUD gets the density picked above.
		menuMain.setUp (this);
		menuLevel_A.setUp (this, 1);
		menuLevel_B.setUp (this, 2);
		menuLevel_C.setUp (this, 3);
		menuOptions.setUp (this);
		menuControls.setUp (this);
		menuGame.setUp (this);
		menuHud.setUp (this, density);
		menuNext.setUp (this);
		// The shop is set up only when a purchase backend was chosen or the build is a Demo;
		// otherwise its component is disabled. rebuildAllMenues rebuilds it only when usesIAP is
		// set.
		if (usesIAP || initialLicense == License.Demo) {
			menuShop.setUp (this);
		} else {
			menuShop.enabled = false;
		}
		menuCredits.setUp (this);
		menuPopUpRestore.setUp (this);
		menuPopUpLeave.setUp (this);
		menuDownload.setUp (this);
		
		levelFader.setUp (this, true);
		menuFader.setUp (this, false);
		serverFade.setUp (this, false);
		serverFade.shutDownFade ();
		clarkLogo.setUp (this);
		
		menuAudioManager.setUp (this);
	}

	/// <summary>
	/// Milliseconds since the Unix epoch in UTC, taken from local time converted to UTC.
	/// </summary>
	public long GetGMTInMS ()
	{
		TimeSpan timeSpan = DateTime.Now.ToUniversalTime() - new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return (long) timeSpan.TotalMilliseconds;
	}
	
	internal void Start ()
	{
		// Pulls cloud progress after Awake has loaded the local file, so cloud unlocks merge over
		// it.
		SyncGameFromCloud ();

		// ControlFreak gets the platform fields, scanning and deadzone settings, then is reset and
		// polled once so Update starts from a known controller state.
		ControlFreak.SetPlatformParameters(windows, androidEnvironment, androidBTHD);

		ControlFreak.SetContinuousScanning(continiousScanning);
		
		// Set deadzone type (optional changes -- defaults are okay):
		ControlFreak.SetDeadzone (deadzoneType, deadzone);
		
		// Make sure that continuous scanning is on:
		ControlFreak.SetContinuousScanning(true);
		
		// Perform a control state update/reset...
		ControlFreak.ResetInput();
		
		// Update controller info
		ControlFreak.UpdateControllers();
	}
	
	internal void Update ()
	{
		// With AndroidEnvironment.Amazon on Android, the orientation check and the AGC readiness
		// poll run every frame.
		if(Application.platform == RuntimePlatform.Android 
		   && androidEnvironment == AndroidEnvironment.Amazon )
		{
			SetKindleScreen();
			CheckAmazonGameCircleState();
		}
		
		// Update controllers to get which controller is alive.
		ControlFreak.UpdateControllers ();
		
		// Switches happen only on a change: once the device is Controller, neither case matches,
		// so menus are not rebuilt every frame. Coming from touch, the handler also changes;
		// coming from mouse and keyboard, only the device and textures change.
		if (ControlFreak.GetControllerConnection ()) {
			switch (Common.inputDevice) {
			case (InputDevice.TouchScreen):
				swapToController (true);
				break;
			case (InputDevice.MouseKey):
				swapToController (false);
				break;
			}
		}
		else {
			// On disconnect, a controller user falls back to keyboard on PC and console targets,
			// or to touch on mobile.
			if (Common.inputDevice == InputDevice.Controller
				&& (targetDevice == TargetDevice.PC 
                 || targetDevice == TargetDevice.Console))
			{
				swapToKeyboard();
			}
			else if(Common.inputDevice == InputDevice.Controller
			        && targetDevice == TargetDevice.Mobile)
			{
				swapToTouch();
			}
		}
	}
	
	internal void OnLevelWasLoaded ()
	{
		if (menuMain.loading)
			menuMain.showLoadingScreen (false);
	}

	/// <summary>
	/// Called from Awake and from every Update on that environment, so a turn to LandscapeRight on
	/// the listed device models is undone on the next frame.
	/// </summary>
	void SetKindleScreen()
	{
		if( SystemInfo.deviceModel == "Amazon KFAPWA" 
		   || SystemInfo.deviceModel == "Amazon KFAPWI" 
		   || SystemInfo.deviceModel == "Amazon KFTHWA" 
		   || SystemInfo.deviceModel == "Amazon KFTHWI" 
		   || SystemInfo.deviceModel == "Amazon KFSOWI")
		{
			if(Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
		}
	}

	/// <summary>
	/// usesAGC follows the AGCMainInitializer status, and the main menu is rebuilt only when the
	/// status flips, not every frame.
	/// </summary>
	void CheckAmazonGameCircleState()
	{		
		if(AGCMainInitializer.InitializationStatus == AGCMainInitializer.AGCInitializationStatus.Ready)
		{
			if(!usesAGC)
			{
				usesAGC = true;
				menuMain.rebuild();
			}
		}
		else if(usesAGC)
		{
			usesAGC = false;
			menuMain.rebuild();
		}
	}

	void swapToTouch ()
	{
		// Resets the device handler and hands its return value to the touch handler's
		// setScanActive before touch becomes the active handler.
		touchInputHandler.setScanActive (deviceInputHandler.resetInput ());
		Common.inputHandler = touchInputHandler;
		
		Common.inputDevice = InputDevice.TouchScreen;
		Common.textureManager.mapControlsTextures (InputDevice.TouchScreen);
		
		rebuildAllMenues (true);
	}

	/// <summary>
	/// fromTouch false covers a switch from mouse and keyboard, which already use
	/// deviceInputHandler, so only the device type and textures change.
	/// </summary>
	void swapToController (bool fromTouch)
	{
		if (fromTouch) {
			deviceInputHandler.setScanActive (touchInputHandler.resetInput ());
			Common.inputHandler = deviceInputHandler;
		}
		
		Common.inputDevice = InputDevice.Controller;
		Common.textureManager.mapControlsTextures (InputDevice.Controller);
		
		rebuildAllMenues (true);
	}

	void swapToKeyboard ()
	{
		Common.inputDevice = InputDevice.MouseKey;
		Common.textureManager.mapControlsTextures (InputDevice.MouseKey);

		rebuildAllMenues (true);
	}

	/// <summary>
	/// inputChange only gates the shop rebuild, and only when usesIAP is set; the options, pop-up
	/// and download menus are not rebuilt here.
	/// </summary>
	void rebuildAllMenues (bool inputChange)
	{
		menuMain.rebuild ();
		menuLevel_A.rebuild ();
		menuLevel_B.rebuild ();
		menuLevel_C.rebuild ();
		menuControls.rebuild ();
		menuCredits.rebuild ();
		menuGame.rebuild ();
		menuNext.rebuild ();
		menuHud.rebuild ();

		if (inputChange && usesIAP) {
			menuShop.rebuild ();
		}
	}
	
	internal void hideGUI (bool hide)
	{
		menuHud.hideMenu (hide);
	}
	
	internal void showLoadingScreen (bool loading)
	{
		menuMain.showLoadingScreen (loading);
	}
	
	/// <summary>
	/// Stores the choice in initialLanguage, which writeStateManually saves. Textures and dialog
	/// text reload only if Common.language differs, and menus rebuild only outside Awake.
	/// </summary>
	internal void setLanguage (DialogLanguage selectedLanguage, bool atAwake)
	{
		initialLanguage = selectedLanguage;

		if (Common.language != selectedLanguage) {
			Common.language = selectedLanguage;
			
			Common.textureManager.loadLanguageTextures (selectedLanguage);
			DialogBoxManager.Instance.LoadLanguage (selectedLanguage);
			
			if (!atAwake) {
				rebuildAllMenues (true);
			}
		}
	}

	/// <summary>
	/// Called when a level's control brain appears; it also attaches the menu audio listener to
	/// Common.clarkFigure_trans.
	/// </summary>
	internal void setClarkController (ClarkControlBrain control)
	{
		brainControl = control;
		menuAudioManager.glueListenerToClark (Common.clarkFigure_trans);
	}
	
	/// <summary>
	/// Does nothing while no brain is connected, for example between leaveLevel and the next
	/// setClarkController.
	/// </summary>
	internal void setContollerActivity (bool active)
	{
		if(brainControl != null){
			brainControl.setControllerActivity (active, false);
		}
	}
	
	/// <summary>
	/// Coroutine that checks once per frame until setClarkController supplies a brain, then enables
	/// its controller.
	/// </summary>
	internal IEnumerator waitForSceneConnection ()
	{
		while(brainControl == null)
		{
			yield return null;
		}
		
		setContollerActivity (true);
	}

	/////////////////AMAZON CLOUD
	internal void SyncGameToCloud ()
	{
		if(Application.platform == RuntimePlatform.Android 
		   && androidEnvironment == AndroidEnvironment.Amazon
		   && AGCWhisperSync.Initialized)
		{
			int unlockedCounter = 0;
			for (int i = 0; i < unlockedLevels.Length; i++) {
				if(unlockedLevels[i]) unlockedCounter++;
			}
			AGCWhisperSync.StoreGameStateToCloud(unlockedCounter, 1, -1000);
		}
	}
	
	void SyncGameFromCloud ()
	{
		if(Application.platform == RuntimePlatform.Android 
		   && androidEnvironment == AndroidEnvironment.Amazon
		   && AGCWhisperSync.Initialized)
		{
			SyncGameFromCloud(AGCWhisperSync.RestoreGameStateFromCloud());
		}
	}
	
	/// <summary>
	/// Only unlocks: indices below the cloud count become true, so a count of 5 sets 0 to 4, and
	/// nothing is locked. Any positive count triggers a rebuild and a save, even when those flags
	/// were already true.
	/// </summary>
	internal void SyncGameFromCloud (CloudGameState cloudGameState)
	{
		bool somethingUpdated = false;
		for (int i = 0; i < unlockedLevels.Length; i++) {
			if(i < cloudGameState.unlockedLevels)
			{
				unlockedLevels[i] = true;
				
				somethingUpdated = true;
			}
		}
		
		if(somethingUpdated) {
			rebuildAllMenues (false);
			
			writeStateManually();
		}
	}

	/// <summary>
	/// Unlocks every entry and restores levelsUnlocked to its maximum without writing the file; the
	/// next saveCurrentState or writeStateManually persists it.
	/// </summary>
	internal void unlockAllLevels ()
	{
		levelsUnlocked = levelCount - 1;
		
		for (int i = 0; i < unlockedLevels.Length; i++)
		{
			unlockedLevels [i] = true;
		}
		
		rebuildAllMenues (false);
	}
	
	/// <summary>
	/// Every listed license except Trial, and except unknown values, unlocks index 1; none of them
	/// locks anything, and menus rebuild in every case.
	/// </summary>
	internal void setLicense (License license)
	{
		this.license = license;

		switch(license) {
		case License.Full:
		case License.TrialExtended:
		case License.Demo:
			unlockedLevels[1] = true;
			break;
		case License.Trial:
		default:
			break;
		case License.AddOn1:
		case License.AddOn2:
		case License.AddOn3:
			unlockedLevels[1] = true;
			break;
		}
		
		rebuildAllMenues (false);
	}

	internal void setLevelSaver (GameStateLevelSave saver)
	{
		levelSaver = saver;
	}

	internal void resetLevel ()
	{
		levelSaver.resetLevelSave ();
	}

	internal void saveCurrentState ()
	{
		saveCurrentState (levelCurrentIndex);
	}
	
	/// <summary>
	/// Sets the current index, writes the file and mirrors the unlock count to the cloud.
	/// </summary>
	internal void saveCurrentState (int levelIndex)
	{
		levelCurrentIndex = levelIndex;
		writeStateManually ();
		SyncGameToCloud();
	}
	
	/// <summary>
	/// Deletes the main save and the per-level files for indices 0 to 25, restores the default
	/// unlocks, then writes a fresh save through saveCurrentState.
	/// </summary>
	internal void resetAllLevels ()
	{
		if(license == License.Full)
		{
			levelCurrentIndex = 1;
		}
		else
		{
			levelCurrentIndex = 2;
		}
		
		if (File.Exists (pathStart + ".csg"))
		{
			File.Delete (pathStart + ".csg");
		}
			
		for (int j = 0; j < levelCount; j++)
		{
			if (File.Exists (pathStart + j.ToString () + ".csg"))
			{
				File.Delete (pathStart + j.ToString () + ".csg");
			}
		}
			
		for (int i = 0; i < unlockedLevels.Length; i++) {
			if(i <= levelsUnlocked)
			{
				unlockedLevels[i] = true;
			}
			else
			{
				unlockedLevels[i] = false;
			}
		}

		saveCurrentState ();
		
		rebuildAllMenues (false);
	}
	
	internal void leaveLevel (int levelIndex)
	{
		menuAudioManager.glueListenerToMenu ();

		bool finished = false;
		bool isCutScene = false;
		bool cutSceneToFinal = false;
		
		if (brainControl != null)
		{
			setContollerActivity (false);
			brainControl = null;
		}
		
		levelFader.startFadeOut ();
		
		// Leaving level 11, 12, 19, 25 or 26 loads cutscene scene 30 to 34 one second later
		// instead of returning to the menu; the unlock block below still runs for indices under
		// levelCount.
		switch (levelIndex)
		{
		case 11:
			isCutScene = true;
			StartCoroutine (delayCutSceneLoad (30));
			break;
		case 12:
			isCutScene = true;
			StartCoroutine (delayCutSceneLoad (31));
			break;
		case 19:
			isCutScene = true;
			StartCoroutine (delayCutSceneLoad (32));
			break;
		case 25:
			isCutScene = true;
			StartCoroutine (delayCutSceneLoad (33));
			break;
		case 26:
			isCutScene = true;
			StartCoroutine (delayCutSceneLoad (34));
			break;
		}
		// LEVEL_1_11 -> CUTSCENE_LEVEL_12
		// LEVEL_1_12 -> CUTSCENE_LEVEL_13
		// LEVEL_2_5 -> CUTSCENE_LEVEL_20
		// LEVEL_3_3 -> CUTSCENE_FINAL
		// LEVEL_3_4 -> CUTSCENE_FINAL
		
		if (levelIndex == 30)
		{
			// Cutscene scenes 30 to 33 map back to the level that started them and set
			// cutSceneToFinal, which skips the unlock block, while the menu still returns through
			// delayLevelMenuIn. Scene 33 maps to levelCount, past every unlockable index.
			levelIndex = 11;
			cutSceneToFinal = true;
		}
		if (levelIndex == 31)
		{
			levelIndex = 12;
			cutSceneToFinal = true;
		}
		if (levelIndex == 32)
		{
			levelIndex = 19;
			cutSceneToFinal = true;
		}
		if (levelIndex == 33)
		{
			levelIndex = levelCount;
			cutSceneToFinal = true;
		}
		if (levelIndex == 34)
		{
			// Scene 34 ends the run: scene 35 is loaded and the next menu shown, and no delayed
			// level menu follows.
			finished = true;

			Application.LoadLevel(35);

			menuMain.moveMenuIn (Menu.Next);
		}

		// With levelMenuLines at 2, levelIndex 10 unlocks entry 10 and animates it on menu B,
		// since 10 is at least 8 and below 16. The save is then written and synced, and the
		// level's own save is locked and reset.
		if (!cutSceneToFinal && levelIndex < levelCount)
		{
			unlockedLevels [levelIndex] = true;
			
			menuLevel_A.rebuild ();
			menuLevel_B.rebuild ();
			menuLevel_C.rebuild ();
			
			if(levelMenuLines > 2)
			{
				if(levelIndex<13)
				{
					menuLevel_A.unlockLevel(levelIndex);
				}
				else
				{
					menuLevel_B.unlockLevel(levelIndex);
				}
			}
			else
			{
				if(levelIndex<8)
				{
					menuLevel_A.unlockLevel(levelIndex);
				}
				else
				{
					if(levelIndex<16)
					{
						menuLevel_B.unlockLevel(levelIndex);
					}
					else
					{
						menuLevel_C.unlockLevel(levelIndex);
					}
				}
			}
			
			writeStateManually();
			SyncGameToCloud();

			levelSaver.lockLevel ();
			levelSaver.resetLevelSave ();
		}

		// Only ordinary level exits and returns from cutscenes 30 to 33 reach the delayed menu.
		if (!finished && !isCutScene)
		{
			StartCoroutine (delayLevelMenuIn ());
		}
	}

	/// <summary>
	/// After one second, shows the next menu and saves the following scene index as current:
	/// Application.loadedLevel + 1, so 6 when scene 5 is loaded.
	/// </summary>
	internal IEnumerator delayLevelMenuIn ()
	{
		yield return new WaitForSeconds (1.0f);
		menuNext.moveMenuIn (Menu.Hud);

		int currentLevel = Application.loadedLevel + 1;

		saveCurrentState (currentLevel);
	}

	/// <summary>
	/// Waits one second after leaveLevel starts the fade, then loads the cutscene scene.
	/// </summary>
	internal IEnumerator delayCutSceneLoad (int cutScene)
	{
		yield return new WaitForSeconds (1.0f);
		CUICommonHelper.loadLevel (cutScene, false, false);
	}

	/// <summary>
	/// Gets the path generic, the base path where the state file is stored.
	/// </summary>
	/// <returns>
	/// The path generic.
	/// </returns>
	string getPathGeneric ()
	{
		string app_path = Application.persistentDataPath + "/SaveLevel";
		
		return app_path;
	}
	
	/// <summary>
	/// Record layout is int32 levelCurrentIndex, one bool per level (levelCount of them), int32
	/// language, then bool silent mode; readStateManually must read the same order. FileMode.Create
	/// truncates any older file. Only an IOException is caught and reported as false, and closing
	/// the writer in finally also closes the stream.
	/// </summary>
	bool writeStateManually ()
	{
		bool output = true;
		BinaryWriter binaryWriter = null;
		try{
			FileStream fileStream = new FileStream (filePath, FileMode.Create);
			binaryWriter = new BinaryWriter (fileStream);
			
			binaryWriter.Write (levelCurrentIndex);
			for (int i = 0; i < unlockedLevels.Length; ++i) {
				binaryWriter.Write (unlockedLevels[i]);
			}
			
			binaryWriter.Write((int)initialLanguage);
			binaryWriter.Write(menuAudioManager.silentMode);
		}catch(IOException aux){
			Debug.Log("File writing error!");
			UnityEngine.Debug.Log(aux.Message);
			output = false;
		}finally{
			if (binaryWriter != null) {
				binaryWriter.Close ();
			}
		}
		
		return output; 
	}
	
	/// <summary>
	/// Returns true only after the whole record is read. A short file throws an IOException
	/// part-way, since EndOfStreamException derives from it, leaving the fields read so far
	/// overwritten, and returns false so Awake rebuilds the defaults.
	/// </summary>
	bool readStateManually ()
	{
		bool output = true;
		if (File.Exists (filePath)) 
		{
			FileStream fileStream = new FileStream (filePath, FileMode.Open);
			BinaryReader binaryReader = new BinaryReader (fileStream);
			try{
				levelCurrentIndex = binaryReader.ReadInt32 ();
				for (int i = 0; i < unlockedLevels.Length; ++i) {
					unlockedLevels[i] = binaryReader.ReadBoolean();
				}

				initialLanguage = (DialogLanguage) binaryReader.ReadInt32 ();
				menuAudioManager.silentMode = binaryReader.ReadBoolean ();
			}catch(IOException aux){
				Debug.Log("File reading error!");
				UnityEngine.Debug.Log(aux.Message);
				output = false;
			}finally{
				binaryReader.Close ();
			}
		}else{
			output = false;
		}
		
		return output;
	}
}
