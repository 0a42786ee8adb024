using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's controller in a level scene. It hands itself to the manager when the level starts
/// and switches the input handler's scanning on and off as the manager asks.
/// </summary>
public class ClarkControlBrain : MonoBehaviour
{
	internal void Start ()
	{
		Common.clarkFigure_trans = transform;
		Common.mainManager.setClarkController (this);
	}

	internal void setControllerActivity (bool active, bool resetInput)
	{
		// resetInput drops the pad state held from before
		if (resetInput)
		{
			ControlFreak.ResetInput ();
		}

		Common.inputHandler.setScanActive (active);
	}
}
