// Stand-in for the Unity engine's Input, Touch, TouchPhase and KeyCode, which are not on this machine
// and are not rebuilt. The host presses keys and places touches through the host controls.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape,
		Home
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>
		/// Host controls: the keys and mouse buttons that went down or up in this frame, the touches
		/// on the screen and the mouse position.
		/// </summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouseButtonsDown.Contains(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return mouseButtonsUp.Contains(button);
		}
	}
}
