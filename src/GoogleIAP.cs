// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAP : PatternIAP {
	public override void Awake () {
		this.enabled = Application.platform == RuntimePlatform.Android && Common.mainManager.androidEnvironment == AndroidEnvironment.GooglePlay;
	}
}
