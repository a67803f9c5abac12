// The start: plays the host. It lays out the levels and drives the engine loop from typed commands,
// one a line, printing one line of state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

static class Program
{
	const float Dt = 1 / 60f;
	const string Usage = "commands: frames N | tap X Y | drag DX DY | escape | play | pause | resume | restart | menu | next | throttle V | turn left|right | camera | music on|off | sound on|off | quit";

	static void Main()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Application.platform = RuntimePlatform.Android;
		Engine.Levels = new[] { "menu", "level1", "level2" };
		Engine.LayOut = Levels.LayOut;
		Application.LoadLevel(0);
		Console.WriteLine(Usage);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim() == "")
			{
				continue;
			}
			try
			{
				Run(line.Trim().Split(' '));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(Usage);
			}
			Console.WriteLine(State());
		}
	}

	static float Arg(string[] words, int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }

	static void Run(string[] words)
	{
		NGameMenu menu = NGameMenu.Instance;
		switch (words[0])
		{
			case "frames": for (int i = 0; i < Arg(words, 1); i++) Engine.Frame(Dt); return;
			case "tap": Input.AddTouch(Arg(words, 1), Arg(words, 2)); break;
			case "drag": Input.AddTouch(Screen.width / 2, Screen.height / 2, Arg(words, 1), Arg(words, 2)); break;
			case "escape": Input.keysDown.Add(KeyCode.Escape); break;
			case "play": if (NMenu.Instance) Application.LoadLevel(1); break;
			case "music": UserSettings.MusicEnabled = words[1] == "on"; break;
			case "sound": UserSettings.SoundEnabled = words[1] == "on"; break;
			case "pause": case "resume": case "restart": case "menu": case "next":
				if (!menu)
				{
					Console.WriteLine("no level menu here");
					return;
				}
				var (button, press) = new Dictionary<string, (GameObject, Action)> {
					["pause"] = (menu.pauseButton, menu.OnPauseButton_Click), ["resume"] = (menu.playBackButton, menu.OnPlayBackButton_Click),
					["restart"] = (menu.restartButton, menu.OnRestartButton_Click), ["menu"] = (menu.menuButton, menu.OnMenuButton_Click),
					["next"] = (menu.nextLevelButton, menu.OnNextLevelButton_Click) }[words[0]];
				if (!button.activeInHierarchy)
				{
					Console.WriteLine("no " + words[0] + " button shown");
					return;
				}
				press();
				break;
			case "throttle":
			case "turn":
			case "camera":
				if (!TrainController.player)
				{
					Console.WriteLine("no route train here");
					return;
				}
				if (words[0] == "throttle") TrainController.player.controls.vertical = Arg(words, 1);
				else if (words[0] == "camera") TrainController.player.controls.SwitchCamera();
				else if (words[1] == "left" || words[1] == "right") TrainController.player.follower.direction = words[1] == "left" ? RouteDirection.Left : RouteDirection.Right;
				else throw new FormatException();
				break;
			default: throw new FormatException();
		}
		Engine.Frame(Dt);
	}

	static string State()
	{
		string s = Application.loadedLevelName + " | " + (NGameMenu.Instance ? NGameMenu.Instance.State.ToString() : "main menu")
			+ " | time scale " + Time.timeScale;
		Locomotive loco = UnityEngine.Object.FindObjectOfType<Locomotive>();
		if (loco)
		{
			s += " | locomotive " + loco.transform.position + " " + loco.rigidbody.velocity.magnitude.ToString("0.00") + " m/s"
				+ ", accel " + loco.maxSpeedMult.ToString("0.00") + " brake " + loco.brake.ToString("0.00") + (loco.boost ? ", boost" : "")
				+ (loco.revers ? ", reverse" : "") + (loco.cc.kabina.enabled ? ", cab view" : ", outside view")
				+ (UnityEngine.Object.FindObjectOfType<Arrow>().collider1.enabled ? ", switch 1" : ", switch 2");
		}
		if (TrainController.player)
		{
			s += " | train " + TrainController.player.transform.position + " " + TrainController.player.speedometer.text.Replace("\n", " ")
				+ (TrainController.player.controls.camInside.gameObject.activeSelf ? ", cab view" : ", outside view");
		}
		AudioSource music = MusicPlayer.Instance ? MusicPlayer.Instance.GetComponent<AudioSource>() : null;
		return s + " | music " + (music && music.isPlaying ? music.clip.name : "none");
	}
}
