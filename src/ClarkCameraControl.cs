// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClarkCameraControl : MonoBehaviour {
	internal void LookAt (float speed, Transform target, GenericCallback callback) {}
	internal void lookBack (GenericCallback callback) {}
	internal void resetClarkCamera () {}
}
