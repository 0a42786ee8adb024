public class CUIPopUpMenu : CUIMenuBase
{
	// a message window in play
	protected override BoxStyle boxStyle ()
	{
		return BoxStyle.Middle;
	}
}
