// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStateLevelSave : MonoBehaviour {
	internal void resetLevelSave () {}
	internal void lockLevel () {}
}
