/// <summary>
/// The screen's pixel density, which decides the size of the HUD.
/// </summary>
public enum PixelDensity {
	High,
	Medium,
	Low
}
