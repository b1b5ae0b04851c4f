// The start: plays the host. It registers the scenes, starts in TitleScene, then reads one command a line
// from standard input until the input ends (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.RegisterAll();
		Host.LoadScene("TitleScene");
		Host.Step();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (!Command(w)) break;
		}
		Host.Quit();
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>Runs one command; false ends the program.</summary>
	public static bool Command(string[] w)
	{
		switch (w[0]) {
			case "wait": Host.Run(F(w[1])); break;
			case "tap":
				UICamera.Press(new Vector2(F(w[1]), F(w[2])));
				Host.Step();
				UICamera.Release();
				Host.Step();
				break;
			case "press": UICamera.Press(new Vector2(F(w[1]), F(w[2]))); Host.Step(); break;
			case "drag": UICamera.Drag(new Vector2(F(w[1]), F(w[2]))); Host.Step(); break;
			case "release": UICamera.Release(); Host.Step(); break;
			case "click":
				if (!UICamera.Click(w[1])) Console.WriteLine("no active button " + w[1]);
				Host.Step();
				break;
			case "show": Console.Write(Show()); break;
			case "pause": Host.Pause(true); break;
			case "resume": Host.Pause(false); Host.Step(); break;
			case "quit": return false;
			default: Console.WriteLine("commands: wait S, tap X Y, press X Y, drag X Y, release, click BUTTON, show, pause, resume, quit"); break;
		}
		return true;
	}

	/// <summary>The scene's name, every visible label's text and the buttons that can be clicked.</summary>
	public static string Show()
	{
		var labels = UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.finalAlpha > 0.01f && !string.IsNullOrEmpty(l.text));
		var buttons = UnityEngine.Object.FindObjectsOfType<UIButton>().Where(b => b.enabled && b.isEnabled).Select(b => b.name);
		return "[" + Host.CurrentScene + "]\n"
			+ string.Concat(labels.Select(l => "  " + l.name + ": " + l.text.Replace("\n", " ") + "\n"))
			+ "  buttons: " + string.Join(", ", buttons) + "\n";
	}
}
