public class CUIHudMenu : CUIMenuBase
{
	// the message window in play, in the size of the screen's density
	internal void setUp (CUIManagerMain manager, float density)
	{
		scale = density;
		setUp (manager);
	}

	protected override BoxStyle boxStyle ()
	{
		return BoxStyle.Middle;
	}

	internal void hideMenu (bool hide)
	{
		showMenu (!hide);
	}
}
