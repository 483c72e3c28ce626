/*
 * Runs the game from the console, one player action per input line. Before the loop it counts the
 * lines already in events.csv so that only new log entries are echoed. Each pass maps the action's
 * first word onto a call on Scene, runs one frame and then prints the screen state and whatever
 * the log gained.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Plays the game from standard input, a player's action a line, and prints what the screen shows after
/// each. The first argument is the device's id.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		SystemInfo.deviceUniqueIdentifier = args.Length > 0 ? args[0] : "";
		string log = Path.Combine(Application.persistentDataPath, "events.csv");
		// The count taken here keeps entries from earlier runs from being printed as new.
		int logged = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
		Scene scene = new Scene();
		// Seeds the first pass so that the starting screen is printed before any input is read.
		string line = "start";
		do
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Console.WriteLine("> " + line);
			bool shown = true;
			switch (words.FirstOrDefault())
			{
				case "challenge": shown = scene.Press("ChallengeButton"); break;
				case "tutorial": shown = scene.Press("TutorialButton"); break;
				case "play": shown = scene.Press("PlayButton"); break;
				case "exit": shown = scene.Press("ExitButton"); break;
				case "yes": shown = scene.Press("Yes"); break;
				case "no": shown = scene.Press("No"); break;
				case "rate": shown = scene.Press("RatingButtons", int.Parse(words[1])); break;
				case "track": scene.target.SetStatus(words[1] == "on" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND); break;
				case "aim": scene.Aim(float.Parse(words[1]), float.Parse(words[2])); break;
				case "tilt": Input.acceleration = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3])); break;
				case "wait": scene.Wait(float.Parse(words[1]) - Scene.FrameTime); break;
				// An empty line gives no words, so FirstOrDefault returns null and only a frame
				// passes.
				case "start": case null: break;
				default: Console.WriteLine("actions: challenge, tutorial, play, exit, yes, no, rate N, track on|off, aim X Z, tilt X Y Z, wait S"); break;
			}
			if (!shown)
				Console.WriteLine("that button is not on the screen");
			// Every action, even an unknown one, is followed by a frame, so Start, Update and any
			// pending Destroy show up before the state is printed.
			scene.Wait(Scene.FrameTime);
			// The not-tracking splash is not among Scene's UI objects, so Shown never lists it and
			// it is added here.
			Console.WriteLine("shows: " + string.Join(", ", scene.Shown()) + (DelayedNTSplash.splash.enabled ? ", not-tracking splash" : ""));
			if (GameManager.splashScreen.activeInHierarchy)
				Console.WriteLine("splash: " + GameManager.splashScreen.GetComponent<Text>().text.Replace("\n", " ").Trim());
			if (GameManager.hud.activeInHierarchy)
				Console.WriteLine("HUD: " + GameManager.hud.GetComponent<Text>().text);
			Console.WriteLine("level " + GameManager.lvlNo + ", score " + GameManager.playerScore + ", bee at " + scene.bee.transform.position);
			string[] lines = File.Exists(log) ? File.ReadAllLines(log) : new string[0];
			foreach (string entry in lines.Skip(logged))
				Console.WriteLine("log: " + entry);
			// Updating the count keeps each log line from being printed more than once.
			logged = lines.Length;
		}
		while ((line = Console.ReadLine()) != null);
	}
}
