/// <summary>
/// How the stick deadzone is applied.
/// </summary>
public enum DeadzoneType {
	CircularClip
}
