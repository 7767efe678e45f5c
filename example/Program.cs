// The start: does the engine's part. Builds the scenes, reads the player's commands from standard
// input, one a line, runs the frames and prints what the screen shows after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		Application.platform = args.Contains("--android") ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
		int seed = Array.IndexOf(args, "--seed");
		if (seed >= 0)
			UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
		PlayerPrefs.Open(Path.Combine(Environment.CurrentDirectory, "playerprefs.txt"));
		Scenes.Start();
		Console.WriteLine(Status());

		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) {
				Command(line);
				Console.WriteLine(Status());
			}
		}
	}

	/// <summary>
	/// wait S, axis H V, space, tilt X Y Z, touch, play, trail NAME, quality N, rate, slide. Each
	/// but wait runs one frame after it.
	/// </summary>
	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0]) {
			case "wait":
				Engine.Run(Number(words[1]));
				return;
			case "axis":
				Input.axes["Horizontal"] = Number(words[1]);
				Input.axes["Vertical"] = Number(words[2]);
				break;
			case "space":
				Input.keysDown.Add(KeyCode.Space);
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				break;
			case "touch":
				Input.touches = new Touch[] { new Touch { phase = TouchPhase.Began } };
				break;
			case "play":
				if (Engine.scene == "Game" && !Scenes.gameOverCanvas.activeSelf)
					return;
				Scenes.menu.PlayGame();
				UnityEngine.Object.FindObjectOfType<AdsScript>().ShowAd();
				break;
			case "trail":
				if (Engine.scene == "MainMenu")
					Scenes.trailManager.TrailClick(string.Join(" ", words.Skip(1)));
				break;
			case "quality":
				if (Engine.scene == "MainMenu") {
					Dropdown dropdown = Scenes.quality.GetComponent<Dropdown>();
					dropdown.value = int.Parse(words[1]);
					Scenes.quality.OnValueChanged(dropdown);
				}
				break;
			case "rate":
				if (Engine.scene == "MainMenu")
					Scenes.rateMe.OnRateMeButtonClick();
				break;
			case "slide":
				if (Engine.scene == "MainMenu")
					Scenes.slideButton.Slide();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		Engine.Frame();
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	public static string Status() {
		CanvasGroup overlay = Scenes.menu.fadeTexture.GetComponent<CanvasGroup>();
		string fade = Scenes.menu.fadeTexture.activeSelf ? overlay.alpha.ToString("F2") : "hidden";
		if (Engine.scene == "MainMenu") {
			TrailToggleManager trails = Scenes.trailManager;
			string labels = string.Join(", ", trails.buttons.Select(b =>
				b.transform.Find("Text").GetComponent<Text>().text + (b.color.Equals(trails.selected) ? " (chosen)" : "")));
			return string.Format("[MainMenu] trails: {0} | {1} | quality {2} | overlay {3}",
				labels, trails.coinsText.text.Replace("\n", " "), Scenes.quality.GetComponent<Dropdown>().value, fade);
		}
		BallMovement ball = Scenes.ball;
		string lines = UnityEngine.Object.FindObjectsOfType<LineScript>().Count(l => l.tag == "Line" && l.GetComponent<EdgeCollider2D>().enabled).ToString();
		string field = string.Join(" ", UnityEngine.Object.FindObjectsOfType<PowerUp>()
			.Where(p => p.GetComponent<CircleCollider2D>().enabled).Select(p => p.GetType().Name));
		return string.Format("[Game] ball {0} | live lines {1} | field {2} | held {3} | score {4}{5} | overlay {6}",
			ball.gameObject.activeSelf ? ball.transform.position.ToString() : "exploded", lines,
			field.Length > 0 ? field : "none", ball.currentPowerUp != null ? ball.currentPowerUp.GetType().Name : "none",
			Scenes.scoreText.text, Scenes.gameOverCanvas.activeSelf ? " | GAME OVER: play to retry" : "", fade);
	}
}
