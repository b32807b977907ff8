// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here: not the engine, only the
// members that the game's scripts and the player call, each doing its small part so the scripts run.
// No physics, rendering or sound: contacts come from the player, and nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add(Tuple.Create(obj, Time.time + t)); }

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		// Copies the object with its children and components; references that lie inside the copy
		// are pointed at the copy. A prefab is kept inactive, and its copy is active.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, null, map);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.activeSelf = true;
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object n))
							f.SetValue(c, n);
			if (!Engine.building)
				Engine.Wake(Engine.Tree(copy));
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components)
			{
				var n = (Component)c.MemberwiseClone();
				n.gameObject = go;
				if (n is MonoBehaviour b)
					b.awoken = b.started = false;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, go.transform, map);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return !destroyed && activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only an exact name matches here, unlike Unity, which also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		// Awake and OnEnable run for what this activates, OnDisable for what it deactivates.
		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			var deactivated = Engine.Live(Engine.Tree(this));
			activeSelf = value;
			if (Engine.building)
				return;
			if (value)
				Engine.Wake(Engine.Tree(this));
			else
				foreach (MonoBehaviour b in deactivated)
					b.Call("OnDisable");
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.building && activeInHierarchy && c is MonoBehaviour b)
				b.Wake();
			return c;
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponent<T>() where T : Component { return GetComponents<T>().FirstOrDefault(); }

		// Calls the method of that name on every script of this object, with or without the value.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				b.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		// Finds the method by name, public or not, static or not; one that returns IEnumerator is
		// started as a coroutine.
		internal void Call(string methodName, object value = null)
		{
			var key = Tuple.Create(GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo m))
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					methods[key] = m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
						.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
			if (m == null)
				return;
			object result = m.Invoke(m.IsStatic ? null : this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
			if (result is IEnumerator routine)
				StartCoroutine(routine);
		}

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (enabled)
				Call("OnEnable");
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, routine = routine }); }

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		// World position: the parent's position plus a local offset, so children move with it.
		public Vector3 position
		{
			// Parent rotation and scale are ignored here, unlike Unity, which applies them to the
			// local position.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		public Transform root { get { return parent ? parent.root : this; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				if (!(t = t.children.FirstOrDefault(c => c.name == part)))
					return null;
			return t;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

		// The upper bound is left out.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		internal static float levelStart;

		/// <summary>
		/// Every frame lasts exactly 1/60 s here, unlike Unity, which measures the real frame time.
		/// </summary>
		public static float unscaledDeltaTime { get { return 1f / 60f; } }
		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;

		public static Camera main
		{
			get { return Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); }
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		public float mass = 1f;
	}

	public class Collider2D : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

	// Keeps its state; no sound is made.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, dopplerLevel = 1f, panLevel = 1f;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop or Pause here, since no clip plays out; in Unity it
		/// turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public AudioVelocityUpdateMode velocityUpdateMode;
	}

	// Kept in a file, a key and its value a line, read and written on each call.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Each Set rewrites the file at once here, unlike Unity, which keeps prefs in platform
		/// storage and writes them on Save or quit.
		/// </summary>
		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Read()
		{
			return !File.Exists(Path) ? new Dictionary<string, string>()
				: File.ReadAllLines(Path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		static void Write(string key, string value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(GetString(key), out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Write(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "") { return Read().TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Write(key, value); }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		// The level loads at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void OpenURL(string url) { Console.WriteLine("Opening " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object o) ? o : null; }

		/// <summary>
		/// The body is empty here; in Unity this frees assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// A sign-in and leaderboard stand-in: sign-in succeeds as a local player, and reported scores
	// are kept per board for this run.
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!boards.ContainsKey(board))
				boards[board] = new List<long>();
			boards[board].Add(score);
			callback?.Invoke(true);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (string board in boards.Keys)
				ShowBoard(board);
		}

		internal static void ShowBoard(string board)
		{
			boards.TryGetValue(board, out List<long> scores);
			Console.WriteLine("Leaderboard " + board + ": " + (scores == null ? "no scores" : string.Join(", ", scores.OrderByDescending(s => s))));
		}
	}

	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("Signed in as the local player");
			callback(true);
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		/// <summary>
		/// The time scope is ignored and the board's scores are printed, unlike Unity, which shows
		/// the Game Center view for that scope.
		/// </summary>
		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) { Social.ShowBoard(leaderboardID); }
	}
}
