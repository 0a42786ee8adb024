/// <summary>
/// The platform the game state is saved for.
/// </summary>
public enum DeployPlatform {
	Generic
}
