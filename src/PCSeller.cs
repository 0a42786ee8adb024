/// <summary>
/// The seller whose price tag a PC demo shows.
/// </summary>
public enum PCSeller {
	None,
	Greenlight,
	Desura,
	Gog
}
