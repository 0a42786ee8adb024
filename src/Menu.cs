/// <summary>
/// The menus that another menu can move in from.
/// </summary>
public enum Menu {
	Next,
	Hud
}
