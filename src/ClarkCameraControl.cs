using UnityEngine;
using System.Collections;

/// <summary>
/// the level camera's control for narrative events:
/// moves the camera to an event and back, a frame at a time
/// </summary>
public class ClarkCameraControl : MonoBehaviour {
	// where the camera stood before the first LookAt
	private Vector3 standPosition;
	private bool lookingAway = false;
	private float moveSpeed;
	// the callback of the move back under way: a LookAt that cuts the move short still calls it
	private GenericCallback backCallback;


	internal void Awake(){
		Common.cameraControl = this;
	}

	internal void LookAt(float speed, Transform target, GenericCallback callback){
		StopAllCoroutines();
		GenericCallback cutShort = backCallback;
		backCallback = null;

		if (!lookingAway){
			standPosition = transform.position;
			lookingAway = true;
		}
		moveSpeed = speed;

		// the camera keeps its depth and moves in its view plane
		StartCoroutine(moveCamera(new Vector3(target.position.x, target.position.y, transform.position.z), callback));
		if (cutShort != null) cutShort();
	}

	internal void lookBack(GenericCallback callback){
		StopAllCoroutines();

		// not looking away: already back
		if (!lookingAway){
			if (callback != null) callback();
			return;
		}
		backCallback = callback;
		StartCoroutine(moveCamera(standPosition, callback));
	}

	internal void resetClarkCamera(){
		StopAllCoroutines();
		backCallback = null;

		// back at once
		if (lookingAway){
			transform.position = standPosition;
			lookingAway = false;
		}
	}

	private IEnumerator moveCamera(Vector3 goal, GenericCallback callback){
		while (Vector3.Distance(transform.position, goal) > 0f){
			transform.position = Vector3.MoveTowards(transform.position, goal, moveSpeed * Time.deltaTime);
			yield return null;
		}

		// arrived back home
		if (Vector3.Distance(goal, standPosition) == 0f){
			lookingAway = false;
			backCallback = null;
		}

		if (callback != null) callback();
	}
}
