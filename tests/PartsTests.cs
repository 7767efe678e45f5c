using System.Collections.Generic;
using System.Linq;
using Exploder2D.Demo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Parts that no scene calls, and rules that the jobs rest on, built as a scene would hold them.
/// </summary>
public class PartsTests : GameTest {
	[Fact]
	public void CooldownImageFillsOverTheTimeGiven() {
		GameObject go = new GameObject("Cooldown");
		Image image = go.AddComponent<Image>();
		VisualCooldownScript cooldown = go.AddComponent<VisualCooldownScript>();
		Engine.Frame();
		cooldown.TriggerOnCooldown(2);
		Engine.Run(1);
		Assert.InRange(image.fillAmount, 0.45f, 0.55f);
		Engine.Run(1.05f);
		Assert.Equal(1, image.fillAmount);
	}

	[Fact]
	public void MeanPosFollowsTheMeanOfItsObjects() {
		GameObject a = new GameObject("A");
		GameObject b = new GameObject("B");
		b.transform.position = new Vector3(2, 4, 0);
		meanPos mean = new GameObject("Mean").AddComponent<meanPos>();
		mean.objects = new[] { a, b };
		Engine.Run(0.1f);
		Assert.Equal(new Vector3(1, 2, 0), mean.transform.position);
		a.transform.position = new Vector3(-2, 0, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 2, 0), mean.transform.position);
	}

	[Fact]
	public void DemoRowsWrapAndBringTheirExplodedSpritesBack() {
		GameObject row = new GameObject("Row");
		row.transform.position = new Vector3(0, 1, 0);
		GameObject sprite = new GameObject("Sprite");
		sprite.transform.parent = row.transform;
		sprite.AddComponent<SpriteRenderer>();
		sprite.SetActive(false);
		MovingObjects moving = new GameObject("Moving Objects").AddComponent<MovingObjects>();
		moving.rows = new List<GameObject> { row };
		Engine.Run(0.05f);
		Assert.InRange(row.transform.position.y, 0.4f, 0.9f);
		Assert.False(sprite.activeSelf);
		Engine.Run(0.05f);
		Assert.InRange(row.transform.position.y, 21.5f, 22.5f);
		Assert.True(sprite.activeSelf);
	}

	[Fact]
	public void FactoryGivesEachOfTheFourPowerUps() {
		string[] names = Enumerable.Range(0, 100).Select(i => PowerUpFactory.GetRandomPowerUp().name).Distinct().OrderBy(n => n).ToArray();
		Assert.Equal(new[] { "ExplodePowerUp", "ShrinkPowerUp", "SlowDownPowerUp", "TriShotPowerUp" }, names);
	}

	/// <summary>
	/// On a screen of no width, at x = 2 away from the ball, every segment runs up or down, so its
	/// control points are not pushed in y: they stay on the chord, inside the screen, and the curve
	/// never turns back.
	/// </summary>
	[Fact]
	public void ControlPointsInsideTheScreenStayWhereTheyWere() {
		LoadGame(0);
		LineGenrator generator = Scenes.lineGenerator;
		for (int seed = 0; seed < 4; seed++) {
			UnityEngine.Random.InitState(seed);
			LineScript line = ((GameObject)Object.Instantiate(generator.LinePreFab)).GetComponent<LineScript>();
			line.Init(2, 2, -5, 5, 100, 1, generator.teaserPreFab, generator);
			LineRenderer drawn = line.GetComponent<LineRenderer>();
			for (int frame = 0; frame < 8 * 60 && line != null; frame++) {
				Engine.Frame();
				float[] ys = Enumerable.Range(0, drawn.positionCount).Select(i => drawn.GetPosition(i).y).ToArray();
				float direction = ys.Length > 1 && ys[ys.Length - 1] < ys[0] ? -1 : 1;
				for (int i = 1; i < ys.Length; i++)
					Assert.True((ys[i] - ys[i - 1]) * direction > -0.1f, "seed " + seed + " turns back at " + ys[i]);
			}
		}
	}
}
