using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The touch screen's input handler; InputHandlerOuya scans the keyboard and the pads the same way.
/// </summary>
public class InputHandlerTouch : MonoBehaviour, InputHandlerInterface
{
	bool scanActive;

	public void setScanActive (bool active)
	{
		scanActive = active;
	}

	public bool resetInput ()
	{
		bool wasActive = scanActive;
		scanActive = false;
		return wasActive;
	}
}
