using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest {
	/// <summary>
	/// Goes through the stub's FindObjectsOfType, so objects that are destroyed, queued for
	/// destruction or inactive in the hierarchy drop out of the result.
	/// </summary>
	static T[] All<T>() {
		return Object.FindObjectsOfType<T>();
	}

	/// <summary>
	/// Lines that no longer move, so that a test can place the ball beside one.
	/// </summary>
	static Vector2[] FrozenLine() {
		Vector2[] points = LiveLinePoints();
		// Setting lineTimeScale to 0 freezes the lines, so the points returned above stay where
		// the line is while the test places the ball.
		InternalGlobals.Instance.lineTimeScale = 0;
		return points;
	}

	[Fact]
	public void KeysMoveTheBallToTheScreenEdgeAndTurnItAndItsJetTrail() {
		// Chosen before the scene loads, so the ball sets up this trail when it starts.
		InternalGlobals.Instance.SetTrail("Jet Trail");
		LoadGame(0);
		// An axis of 0.3 leaves the ball at the origin after a full second, while an axis of 1
		// moves it.
		Program.Command("axis 0.3 0");
		Engine.Run(1);
		Assert.Equal(Vector3.zero, Scenes.ball.transform.position);
		Program.Command("axis 1 0");
		Engine.Run(0.5f);
		Assert.InRange(Scenes.ball.transform.position.x, 0.3f, 1.5f);
		Engine.Run(3);
		// A view 10 units tall at 1080 by 1920 is 10 × 1080 / 1920 = 5.625 units wide, so the edge
		// is 2.8125 minus half the sprite's width.
		float edge = 10f * 1080 / 1920 / 2 - Scenes.ball.GetComponent<SpriteRenderer>().bounds.size.x / 2;
		Assert.InRange(Scenes.ball.transform.position.x, edge, edge + 0.06f);
		Assert.Equal(0, Scenes.ball.transform.position.y, 3);
		float turn = Scenes.ball.transform.rotation.eulerAngles.z;
		// Held against the right edge, the ball is expected to point at about 270 degrees.
		Assert.InRange(turn, 265, 275);
		ParticleSystem jet = Scenes.ball.transform.Find("Jet Trail").GetComponent<ParticleSystem>();
		// The jet's start rotation is in radians, a quarter turn past the ball; a turn of 270
		// gives (270 + 90) × π / 180 ≈ 6.283.
		Assert.Equal((turn + 90) * Mathf.PI / 180, jet.startRotation, 3);
	}

	[Fact]
	public void TiltIsReadFromThePoseHeldAtTheStartAndATouchUsesThePowerUp() {
		Application.platform = RuntimePlatform.Android;
		// The resting pose held as the scene starts; the later tilt command differs from it only
		// by 0.2 on x, which moves the ball right while y stays at 0.
		Input.acceleration = new Vector3(0, -0.6f, -0.8f);
		LoadGame(0);
		Engine.Run(1);
		Assert.Equal(Vector3.zero, Scenes.ball.transform.position);
		Program.Command("tilt 0.2 -0.6 -0.8");
		Engine.Run(1);
		Assert.InRange(Scenes.ball.transform.position.x, 0.3f, 2);
		Assert.Equal(0, Scenes.ball.transform.position.y, 2);

		Hold<TriShotPowerUp>();
		// On Android a touch uses the held power-up, and a TriShot fires three shots.
		Program.Command("touch");
		Assert.Null(Scenes.ball.currentPowerUp);
		Assert.Equal(3, All<TriShot>().Length);
	}

	[Fact]
	public void LinesShowATeaserThenDrawEdgeToEdgeAndComeBackAfterDespawning() {
		LoadGame();
		Engine.Run(1.05f);
		LineScript first = All<LineScript>().Single();
		LineTeaserScript teaser = All<LineTeaserScript>().Single();
		Engine.Run(1);
		// About a second into the teaser it is scaled to between 0.2 and 0.3, and the line's
		// collider stays off until it is drawn.
		Assert.InRange(teaser.transform.localScale.x, 0.2f, 0.3f);
		Assert.False(first.GetComponent<EdgeCollider2D>().enabled);

		Engine.Run(1.1f);
		// Written as == null because the stub's operator treats a destroyed object as null, while
		// Assert.Null would see only the reference.
		Assert.True(teaser == null);
		LineRenderer drawn = first.GetComponent<LineRenderer>();
		Vector2[] points = first.GetComponent<EdgeCollider2D>().points;
		Assert.True(first.GetComponent<EdgeCollider2D>().enabled);
		Vector3 start = drawn.GetPosition(0);
		// A line begins on a screen edge: |x| = 2.8125 on a side or |y| = 5 on the top or bottom.
		Assert.True(Mathf.Abs(Mathf.Abs(start.x) - 2.8125f) < 1e-4f || Mathf.Abs(Mathf.Abs(start.y) - 5) < 1e-4f);
		Assert.Equal(points[points.Length - 1], (Vector2)drawn.GetPosition(drawn.positionCount - 1));

		Engine.Run(1);
		Assert.InRange(first.GetComponent<EdgeCollider2D>().points.Length, 55, 65);
		Until(() => first == null, 20);
		// The next line is due one second after the last one despawns: none appears in 0.95 s, and
		// one does by 1.05 s.
		LineScript[] before = All<LineScript>();
		Engine.Run(0.95f);
		Assert.Empty(All<LineScript>().Except(before));
		Engine.Run(0.1f);
		Assert.Single(All<LineScript>().Except(before));
	}

	[Fact]
	public void TouchingALiveLineExplodesTheBallAndEndsTheGame() {
		LoadGame();
		// Holding a power-up first lets the test check that dying clears it and hides its icon.
		Hold<TriShotPowerUp>();
		KillBall();
		Assert.False(Scenes.ball.gameObject.activeSelf);
		Assert.Contains("vibrate", output.ToString());
		Assert.False(Scenes.spawner.powerUpIconUI.activeSelf);
		Assert.True(Scenes.ball.currentPowerUp == null);
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(Scenes.gameOverCanvas.activeSelf);
		int score = int.Parse(Scenes.scoreText.text);
		Assert.True(score > 0);
		// The final score is paid out as coins, and the extra two seconds show that it no longer
		// counts up.
		Assert.Equal(score, InternalGlobals.Instance.GetCoins());
		Engine.Run(2);
		Assert.Equal(score.ToString(), Scenes.scoreText.text);
	}

	[Fact]
	public void ScoreCountsTheSecondsSurvived() {
		LoadGame(0);
		// Whole seconds survived: 3.1 s shows "3", and two more seconds show "5".
		Engine.Run(3.1f);
		Assert.Equal("3", Scenes.scoreText.text);
		Engine.Run(2);
		Assert.Equal("5", Scenes.scoreText.text);
	}

	[Fact]
	public void PowerUpsSpawnDespawnAndAreHeldWhenTouched() {
		LoadGame(0);
		// No power-up exists before 2.9 s, and one appears within the next 3.2 s.
		Engine.Run(2.9f);
		Assert.Empty(All<PowerUp>());
		Until(() => All<PowerUp>().Length == 1, 3.2f);
		PowerUp untouched = All<PowerUp>()[0];
		Assert.InRange(untouched.transform.position.x, -2.8f, 2.8f);
		Assert.InRange(untouched.transform.position.y, -5f, 5f);
		Until(() => untouched == null, 8.6f);

		Until(() => All<PowerUp>().Length == 1, 6.1f);
		PowerUp touched = All<PowerUp>()[0];
		// Moving the ball onto the power-up and running one frame is enough to pick it up, set the
		// icon and play the pickup sound at a pitch between 1 and 1.4.
		Scenes.ball.transform.position = touched.transform.position;
		Engine.Frame();
		Assert.Same(touched, Scenes.ball.currentPowerUp);
		Assert.True(Scenes.spawner.powerUpIconUI.activeSelf);
		Assert.Same(touched.powerUpSprite, Scenes.spawner.powerUpIconUI.GetComponent<Image>().sprite);
		AudioSource pickup = Scenes.spawner.GetComponent<AudioSource>();
		Assert.True(pickup.isPlaying);
		Assert.InRange(pickup.pitch, 1, 1.4f);

		Hold<ExplodePowerUp>();
		Engine.Run(3.1f);
		Assert.True(touched == null);
	}

	[Fact]
	public void ExplodeKillsTheLinesInItsBlastAndTheyComeBackLater() {
		LoadGame(1);
		Vector2[] points = FrozenLine();
		Vector2 near = points[points.Length / 2];
		ExplodePowerUp power = Hold<ExplodePowerUp>();
		// The first spot 0.2 away from the line's middle point, up, right, down or left, that has
		// no collider within 0.1, so the ball is not touching the line when it explodes.
		Scenes.ball.transform.position = new[] { Vector2.up, new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0) }
			.Select(d => near + d * 0.2f).First(p => Physics2D.OverlapCircleAll(p, 0.1f).Length == 0);
		Engine.Frame();
		Press();
		// The blast tags the line "DeadLine" and uses up the power-up; the line is gone within a
		// further 0.5 s, and a new one comes after 4.5 to 5.1 s more.
		Engine.Run(0.45f);
		LineScript line = All<LineScript>().Single();
		Assert.Equal("DeadLine", line.tag);
		Assert.True(power == null);
		Engine.Run(0.5f);
		Assert.True(line == null);
		Engine.Run(4.5f);
		Assert.Empty(All<LineScript>());
		Engine.Run(0.6f);
		Assert.Single(All<LineScript>());
	}

	[Fact]
	public void TriShotFiresThreeShotsThatKillALineAndLeaveAPassingHitEffect() {
		LoadGame(1);
		// Spots from where the straight shot's first step, 0.33 up, ends on a point of the line.
		System.Func<Vector2[], System.Collections.Generic.IEnumerable<Vector2>> spots = points => points.Select(p => p - Vector2.up * 0.33f)
			.Where(p => Mathf.Abs(p.x) < 2.5f && p.y > -4.5f && Physics2D.OverlapCircleAll(p, 0.15f).Length == 0);
		Until(() => spots(LiveLinePoints()).Any(), 8);
		Vector2[] line = FrozenLine();
		Hold<TriShotPowerUp>();
		Scenes.ball.transform.position = spots(line).First();
		Engine.Frame();
		Press();
		// Atan2(x, y) measures from straight up, so the three shots spread at -30, 0 and 30
		// degrees.
		float[] angles = All<TriShot>().Select(s => Mathf.Atan2(s.GetComponent<Rigidbody2D>().velocity.x, s.GetComponent<Rigidbody2D>().velocity.y) * Mathf.Rad2Deg).OrderBy(a => a).ToArray();
		Assert.Equal(new[] { -30f, 0f, 30f }, angles.Select(a => (float)System.Math.Round(a)));
		Engine.Run(0.2f);
		Assert.Equal("DeadLine", All<LineScript>().Single().tag);
		Assert.Single(All<TriShotHitEffectScript>());
		Engine.Run(2);
		Assert.Empty(All<TriShotHitEffectScript>());
		Assert.NotEmpty(All<TriShot>());
		Engine.Run(1);
		Assert.Empty(All<TriShot>());
	}

	[Fact]
	public void ShrinkHalvesTheBallForThreeSecondsThenBringsItBack() {
		LoadGame(0);
		Engine.Frame();
		Vector3 size = Scenes.ball.transform.localScale;
		Hold<ShrinkPowerUp>();
		Press();
		Engine.Run(0.25f);
		// Half size by 0.25 s after the press, and the original size once the three seconds have
		// passed.
		Assert.Equal(size * 0.5f, Scenes.ball.transform.localScale);
		Engine.Run(3.2f);
		Assert.Equal(size, Scenes.ball.transform.localScale);
	}

	[Fact]
	public void SlowDownIsRefusedWhileCastingThenSlowsLinesAndHeatsTheScreenAndComesBack() {
		LoadGame(0);
		Hold<ShrinkPowerUp>();
		Press();
		SlowDownPowerUp slowDown = Hold<SlowDownPowerUp>();
		// Refused while Shrink is casting: the slow-down stays held and lines keep their full time
		// scale.
		Press();
		Assert.Same(slowDown, Scenes.ball.currentPowerUp);
		Assert.Equal(1, InternalGlobals.Instance.lineTimeScale);

		Engine.Run(3.5f);
		Assert.False(InternalGlobals.Instance.CastingPowerUp);
		Press();
		Assert.True(InternalGlobals.Instance.CastingPowerUp);
		float lowest = 1;
		// 4.2 × 60 = 252 frames; the heat wave peaks at 0.01 at frame 60, about one second in, and
		// line time drops to 0.25 at its lowest, then everything returns to normal.
		for (int i = 0; i < 4.2f * 60; i++) {
			Engine.Frame();
			Assert.InRange(InternalGlobals.Instance.heatWaveMagnitude, 0, 0.01f);
			lowest = System.Math.Min(lowest, InternalGlobals.Instance.lineTimeScale);
			if (i == 60)
				Assert.Equal(0.01f, InternalGlobals.Instance.heatWaveMagnitude);
		}
		Assert.Equal(0.25f, lowest);
		Assert.Equal(1, InternalGlobals.Instance.lineTimeScale);
		Assert.Equal(0, InternalGlobals.Instance.heatWaveMagnitude);
		Assert.False(InternalGlobals.Instance.CastingPowerUp);
	}
}
