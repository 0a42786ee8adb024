// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputHandlerOuya : MonoBehaviour, InputHandlerInterface {
	public void setScanActive (bool active) {}
	public bool resetInput () { return false; }
}
