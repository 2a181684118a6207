// Plays the host's part: builds Scene1 in code, as the Unity scene holds it, and runs one frame for each typed line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The positions put each object on a grid cell as CellOf counts it. The player starts at (10, 0),
/// since (0.32 + 4.68) / 0.5 = 10, and the frog starts at (0, 19), since (4.2 + 5.3) / 0.5 = 19.
/// </summary>
public static class Scene1
{
	public static void Build()
	{
		Make("player 1", "Player", 0.32f, -5.3f).AddComponent<Movement>();
		Make("frog", "enemy", -4.68f, 4.2f).AddComponent<move>();
		Make("home", null, 4.84f, 4.19f);
		// The Box starts hidden and off the grid. Print lists only boxes whose SpriteRenderer is
		// enabled.
		var box = Make("Box", "Box", -10f, -10f);
		box.AddComponent<SpriteRenderer>().enabled = false;
		box.AddComponent<Rege>();
	}

	static GameObject Make(string name, string tag, float x, float y)
	{
		var o = new GameObject(name) { tag = tag };
		o.AddComponent<Collider>();
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}
}

public static class Program
{
	static readonly Dictionary<string, string> keys = new Dictionary<string, string>
	{
		["up"] = "UpArrow", ["down"] = "DownArrow", ["left"] = "LeftArrow", ["right"] = "RightArrow", ["p"] = "p"
	};

	public static void Main()
	{
		Start();
		// Input ends at Quit or at the end of the input stream.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null; )
			Step(line.Trim());
	}

	public static void Start()
	{
		Application.levels["Scene1"] = Scene1.Build;
		Application.LoadLevel("Scene1");
		// The first frame builds the level, runs Start and draws the GUI before any line is read.
		Step("");
	}

	// A key is pressed for one frame; any other line clicks the button of that label.
	// A level loaded by the frame is shown at once by one more frame with no input.
	public static void Step(string line)
	{
		// An unknown line leaves key null, so the whole line is sent as the click label. "p" maps
		// to itself because Input.GetKey compares names.
		keys.TryGetValue(line, out var key);
		Application.Frame(key, key == null ? line : null);
		// A frame that called LoadLevel, such as a restart, gets this extra frame so the new scene
		// is printed at once.
		if (Application.loading != null)
			Application.Frame(null, null);
		Print();
	}

	static void Print()
	{
		var player = GameObject.FindGameObjectWithTag("Player");
		var frog = GameObject.FindGameObjectWithTag("enemy").GetComponent<move>();
		Console.WriteLine(player == null ? "player: caught" : "player: " + Cell(player.GetComponent<Movement>().xplayer, player.GetComponent<Movement>().yplayer));
		Console.WriteLine("frog: " + Cell(frog.enex, frog.eney));
		Console.WriteLine("boxes:" + string.Concat(GameObject.FindGameObjectsWithTag("Box")
			.Where(b => b.GetComponent<SpriteRenderer>().enabled)
			.Select(b => " " + Cell(CellOf(b)))));
		foreach (var text in GUI.drawn)
			Console.WriteLine("  " + text);
	}

	// Cell (0, 0) is at (-4.68, -5.3), and cells are half a unit apart.
	public static int[] CellOf(GameObject o) => new[] { (int)Math.Round((o.transform.position.x + 4.68) / 0.5), (int)Math.Round((o.transform.position.y + 5.3) / 0.5) };

	static string Cell(params int[] cell) => "(" + cell[0] + ", " + cell[1] + ")";
}
