// Plain stand-in of the AR camera device and tracker (Vuforia): the player reports what the tracker sees
// (`track Status`, `vbutton press|release`); the camera device keeps and prints the modes it is set to.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	/// <summary>An image target: its transform is the pose the tracker gives it.</summary>
	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND = -1, DETECTED = 2, TRACKED = 3, EXTENDED_TRACKED = 4 }
		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		public string mTrackableName = "";
		public Status CurrentStatus = Status.NOT_FOUND;
		public string TrackableName { get { return mTrackableName; } }
		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

		/// <summary>What the tracker reports: the new status reaches every registered handler.</summary>
		public void ReportStatus(Status newStatus)
		{
			Status previous = CurrentStatus;
			CurrentStatus = newStatus;
			foreach (var h in handlers.ToArray()) h.OnTrackableStateChanged(previous, newStatus);
		}
	}

	public interface IVirtualButtonEventHandler
	{
		void OnButtonPressed(VirtualButtonAbstractBehaviour vb);
		void OnButtonReleased(VirtualButtonAbstractBehaviour vb);
	}

	/// <summary>A virtual button on an image target: a hand covering it presses it.</summary>
	public class VirtualButtonAbstractBehaviour : MonoBehaviour
	{
		readonly List<IVirtualButtonEventHandler> handlers = new List<IVirtualButtonEventHandler>();
		public void RegisterEventHandler(IVirtualButtonEventHandler handler) { handlers.Add(handler); }

		/// <summary>What the tracker reports when a hand covers or uncovers the button.</summary>
		public void ReportPressed(bool pressed)
		{
			foreach (var h in handlers.ToArray())
				if (pressed) h.OnButtonPressed(this); else h.OnButtonReleased(this);
		}
	}
	public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour { }

	/// <summary>The phone's camera: it keeps the focus mode and torch state it was set to, and prints them.</summary>
	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }
		public static CameraDevice Instance { get; } = new CameraDevice();
		public FocusMode focusMode = FocusMode.FOCUS_MODE_NORMAL;
		public bool torchOn;
		public bool SetFocusMode(FocusMode mode) { focusMode = mode; Debug.Log("CameraDevice focus mode: " + mode); return true; }
		public bool SetFlashTorchMode(bool on) { torchOn = on; Debug.Log("CameraDevice torch: " + (on ? "on" : "off")); return true; }
	}
}
