using UnityEngine;
using System.Collections;

/// <summary>
/// base class for narrative events
/// </summary>
public class NarrativeEvent : MonoBehaviour {
	// setup
	public bool focusCameraOnEvent = false;

	// thread blocker
	public bool threadBlocked = false;				// bool for pattern listener threads, other narrative events can't run in parallel
	public NarrativeEvent[] threadBlockedEvents;	// listener array

	// input casts
	internal bool jumpEvent;
	protected GenericCallback timelineCallback;
	private NarrativeCamera narrativeCam;

	/// <summary>
	/// Events start disabled and are driven through setCallbackAndStart. Focusing is dropped when
	/// no NarrativeCamera sits on the same object, so narrativeCam is set whenever
	/// focusCameraOnEvent stays true.
	/// </summary>
	internal virtual void Awake(){
		this.enabled = false;

		if (focusCameraOnEvent) narrativeCam = this.GetComponent<NarrativeCamera>();
		if (narrativeCam == null) focusCameraOnEvent = false;
	}

	internal void setCallbackAndStart(GenericCallback callback)
	{
		timelineCallback = callback;

		if (!jumpEvent){
			startEvent();
		}
		else {
			finalizeEvent();
		}
	}

	/// <summary>
	/// A blocked event polls once per frame in delayStart and re-enters here, so the camera focus
	/// only happens after unblocking.
	/// </summary>
	protected virtual void startEvent(){
		if (threadBlocked){
			// delay until thead is not blocked anymore
			StartCoroutine(delayStart());
		}
		else if (focusCameraOnEvent){
			narrativeCam.focusCamera(executeEvent);
		}
		else {
			executeEvent();
		}
	}

	private IEnumerator delayStart(){
		while (threadBlocked){
			yield return null;
		}

		startEvent();
	}

	public virtual void executeEvent(){
		Debug.Log("There is a meaningless narrative event!");
	}

	/// <summary>
	/// The component is only disabled when a timeline callback exists, so an interrupted event
	/// keeps its enabled state.
	/// </summary>
	internal virtual void finalizeEvent()
	{
		if (timelineCallback != null){
			this.enabled = false;
		}

		if (focusCameraOnEvent){
			narrativeCam.restallCamera(timelineCallback);
		}
		else if (timelineCallback != null){
			timelineCallback();
		}

		// Listeners are released after the timeline callback; their delayStart loops notice on the
		// next frame.
		foreach (NarrativeEvent ne in threadBlockedEvents){
			ne.unblockNarrativeThread();
		}
	}

	/// <summary>
	/// Clearing the callback makes a later finalizeEvent skip the timeline step.
	/// </summary>
	internal virtual void interruptResetEvent()
	{
		// stop corotine for events with camera lock
		if (focusCameraOnEvent){
			narrativeCam.interruptCameraMove();
		}

		// kill backdoors for all events
		timelineCallback = null;
	}

	internal void unblockNarrativeThread(){
		this.threadBlocked = false;
	}
}
