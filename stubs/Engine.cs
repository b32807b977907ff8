// Stand-in for the Unity player's frame loop, in this stand-in only: the scenes (name to builder),
// the resources (path to prefab), and a step of one frame of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> invokes = new List<Routine>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
		internal static string pendingLevel;
		internal static bool building;
		static int frame;

		// An Invoke (method, repeat) or a coroutine (routine), due at a time and not before a frame.
		internal class Routine
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, repeat;
			public int frame;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
		}

		// The scripts of those objects that are active.
		internal static List<MonoBehaviour> Live(IEnumerable<GameObject> gameObjects)
		{
			return gameObjects.Where(g => g.activeInHierarchy).ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
		}

		// Awake and OnEnable for the scripts of those objects that are active.
		internal static void Wake(IEnumerable<GameObject> gameObjects)
		{
			Live(gameObjects).ForEach(b => b.Wake());
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60f); i > 0; i--)
				Step();
		}

		// Start before an object's first Update, Update, due Invokes and coroutines, LateUpdate, then
		// due Destroys and a pending level load.
		public static void Step()
		{
			frame++;
			Time.time += Time.deltaTime;
			var live = Live(objects);
			foreach (MonoBehaviour b in live.Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (MonoBehaviour b in live.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
				b.Call("Update");
			foreach (Routine i in invokes.ToList())
				if (!i.owner)
					invokes.Remove(i);
				else if (i.due <= Time.time)
				{
					if (i.repeat > 0f)
						i.due += i.repeat;
					else
						invokes.Remove(i);
					i.owner.Call(i.method);
				}
			foreach (Routine r in routines.ToList())
				if (r.due <= Time.time && r.frame <= frame && routines.Remove(r) && r.owner && r.owner.gameObject.activeInHierarchy)
					Resume(r);
			foreach (MonoBehaviour b in Live(objects).Where(b => b.enabled && b.started))
				b.Call("LateUpdate");
			foreach (var d in destroys.ToList())
				if (d.Item2 <= Time.time && destroys.Remove(d))
					DestroyNow(d.Item1);
			if (pendingLevel != null)
				Load();
		}

		// Runs a coroutine to its next yield: WaitForSeconds counts scaled time, null waits a frame.
		internal static void Resume(Routine r)
		{
			if (!r.routine.MoveNext())
				return;
			r.due = Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0f);
			r.frame = frame + 1;
			routines.Add(r);
		}

		static void DestroyNow(Object o)
		{
			if (!o)
				return;
			if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)o;
			var tree = Tree(go).ToList();
			foreach (MonoBehaviour b in Live(tree))
				b.Call("OnDisable");
			foreach (GameObject g in tree)
			{
				g.destroyed = g.transform.destroyed = true;
				g.components.ForEach(x => x.destroyed = true);
				objects.Remove(g);
			}
			go.transform.parent = null;
		}

		// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then Awake and
		// OnEnable on its active objects and OnLevelWasLoaded on all.
		static void Load()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => !g.transform.parent && !g.kept).ToList())
				DestroyNow(g);
			int first = objects.Count;
			building = true;
			scenes[level]();
			building = false;
			Application.loadedLevelName = level;
			Time.levelStart = Time.time;
			Wake(objects.Skip(first));
			foreach (MonoBehaviour b in Live(objects))
				b.Call("OnLevelWasLoaded");
		}

		// Starts anew: every object goes, with what was due.
		public static void Reset()
		{
			objects.ToList().ForEach(DestroyNow);
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			pendingLevel = null;
			Time.timeScale = 1f;
		}
	}
}
