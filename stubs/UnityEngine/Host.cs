// The host's side of the Unity stand-in, not Unity's: what the example, playing the engine's part, uses to build
// scenes and run frames, and what it and the tests read back (the scene's objects, the events recorded).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Builds the scene of a build index; set by the host.
		public static Action<int> buildScene;
		// Ads shown, scene loads and quits, in order.
		public static readonly List<string> events = new List<string>();

		public static IReadOnlyList<GameObject> scene => objects;

		public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public static void Record(string what)
		{
			events.Add(what);
			Console.WriteLine(what);
		}

		// A fresh start: empty PlayerPrefs, no events, no touches, time at 0 and running.
		public static void Reset()
		{
			PlayerPrefs.values.Clear();
			events.Clear();
			Input.touches.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		// Takes a prefab's hierarchy out of the scene: it is only cloned.
		public static void KeepOut(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				KeepOut(child.gameObject);
		}

		public static void Load(int buildIndex)
		{
			foreach (GameObject o in objects.ToList())
				Destroy(o);
			destroyQueue.Clear();
			SceneManagement.SceneManager.Loaded(buildIndex);
			Record("scene " + buildIndex + " loaded");
			buildScene?.Invoke(buildIndex);
		}

		// One frame of the given length: Start, then FixedUpdate and the physics step while time runs, Update,
		// LateUpdate and OnGUI; destroys and a scene load take effect at its end.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			foreach (Behaviour b in Live<Behaviour>().Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			Each("LateUpdate");
			Each("OnGUI");
			foreach (Object o in destroyQueue.ToList())
				Destroy(o);
			destroyQueue.Clear();
			if (SceneManagement.SceneManager.pending >= 0)
				Load(SceneManagement.SceneManager.pending);
		}

		// The components of type T on active objects of the scene.
		internal static IEnumerable<T> Live<T>() where T : Component =>
			scene.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();

		// Sends a message to the behaviours of an object, as Unity's SendMessage does.
		internal static void Send(GameObject go, string message, object argument)
		{
			foreach (Behaviour b in go.GetComponents<Behaviour>().ToList())
				Call(b, message, argument);
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Live<Behaviour>())
				if (b.enabled && b.started && b.gameObject.activeInHierarchy)
					Call(b, message);
		}

		static void Call(Behaviour b, string message, params object[] arguments)
		{
			if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
				methods[(b.GetType(), message)] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == arguments.Length);
			try
			{
				m?.Invoke(b, arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(b.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go)
			{
				foreach (Component c in go.components)
					c.destroyed = true;
				foreach (Transform child in go.transform.children.ToList())
					Destroy(child.gameObject);
				go.transform.Attach(null);
				objects.Remove(go);
			}
		}
	}
}
