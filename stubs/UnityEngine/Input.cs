// Plain stand-in of Unity's engine API (UnityEngine): Input, Touch, TouchPhase, KeyCode, set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Home = 278, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;

		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
			deltaPosition = Vector2.zero;
			deltaTime = 0f;
			tapCount = 1;
		}
	}

	public static class Input
	{
		static Touch[] s_touches = new Touch[0];
		static readonly Dictionary<KeyCode, int> s_keys = new Dictionary<KeyCode, int>();

		public static int touchCount { get { return s_touches.Length; } }
		public static Vector3 mousePosition { get; set; }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_touches.Length)
				throw new ArgumentOutOfRangeException("index", "Index out of bounds.");
			return s_touches[index];
		}

		// Test setters: touches stay until changed; a pressed key is down during the next frame only.
		public static void SetTouches(params Touch[] t) { s_touches = t == null ? new Touch[0] : (Touch[])t.Clone(); }
		public static void PressKey(KeyCode key) { s_keys[key] = Time.frameCount + 1; }

		internal static void Reset()
		{
			s_touches = new Touch[0];
			s_keys.Clear();
			mousePosition = Vector3.zero;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			int f;
			return s_keys.TryGetValue(key, out f) && f == Time.frameCount;
		}

		public static bool GetKeyDown(string name) { return GetKeyDown(ToKey(name)); }

		static KeyCode ToKey(string name)
		{
			KeyCode k;
			if (name == "up" || name == "down" || name == "left" || name == "right")
				name += "Arrow";
			// Names are parsed as KeyCode member names or numbers, ignoring case. So "1" becomes
			// KeyCode value 1, not Alpha1 as Unity's key name "1" means, and names such as "space"
			// work only because they match a member.
			if (!Enum.TryParse(name, true, out k))
				throw new ArgumentException("Input Key named: " + name + " is unknown");
			return k;
		}
	}
}
