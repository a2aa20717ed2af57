// Stand-in for the UnityEngine game engine (not available here): the engine's static services
// (application, scenes, time, input, screen, saved preferences, GUI, physics queries, logging).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Menu = 319 }

	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		/// <summary>
		/// Fixed at false here, unlike Unity, which gives true while the game runs inside the
		/// Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool genuineCheckAvailable { get { return true; } }
		// Never confirmed: the game's own licence check stays in force.
		public static bool genuine { get { return false; } }
		public static bool runInBackground { get; set; }
		public static bool isLoadingLevel { get { return Engine.IsLoading; } }

		public static void LoadLevel(int index) { Engine.RequestLoad(index, false, false); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false, false); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLoad(name, false, true); return new AsyncOperation(); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { Engine.RequestLoad(name, true, true); return new AsyncOperation(); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height can be set here and start at 540 by 960, unlike Unity, where both are
		/// read-only and report the actual window.
		/// </summary>
		public static int width { get; set; } = 540;
		public static int height { get; set; } = 960;
		public static int sleepTimeout { get; set; } = -2;
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		static int seedValue;

		public static int seed { get { return seedValue; } set { seedValue = value; generator = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static HashSet<object> nextButtons = new HashSet<object>(), buttons = new HashSet<object>(), lastButtons = new HashSet<object>();
		internal static HashSet<object> nextKeys = new HashSet<object>(), keys = new HashSet<object>();

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttons.Contains(name) && !lastButtons.Contains(name); }
		public static bool GetButtonUp(string name) { return !buttons.Contains(name) && lastButtons.Contains(name); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		internal static void Set(HashSet<object> set, object item, bool down) { if (down) set.Add(item); else set.Remove(item); }

		internal static void BeginFrame()
		{
			lastButtons = buttons;
			buttons = new HashSet<object>(nextButtons);
			keys = new HashSet<object>(nextKeys);
		}

		internal static void Clear()
		{
			mouse = Vector3.zero;
			nextButtons.Clear(); buttons.Clear(); lastButtons.Clear();
			nextKeys.Clear(); keys.Clear();
		}
	}

	/// <summary>Kept in a plain text file in the working folder, so a restart reads what was saved.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.prefs";
		static Dictionary<string, string> data;

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null)
				{
					data = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) data[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return data;
			}
		}

		/// <summary>
		/// Each Set call rewrites the whole file at once, unlike Unity, which keeps changes in
		/// memory until PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Write(string key, string value)
		{
			Data[key] = value;
			Save();
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Data) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(path, lines);
		}

		internal static void Reload() { data = null; }

		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Write(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static int GetInt(string key)
		{
			return Data.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
		}

		public static float GetFloat(string key)
		{
			return Data.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;
		}

		public static void DeleteAll()
		{
			Data.Clear();
			Save();
		}
	}

	/// <summary>Text is written to standard output when it first appears; Button answers a "Fire1" release over it.</summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		static Vector2 offset;
		static HashSet<string> shown = new HashSet<string>(), showing = new HashSet<string>();

		static void Show(string text)
		{
			if (string.IsNullOrEmpty(text)) return;
			if (showing.Add(text) && !shown.Contains(text)) Console.WriteLine(text);
		}

		internal static void EndFrame()
		{
			shown = showing;
			showing = new HashSet<string>();
		}

		internal static void Clear()
		{
			shown.Clear();
			showing.Clear();
			offset = new Vector2(0, 0);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Show(text);
			Vector2 old = offset;
			offset = new Vector2(old.x + clientRect.x, old.y + clientRect.y);
			try { func(id); }
			finally { offset = old; }
			return clientRect;
		}

		public static void Label(Rect position, string text) { Show(text); }
		public static void Box(Rect position, string text) { Show(text); }

		public static bool Button(Rect position, string text)
		{
			Show(text);
			if (!Input.GetButtonUp("Fire1")) return false;
			Vector3 m = Input.mousePosition;
			return position.Contains(new Vector2(m.x - offset.x, Screen.height - m.y - offset.y));
		}
	}

	// Editor-only drawing: does nothing here.
	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public GUIStyle(string styleName) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	/// <summary>Ray queries against the active colliders; no simulation (the host delivers collisions).</summary>
	public static class Physics
	{
		internal static HashSet<Tuple<int, int>> ignoredPairs = new HashSet<Tuple<int, int>>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignoredPairs.Add(Tuple.Create(Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}

		/// <summary>
		/// No layer mask is applied, so a collider on any layer can be hit, unlike Unity, whose
		/// default mask skips the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeSelf) continue;
				foreach (Component c in go.components)
					if (c is Collider col && !col.destroyed && col.enabled && col.Cross(ray, out float d) && d < best)
					{
						best = d;
						hitInfo = new RaycastHit { collider = col, distance = d, point = ray.origin + ray.direction * d };
					}
			}
			return hitInfo.collider != null;
		}
	}
}
