/*
 * Shows a short marker where a line will start. The sprite fades in over 0.4 seconds while
 * shrinking to zero over 2 seconds, and then the script tells its listener and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class LineTeaserScript : MonoBehaviour {
	ILineTeaserFinishedListener listener;



	public void Init(ILineTeaserFinishedListener teaserListener)
	{
		listener = teaserListener;

		StartCoroutine(FadeIn(0.4f));
		StartCoroutine(Shrink(2f));

	}

	IEnumerator FadeIn(float time)
	{
		SpriteRenderer rend = GetComponent<SpriteRenderer>();
		float fadeTime = 0;

		while (fadeTime < time)
		{
			yield return null;
			fadeTime += Time.deltaTime;

			rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, fadeTime / time);
		}
		rend.color = new Color(rend.color.r, rend.color.g,rend.color.b, 1);
	}

	IEnumerator Shrink(float time)
	{
		float fadeTime = 0;
		// The starting x scale, so the shrink works from the prefab's size; at 1 of 2 seconds the
		// scale is half of it.
		float multiplier = transform.localScale.x;
		while (fadeTime < time)
		{
			yield return null;
			fadeTime += Time.deltaTime;

			float scaler = ((time-fadeTime) / time)*multiplier;
			transform.localScale = new Vector3(scaler,scaler, 1);
		}
		transform.localScale = new Vector3(0,0, 1);

		listener.OnLineTeaserFinished();
		Destroy(gameObject);

	}
}
