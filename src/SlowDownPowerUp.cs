/*
 * Power-up that slows lines by ramping the shared lineTimeScale from 1 to 0.25 and the heat-wave
 * magnitude from 0 to 0.01 over 0.7 s. It holds that for 2.6 s, then ramps both back with a
 * speed-up sound and releases the CastingPowerUp flag before Die.
 */
using System.Collections;
using UnityEngine;

public class SlowDownPowerUp : PowerUp
{
    Transform player;

    public AudioClip slowDownClip;
    public AudioClip speedUpClip;
    AudioSource audioSource;

    public override void Activate(Transform playerTransform)
    {
        // Activation is ignored while another power-up holds the casting flag, and the listener is
        // not told of any use.
        if (InternalGlobals.Instance.CastingPowerUp)
        {
            return;
        }            

        player = playerTransform;
        audioSource = GetComponent<AudioSource>();
        _listener.OnPowerUpUsed();
        StartCoroutine(SlowDownLines(0.7f));
    }

    IEnumerator SlowDownLines(float time)
    {
        InternalGlobals.Instance.CastingPowerUp = true;
        audioSource.clip = slowDownClip;
        audioSource.Play();
        float elapsedTime = 0.0f;
        while(elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            // For example, halfway through, at 0.35 s, the scale is Lerp(1, 0.25, 0.5) = 0.625.
            float scale = Mathf.Lerp(1, 0.25f, elapsedTime / time);
            InternalGlobals.Instance.lineTimeScale = scale;
            InternalGlobals.Instance.heatWaveMagnitude = (elapsedTime / time) * 0.01f;
            yield return null; 
        }
        InternalGlobals.Instance.lineTimeScale = 0.25f;
        InternalGlobals.Instance.heatWaveMagnitude = 0.01f;
        // The whole effect lasts about 0.7 + 2.6 + 0.7 = 4 s of scaled time.
        yield return new WaitForSeconds(2.6f);
        audioSource.clip = speedUpClip;
        audioSource.Play();
        elapsedTime = 0.0f;
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            float scale = Mathf.Lerp(0.25f, 1, elapsedTime / time);
            InternalGlobals.Instance.lineTimeScale = scale;
            InternalGlobals.Instance.heatWaveMagnitude = Mathf.Lerp(0.01f, 0, elapsedTime / time);
            yield return null; 
        }
        InternalGlobals.Instance.lineTimeScale = 1;
        InternalGlobals.Instance.heatWaveMagnitude = 0f;
        InternalGlobals.Instance.CastingPowerUp = false;
        Die();
    }
}
