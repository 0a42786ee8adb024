/// <summary>
/// The languages of the dialog and the menus. Stored as an int in the state file.
/// </summary>
public enum DialogLanguage {
	Eng
}
