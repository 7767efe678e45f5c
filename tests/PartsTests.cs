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
	/// On a screen of no width, with the ball switched off, the generator's lines run up or down, so their
	/// control points are not pushed in y: they stay on the chord, inside the screen, and the curve
	/// never turns back.
	/// </summary>
	[Fact]
	public void ControlPointsInsideTheScreenStayWhereTheyWere() {
		Screen.width = 0;
		LoadGame(0);
		LineGenrator generator = Scenes.lineGenerator;
		generator.numberOfBounces = 1;
		generator.currentSpeed = 100;
		Scenes.ball.gameObject.SetActive(false);
		generator.OnLineDeSpawned();
		HashSet<LineScript> seen = new HashSet<LineScript>();
		for (int frame = 0; frame < 20 * 60; frame++) {
			Engine.Frame();
			foreach (LineScript line in Object.FindObjectsOfType<LineScript>().Where(l => l.tag == "Line")) {
				seen.Add(line);
				LineRenderer drawn = line.GetComponent<LineRenderer>();
				float[] ys = Enumerable.Range(0, drawn.positionCount).Select(i => drawn.GetPosition(i).y).ToArray();
				float direction = ys.Length > 1 && ys[ys.Length - 1] < ys[0] ? -1 : 1;
				for (int i = 1; i < ys.Length; i++)
					Assert.True((ys[i] - ys[i - 1]) * direction > -0.1f, "line " + seen.Count + " turns back at " + ys[i]);
			}
		}
		Assert.True(seen.Count >= 3, seen.Count + " lines");
	}
}
