/// <summary>
/// Adds no members to CUIMenuBase; it keeps the standard middle box.
/// </summary>
public class CUIGameMenu : CUIMenuBase
{
}
