// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct CUISpriteArea {
	public float veXMin, veYMin, veXMax, veYMax, uvXMin, uvYMin, uvXMax, uvYMax;
}
