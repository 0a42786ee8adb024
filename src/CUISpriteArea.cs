using UnityEngine;

/// <summary>
/// The screen quad and the UVs of one atlas frame. The UI camera has one unit a pixel, its origin
/// top-left and y negative downwards; the UV origin is bottom-left. Min is the frame's top-left
/// corner, Max its bottom-right one, on the screen and in the atlas alike.
/// </summary>
public struct CUISpriteArea {
	public float veXMin, veYMin, veXMax, veYMax, uvXMin, uvYMin, uvXMax, uvYMax;

	// the frame drawn at screen pixel (x, y), w by h pixels, from an atlas of textureSize pixels
	public CUISpriteArea (CUISpriteInfo frame, float x, float y, float w, float h, float textureSize)
	{
		veXMin = x;
		veYMin = -y;
		veXMax = x + w;
		veYMax = -(y + h);
		uvXMin = frame.frameX / textureSize;
		uvYMin = 1 - frame.frameY / textureSize;
		uvXMax = (frame.frameX + frame.frameW) / textureSize;
		uvYMax = 1 - (frame.frameY + frame.frameH) / textureSize;
	}
}
