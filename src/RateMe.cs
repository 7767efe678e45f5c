/*
 * Plays a click and opens a store page on button press.
 */
using UnityEngine;

public class RateMe : MonoBehaviour {

    public AudioSource clickSound;

	public void OnRateMeButtonClick() {
        clickSound.Play();
        Application.OpenURL ("market://details?id=com.peldavel.Lines");
	}

}
