/*
 * Shows this UI element for 1.25 seconds over the world position given to PlayMessage, drifting it
 * upward over time, then hides it.
 */
using UnityEngine;

public class GainMessage : MonoBehaviour {

	float DISPLAY_TIME = 1.25f;
	float displayTimer;
	Vector3 target = Vector3.zero;
	Vector3 targetPosition = Vector3.zero;
	RectTransform rectTransform;

	void Awake() {
		rectTransform = GetComponent<RectTransform> ();
	}

	// Update is called once per frame
	void Update () {
		
		displayTimer -= Time.deltaTime;
		if (displayTimer <= 0) {
			gameObject.SetActive (false);
		} else {
			targetPosition = Camera.main.WorldToViewportPoint (target);
			// Rises 0.075 of screen height per second, so at expiry it sits 0.09375 above the
			// target.
			targetPosition.y += (DISPLAY_TIME - displayTimer) * 0.075f;
			targetPosition.x *= Screen.width;
			targetPosition.y *= Screen.height;
			rectTransform.position = targetPosition;
		}
		
	}

	public void PlayMessage(GameObject go) {
		gameObject.SetActive (true);
		displayTimer = DISPLAY_TIME;

		// Only the position at the time of the call is kept, so the message does not follow the
		// object if it moves.
		target = go.transform.position;
		
	}

}
