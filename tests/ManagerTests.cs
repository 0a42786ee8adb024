/*
 * Drives the main manager through whole runs from Game.Start: boot set-up per platform word, the
 * state file and per-level save files under Application.persistentDataPath, leaving and unlocking
 * levels, develop keys, input device choice and the player controller's connection. EnterLevel and
 * StartWithUnlocked are shared steps, and MenuTests also calls EnterLevel. Each test starts its
 * own run, so the data folder is new unless a data path is passed on.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ManagerTests
{
	static string MainFile { get { return Application.persistentDataPath + "/SaveLevel.csg"; } }

	/// <summary>
	/// Built by string concatenation, so LevelFile (9) is persistentDataPath + "/SaveLevel9.csg".
	/// </summary>
	static string LevelFile (int level) { return Application.persistentDataPath + "/SaveLevel" + level + ".csg"; }

	// Loads a level scene as the player would and builds its objects: a saver keeping one
	// transform, and the player's controller.
	internal static Transform EnterLevel (int level, Vector3 start)
	{
		Application.LoadLevel (level);
		// One frame lets the level load take effect before the level's objects are built.
		Host.Frame ();
		Transform block = null;
		Host.BuildScene (() =>
		{
			GameObject figure = new GameObject ("Clark");
			figure.AddComponent<ClarkControlBrain> ();
			block = new GameObject ("Block").transform;
			block.position = start;
			// The block is captured by the closure so the caller can move it and read it back
			// after the saver has run.
			figure.AddComponent<GameStateLevelSave> ().savedTransforms = new[] { block };
		});
		// After this run a saved state for the level has been applied, which is why re-entering
		// level 9 sees y 2 and not the start position.
		Host.Run (0.1f);
		return block;
	}

	// A windows run whose levels are reset to 0..unlocked unlocked.
	static CUIManagerMain StartWithUnlocked (int unlocked)
	{
		CUIManagerMain manager = Game.Start ("windows");
		manager.levelsUnlocked = unlocked;
		manager.resetAllLevels ();
		return manager;
	}

	[Fact]
	public void BootSetsUpCameraTexturesAndResolution ()
	{
		CUIManagerMain manager = Game.Start ("ouya");
		Host.Frame ();

		Camera camera = Common.menuCamera;
		Assert.Equal ("UICamera", camera.name);
		Assert.Equal (540f, camera.orthographicSize);
		// 1 << 24 is a mask of layer 24 alone.
		Assert.Equal (1 << 24, camera.cullingMask);
		Assert.Equal ("UIAtlas", Common.textureManager.uiTexture.name);
		Assert.Equal ("Language_Eng", Common.textureManager.languageTexture.name);
		Assert.NotEmpty (DialogBoxManager.Instance.lines);
		// only the demo shows a seller's price tag
		Assert.Equal ("PriceTag_Blank", manager.mat_sellboard.mainTexture.name);
		Assert.Equal (1920f, Common.setScreenW);
		Assert.Equal (1f, Common.screenScale);
		Assert.Equal (32, manager.fontCollection.fontSize);
		Assert.True (Common.usesOuyaSDK);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void StateFileIsWrittenReadBackAndReset ()
	{
		CUIManagerMain manager = Game.Start ("windows");
		string data = Application.persistentDataPath;
		// A fresh state file is 35 bytes, 4 + 26 + 4 + 1, the same length a short file is
		// rewritten to below.
		Assert.Equal (4 + 26 + 4 + 1, new FileInfo (MainFile).Length);

		manager.menuAudioManager.setSilentMode (true);
		manager.saveCurrentState (7);
		// Passing the kept folder makes this start read the file the first run saved; without it a
		// new empty folder would be used.
		manager = Game.Start ("windows", data);
		Assert.Equal (7, manager.levelCurrentIndex);
		Assert.True (manager.menuAudioManager.silentMode);
		Assert.Equal (0f, AudioListener.volume);

		// a short file gives fresh defaults, written back
		File.WriteAllBytes (MainFile, new byte[] { 9, 0, 0, 0, 1 });
		manager = Game.Start ("windows", data);
		Assert.Equal (2, manager.levelCurrentIndex);
		Assert.False (manager.menuAudioManager.silentMode);
		Assert.Equal (35, new FileInfo (MainFile).Length);

		// A 12-byte level file that resetAllLevels must delete while leaving the main file in
		// place.
		File.WriteAllBytes (LevelFile (3), new byte[12]);
		manager.levelsUnlocked = 4;
		manager.resetAllLevels ();
		Assert.False (File.Exists (LevelFile (3)));
		Assert.True (File.Exists (MainFile));
		Assert.True (manager.unlockedLevels[4]);
		Assert.False (manager.unlockedLevels[5]);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void LeavingALevelUnlocksSavesAndBringsTheNextMenu ()
	{
		CUIManagerMain manager = StartWithUnlocked (4);

		// a level left unfinished keeps its state, read back when it starts again
		Transform block = EnterLevel (9, new Vector3 (0, 0, 0));
		block.position = new Vector3 (1, 2, 3);
		// Loading another level unloads level 9, which is when its state file is written.
		Application.LoadLevel (0);
		Host.Frame ();
		Assert.True (File.Exists (LevelFile (9)));
		block = EnterLevel (9, new Vector3 (0, 0, 0));
		Assert.Equal (2f, block.position.y);

		// Marks level 9 unlocked, deletes its file and moves the listener back under the manager;
		// after 1.1 s the current index is 10, one past the level left.
		manager.leaveLevel (9);
		Assert.True (manager.unlockedLevels[9]);
		Assert.False (File.Exists (LevelFile (9)));
		Assert.Equal (manager.transform, manager.menuAudioManager.listener.transform.parent);
		Host.Run (1.1f);
		Assert.Equal (10, manager.levelCurrentIndex);
		// the finished level is locked: unloading it writes nothing
		Application.LoadLevel (10);
		Host.Frame ();
		Assert.False (File.Exists (LevelFile (9)));

		// 11 loads its cutscene; leaving a cutscene skips the unlock; 34 loads the ending
		manager.leaveLevel (11);
		Host.Run (1.1f);
		Assert.Equal (30, Application.loadedLevel);
		manager.unlockedLevels[11] = false;
		manager.leaveLevel (30);
		Assert.False (manager.unlockedLevels[11]);
		manager.leaveLevel (34);
		Host.Frame ();
		Assert.Equal (35, Application.loadedLevel);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void LicenceAndDevelopKeysChangeTheUnlockedLevels ()
	{
		CUIManagerMain manager = StartWithUnlocked (0);
		// With only level 0 unlocked, the Full licence is enough to open level 1.
		manager.setLicense (License.Full);
		Assert.True (manager.unlockedLevels[1]);
		manager.unlockAllLevels ();
		Assert.All (manager.unlockedLevels, Assert.True);

		// the OUYA store component reads the develop keys
		manager = Game.Start ("ouya", null, true);
		// the store's licence check ends first
		Host.Run (1f);
		manager.levelsUnlocked = 0;
		Host.Press (KeyCode.P);
		Host.Frame ();
		// The P key sets levelsUnlocked to 25 straight from 0.
		Assert.Equal (25, manager.levelsUnlocked);
		Host.Press (KeyCode.I);
		Host.Frame ();
		Assert.Equal (License.Full, manager.license);
		manager.levelCurrentIndex = 9;
		Host.Press (KeyCode.O);
		Host.Frame ();
		Assert.Equal (1, manager.levelCurrentIndex);
		// Any stored value will do; the U key must remove the key entirely and drop the licence
		// back to Trial.
		PlayerPrefs.SetInt ("license", 1000);
		Host.Press (KeyCode.U);
		Host.Frame ();
		Assert.False (PlayerPrefs.HasKey ("license"));
		Assert.Equal (License.Trial, manager.license);
		// The U key also returns the current index to 2, the same value a fresh state file gives.
		Assert.Equal (2, manager.levelCurrentIndex);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void InputDeviceFollowsThePadAndTheKindleKeepsItsOrientation ()
	{
		Game.Start ("gamestick");
		Assert.Equal (InputDevice.Controller, Common.inputDevice);
		Host.Frame ();
		// Right after start the device is Controller; one frame later it follows the input to
		// MouseKey, with the matching controls texture.
		Assert.Equal (InputDevice.MouseKey, Common.inputDevice);
		Assert.Equal ("Controls_MouseKey", Common.textureManager.controlsTexture.name);

		Game.Start ("amazon");
		// With this device model the LandscapeRight set here is turned back to LandscapeLeft
		// within one frame.
		Host.SetDeviceModel ("Amazon KFTHWI");
		Screen.orientation = ScreenOrientation.LandscapeRight;
		Host.Frame ();
		Assert.Equal (ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Equal (InputDevice.TouchScreen, Common.inputDevice);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void SceneGlueConnectsThePlayerController ()
	{
		CUIManagerMain manager = Game.Start ("windows");
		manager.hideGUI (true);
		CUICommonHelper.loadLevel (5, true, true);
		Host.Frame ();
		Assert.Equal (5, Application.loadedLevel);
		Assert.False (manager.menuMain.loading);

		// the level's controller connects and is switched on; the listener follows the figure
		GameObject figure = new GameObject ("Clark");
		figure.AddComponent<ClarkControlBrain> ();
		Host.Run (0.1f);
		Assert.Equal (figure.transform, Common.clarkFigure_trans);
		Assert.Equal (figure.transform, manager.menuAudioManager.listener.transform.parent);
		// True while the connected controller is active; switching it on and then off makes it
		// false, so the order of the two calls matters.
		Assert.True (Common.inputHandler.resetInput ());

		manager.setContollerActivity (true);
		manager.setContollerActivity (false);
		Assert.False (Common.inputHandler.resetInput ());
		Assert.Empty (Host.Errors);
	}
}
