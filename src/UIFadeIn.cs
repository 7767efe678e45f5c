/*
 * On start, shows its Image and lowers alpha from 1 to 0 over fadeInSpeed seconds, then hides the
 * Image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIFadeIn : MonoBehaviour {

    public float fadeInSpeed = 1.0f;

	// Use this for initialization
	void Start () {
        FadeIn();
	}

    public void FadeIn()
    {
        StartCoroutine(FadeIn(fadeInSpeed));
    }

    private IEnumerator FadeIn(float timeForFade)
    {
        Image rend = GetComponent<Image>();
        rend.enabled = true;
        float fadeTime = 0;

        while (fadeTime < timeForFade)
        {
            yield return null;
            //Update timer and set alpha
            fadeTime += Time.deltaTime;
            // Alpha is the remaining fraction: with 1 second total and 0.25 elapsed, alpha is
            // 0.75.
            rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, (timeForFade - fadeTime) / timeForFade);
        }
        // Forces full transparency whatever the last frame's step left.
        rend.color = Color.clear;
        rend.enabled = false;
    }
}
