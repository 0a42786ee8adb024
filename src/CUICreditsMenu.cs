/// <summary>
/// Adds nothing to CUIMenuBase, so it draws the standard box in the language texture.
/// </summary>
public class CUICreditsMenu : CUIMenuBase
{
}
