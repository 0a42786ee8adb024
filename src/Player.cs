/// <summary>
/// The players, one a pad.
/// </summary>
public enum Player {
	P01
}
