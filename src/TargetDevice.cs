/// <summary>
/// The kind of device a build is made for.
/// </summary>
public enum TargetDevice {
	Console,
	Mobile,
	PC
}
