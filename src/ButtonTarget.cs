/// <summary>
/// Targets which are linked to the buttons objects in the HUD.
/// </summary>
public enum ButtonTarget {
	/// <summary>
	/// Loads the next level in the campaign.
	/// </summary>
	Next,
	/// <summary>
	/// Replay has value 1, counting from Next at 0, so adding targets anywhere but the end
	/// renumbers later ones.
	/// </summary>
	Replay,
	/// <summary>
	/// Returns to the main menu.
	/// </summary>
	Main,
	/// <summary>
	/// Loads the levels overview menu.
	/// </summary>
	Levels,
	/// <summary>
	/// Loads the shop menu.
	/// </summary>
	Shop,
	/// <summary>
	/// Removes the HUD and begins the game.
	/// </summary>
	Play,
	/// <summary>
	/// Loads the controls description screen.
	/// </summary>
	Controls
}
