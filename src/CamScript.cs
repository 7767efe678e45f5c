/*
 * Tints the camera image through a full-screen material and sends it the heat-wave magnitude each
 * frame. The tint is either the chosen palette color or a color that keeps fading between random
 * palette entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof (Camera))]
public class CamScript : MonoBehaviour {

	public Material material;
	public Material rippleMaterial;
	public Color[] colors;
	[Range(0.0f, 4.0f)]
	public float brightness;
	public bool randomFade;
	private int currentIndex;
	private Color dynamicColor;

	// Use this for initialization
	void Start () {
		currentIndex = Random.Range(0, colors.Length);
		dynamicColor = colors[currentIndex];
		material.SetFloat("_Brightness", brightness);

		if(randomFade)
			StartCoroutine(RandomFader());
	}
	
	// Update is called once per frame
	void Update () {

		// When fading, SelectColor and ChangeColorRandom only set where the next fade starts,
		// because Update draws dynamicColor.
		if(randomFade) 
			material.SetColor("_Color", dynamicColor);
		else
			material.SetColor("_Color", colors[currentIndex]);
			
		material.SetFloat("_EffectMagnitude", InternalGlobals.Instance.heatWaveMagnitude);
	}

	void OnRenderImage (RenderTexture src, RenderTexture dst) {
		Graphics.Blit(src, dst, material);
	}

	public void ChangeColorRandom() {
		currentIndex = Random.Range(0, colors.Length);
	}

	public void SelectColor(int index) {
		currentIndex = index;
	}

	IEnumerator RandomFader () {
		while(randomFade) {
			Color prevColor = colors[currentIndex];
			currentIndex = Random.Range(0, colors.Length);
			Color nextColor = colors[currentIndex];
			// Each fade lasts a random 2 to 5 seconds. For example, with 4 s and 2 s elapsed, the
			// color is halfway.
			float time = Random.Range(2.0f, 5.0f);
			float elapsedTime = 0f;

			while(elapsedTime < time) {
				elapsedTime += Time.deltaTime;
				dynamicColor = Color.Lerp(prevColor, nextColor, elapsedTime / time);
				yield return null;
			}
			dynamicColor = nextColor;
		}
	}
}
