// Stand-in for the Unity player's frame loop and its static services (Time, Input, KeyCode,
// Application, SystemInfo, Resources, Debug): Start before a script's first Update, Update on
// enabled scripts of active objects, Invoke, end-of-frame Destroy and the physics step.
// Player is this stand-in's own entry point for host/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();

		public static IEnumerable<GameObject> SceneObjects => objects.Where(o => o.activeInHierarchy);

		public static void Reset(int seed)
		{
			objects = new List<GameObject>();
			invokes.Clear();
			destroyQueue.Clear();
			Physics.contacts.Clear();
			Resources.registry.Clear();
			AndroidJavaObject.calls.Clear();
			Random.source = new System.Random(seed);
			Time.time = 0;
			AudioListener.volume = 1;
			Application.quitRequested = false;
		}

		public static void Frame(params KeyCode[] keys)
		{
			Time.deltaTime = 1f / 60;
			Time.time += Time.deltaTime;
			Input.SetFrame(keys);
			foreach (MonoBehaviour s in Scripts().Where(s => !s.started).ToList())
			{
				s.started = true;
				Call(s, "Start", null);
			}
			foreach (MonoBehaviour s in Scripts().Where(s => s.started).ToList())
				if (!s.destroyed && s.enabled && s.gameObject.activeInHierarchy) Call(s, "Update", null);
			for (var due = NextInvoke(); due.script != null; due = NextInvoke())
				if (!due.script.destroyed) Call(due.script, due.method, null);
			Physics.Step(Time.deltaTime);
			foreach (var d in destroyQueue.Where(d => d.time <= Time.time + 1e-4f).ToList())
			{
				destroyQueue.Remove(d);
				Remove(d.obj);
			}
			Input.SetFrame();
		}

		static IEnumerable<MonoBehaviour> Scripts() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToList());

		static (MonoBehaviour script, string method, float time) NextInvoke()
		{
			var due = invokes.FirstOrDefault(i => i.time <= Time.time + 1e-4f);
			if (due.script != null) invokes.Remove(due);
			return due;
		}

		static void Remove(Object obj)
		{
			if (obj is GameObject go)
			{
				Unlist(go);
				go.transform.SetParentLocal(null);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// Takes an object and its children out of the scene: a prefab the host registers is not in it.
		internal static void Unlist(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Unlist(child.gameObject);
		}

		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		// Calls a script's method by name, with the argument if it takes one.
		internal static void Call(object target, string methodName, object arg)
		{
			var key = (target.GetType(), methodName, arg == null);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == methodName && x.GetParameters().Length <= 1)
					.OrderByDescending(x => x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
			if (m == null) return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		B = 98,
		M = 109,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Menu = 319,
		JoystickButton0 = 330,
	}

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		// A key given to a frame goes down in it and is held through it.
		internal static void SetFrame(params KeyCode[] keys) => down = new HashSet<KeyCode>(keys);

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => down.Contains(key);
	}

	public static class Application
	{
		public static string persistentDataPath { get; set; }
		public static int targetFrameRate;
		public static bool quitRequested { get; internal set; }

		public static void Quit() => quitRequested = true;
	}

	public static class SystemInfo
	{
		// Stable for the machine: a hash of its name.
		public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(
			System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

		// The host registers what the scripts load; a registered prefab is not in the scene.
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject prefab) Player.Unlist(prefab);
			registry[path] = asset;
		}

		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance) =>
			registry.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;

		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { }

		public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
	}
}
