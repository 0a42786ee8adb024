public class CUIMainMenu : CUIMenuBase
{
	internal bool loading;

	internal void showLoadingScreen (bool show)
	{
		loading = show;
		rebuild ();
	}

	// the box, the achievements button while GameCircle is ready, the loading sprite while loading
	protected override void build ()
	{
		base.build ();
		if (manager.usesAGC) {
			addCentred ("Achievements", Common.setScreenH * 0.75f, 1);
		}
		if (loading) {
			addCentred ("Loading", Common.setScreenH / 2, 1);
		}
	}
}
