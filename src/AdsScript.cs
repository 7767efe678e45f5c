/*
 * Shows an ad on every third ShowAd call, but only if one is ready and isAdFree is false.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsScript : MonoBehaviour {	
	private int count;
	
	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	public void ShowAd() {
		count ++;
		if(count > 2) {
			count = 0;

			if (Advertisement.IsReady() && !InternalGlobals.Instance.isAdFree)
				Advertisement.Show();
		}
	}

}
