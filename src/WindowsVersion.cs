/// <summary>
/// The Windows build's input setup.
/// </summary>
public enum WindowsVersion {
	Default
}
