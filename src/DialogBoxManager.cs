// SKELETON: to be written (placeholder for the build)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogBoxManager {
	static DialogBoxManager instance = new DialogBoxManager ();
	public static DialogBoxManager Instance { get { return instance; } }
	internal void LoadLanguage (DialogLanguage language) {}
}
