// Stand-in for the parts of the Vuforia image tracker that the game calls. There is no camera picture:
// TrackableBehaviour.SetStatus plays the tracker finding or losing the print, and the camera's focus modes
// are a list that can be set.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	/// <summary>The phone's camera: it takes a focus mode that it supports.</summary>
	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO, FOCUS_MODE_INFINITY, FOCUS_MODE_MACRO }

		public static CameraDevice Instance = new CameraDevice();
		public List<FocusMode> supportedModes = new List<FocusMode> { FocusMode.FOCUS_MODE_NORMAL, FocusMode.FOCUS_MODE_CONTINUOUSAUTO };
		public FocusMode focusMode;

		public bool SetFocusMode(FocusMode mode)
		{
			if (!supportedModes.Contains(mode))
				return false;
			focusMode = mode;
			return true;
		}
	}

	/// <summary>Is told when a target's tracking status changes.</summary>
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	/// <summary>An image target: its status, and the handlers told of each change.</summary>
	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }

		private Status status = Status.NOT_FOUND;
		private List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		/// <summary>Adds the handler and tells it the current status.</summary>
		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			handlers.Add(handler);
			handler.OnTrackableStateChanged(status, status);
		}

		/// <summary>The camera finds or loses the print.</summary>
		public void SetStatus(Status newStatus)
		{
			Status previousStatus = status;
			status = newStatus;
			foreach (ITrackableEventHandler handler in handlers)
				handler.OnTrackableStateChanged(previousStatus, newStatus);
		}
	}
}
