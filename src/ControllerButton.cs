/// <summary>
/// The pad buttons the game reads.
/// </summary>
public enum ControllerButton {
	X,
	LB,
	RB,
	LT,
	RT
}
