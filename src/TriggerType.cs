/// <summary>
/// How a pad reports its triggers. Axis is value 0, so an unset field reads axes; None is last.
/// </summary>
public enum TriggerType {
	Axis,
	Button,
	None
}
