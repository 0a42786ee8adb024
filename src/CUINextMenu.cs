/// <summary>
/// Inherits everything from CUIMenuBase: the standard box in the language texture.
/// </summary>
public class CUINextMenu : CUIMenuBase
{
}
