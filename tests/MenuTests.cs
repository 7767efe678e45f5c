/*
 * Drives the MainMenu scene, where each fact begins because the GameTest base starts the program
 * afresh. Facts send commands with Program.Command or call scripts such as AdsScript and CamScript
 * directly, then run frames and check fades, scene changes, ads, the trail shop, the saved
 * quality, the store link, the slide button and the camera material.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	static T Find<T>() {
		return Object.FindObjectOfType<T>();
	}

	[Fact]
	public void MenuOpensWithFades() {
		// Set to off values first, so the asserts show that loading the menu restores full speed
		// and keeps the screen awake.
		Time.timeScale = 0;
		Screen.sleepTimeout = 0;
		SceneManager.LoadScene("MainMenu");
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Engine.Run(0.2f);
		// At 0.2 s the intro is about half faded in and the fade cover about 0.8; by 1.1 s the
		// intro is fully shown and the cover and fade image are turned off.
		Assert.InRange(Find<IntroCanvasScript>().GetComponent<CanvasGroup>().alpha, 0.4f, 0.6f);
		Assert.InRange(Scenes.menu.fadeTexture.GetComponent<CanvasGroup>().alpha, 0.7f, 0.9f);
		Image fadeImage = Find<UIFadeIn>().GetComponent<Image>();
		Assert.InRange(fadeImage.color.a, 0.7f, 0.9f);
		Engine.Run(0.9f);
		Assert.Equal(1, Find<IntroCanvasScript>().GetComponent<CanvasGroup>().alpha);
		Assert.False(Scenes.menu.fadeTexture.activeSelf);
		Assert.False(fadeImage.enabled);
	}

	[Fact]
	public void PlayLoadsGameAndRetryStartsAgainAtFullSpeed() {
		// Play sounds a click and fades out; the Game scene loads after more than 0.3 s and within
		// 0.5 s.
		Program.Command("play");
		Assert.True(Scenes.menu.clickSound.isPlaying);
		Engine.Run(0.3f);
		Assert.Equal("MainMenu", Engine.scene);
		Assert.InRange(Scenes.menu.fadeTexture.GetComponent<CanvasGroup>().alpha, 0.7f, 0.9f);
		Engine.Run(0.2f);
		Assert.Equal("Game", Engine.scene);

		BallMovement firstBall = Scenes.ball;
		KillBall();
		Assert.Equal(0.4f, Time.timeScale);
		// Play from the game-over screen builds a new ball and returns time from 0.4 to full
		// speed.
		Program.Command("play");
		Engine.Run(1.1f);
		Assert.NotSame(firstBall, Scenes.ball);
		Assert.True(Scenes.ball.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EveryThirdPlayShowsAnAdUnlessAdFree() {
		AdsScript ads = Find<AdsScript>();
		Program.Command("play");
		Engine.Run(0.5f);
		// The same AdsScript is still found after the Game scene loads. After play, the second
		// direct ShowAd call is the first one that prints "ad shown".
		Assert.Same(ads, Find<AdsScript>());
		ads.ShowAd();
		Assert.DoesNotContain("ad shown", output.ToString());
		ads.ShowAd();
		Assert.Contains("ad shown", output.ToString());

		// Clears the captured output, so the next check sees only what the ad-free calls print.
		output.GetStringBuilder().Clear();
		InternalGlobals.Instance.isAdFree = true;
		ads.ShowAd();
		ads.ShowAd();
		ads.ShowAd();
		Assert.DoesNotContain("ad shown", output.ToString());
	}

	[Fact]
	public void TrailsAreBoughtForFourHundredCoinsAndChosen() {
		TrailToggleManager shop = Scenes.trailManager;
		Text fireLabel = shop.buttons[2].transform.Find("Text").GetComponent<Text>();
		Assert.Equal(shop.selected, shop.buttons[0].color);
		Assert.Equal("BUY FOR 400", fireLabel.text);

		Program.Command("trail Fire Trail");
		// Without coins the purchase does nothing: the label still offers the trail and the button
		// stays unselected.
		Assert.Equal("BUY FOR 400", fireLabel.text);
		Assert.Equal(shop.unselected, shop.buttons[2].color);

		InternalGlobals.Instance.AddCoins(450);
		Program.Command("trail Fire Trail");
		// 450 coins minus the 400 price leaves 50, and the bought trail becomes the selected one.
		Assert.Equal("COINS:\n50", shop.coinsText.text);
		Assert.Equal("FIRE TRAIL", fireLabel.text);
		Assert.Equal(shop.selected, shop.buttons[2].color);
		Assert.Equal(shop.unselected, shop.buttons[0].color);

		Program.Command("trail Line Trail");
		Program.Command("trail Fire Trail");
		// Choosing a trail that is already owned costs nothing.
		Assert.Equal(50, InternalGlobals.Instance.GetCoins());

		LoadGame();
		Engine.Frame();
		Assert.True(Scenes.ball.transform.Find("Fire Trail").gameObject.activeSelf);
		Assert.False(Scenes.ball.transform.Find("Line Trail").gameObject.activeSelf);
	}

	[Fact]
	public void QualityIsSavedAndRestored() {
		Dropdown dropdown = Scenes.quality.GetComponent<Dropdown>();
		// A fresh start uses quality 2 for the saved value, the anti-aliasing and the dropdown.
		Assert.Equal(2, PlayerPrefs.GetInt("Quality", 0));
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.Equal(2, dropdown.value);

		Program.Command("quality 4");
		Assert.Equal(4, QualitySettings.antiAliasing);
		SceneManager.LoadScene("MainMenu");
		Engine.Frame();
		// Zeroed after the reload, yet the next frame shows 4 again, so the menu reapplies the
		// saved quality as it starts.
		QualitySettings.antiAliasing = 0;
		Engine.Frame();
		Assert.Equal(4, Scenes.quality.GetComponent<Dropdown>().value);
		Assert.Equal(4, QualitySettings.antiAliasing);
	}

	[Fact]
	public void RateMeOpensTheStore() {
		Program.Command("rate");
		Assert.True(Scenes.rateMe.clickSound.isPlaying);
		Assert.Contains("open URL: market://details?id=", output.ToString());
	}

	[Fact]
	public void SlideButtonSlidesInRealTimeAndIgnoresPressesWhileMoving() {
		SlideInOutButtonScript slide = Scenes.slideButton;
		Time.timeScale = 0.5f;
		Program.Command("slide");
		Engine.Run(0.25f);
		// With the game at half speed the button still covers most of its 200-unit move in 0.25 s,
		// and the press made while it moves is ignored.
		Assert.InRange(slide.transform.position.y, 80, 140);
		Program.Command("slide");
		Engine.Run(0.25f);
		Assert.Equal(new Vector3(0, 200, 0), slide.transform.position);
		Assert.Equal(new Vector3(100, 200, 0), slide.panel.transform.position);
		Assert.Equal(180, slide.transform.rotation.eulerAngles.z, 2);
		// Once slid out, the button is turned 180 degrees and the in-button shows while this one's
		// image is hidden; a third press slides it back in half a second.
		Assert.Equal(1, slide.inButton.GetComponent<Image>().color.a);
		Assert.Equal(0, slide.GetComponent<Image>().color.a);

		Program.Command("slide");
		Engine.Run(0.5f);
		Assert.Equal(Vector3.zero, slide.transform.position);
		Assert.Equal(Vector3.zero, slide.transform.rotation.eulerAngles);
		Assert.Equal(1, slide.GetComponent<Image>().color.a);
	}

	[Fact]
	public void CameraMaterialTakesTheChosenColourAndTheHeatWave() {
		CamScript cam = Scenes.cam;
		Material material = cam.material;
		// The material starts at brightness 1, and its colour keeps changing while random fading
		// is on.
		Assert.Equal(1, material.GetFloat("_Brightness"));
		Color before = material.GetColor("_Color");
		Engine.Run(2);
		Assert.NotEqual(before, material.GetColor("_Color"));

		cam.randomFade = false;
		// With random fading off, the chosen colour is set exactly, and the heat-wave magnitude is
		// copied into _EffectMagnitude on the next frame.
		cam.SelectColor(3);
		InternalGlobals.Instance.heatWaveMagnitude = 0.005f;
		Engine.Frame();
		Assert.Equal(cam.colors[3], material.GetColor("_Color"));
		Assert.Equal(0.005f, material.GetFloat("_EffectMagnitude"));
	}
}
