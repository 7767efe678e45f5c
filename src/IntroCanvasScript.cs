/*
 * Fades the attached CanvasGroup in from transparent to opaque over 0.4 seconds when the object
 * starts.
 */
using UnityEngine;
using System.Collections;

public class IntroCanvasScript : MonoBehaviour 
{
	void Start () 
	{
        StartCoroutine (FadeIn (0.4f));
	}

    IEnumerator FadeIn(float time)
    {
        CanvasGroup canvas = GetComponent<CanvasGroup>();
        float elapsedTime = 0.0f;
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            canvas.alpha = elapsedTime / time;
            yield return null; 
        }
        // The last frame can push elapsed past time, so alpha is set to exactly 1.
        canvas.alpha = 1;
    }
}
