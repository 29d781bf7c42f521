// Stand-in for the Unity engine's player loop and services: the frame loop, life cycle, coroutines,
// scene loading and Instantiate (Host, the host's side), and Time, Application, Input, PlayerPrefs
// and Debug. Plain, but it really runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: registers a builder per scene, runs frames of 1/60 s (times
	/// Time.timeScale) and sets input. Each frame: Start for scripts not yet started, Update,
	/// coroutines, LateUpdate, Start again for what they made, physics, then the destroys that are
	/// due and a pending scene load.
	/// </summary>
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Behaviour> pending;
		internal static string nextScene;
		internal static int frame;
		internal static double time;

		/// <summary>
		/// Set by Application.Quit.
		/// </summary>
		public static bool quit;

		/// <summary>
		/// Exceptions thrown by scripts; each is printed and the frame goes on, as in the engine.
		/// </summary>
		public static readonly List<Exception> errors = new List<Exception>();

		public static void Register(string scene, Action builder) { scenes[scene] = builder; }

		/// <summary>
		/// Destroys every object and starts a clean engine at time 0 with PlayerPrefs kept in prefsFile.
		/// </summary>
		public static void Reset(string prefsFile)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null) Kill(go);
			}
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			Physics.touching.Clear();
			Input.axes.Clear();
			errors.Clear();
			nextScene = null;
			frame = 0;
			time = 0;
			quit = false;
			Time.timeScale = 1f;
			Application.loadedLevelName = null;
			PlayerPrefs.Open(prefsFile);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		public static void Seconds(float seconds) { Frames((int)Math.Round(seconds * 60)); }

		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

		/// <summary>
		/// Makes go a prefab template: it and the children put under it stay out of the running
		/// scene, as the engine keeps assets; Instantiate gives live copies.
		/// </summary>
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			return go;
		}

		static void Frame()
		{
			frame++;
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			StartNew();
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.stopped && frame >= c.resumeFrame && time + 1e-6 >= c.resumeAt) Step(c);
			}
			Each("LateUpdate");
			StartNew();
			Physics.Step();
			KeyValuePair<Object, double>[] due = doomed.Where(d => d.Value <= time + 1e-6).ToArray();
			doomed.RemoveAll(d => d.Value <= time + 1e-6);
			foreach (KeyValuePair<Object, double> d in due) Kill(d.Key);
			if (nextScene != null) LoadScene();
		}

		internal static List<T> Live<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.Live) found.AddRange(go.Own<T>());
			}
			return found;
		}

		static void StartNew()
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.Live)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.Live) Call(mb, message, null);
			}
		}

		/// <summary>
		/// Calls a message by name; false when the script has no such method.
		/// </summary>
		internal static bool Call(Behaviour b, string message, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (result is IEnumerator) ((MonoBehaviour)b).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
			}
			return true;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			}
			methods[key] = found;
			return found;
		}

		static void Fail(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
			{
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
			}
		}

		/// <summary>
		/// Awake (once) and OnEnable for a script on a live object; held back while a scene or copy is built.
		/// </summary>
		internal static void Wake(Behaviour b)
		{
			if (!b.gameObject.Live) return;
			if (pending != null)
			{
				pending.Add(b);
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
		}

		internal static void Sleep(Behaviour b)
		{
			if (b.awoken && b.enabled && b.gameObject.Live) Call(b, "OnDisable", null);
		}

		/// <summary>
		/// OnEnable (and Awake) or OnDisable for the scripts that an object's activation wakes or puts
		/// to sleep; a sleeping script's coroutines stop.
		/// </summary>
		internal static void SetLive(GameObject go, bool live)
		{
			if (!go.Live) return;
			foreach (GameObject g in Subtree(go).ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (live && c is Behaviour) Wake((Behaviour)c);
					if (!live && c is Behaviour) Sleep((Behaviour)c);
					if (!live && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
				}
			}
		}

		/// <summary>
		/// Runs to the first yield at once. null, 0 and WaitForEndOfFrame resume on the next frame;
		/// WaitForSeconds once its scaled time has passed.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Fail(e);
				more = false;
			}
			if (!more || c.stopped)
			{
				c.stopped = true;
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frame + 1;
			c.resumeAt = wait == null ? 0 : time + wait.seconds;
		}

		static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (ReferenceEquals(c.owner, owner))
				{
					c.stopped = true;
					coroutines.Remove(c);
				}
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj != null) doomed.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				KillComponent((Component)obj);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (Component c in go.components.ToArray()) KillComponent(c);
			go.destroyed = true;
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			objects.Remove(go);
		}

		static void KillComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour) Sleep((Behaviour)c);
			if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
			c.destroyed = true;
		}

		/// <summary>
		/// Destroys every root object not kept by DontDestroyOnLoad and runs the scene's builder; the
		/// scripts it adds wake once the whole scene stands.
		/// </summary>
		static void LoadScene()
		{
			string name = nextScene;
			nextScene = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keep && !go.asset) Kill(go);
			}
			objects.RemoveAll(go => go.IsAsset);
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene " + name + " is not registered");
				return;
			}
			Application.loadedLevelName = name;
			Console.WriteLine("Scene " + name);
			List<Behaviour> outer = pending;
			pending = new List<Behaviour>();
			try
			{
				build();
			}
			finally
			{
				List<Behaviour> woken = pending;
				pending = outer;
				foreach (Behaviour b in woken.Distinct()) Wake(b);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (Object o in map.Values.ToArray())
			{
				if (o is Behaviour) Wake((Behaviour)o);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null)
			{
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Copies the fields the engine would serialize: the scripts' public fields and the
		/// stand-in components' own state.
		/// </summary>
		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == typeof(Host).Assembly))
					{
						f.SetValue(target, Remap(f.GetValue(source), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object copy;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out copy) ? copy : o;
			Array array = value as Array;
			if (array == null) return value;
			Array result = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
			return result;
		}
	}

	/// <summary>
	/// Game time, advanced by Host one frame at a time.
	/// </summary>
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	/// <summary>
	/// Scene loads, addresses and quitting.
	/// </summary>
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Loads the scene at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) { Host.nextScene = name; }

		/// <summary>
		/// No browser here: the address is printed.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			Host.quit = true;
			Console.WriteLine("Quit");
		}
	}

	/// <summary>
	/// Axis values, set by the host.
	/// </summary>
	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	/// <summary>
	/// Saved values, kept as key and value lines in a plain file in the working folder.
	/// </summary>
	public static class PlayerPrefs
	{
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		internal static void Open(string file)
		{
			path = file;
			values = null;
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (!File.Exists(path)) return values;
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			string text;
			int value;
			return Values.TryGetValue(key, out text) && int.TryParse(text, out value) ? value : 0;
		}

		public static string GetString(string key)
		{
			string text;
			return Values.TryGetValue(key, out text) ? text : "";
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(path, Values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	/// <summary>
	/// Logs are printed.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
