using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the label font size for the screen width the game runs at.
/// </summary>
public class UtilityFontCollection : MonoBehaviour
{
	// the size labels have on a 1920 pixel wide screen
	const int baseFontSize = 32;
	const float baseScreenWidth = 1920;

	// the label font size picked for the screen width
	internal int fontSize;

	internal void setFonts (float screenWidth)
	{
		fontSize = (int)(baseFontSize * screenWidth / baseScreenWidth);
	}
}
