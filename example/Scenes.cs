// The two scenes and the prefabs, built in code with the game's classes as a Unity scene would hold
// them. The art is a blank placeholder.
using System.Linq;
using Exploder2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Start builds the prefabs once and registers the two scene builders by name; each builder then
/// fills the static fields below with the objects it makes, so code reading them sees the most
/// recently built scene.
/// </summary>
public static class Scenes {
	/// <summary>
	/// These strings serve as the menu's button labels, in this order, and as the names of the
	/// ball's trail children, and BuildGame matches "Jet Trail" by its exact text.
	/// </summary>
	public static readonly string[] trails = { "Line Trail", "Puff Trail", "Fire Trail", "Tyre Trail", "Pixel Trail", "Jet Trail" };

	// The current scene's objects that the commands and the status line reach.
	public static MainMenuInitialization menu;
	public static TrailToggleManager trailManager;
	public static QualityScript quality;
	public static RateMe rateMe;
	public static SlideInOutButtonScript slideButton;
	public static CamScript cam;
	public static BallMovement ball;
	public static LineGenrator lineGenerator;
	public static PowerUpSpawner spawner;
	public static Text scoreText;
	public static GameObject gameOverCanvas;

	/// <summary>
	/// These prefabs are made only in Start, and BuildGame reads them, so Start must run before the
	/// Game scene is loaded.
	/// </summary>
	static GameObject linePreFab;
	static GameObject teaserPreFab;
	static GameObject explosionPreFab;

	/// <summary>
	/// Registers the prefabs and the scenes, then opens the menu.
	/// </summary>
	public static void Start() {
		// This fixes a portrait screen; with the camera's orthographic size of 5 the view is 10
		// units tall and 10 × 1080 / 1920 = 5.625 units wide.
		Screen.width = 1080;
		Screen.height = 1920;

		GameObject hitEffect = Engine.Prefab("TriShot Hit Effect");
		hitEffect.AddComponent<SpriteRenderer>();
		hitEffect.AddComponent<TriShotHitEffectScript>();

		GameObject shot = Engine.Prefab("TriShot");
		shot.transform.localScale = new Vector3(0.05f, 0.05f, 1);
		shot.AddComponent<SpriteRenderer>();
		shot.AddComponent<CircleCollider2D>();
		// A light shot: TriShotPowerUp's force of 10 sends it at 10 units a second; at the default
		// mass of 1 it would crawl at 0.2.
		shot.AddComponent<Rigidbody2D>().mass = 0.02f;
		// The hit effect is built first so that every shot prefab can point at it.
		shot.AddComponent<TriShot>().explosion = hitEffect;

		explosionPreFab = Engine.Prefab("Explosion");
		explosionPreFab.AddComponent<SpriteRenderer>();

		teaserPreFab = Engine.Prefab("Teaser");
		teaserPreFab.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		teaserPreFab.AddComponent<SpriteRenderer>();
		teaserPreFab.AddComponent<LineTeaserScript>();

		linePreFab = Engine.Prefab("Line");
		linePreFab.tag = "Line";
		linePreFab.AddComponent<LineRenderer>();
		linePreFab.AddComponent<EdgeCollider2D>().enabled = false;
		linePreFab.AddComponent<LineScript>();

		// Each call below makes a power-up prefab and also registers it in Engine.resources, which
		// is how GameTest.Hold can load it later by the type's name.
		PowerUpPreFab<ExplodePowerUp>().explosionPreFab = explosionPreFab;
		PowerUpPreFab<TriShotPowerUp>().triShotPreFab = shot;
		SlowDownPowerUp slowDown = PowerUpPreFab<SlowDownPowerUp>();
		slowDown.slowDownClip = new AudioClip();
		slowDown.speedUpClip = new AudioClip();
		PowerUpPreFab<ShrinkPowerUp>();

		Engine.scenes["MainMenu"] = BuildMainMenu;
		Engine.scenes["Game"] = BuildGame;
		SceneManager.LoadScene("MainMenu");
		// The first frame builds the scene; the second starts it.
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// The prefab, its sprite and its resource entry are all named after the type T, so a type name
	/// is enough to look up or recognise each power-up.
	/// </summary>
	static T PowerUpPreFab<T>() where T : PowerUp, new() {
		GameObject go = Engine.Prefab(typeof(T).Name);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<AudioSource>();
		T powerUp = go.AddComponent<T>();
		powerUp.powerUpSprite = new Sprite { name = typeof(T).Name };
		Engine.resources[go.name] = go;
		return powerUp;
	}

	/// <summary>
	/// With no parent given, the object is left at the top of the scene.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The camera, and MainMenuInitialization with its click sound and its "Fade" overlay.
	/// </summary>
	static void BuildCommon() {
		// Both scenes call this first, so the camera, CamScript and the menu object exist before
		// any scene-specific part is built.
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5;
		cam = camera.AddComponent<CamScript>();
		cam.material = new Material();
		cam.colors = new Color[] { new Color(0.2f, 0.6f, 1f), new Color(1f, 0.4f, 0.4f), new Color(0.4f, 1f, 0.5f), new Color(0.8f, 0.5f, 1f) };
		cam.brightness = 1;
		// The random fades run only with it on.
		cam.randomFade = true;

		GameObject fade = Make("Fade");
		fade.AddComponent<CanvasGroup>();
		// The click sound is an AudioSource on the menu's own object, and RateMe shares that same
		// source instead of having its own.
		menu = Make("Main Menu Initialization").AddComponent<MainMenuInitialization>();
		menu.clickSound = menu.gameObject.AddComponent<AudioSource>();
		menu.fadeTexture = fade;
	}

	static void BuildMainMenu() {
		BuildCommon();

		GameObject intro = Make("Intro Canvas");
		intro.AddComponent<CanvasGroup>().alpha = 0;
		intro.AddComponent<IntroCanvasScript>();

		GameObject fadeImage = Make("Fade Image");
		fadeImage.AddComponent<Image>();
		fadeImage.AddComponent<UIFadeIn>();

		GameObject panel = Make("Trail Panel");
		panel.AddComponent<RectTransform>();
		trailManager = panel.AddComponent<TrailToggleManager>();
		// Both colours default to clear, which would hide the highlight.
		trailManager.unselected = Color.white;
		trailManager.selected = new Color(1f, 0.8f, 0f);
		// Each button is an Image with a Text child that shows the trail's name, and the buttons
		// array keeps the order of trails.
		trailManager.buttons = trails.Select(trail => {
			GameObject button = Make(trail + " Button", panel);
			Make("Text", button).AddComponent<Text>().text = trail;
			return button.AddComponent<Image>();
		}).ToArray();
		// The coins label sits inside the trail panel, next to the buttons it belongs to.
		trailManager.coinsText = Make("Coins", panel).AddComponent<Text>();

		GameObject dropdown = Make("Quality");
		dropdown.AddComponent<Dropdown>();
		quality = dropdown.AddComponent<QualityScript>();

		rateMe = Make("Rate Me").AddComponent<RateMe>();
		rateMe.clickSound = menu.clickSound;

		GameObject slidePanel = Make("Slide Panel");
		slidePanel.transform.position = new Vector3(100, 0, 0);
		GameObject inButton = Make("In Button");
		inButton.AddComponent<Image>();
		GameObject slide = Make("Slide Button");
		slide.AddComponent<Image>();
		slideButton = slide.AddComponent<SlideInOutButtonScript>();
		slideButton.panel = slidePanel;
		slideButton.inButton = inButton;
		// At the default, zero, the button would not move.
		slideButton.shownPosition = new Vector3(0, 200, 0);

		Make("Ads").AddComponent<AdsScript>();
	}

	static void BuildGame() {
		// The shared camera and menu come first, followed by the game canvas that the ball and the
		// spawner need to reference.
		BuildCommon();

		GameObject gameCanvas = Make("Game Canvas");
		scoreText = Make("Score", gameCanvas).AddComponent<Text>();
		GameObject powerUpIcon = Make("Power Up Icon", gameCanvas);
		powerUpIcon.AddComponent<Image>();
		powerUpIcon.SetActive(false);
		GameObject cooldown = Make("Cooldown", gameCanvas);
		cooldown.AddComponent<Image>();
		VisualCooldownScript visCooldown = cooldown.AddComponent<VisualCooldownScript>();
		// Its Retry button is the "play" command.
		gameOverCanvas = Make("Game Over Canvas");
		gameOverCanvas.SetActive(false);

		ScoreManager scoreManager = Make("Score Manager").AddComponent<ScoreManager>();
		scoreManager.scoreText = scoreText;

		GameObject exploder = Make("Exploder");
		Exploder2DObject exploder2D = exploder.AddComponent<Exploder2DObject>();
		// The exploder is built switched off and is only reached through the ball's exploder
		// reference.
		exploder.SetActive(false);

		GameObject player = Make("Ball");
		player.tag = "Player";
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<CircleCollider2D>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<AudioSource>();
		// Every trail becomes a hidden child of the ball named exactly like its entry in trails,
		// but only "Jet Trail" is given a particle system and a script.
		foreach (string trail in trails) {
			GameObject child = Make(trail, player);
			child.SetActive(false);
			if (trail == "Jet Trail") {
				child.AddComponent<ParticleSystem>();
				child.AddComponent<JetTrailScript>();
			}
		}
		// The projectile point sits one unit above the ball in the ball's own space, so it follows
		// the ball as it moves and turns.
		Make("Projectile Point", player).transform.localPosition = new Vector3(0, 1, 0);
		// BallMovement is added only after the trail children and the projectile point exist.
		ball = player.AddComponent<BallMovement>();
		// At the default of 1 the ball crawls at a quarter of a unit a second.
		ball.speed = 10;
		ball.exploder = exploder2D;
		ball.gameCanvas = gameCanvas;
		ball.gameOverCanvas = gameOverCanvas;
		ball.scoreManager = scoreManager;
		ball.powerUpIconUI = powerUpIcon;
		ball.visCooldown = visCooldown;
		ball.explosion = explosionPreFab;

		lineGenerator = Make("Line Generator").AddComponent<LineGenrator>();
		lineGenerator.LinePreFab = linePreFab;
		lineGenerator.teaserPreFab = teaserPreFab;

		// The spawner shares the power-up icon with the ball and is told which object is the
		// player.
		GameObject spawnerObject = Make("Power Up Spawner");
		spawnerObject.AddComponent<AudioSource>();
		spawner = spawnerObject.AddComponent<PowerUpSpawner>();
		spawner.powerUpIconUI = powerUpIcon;
		spawner.player = player;
	}
}
