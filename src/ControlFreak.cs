using UnityEngine;

/// <summary>
/// The pad input manager: finds player one's pad among the engine's joysticks, builds the driver
/// that maps it for this platform, and reads the buttons through that driver.
/// </summary>
public static class ControlFreak {
	// an axis trigger is pressed past this value
	const float triggerThreshold = 0.5f;

	static WindowsVersion windowsVersion;
	static AndroidEnvironment androidEnvironment;
	static AndroidBTHD androidBTHD;
	static bool continuousScanning;
	static bool scanDue = true;
	static DeadzoneType deadzoneType;
	static float deadzone;

	// player one's pad as the engine names it, and each player's driver (null: no driven pad)
	static string padName;
	static Map_CommonController[] drivers = new Map_CommonController[1];

	public static void SetPlatformParameters (WindowsVersion windows, AndroidEnvironment android, AndroidBTHD bthd)
	{
		windowsVersion = windows;
		androidEnvironment = android;
		androidBTHD = bthd;
	}

	public static void SetContinuousScanning (bool on)
	{
		continuousScanning = on;
	}

	public static void SetDeadzone (DeadzoneType type, float zone)
	{
		deadzoneType = type;
		deadzone = zone;
	}

	public static void ResetInput ()
	{
		drivers[0] = null;
		padName = null;
		scanDue = true;
	}

	public static void UpdateControllers ()
	{
		// without continuous scanning, the pads are looked at only after a reset
		if (continuousScanning || scanDue) {
			scanDue = false;
			string[] names = Input.GetJoystickNames ();
			string name = names.Length > 0 ? names[0] : null;
			if (name != padName) {
				padName = name;
				drivers[0] = name == null ? null : BuildDriver (name);
			}
		}

		if (drivers[0] != null)
			drivers[0].UpdateTriggers ();
	}

	public static bool GetControllerConnection ()
	{
		return drivers[0] != null;
	}

	public static bool GetButtonDown (ControllerButton button, Player player)
	{
		Map_CommonController driver = drivers[(int)player];
		return driver != null && driver.GetButtonDown (button);
	}

	// The driver of player one's pad: by its name on OSX and in the OUYA environment, by the
	// androidBTHD choice elsewhere on Android, none on other platforms.
	static Map_CommonController BuildDriver (string name)
	{
		bool ps3 = name.Contains ("PLAYSTATION(R)3");
		if (Application.platform == RuntimePlatform.OSXPlayer) {
			if (ps3)
				return new Map_OSX_PS3_DS (ControllerMapType.OSX_PS3_DS, 0, triggerThreshold);
			if (name.Contains ("Moga"))
				return new Map_OSX_MogaProB (ControllerMapType.OSX_MogaProB, 0, triggerThreshold);
			return new Map_OSX_TattieBogle (ControllerMapType.OSX_TattieBogle, 0, triggerThreshold);
		}

		if (Application.platform != RuntimePlatform.Android)
			return null;

		if (androidEnvironment == AndroidEnvironment.Ouya && ps3)
			return new Map_OUYA_PS3_DS (ControllerMapType.OUYA_PS3_DS, 0, triggerThreshold);
		if (androidEnvironment == AndroidEnvironment.Ouya || androidBTHD == AndroidBTHD.OuyaController)
			return new Map_OUYA_OuyaController (ControllerMapType.OUYA_OuyaController, 0, triggerThreshold);
		return new Map_OSX_MogaProB (ControllerMapType.OSX_MogaProB, 0, triggerThreshold);
	}
}
