/// <summary>
/// How the game state is saved.
/// </summary>
public enum SaveDataType {
	ManualBinary
}
