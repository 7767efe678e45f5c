/*
 * Power-up that, on activation, plays its sound and tells the listener it was used. It then grows
 * an explosion sprite at the player's position, kills every Line it overlaps, and finally destroys
 * both the sprite and itself.
 */
using System.Collections;
using UnityEngine;

public class ExplodePowerUp : PowerUp
{

    public GameObject explosionPreFab;
    Transform player;

    public override void Activate(Transform playerTransform)
    {
        player = playerTransform;
        TriggerPowerBreak();
    }

    void TriggerPowerBreak()
    {
        GetComponent<AudioSource>().Play();
        // The listener is told first, and the coroutine still runs on this object, which stays
        // alive until the animation ends.
        _listener.OnPowerUpUsed();
        StartCoroutine(PowerOn(0.4f));
    }

    IEnumerator PowerOn(float animationTime)
    {
        GameObject tempExplosion = Instantiate(explosionPreFab, player.position, Quaternion.identity) as GameObject;
        tempExplosion.transform.localScale = new Vector3(player.localScale.x, player.localScale.y, 0);
        float elapsedTime = 0.0f;
        float startScale = tempExplosion.transform.localScale.x;
        // The growth span is four times the start, so the sprite goes from 1x to 5x the player's
        // scale.
        float explosionRadius = startScale * 4f;

        Vector2 explosionPoint = player.position;

        //Explosion visualization and logic.
        while (elapsedTime < animationTime)
        {
            elapsedTime += Time.deltaTime;
            float scaler = startScale + (elapsedTime / animationTime) * explosionRadius;
            tempExplosion.transform.localScale = new Vector3(scaler, scaler, 1);

            Collider2D[] hits = Physics2D.OverlapCircleAll(explosionPoint, tempExplosion.GetComponent<SpriteRenderer>().bounds.size.x / 2);
            foreach (var hit in hits)
            {
                if (hit.gameObject.tag.Equals("Line"))
                {
                    hit.gameObject.GetComponent<LineScript>().Die();
                }
            }
            yield return null;
        }
        Destroy(tempExplosion);
        Destroy(this.gameObject);
    }
}
