/// <summary>
/// Adds nothing to CUIMenuBase, so it draws only the centred standard box.
/// </summary>
public class CUIOptionsMenu : CUIMenuBase
{
}
