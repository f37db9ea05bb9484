// Stand-in for the Unity engine: the frame loop, scene loading, coroutines and the static services
// (Time, Application, Input, Debug, PlayerPrefs, Random, Mathf) that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine: example/ and the tests register scenes and run frames here.
	// The stand-in holds no scene of its own.
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double at;
			public int frame;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, int> sceneNames = new Dictionary<string, int>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<GameObject, double> dueDestroys = new Dictionary<GameObject, double>();
		// Game time, kept in double so that waits end on the same frame however long the run.
		internal static double now;
		static readonly Dictionary<string, int[]> printed = new Dictionary<string, int[]>();
		internal static int? sceneAsked;
		internal static int frame;
		public static int sceneLoads;

		public static void AddScene(int index, Action build, params string[] names)
		{
			scenes[index] = build;
			foreach (var n in names)
				sceneNames[n] = index;
		}

		// Objects kept outside the loaded scene, which Instantiate copies in.
		public static GameObject Prefab(GameObject go)
		{
			objects.RemoveAll(g => go.Tree().Contains(g));
			return go;
		}

		public static void Press(KeyCode key)
		{
			Input.pressed = key;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++)
				Frame();
		}

		// One frame of a sixtieth of a second.
		public static void Frame()
		{
			frame++;
			Time.deltaTime = Time.timeScale / 60f;
			now += Time.deltaTime;
			Time.time = (float)now;
			Each(b => !b.awoken, b => { b.awoken = true; Call(b, "Awake"); });
			Each(b => !b.started && b.enabled, b => { b.started = true; Call(b, "Start"); });
			Each(b => b.enabled, b => Call(b, "Update"));
			foreach (var r in routines.ToList())
				if (!r.owner)
					routines.Remove(r);
				else if (r.frame < frame && now >= r.at)
					Step(r);
			foreach (var d in dueDestroys.Where(d => d.Value <= now).ToList())
				Remove(d.Key);
			if (sceneAsked != null)
			{
				objects.ToList().ForEach(Remove);
				routines.Clear();
				Application.loadedLevel = sceneAsked.Value;
				sceneAsked = null;
				sceneLoads++;
				scenes[Application.loadedLevel]();
			}
			Input.pressed = null;
			foreach (var p in printed.Where(p => p.Value[1] < frame).ToList())
			{
				if (p.Value[0] > 1)
					Console.WriteLine(p.Key + " (x" + p.Value[0] + ")");
				printed.Remove(p.Key);
			}
		}

		static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
		{
			foreach (var b in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				if (b.gameObject.activeInHierarchy && !b.destroyed && when(b))
					act(b);
		}

		// Calls the component's method of that name, public or not; an IEnumerator it returns runs
		// as a coroutine.
		internal static bool Call(Component c, string name, object arg = null)
		{
			var m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			var result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
			if (result is IEnumerator steps)
				StartRoutine((MonoBehaviour)c, steps);
			return true;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			r.frame = frame;
			if (r.steps.MoveNext())
				r.at = now + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			else
				routines.Remove(r);
		}

		// An object already due keeps its earlier time.
		internal static void DestroyAt(GameObject go, double at)
		{
			if (!dueDestroys.TryGetValue(go, out var due) || at < due)
				dueDestroys[go] = at;
		}

		static void Remove(GameObject go)
		{
			foreach (var g in go.Tree().ToList())
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				objects.Remove(g);
				dueDestroys.Remove(g);
			}
			go.transform.parent = null;
		}

		// The same line on consecutive frames prints once, with its count when it stops.
		internal static void Print(string line)
		{
			if (printed.TryGetValue(line, out var seen) && seen[1] >= frame - 1)
			{
				seen[0]++;
				seen[1] = frame;
				return;
			}
			printed[line] = new[] { 1, frame };
			Console.WriteLine(line);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string openedURL;
		public static bool quit;

		public static void LoadLevel(int index)
		{
			Engine.sceneAsked = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Engine.sceneNames[name]);
		}

		public static void Quit()
		{
			quit = true;
			Engine.Print("the game quits");
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Engine.Print("the browser opens " + url);
		}
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static KeyCode? pressed;

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed == key;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("log: " + message);
		}

		public static void LogError(object message)
		{
			Engine.Print("error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out var v) ? v : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Random
	{
		static readonly System.Random numbers = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max)
		{
			return min < max ? numbers.Next(min, max) : min;
		}
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
