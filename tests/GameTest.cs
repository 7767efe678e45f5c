using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh, through example/'s scenes, on the engine stand-in.
/// </summary>
public abstract class GameTest {
	protected readonly StringWriter output = new StringWriter();

	protected GameTest() {
		Engine.Reset();
		InternalGlobals.Instance = new InternalGlobals();
		Application.platform = RuntimePlatform.WindowsEditor;
		UnityEngine.Random.InitState(7);
		Console.SetOut(output);
		Scenes.Start();
	}

	/// <summary>
	/// Builds the Game scene; its scripts start on the next frame.
	/// </summary>
	protected static void LoadGame(int lineLimit = 4) {
		SceneManager.LoadScene("Game");
		Engine.Frame();
		Scenes.lineGenerator.currentLineLimit = lineLimit;
	}

	protected static void Until(Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds * 60 && !condition(); i++)
			Engine.Frame();
		Assert.True(condition());
	}

	protected static Vector2[] LiveLinePoints() {
		Until(() => LiveLines().Any(), 8);
		return LiveLines().First().GetComponent<EdgeCollider2D>().points;
	}

	protected static LineScript[] LiveLines() {
		return UnityEngine.Object.FindObjectsOfType<LineScript>()
			.Where(l => l.tag == "Line" && l.GetComponent<EdgeCollider2D>().points.Length > 20).ToArray();
	}

	/// <summary>
	/// A power-up from Resources, as the spawner makes it, put where the ball picks it up.
	/// </summary>
	protected static T Hold<T>() where T : PowerUp {
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(typeof(T).Name, typeof(GameObject)));
		go.GetComponent<PowerUp>().AddPowerUpListener(Scenes.spawner);
		go.transform.position = Scenes.ball.transform.position;
		Engine.Run(0.05f);
		Assert.Same(go.GetComponent<T>(), Scenes.ball.currentPowerUp);
		return go.GetComponent<T>();
	}

	protected static void Press() {
		Program.Command("space");
	}

	protected static void KillBall() {
		Scenes.ball.transform.position = LiveLinePoints().OrderBy(p => p.magnitude).First();
		Engine.Run(0.1f);
	}
}
