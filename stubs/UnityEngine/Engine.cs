// Stand-in of Unity 4's player loop (UnityEngine): frames, messages by name, coroutines, deferred
// Destroy, level loads, and the static services (Time, Application, PlayerPrefs, Debug, Screen,
// Input, SystemInfo) that the scripts call. Engine is the host's side: it boots a level, runs
// frames and is told how to build each level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>One frame's time before timeScale.</summary>
		public const float frameTime = 0.02f;
		/// <summary>The host's levels; a level's index here is Application.loadedLevel.</summary>
		public static string[] levels = new string[0];
		/// <summary>The host builds the named level's objects; they wake once it returns.</summary>
		public static Action<string> build;
		/// <summary>True when the last frame loaded a level, whose scripts start in the next frame.</summary>
		public static bool levelLoaded { get; private set; }
		public static bool quit { get; internal set; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroying = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static int hold, frame;
		static double fixedTime;
		static string nextLevel;
		static AsyncOperation loading;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
		}

		/// <summary>Starts a new run: every object, coroutine, pref and clock is cleared and the level loads.</summary>
		public static void Boot(string level)
		{
			foreach (GameObject go in objects.ToArray()) Gone(go);
			routines.Clear();
			destroying.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Time.time = 0;
			fixedTime = 0;
			Input.acceleration = Vector3.zero;
			Input.touches = new Touch[0];
			quit = false;
			loading = null;
			Load(level);
		}

		/// <summary>A prefab is built only to be copied: it leaves the running level.</summary>
		public static void Prefab(GameObject go)
		{
			foreach (GameObject o in Tree(go)) objects.Remove(o);
		}

		/// <summary>Start, FixedUpdate steps, Update, coroutines, LateUpdate, then the end of frame.</summary>
		public static void Frame()
		{
			frame++;
			// Every frame lasts exactly frameTime times timeScale, whereas Unity measures real
			// elapsed time, so its frames vary in length.
			float dt = frameTime * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;
			foreach (MonoBehaviour mb in Running())
			{
				if (mb.started || !Runs(mb)) continue;
				mb.started = true;
				IEnumerator start = Call(mb, "Start", null) as IEnumerator;
				if (start != null) StartCoroutine(mb, start);
			}
			for (fixedTime += dt; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Time.deltaTime = dt;
			}
			Send("Update");
			// Any other yielded value, such as a WaitForSeconds, still resumes the coroutine on
			// the next frame, unlike Unity, which waits as long as the yield instruction asks.
			foreach (Routine r in routines.ToArray())
			{
				if (r.frame == frame) continue;
				WWW www = r.body.Current as WWW;
				if (www != null) www.Wait();
				if (!r.owner || !r.owner.gameObject || !Step(r)) routines.Remove(r);
			}
			Send("LateUpdate");
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (Object o in destroying.ToArray())
			{
				GameObject go = o as GameObject;
				if (go != null)
				{
					if (go.transform.parent != null) go.transform.parent = null;
					foreach (GameObject d in Tree(go)) Gone(d);
				}
				else if (o is Component)
				{
					((Component)o).gameObject.components.Remove((Component)o);
					o.destroyed = true;
				}
			}
			destroying.Clear();
			if (loading != null && (loading.progress = Mathf.Clamp01(loading.progress + 0.1f)) >= 1)
			{
				loading.isDone = true;
				nextLevel = loading.level;
				loading = null;
			}
			levelLoaded = nextLevel != null;
			if (levelLoaded) Load(nextLevel);
		}

		static void Load(string level)
		{
			nextLevel = null;
			if (Array.IndexOf(levels, level) < 0)
			{
				Debug.Log("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.kept) Gone(go);
			Application.loadedLevelName = level;
			Application.loadedLevel = Array.IndexOf(levels, level);
			Time.timeSinceLevelLoad = 0;
			hold++;
			build(level);
			hold--;
			foreach (GameObject go in objects.ToArray()) Awaken(go);
		}

		internal static void LoadLevel(string level) { nextLevel = level; }

		internal static AsyncOperation LoadLevelAsync(string level)
		{
			loading = new AsyncOperation { level = level };
			return loading;
		}

		static void Gone(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		static List<GameObject> Tree(GameObject go)
		{
			var all = new List<GameObject> { go };
			foreach (Transform child in go.transform) all.AddRange(Tree(child.gameObject));
			return all;
		}

		static bool Runs(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Running()
		{
			var all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.started && Runs(mb)) Call(mb, message, null);
		}

		/// <summary>Awake for each script of this object and its children that is active and not yet awake.</summary>
		internal static void Awaken(GameObject go)
		{
			if (hold > 0) return;
			foreach (GameObject o in Tree(go))
				foreach (Component c in o.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.awoken && o.activeInHierarchy)
					{
						mb.awoken = true;
						Call(mb, "Awake", null);
					}
				}
		}

		/// <summary>Calls a message on a script, as Unity does: an exception is logged and the game goes on.</summary>
		internal static object Call(MonoBehaviour mb, string message, object value)
		{
			Type type = mb.GetType();
			string key = type.FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == message);
				methods[key] = method;
			}
			if (method == null) return null;
			try
			{
				return method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			string trace = e.StackTrace ?? "";
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + trace.Split('\n')[0].TrimEnd());
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body, frame = frame };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			try
			{
				return r.body.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				return false;
			}
		}

		internal static Component Create(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return (Component)Activator.CreateInstance(type, true);
			return (Component)RuntimeHelpers.GetUninitializedObject(type);
		}

		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			hold++;
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsNotSerialized) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			hold--;
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, activeSelfField = original.activeSelfField };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					Component n = Create(c.GetType());
					n.go = copy;
					copy.components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in original.transform) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object copy;
			if (o != null && map.TryGetValue(o, out copy)) return copy;
			Array array = value as Array;
			if (array == null) return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public class AsyncOperation
	{
		internal string level;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Always true here; in Unity it is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>The level loads over ten frames, then opens.</summary>
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
		/// <summary>
		/// Only logs the address, while Unity hands it to the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		/// <summary>
		/// Only logs and raises Engine.quit for the host to read, while Unity closes the player.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in this dictionary, so they vanish when the process ends and on each
		/// Boot, unlike Unity, which writes them to the device's storage.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>Each saved pref as key=value, in key order (the host's screen print).</summary>
		public static string Dump()
		{
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> p in prefs) lines.Add(p.Key + "=" + Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture));
			lines.Sort(StringComparer.Ordinal);
			return string.Join(" ", lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Logs just the exception's type, message and first stack line, where Unity logs the whole
		/// exception with its full stack trace.
		/// </summary>
		public static void LogException(Exception exception) { Engine.LogException(exception); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 screen, whereas Unity reports the real display's size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host set: the device's tilt and the fingers on the screen.</summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
	}

	public static class SystemInfo
	{
		/// <summary>The setting DEVICE_ID, so that two runs can be two devices.</summary>
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("DEVICE_ID") ?? "device-1"; } }
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing here; in Unity it frees assets that nothing references and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
