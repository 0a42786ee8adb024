/// <summary>
/// How a pad reports its d-pad. Axis is value 0, so an unset field reads axes.
/// </summary>
public enum DPadType {
	Axis,
	Button
}
