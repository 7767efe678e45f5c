/*
 * Runs the menu scene's fades. It fades a full-screen overlay out on start; when play is chosen,
 * it plays a click, fades the overlay back in and loads the Game scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class MainMenuInitialization : MonoBehaviour {

	public AudioSource clickSound;
	public GameObject fadeTexture;

	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Sets time to normal speed, since both fades step by Time.deltaTime and would never
		// finish at a scale of 0.
		Time.timeScale = 1;
	}

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(FadeIn(1f));
	}

	public void PlayGame()
	{
		clickSound.Play();
		StartCoroutine(FadeOut(0.4f));
	}

	private IEnumerator FadeOut(float timeForFade)
	{
		fadeTexture.SetActive(true);
		CanvasGroup fadeGroup = fadeTexture.GetComponent<CanvasGroup>();
		
		float fadeTime = 0;
		while (fadeTime < timeForFade)
		{
			yield return null;
			fadeTime += Time.deltaTime;
			fadeGroup.alpha = fadeTime/timeForFade;
		}
		fadeGroup.alpha = 1;
		
		SceneManager.LoadScene("Game");
	}
	
	private IEnumerator FadeIn(float timeForFade)
	{
		CanvasGroup fadeGroup = fadeTexture.GetComponent<CanvasGroup>();
		
		float fadeTime = 0;
		while (fadeTime < timeForFade)
		{
			yield return null;
			fadeTime += Time.deltaTime;
			fadeGroup.alpha = (timeForFade-fadeTime)/timeForFade;
		}

		// The overlay is disabled after the fade so it no longer covers the menu.
		fadeTexture.SetActive(false);
	}
}
