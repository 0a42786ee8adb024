using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the silent mode and the one audio listener, which sits on the menu and moves onto the
/// player's figure while a level is played.
/// </summary>
public class CUIAudioManager : MonoBehaviour
{
	public bool silentMode;

	internal AudioListener listener;
	Transform menuTransform;

	internal void setSilentMode (bool silent)
	{
		silentMode = silent;
		AudioListener.volume = silent ? 0f : 1f;
	}

	internal void setUp (CUIManagerMain manager)
	{
		// the listener lives on its own object, so that this manager is never moved into a level
		GameObject listenerHolder = new GameObject ("AudioListener");
		listener = listenerHolder.AddComponent<AudioListener> ();
		menuTransform = manager.transform;

		glueListenerToMenu ();
	}

	internal void glueListenerToClark (Transform clark)
	{
		glueListener (clark);
	}

	internal void glueListenerToMenu ()
	{
		glueListener (menuTransform);
	}

	void glueListener (Transform target)
	{
		listener.transform.parent = target;
		listener.transform.position = target.position;
	}
}
