/*
 * The start: does the engine's part for the scripts. Builds the scene named on the command line
 * (menu, game or result), then reads commands, one a line, and prints what the screen shows after
 * each: play SECONDS, click METHOD, axis NAME VALUE, joystick X Y.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Build (args.Length > 0 ? args [0] : "menu");
		Console.WriteLine (Scenes.Show ());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3 && words [0] == "axis") {
				Input.SetAxis (words [1], float.Parse (words [2]));
			} else if (words.Length == 3 && words [0] == "joystick") {
				Object.FindObjectsOfType<EasyJoystick> () [0].JoystickAxis = new Vector2 (float.Parse (words [1]), float.Parse (words [2]));
			} else if (words.Length == 2 && words [0] == "play") {
				Scenes.Play (float.Parse (words [1]));
			} else if (words.Length == 2 && words [0] == "click") {
				Console.WriteLine (Scenes.Click (words [1]) ? "clicked " + words [1] : "no button " + words [1] + " to click");
			} else {
				Console.WriteLine ("commands: play SECONDS, click METHOD, axis NAME VALUE, joystick X Y");
				continue;
			}
			Console.WriteLine (Scenes.Show ());
		}
	}
}
