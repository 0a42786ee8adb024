public class CUIClarkLogo : CUIMenuBase
{
	// the logo at the top middle
	protected override void build ()
	{
		addCentred ("Logo", 0, 1);
	}
}
