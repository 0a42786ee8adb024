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


	internal void Awake(){
		Common.cameraControl = this;
	}

	internal void LookAt(float speed, Transform target, GenericCallback callback){
		StopAllCoroutines();

		if (!lookingAway){
			standPosition = transform.position;
			lookingAway = true;
		}
		moveSpeed = speed;

		StartCoroutine(moveCamera(target.position, callback));
	}

	internal void lookBack(GenericCallback callback){
		StopAllCoroutines();

		StartCoroutine(moveCamera(standPosition, callback));
	}

	internal void resetClarkCamera(){
		StopAllCoroutines();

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
		if (Vector3.Distance(goal, standPosition) == 0f) lookingAway = false;

		if (callback != null) callback();
	}
}
