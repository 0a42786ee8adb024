// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface InputHandlerInterface {
	void setScanActive (bool active);
	bool resetInput ();
}
