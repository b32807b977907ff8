// Stand-in for the Unity player: builds the scenes' objects (Scenes.cs), runs the frame loop, and
// feeds the game the player's taps and contacts, read as commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	// Opens the game: the main menu, and its first half second.
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		Engine.Run(0.5f);
	}

	public static void Command(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string[] args = words.Length > 1 ? words[1].Split(' ', 2) : new[] { "" };
		if (words[0] == "show")
			Show();
		else if (words[0] == "wait")
			Engine.Run(float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) ? seconds : 0f);
		else if (!new[] { "tap", "hold", "release", "touch" }.Contains(words[0]))
			Console.WriteLine("unknown command: " + words[0] + " (tap, hold, release, touch, wait, show)");
		else if (Find(args[0]).Length == 0)
			Console.WriteLine("no active object " + args[0]);
		else if (words[0] == "touch")
			Touch(Find(args[0]), args.Length > 1 ? Find(args[1]).Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => c) : null, args.Length > 1 ? args[1] : "");
		else
		{
			GameObject target = Find(args[0])[0];
			if (words[0] != "release")
				target.SendMessage("OnPress", true);
			if (words[0] != "hold")
				target.SendMessage("OnPress", false);
			if (words[0] == "tap")
				target.SendMessage("OnClick");
		}
		if (words[0] != "show" && words[0] != "wait")
			Engine.Step();
	}

	// Physics' part: a contact of every object at the path with the other object's collider.
	static void Touch(GameObject[] targets, Collider2D other, string otherName)
	{
		if (!other)
			Console.WriteLine("no active collider " + otherName);
		else
			foreach (GameObject target in targets)
				target.SendMessage("OnTriggerEnter2D", other);
	}

	// An active object's name, or a path from a root ("Motorcycle/button/buy").
	static GameObject[] Find(string path)
	{
		string[] parts = path.Split('/', 2);
		return Engine.objects.Where(g => g.activeInHierarchy && g.name == parts[0] && (parts.Length == 1 || !g.transform.parent))
			.Select(g => parts.Length == 1 ? g.transform : g.transform.FindChild(parts[1]))
			.Where(t => t && t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToArray();
	}

	static string PathOf(Transform t)
	{
		return t.parent ? PathOf(t.parent) + "/" + t.name : t.name;
	}

	// The loaded scene, the labels, sliders, tweens in view and the music playing.
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy).ToList())
		{
			foreach (UILabel label in g.GetComponents<UILabel>())
				Console.WriteLine("label " + PathOf(g.transform) + ": " + label.text);
			foreach (UISlider slider in g.GetComponents<UISlider>())
				Console.WriteLine("slider " + g.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			if (g.GetComponents<UITweener>().Any(t => t.tweenFactor > 0f))
				Console.WriteLine("in view " + g.name);
			foreach (AudioSource source in g.GetComponents<AudioSource>().Where(s => s.isPlaying && s.clip))
				Console.WriteLine("music " + source.clip.name + " at volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture));
		}
	}
}
