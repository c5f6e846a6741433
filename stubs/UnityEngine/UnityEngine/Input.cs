// Stand-in of the Unity engine's input: the player sets the pointer, touches, keys and wheel for the frames that follow.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Vector3 pointer;
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static Touch[] touches = new Touch[0];
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static float scroll;

		public static Vector3 mousePosition { get { return pointer; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0; }

		internal static void Clear()
		{
			pointer = Vector3.zero;
			held = new bool[3]; down = new bool[3]; up = new bool[3];
			touches = new Touch[0]; keysDown.Clear(); scroll = 0;
		}

		/// <summary>The pointer: "down" presses, "hold" moves while pressed, "up" releases. With touches above 0 the
		/// fingers stand `spread` pixels apart to the right of the pointer.</summary>
		public static void SetPointer(float x, float y, string action, int touchCount, int button, float spread)
		{
			pointer = new Vector3(x, y, 0);
			TouchPhase phase = action == "down" ? TouchPhase.Began : action == "up" ? TouchPhase.Ended : TouchPhase.Moved;
			if (action == "down") { held[button] = true; down[button] = true; }
			else if (action == "up") { held[button] = false; up[button] = true; }
			touches = new Touch[touchCount];
			for (int i = 0; i < touchCount; i++)
				touches[i] = new Touch { position = new Vector2(x + i * spread, y), phase = phase };
		}

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void Scroll(float delta) { scroll = delta; }

		// After each frame: presses and releases last one frame, a lifted touch goes, a new one stands still.
		internal static void EndFrame()
		{
			down = new bool[3]; up = new bool[3];
			keysDown.Clear(); scroll = 0;
			var kept = new List<Touch>();
			foreach (var t in touches)
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
					kept.Add(new Touch { position = t.position, phase = TouchPhase.Stationary });
			touches = kept.ToArray();
		}
	}
}
