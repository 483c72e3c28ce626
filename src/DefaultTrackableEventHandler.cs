using UnityEngine;

namespace Vuforia
{
	/// <summary>
	/// Follows the image target's tracking. While the print is tracked, everything under the target
	/// shows and can be touched; while it is lost, it is hidden and the not-tracking splash waits to
	/// show.
	/// </summary>
	public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
	{
		public static bool isTracking;

		void Start()
		{
			GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
		}

		public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
		{
			isTracking = newStatus == TrackableBehaviour.Status.DETECTED ||
				newStatus == TrackableBehaviour.Status.TRACKED ||
				newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED;
			DelayedNTSplash.activated = !isTracking;

			foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
				r.enabled = isTracking;

			foreach (Collider c in GetComponentsInChildren<Collider>(true))
				c.enabled = isTracking;
		}
	}
}
