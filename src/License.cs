/// <summary>
/// The licence the game runs under. Trial is value 0, so an unset licence field takes the store path and never grants the full game.
/// </summary>
public enum License {
	Trial,
	TrialExtended,
	Full,
	Demo,
	AddOn1,
	AddOn2,
	AddOn3
}
