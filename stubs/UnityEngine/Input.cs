// Stand-in for UnityEngine.Input: the host sets the touches; touch 0 also drives the mouse, as
// Unity does on phones. A touch that began or moved is stationary the next frame, and one that
// ended is gone.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static Vector3 lastMouse;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static Vector3 mousePosition { get { return touches.Count > 0 ? (Vector3)touches[0].position : lastMouse; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { return button == 0 && touches.Count > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Count > 0 && (touches[0].phase == TouchPhase.Ended || touches[0].phase == TouchPhase.Canceled); }

		/// <summary>
		/// A key counts as up only if the host added it to keysUp, and EndFrame clears it, so it
		/// lasts one frame; Unity reads the device instead, where Android's back button is Escape.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void Set(int fingerId, Vector2 position, TouchPhase phase)
		{
			var touch = new Touch { fingerId = fingerId, position = position, phase = phase };
			int index = touches.FindIndex(t => t.fingerId == fingerId);
			if (index >= 0) touches[index] = touch;
			else touches.Add(touch);
		}

		internal static void EndFrame()
		{
			if (touches.Count > 0) lastMouse = touches[0].position;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++)
			{
				Touch t = touches[i];
				t.phase = TouchPhase.Stationary;
				touches[i] = t;
			}
			keysUp.Clear();
		}
	}
}
