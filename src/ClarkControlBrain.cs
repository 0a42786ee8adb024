// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClarkControlBrain : MonoBehaviour {
	internal void setControllerActivity (bool active, bool resetInput) {}
}
