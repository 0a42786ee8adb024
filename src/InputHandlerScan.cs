using UnityEngine;

/// <summary>
/// What the input handlers share: the scan that the manager switches and hands over on a swap.
/// </summary>
public class InputHandlerScan : MonoBehaviour, InputHandlerInterface
{
	bool scanActive;

	public void setScanActive (bool active)
	{
		scanActive = active;
	}

	// stops the scan and tells whether it was on
	public bool resetInput ()
	{
		bool wasActive = scanActive;
		scanActive = false;
		return wasActive;
	}
}
