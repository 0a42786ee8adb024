using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the dialog lines of the chosen language, one line of Resources/Dialog_[language] each.
/// </summary>
public class DialogBoxManager
{
	static DialogBoxManager instance = new DialogBoxManager ();
	public static DialogBoxManager Instance { get { return instance; } }

	internal string[] lines = new string[0];

	internal void LoadLanguage (DialogLanguage language)
	{
		// a language without a dialog file keeps the lines loaded before
		TextAsset dialog = Resources.Load ("Dialog_" + language, typeof(TextAsset)) as TextAsset;
		if (dialog != null)
		{
			lines = dialog.text.Split (new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
