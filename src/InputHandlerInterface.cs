using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An input handler of the manager's object (touch, or keyboard and pad). Only the handler in
/// Common.inputHandler scans; a swap hands the scan state from the old handler to the new one.
/// </summary>
public interface InputHandlerInterface
{
	void setScanActive (bool active);

	// stops the scan and tells whether it was on
	bool resetInput ();
}
