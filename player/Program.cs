// The host: does Unity's part for the console. It builds the levels (Levels.cs), runs frames of
// 1/30 s and reads a player's commands, one a line, printing what the frames wrote to the log.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		Console.Write(Start(args.Contains("android")));
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit"; ) Console.Write(Run(line));
	}

	/// <summary>Loads level 0 and answers what its scripts' start wrote to the log.</summary>
	public static string Start(bool android) {
		Levels.android = android;
		Engine.build = Levels.Build;
		Engine.log.Clear();
		Engine.Load(0);
		return string.Concat(Engine.log.Select(line => line + "\n"));
	}

	public static string Run(string command) {
		string[] word = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = word.Length > 1 ? word[1] : "";
		float number;
		float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		int seen = Engine.log.Count;
		switch (word.Length > 0 ? word[0] : "") {
		case "": break;
		// A third frame, with the finger off, draws what the touch opened.
		case "touch": Finger(arg, TouchPhase.Began); Finger(arg, TouchPhase.Ended); Engine.Frame(); break;
		case "hold": Input.mouseButton = true; break;
		case "release": Input.mouseButton = false; break;
		case "tilt": Input.acceleration = new Vector3(0, number, 0); break;
		case "wait": for (int i = (int)Math.Round(number * 30); i > 0; i--) Engine.Frame(); break;
		case "show": Engine.log.AddRange(Engine.level.Where(Shown).Select(Show).Where(line => line != null)); break;
		default: Engine.log.Add("commands: touch ID, hold, release, tilt Y, wait S, show, quit"); break;
		}
		return string.Concat(Engine.log.Skip(seen).Select(line => line + "\n"));
	}

	/// <summary>A finger on the active button with that id (or name) for one frame.</summary>
	public static void Finger(string id, TouchPhase phase) {
		OnMouseEvents button = Engine.Live().SelectMany(g => g.components.OfType<OnMouseEvents>()).FirstOrDefault(b => b.id == id || b.gameObject.name == id);
		if (button == null) {
			Engine.log.Add("no button " + id);
			return;
		}
		Input.touches = new[] { new Touch { phase = phase, position = Camera.main.WorldToScreenPoint(button.transform.position) } };
		Engine.Frame();
		Input.touches = new Touch[0];
	}

	static bool Shown(GameObject g) {
		return g.active && (g.transform.parent == null || Shown(g.transform.parent.gameObject));
	}

	static string Show(GameObject g) {
		exSpriteFont font = (exSpriteFont)g.GetComponent(typeof(exSpriteFont));
		exSprite sprite = (exSprite)g.GetComponent(typeof(exSprite));
		Renderer look = g.renderer;
		string what = font != null ? "\"" + font.text + "\""
			: sprite != null ? sprite.GetCurrentElement().name + " " + sprite.width + "x" + sprite.height
			: look != null ? look.material.mainTexture.name + " offset " + Format(look.material.mainTextureOffset) + " scale " + Format(g.transform.localScale)
			: null;
		return what == null ? null : g.name + " " + Format(g.transform.position) + " " + what;
	}

	static string Format(Vector3 v) {
		return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", v.x, v.y);
	}
}
