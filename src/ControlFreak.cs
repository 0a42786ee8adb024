// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ControlFreak {
	public static void SetPlatformParameters (WindowsVersion windows, AndroidEnvironment android, AndroidBTHD bthd) {}
	public static void SetContinuousScanning (bool on) {}
	public static void SetDeadzone (DeadzoneType type, float deadzone) {}
	public static void ResetInput () {}
	public static void UpdateControllers () {}
	public static bool GetControllerConnection () { return false; }
	public static bool GetButtonDown (ControllerButton button, Player player) { return false; }
}
