/// <summary>
/// One frame of a sprite atlas in pixels: its corner and size.
/// </summary>
public struct CUISpriteInfo {
	public int frameX;
	public int frameY;
	public int frameW;
	public int frameH;
}
