using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pad reader of the manager's object, switched on and off by the manager.
/// </summary>
public class CUIPadInputOuya : MonoBehaviour
{
	internal void setActive (bool active)
	{
		enabled = active;
	}
}
