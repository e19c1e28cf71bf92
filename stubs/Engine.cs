// Stand-in for the Unity engine, not the real thing: the player loop, time, input, scene loading and settings.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	// What the host calls: the loaded scene's objects and one Frame a frame.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		internal static bool running;

		// Awake, then Start, on each behaviour that has not had them; then FixedUpdate (not while
		// timeScale is 0), Update and OnGUI, each on every behaviour that declares it.
		public static void Frame(float step) {
			running = true;
			Time.deltaTime = step * Time.timeScale;
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in scene)
				foreach (Component c in g.components)
					if (c is MonoBehaviour m) all.Add(m);
			foreach (MonoBehaviour m in all)
				if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
			foreach (MonoBehaviour m in all)
				if (!m.started) { m.started = true; Send(m, "Start"); }
			if (Time.timeScale > 0) Send(all, "FixedUpdate");
			Send(all, "Update");
			GUI.drawn.Clear();
			Send(all, "OnGUI");
			running = false;
			Input.EndFrame();
			Application.EndFrame();
		}

		static void Send(List<MonoBehaviour> all, string message) {
			foreach (MonoBehaviour m in all)
				if (m) Send(m, message);
		}

		static void Send(MonoBehaviour m, string message) {
			MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
			if (method != null) method.Invoke(m, null);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { R, F1, Escape }

	public struct Touch {
		public Vector2 position;
		public int tapCount;
	}

	// Held keys and touches stay until the host lifts them; a key's down and up and a click last one frame.
	public static class Input {
		public static List<Touch> touches = new List<Touch>();
		public static Vector2? click;
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static void SetKey(KeyCode key, bool pressed) {
			if (pressed) { held.Add(key); down.Add(key); }
			else { held.Remove(key); up.Add(key); }
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Enum.Parse<KeyCode>(name, true)); }

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			click = null;
		}
	}

	// There are no scene files: a load empties the scene, records which scene was asked for, and
	// the host builds it.
	public static class Application {
		public static int loadedLevel, levelCount;
		public static string loadedLevelName;
		public static bool isPlaying = true;
		static Action pending;

		public static void LoadLevel(int index) { Load(() => loadedLevel = index); }
		public static void LoadLevel(string name) { Load(() => loadedLevelName = name); }
		public static void Quit() { isPlaying = false; }

		// As in the engine, a load asked for during a frame takes effect when the frame ends.
		static void Load(Action record) {
			pending = record;
			if (!Engine.running) EndFrame();
		}

		internal static void EndFrame() {
			if (pending == null) return;
			foreach (GameObject g in Engine.scene) g.Destroy();
			Engine.scene.Clear();
			pending();
			pending = null;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings {
		public static QualityLevel currentLevel;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}
}
