// HOST SETTINGS of the Amazon GameCircle stand-in (not part of the SDK): set by the example
// (--cloud DIR, --gamecircle-down) and the tests. They are kept over Host.Reset, as a real cloud is.
public static class GameCircleHost
{
	// The folder that stands for the cloud: two runs pointed at it share their Whispersync data.
	public static string cloudFolder;

	// True: the service answers not ready to every Init.
	public static bool serviceDown;
}
