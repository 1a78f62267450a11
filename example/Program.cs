using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: loads the scenes on the engine stand-in and feeds it the input typed on
/// standard input, one line a run of frames: "N name[=value] ... [mouse=x,y]".
/// </summary>
public static class Program {
	const float FRAME = 1 / 60f;

	public static void Main(string[] args) {
		if (args.Length > 0) {
			UnityEngine.Random.seed = int.Parse(args[0]);
		}
		Scenes.Register();
		Engine.Load("Menu");
		int frame = 0;
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames;
			if (words.Length == 0 || !int.TryParse(words[0], out frames)) {
				continue;
			}
			Input.ResetInputAxes();
			for (int i = 1; i < words.Length; i++) {
				string[] pair = words[i].Split('=');
				if (pair[0] == "mouse") {
					string[] xy = pair[1].Split(',');
					Input.mousePosition = new Vector3(Number(xy[0]), Number(xy[1]), 0);
					continue;
				}
				// A name with a space is typed with an underscore: Aim_Vertical.
				string name = pair[0].Replace('_', ' ');
				Input.SetAxis(name, pair.Length > 1 ? Number(pair[1]) : 1);
				Input.Press(name);
			}
			for (int i = 0; i < frames; i++, frame++) {
				Engine.Frame(FRAME);
			}
			Console.WriteLine(Status(frame));
		}
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static string Status(int frame) {
		string status = "frame " + frame + " scene " + Application.loadedLevelName;
		foreach (Menu menu in Engine.Live<Menu>()) {
			status += menu._controls.activeSelf ? " controls shown" : " title";
		}
		PlayerCharacter player = PlayerCharacter.instance;
		if (player != null) {
			status += " player " + player.transform.position + (player.isDead ? " dead" : " alive");
		}
		return status + " enemies " + Engine.Live<Enemy>().Count + " bullets " + Engine.Live<BulletBehavior>().Count;
	}
}
