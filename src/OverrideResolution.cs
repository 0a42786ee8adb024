/// <summary>
/// The height the game renders at, or the native resolution.
/// </summary>
public enum OverrideResolution {
	P1080,
	P720,
	P480,
	NATIVE
}
