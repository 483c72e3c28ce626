/*
 * Enables this UI Graphic only while the trackable is tracked, checked every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideWhenNotTracking : MonoBehaviour {
	private Graphic image;

	void Awake() {
		this.image = this.GetComponent<Graphic>();
	}

	void Update()
	{
		if (!Vuforia.DefaultTrackableEventHandler.isTracking)
		{
			this.image.enabled = false;
		}
		else
		{
			this.image.enabled = true;
		}
	}
}
