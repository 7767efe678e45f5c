/*
 * Each trigger starts a coroutine filling its Image from 0 to 1 over the given seconds.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class VisualCooldownScript : MonoBehaviour {

    private Image cooldownImage;

    // Use this for initialization
    void Start () {
        // Set here, so TriggerOnCooldown only works after Start has run.
        cooldownImage = GetComponent<Image>();
	}

    public void TriggerOnCooldown(float cooldownTimer)
    {
        StartCoroutine(RunCooldown(cooldownTimer));
    }

    IEnumerator RunCooldown(float cooldownTimer)
    {
        float timeElapsed = 0;
        while (timeElapsed < cooldownTimer)
        {
            timeElapsed += Time.deltaTime;
            // With a 2-second cooldown and 0.5 seconds elapsed, the fill is 0.25.
            cooldownImage.fillAmount = timeElapsed / cooldownTimer;
            yield return null;
        }

        // Sets the fill to exactly 1 after the loop ends.
        cooldownImage.fillAmount = 1;
    }
}
