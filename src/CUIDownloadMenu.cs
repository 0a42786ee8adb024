/// <summary>
/// A plain CUIMenuBase: the standard middle box in the language texture.
/// </summary>
public class CUIDownloadMenu : CUIMenuBase
{
}
