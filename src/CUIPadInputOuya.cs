// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIPadInputOuya : MonoBehaviour {
	internal void setActive (bool active) {}
}
