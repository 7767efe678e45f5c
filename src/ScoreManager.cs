using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The score is the whole seconds survived. GameOver stops the count and banks the score as coins.
/// </summary>
public class ScoreManager : MonoBehaviour {

	public Text scoreText;
	private float timeAlive;
	private bool counting = true;

	void Update () {
		if(counting) {
			timeAlive += Time.deltaTime;
			scoreText.text = ((int)timeAlive).ToString();
		}
	}

	public void GameOver() {
		// The ball may report its explosion more than once; the score is banked only once.
		if(counting) {
			counting = false;
			InternalGlobals.Instance.AddCoins((int)timeAlive);
		}
	}
}
