/// <summary>
/// The device the player controls the game with.
/// </summary>
public enum InputDevice {
	TouchScreen,
	Controller,
	MouseKey
}
