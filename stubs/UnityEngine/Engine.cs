// Stand-in for the Unity engine (not Unity's code): the frame loop, scenes, time, input and settings
// that the game's scripts call. The host program in example/ builds the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	// the host's side: scene builders, the objects of the current scene and the frame loop
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static string next;
		static float time;
		static List<Timer> timers = new List<Timer>();

		class Timer {
			public Component owner;
			public string name;
			public float at, every;
			public Action act;
		}

		public static void Load () {
			objects.ToList().ForEach(Object.Destroy);
			timers.Clear();
			Application.loadedLevelName = next;
			next = null;
			Console.WriteLine("scene " + Application.loadedLevelName);
			scenes[Application.loadedLevelName]();
			Awake();
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds * 30) && !quit; i++) {
				Frame();
			}
		}

		// press: the host's click, handled after Start and before Update, as the engine's input is
		public static void Frame (Action press = null) {
			// Each frame lasts a fixed 1/30 s scaled by timeScale, unlike Unity, where deltaTime
			// is the measured length of the last frame.
			Time.deltaTime = Time.timeScale / 30;
			Awake();
			foreach (MonoBehaviour b in Live().Where(b => !b.started)) {
				b.started = true;
				IEnumerator routine = b.Call("Start") as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			if (press != null) press();
			foreach (MonoBehaviour b in Live().Where(b => b.enabled)) {
				b.Call("Update");
			}
			time += Time.deltaTime;
			foreach (Timer t in timers.Where(t => t.at <= time).ToList()) {
				// skipped when cancelled earlier in this frame or when its owner is destroyed
				if (!timers.Remove(t) || t.owner == null) continue;
				if (t.every > 0) {
					t.at += t.every;
					timers.Add(t);
				}
				t.act();
			}
			Input.mouseDown = Input.escape = false;
			if (next != null) Load();
		}

		static void Awake () {
			foreach (MonoBehaviour b in Live().Where(b => !b.awoken)) {
				b.awoken = true;
				b.Call("Awake");
			}
		}

		static List<MonoBehaviour> Live () {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void After (Component owner, float delay, Action act, string name = null, float every = 0) {
			timers.Add(new Timer { owner = owner, at = time + delay, act = act, name = name, every = every });
		}

		internal static void Cancel (Component owner, string name) {
			timers.RemoveAll(t => t.owner == owner && t.name == name);
		}

		internal static void Step (Component owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds w = routine.Current as WaitForSeconds;
				After(owner, w == null ? 0 : w.seconds, () => Step(owner, routine));
			}
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel (string name) { Engine.next = name; }
		public static void Quit () { Engine.quit = true; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 acceleration;
		// the host's presses, true for one frame
		public static bool mouseDown, escape;
		/// <summary>
		/// Only the left button is reported here, unlike Unity, which also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown (KeyCode key) { return key == KeyCode.Escape && escape; }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static int Range (int min, int max) { return rng.Next(min, max); }
		// max included, as in the engine
		public static float Range (float min, float max) { return min + (max - min) * rng.Next(0x1000001) / 0x1000000; }
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		public static float Abs (float f) { return Math.Abs(f); }
		public static float Max (float a, float b) { return Math.Max(a, b); }
	}

	// one key=value line each, in the working folder
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Read () {
			if (!File.Exists(file)) return new Dictionary<string, string>();
			return File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		public static string GetString (string key, string defaultValue) {
			string value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue) { return int.Parse(GetString(key, defaultValue.ToString())); }

		/// <summary>
		/// Each Set rewrites the whole file at once, while Unity keeps changes in memory and writes
		/// them on PlayerPrefs.Save or on quitting.
		/// </summary>
		public static void SetString (string key, string value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void SetInt (string key, int value) { SetString(key, value.ToString()); }
	}
}
