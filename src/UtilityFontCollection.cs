// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UtilityFontCollection : MonoBehaviour {
	// the label font size picked for the screen width
	internal int fontSize;

	internal void setFonts (float screenWidth) {}
}
