// Stand-in for the Unity engine: the host API that plays the engine's part. A program registers a
// builder for each scene, loads one, sets the player's input and runs frames of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		/// <summary>Where print, Debug.Log and the stand-ins' speaker write.</summary>
		public static TextWriter Output = Console.Out;
		/// <summary>Exceptions thrown by scripts, logged and passed over as Unity does.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static string SceneName;
		public static bool Quitting;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timed> later = new List<Timed>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		internal static double now;
		internal static Vector3 mouse;
		internal static string buttonUp;
		internal static readonly List<KeyCode> keys = new List<KeyCode>();

		internal class Timed { public double due; public Object target; public string method; }
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public double due; }

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Destroys the current scene's objects, runs the builder, then wakes what it made.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray()) go.Kill();
			SceneName = name;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) WakeAll(go);
		}

		/// <summary>An object outside the scene: no messages, not found, kept across scene loads.</summary>
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			MakePrefab(go);
			return go;
		}

		internal static void MakePrefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		/// <summary>The pointer, in world units, from now on.</summary>
		public static void SetMouse(float x, float y) { mouse = new Vector3(x, y, 0); }
		/// <summary>The button is released on the next frame.</summary>
		public static void ReleaseButton(string name) { buttonUp = name; }
		/// <summary>The key is down on the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		/// <summary>The live components of type T on the scene's active objects, in the order made.</summary>
		public static List<T> Live<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) found.Add((T)(object)c);
			return found;
		}

		/// <summary>Calls a method by name on a script, as a button or the engine would.</summary>
		public static void Call(MonoBehaviour target, string method) { Call(target, method, false, null); }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Quitting; i--) Frame();
		}

		public static void Frame()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Live<MonoBehaviour>().FindAll(m => m.enabled && !m.started)).Count > 0)
				foreach (MonoBehaviour m in fresh)
					if (Ready(m) && !m.started) { m.started = true; Call(m, "Start", false, null); }
			Send("FixedUpdate");
			Physics2D.Step();
			Send("Update");
			now = Math.Round(now + FrameTime, 6);
			buttonUp = null;
			keys.Clear();
			foreach (Timed t in later.ToArray())
				if (t.due <= now + 1e-6)
				{
					later.Remove(t);
					if (t.method == null) Object.Destroy(t.target);
					else if (Object.Alive(t.target)) Call((MonoBehaviour)t.target, t.method, false, null);
				}
			foreach (Routine r in routines.ToArray())
				if (r.due <= now + 1e-6)
				{
					routines.Remove(r);
					if (Ready(r.owner)) Step(r);
				}
		}

		/// <summary>Empties the scene and all pending work, for a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.Kill();
			later.Clear();
			routines.Clear();
			Errors.Clear();
			Physics2D.touching.Clear();
			SceneName = null;
			Quitting = false;
			now = 0;
			buttonUp = null;
			keys.Clear();
			Random.InitState(Random.Seed);
		}

		static bool Ready(MonoBehaviour m) { return Object.Alive(m) && m.enabled && m.gameObject.activeInHierarchy; }

		static void Send(string method)
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				if (m.started && Ready(m)) Call(m, method, false, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Step(new Routine { owner = owner, steps = steps });
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext()) return;
			}
			catch (Exception e) { Report(e, r.owner, "coroutine"); return; }
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.due = now + (wait != null ? wait.seconds : FrameTime / 2);
			routines.Add(r);
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (m.awoken) return;
			m.awoken = true;
			Call(m, "Awake", false, null);
		}

		static void WakeAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Wake((MonoBehaviour)c);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			WakeAll(go);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		/// <summary>Unity's messages: a method of that name, private or public, if the script has one.</summary>
		internal static void Call(MonoBehaviour target, string method, bool hasValue, object value)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == method && c.GetParameters().Length <= 1 && !c.IsAbstract) { m = c; break; }
				methods[key] = m;
			}
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { hasValue ? value : null };
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator) StartCoroutine(target, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException, target, method); }
		}

		static void Report(Exception e, MonoBehaviour target, string method)
		{
			string text = e.GetType().Name + ": " + e.Message + " (" + target.GetType().Name + "." + method + ")";
			Errors.Add(text + "\n" + e.StackTrace);
			Output.WriteLine("Error: " + text);
		}

		/// <summary>
		/// Copies an object with its children and components: public fields are copied, and references
		/// to objects or components inside the copied hierarchy point at the copies.
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = Copy(source, map);
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			if (!building) AwakeTree(copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component twin = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(twin);
					map[c] = twin;
				}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = Copy(child.gameObject, map);
				childCopy.transform.mParent = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object twin;
			if (value is Object && map.TryGetValue((Object)value, out twin)) return twin;
			Object[] array = value as Object[];
			if (array == null) return value;
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
			return copy;
		}
	}
}
