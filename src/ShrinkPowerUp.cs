/*
 * Power-up that halves the player's scale over 0.2 s, holds it for 3 s, grows it back over 0.2 s,
 * then schedules its own destruction. It holds the CastingPowerUp flag for the whole effect, so
 * SlowDownPowerUp refuses to start in the meantime.
 */
using System.Collections;
using UnityEngine;

public class ShrinkPowerUp : PowerUp
{
    Transform player;

    public override void Activate(Transform playerTransform)
    {
        InternalGlobals.Instance.CastingPowerUp = true;
        player = playerTransform;

        GetComponent<AudioSource>().Play();
        _listener.OnPowerUpUsed();
        StartCoroutine(ShrinkInOut(0.2f, 3f, 0.2f));
    }

    IEnumerator ShrinkInOut(float timeToShrink, float timeToStay, float timeToGrow)
    {
        float elapsedTime = 0.0f;

        // The starting scale is captured once and restored at the end, so any scale change made
        // elsewhere during the effect is overwritten.
        Vector3 startSize = player.localScale;
        // The ball shrinks to half of its own size, then grows back to it.
        Vector3 shrinkSize = startSize * 0.5f;
        Vector3 endSize = startSize;


        while (elapsedTime < timeToShrink)
        {
            elapsedTime += Time.deltaTime;
            player.localScale = Vector3.Lerp(startSize, shrinkSize, elapsedTime / timeToShrink);
            yield return null; 
        }
        player.localScale = shrinkSize;

        yield return new WaitForSeconds(timeToStay);

        elapsedTime = 0.0f;

        while (elapsedTime < timeToGrow)
        {
            elapsedTime += Time.deltaTime;
            player.localScale = Vector3.Lerp(shrinkSize, endSize, elapsedTime / timeToGrow);
            yield return null; 
        }

        player.localScale = endSize;

        InternalGlobals.Instance.CastingPowerUp = false;
        Die();
    }
}
