using UnityEngine;


/// <summary>
/// ADDON class for narrative event
/// simulate a camera that moves to the focus point of the event
/// </summary>
class NarrativeCamera : MonoBehaviour {
	public float cameraSpeed = 2.0f;
	public bool lookBack = true;


	// called by the event
	internal void focusCamera(GenericCallback eventCallback)
	{
		Common.cameraControl.LookAt(cameraSpeed, this.transform, eventCallback);
	}

	/// <summary>
	/// With lookBack off the timeline callback fires at once; a null callback is tolerated on
	/// either path.
	/// </summary>
	internal void restallCamera(GenericCallback timelineCallback)
	{
		if (lookBack){
			Common.cameraControl.lookBack(timelineCallback);
		}
		else if (timelineCallback != null){
			timelineCallback();
		}
	}

	internal void interruptCameraMove(){
		Common.cameraControl.resetClarkCamera();
	}
}
