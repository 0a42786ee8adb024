// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIAudioManager : MonoBehaviour {
	public bool silentMode;
	internal void setSilentMode (bool silent) {}
	internal void setUp (CUIManagerMain manager) {}
	internal void glueListenerToClark (Transform clark) {}
	internal void glueListenerToMenu () {}
}
