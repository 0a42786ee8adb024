/// <summary>
/// Provides a list of avaliable Button States.
/// </summary>
public enum ButtonState {
	/// <summary>
	/// The button is down - Controller Buttons or Keyboard.
	/// </summary>
	Down,
	/// <summary>
	/// The button is up - Controller Buttons or Keyboard.
	/// </summary>
	Up
}
