// Stand-in for the Unity engine's Time, Input (driven by the host's setters), KeyCode, Debug and SystemInfo.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			frameCount++;
		}
		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	/// Input as the host sets it: PressKey gives one frame of down + held + up; SetKey holds or releases a key
	/// (mouse buttons are KeyCode.Mouse0..); mousePosition and axes are plain settings.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(),
			nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static void PressKey(KeyCode key) { nextDown.Add(key); nextUp.Add(key); }
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed == held.Contains(key)) return;
			if (pressed) { held.Add(key); nextDown.Add(key); }
			else { held.Remove(key); nextUp.Add(key); }
		}
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// The keys pressed or released this frame read as untouched for the rest of it.
		public static void ResetInputAxes() { down.Clear(); up.Clear(); }

		internal static void NextFrame()
		{
			down.Clear(); up.Clear();
			down.UnionWith(nextDown); up.UnionWith(nextUp);
			nextDown.Clear(); nextUp.Clear();
		}
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); axes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		JoystickButton0 = 330, JoystickButton1 = 331,
		Mouse0 = 323, Mouse1, Mouse2,
	}

	/// Log lines go to stderr only while toConsole is on, so the host's screen stays clean.
	public static class Debug
	{
		public static bool toConsole;
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		static void Write(string kind, object message) { if (toConsole) Console.Error.WriteLine(kind + message); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "0123456789abcdef0123456789abcdef";
		public static int processorCount = Environment.ProcessorCount;
	}
}
