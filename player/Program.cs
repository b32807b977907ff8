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

	// A command; a touch or contact is followed by the frame it happens in.
	public static void Command(string line)
	{
		string[] words = line.Trim().Split(' ', 3);
		string command = words[0], path = words.Length > 1 ? words[1] : "";
		if (command == "show")
			Show();
		else if (command == "wait")
			Engine.Run(float.TryParse(path, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) ? seconds : 0f);
		else if (!new[] { "tap", "hold", "release", "touch" }.Contains(command))
			Console.WriteLine("unknown command: " + command + " (tap, hold, release, touch, wait, show)");
		else
		{
			GameObject[] targets = Find(path);
			if (targets.Length == 0)
				Console.WriteLine("no active object " + path);
			else if (command == "touch")
				Touch(targets, words.Length > 2 ? words[2] : "");
			else
				Press(targets[0], command);
			Engine.Step();
		}
	}

	// As a touch does: tap presses, releases and clicks; hold presses; release releases.
	static void Press(GameObject target, string command)
	{
		if (command != "release")
			target.SendMessage("OnPress", true);
		if (command != "hold")
			target.SendMessage("OnPress", false);
		if (command == "tap")
			target.SendMessage("OnClick");
	}

	// Physics' part: a contact of every object at the path with the other object's collider.
	static void Touch(GameObject[] targets, string otherPath)
	{
		Collider2D other = Find(otherPath).Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => c);
		if (!other)
			Console.WriteLine("no active collider " + otherPath);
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
