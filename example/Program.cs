// The host: plays the engine's part on the stand-in of stubs/. It loads scene 0, then takes the
// mouse from standard input, one command a line, and prints the state after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Run(line));
		}
	}

	public static void Start()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.build = Scenes.Build;
		GameObject.all.Clear();
		Application.LoadLevel(0);
		Application.Frame();
	}

	// "N" runs N frames; "down X Y" presses at pixel X, Y from the bottom left for one frame;
	// "move X Y" moves the held pointer for one frame; "up" releases for one frame.
	public static string Run(string command)
	{
		string[] words = command.Split(' ');
		int frames;
		if (!int.TryParse(words[0], out frames))
		{
			frames = 1;
		}
		if (words.Length == 3)
		{
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
		}
		Input.buttonDown = words[0] == "down";
		Input.buttonUp = words[0] == "up";
		for (int i = 0; i < frames; i++)
		{
			Application.Frame();
			Input.buttonDown = false;
			Input.buttonUp = false;
		}
		return $"scene {Application.loadedLevel}, camera y {Camera.main.transform.position.y:0.00}: " + string.Join(" ", GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.name.EndsWith("(Clone)") ? $"{o.name} {o.transform.position.x:0.00},{o.transform.position.y:0.00}" : o.name));
	}
}
