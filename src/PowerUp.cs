/*
 * Base for collectable power-ups: on Awake each one scales to the screen, takes a random spot
 * inside the view and starts a 3 to 8 second despawn timer. A Player touch marks it collected,
 * notifies the listener and fades it out enlarged. If the timer expires first, it fades, reports
 * the despawn and destroys itself. AddPowerUpListener must run before either event, since both
 * call _listener.
 */
using System.Collections;
using UnityEngine;

public abstract class PowerUp : MonoBehaviour
{
    public Sprite powerUpSprite;
    private bool collected;
    protected IPowerUpListener _listener;

    public abstract void Activate(Transform playerTransform);

    void Awake()
    {
        float top = Camera.main.orthographicSize * 2;
        float width = top / Screen.height * Screen.width;
		//scale the power up depending on the screen size
		float scale = Mathf.Sqrt(width*top/2)/(48);

		transform.localScale = new Vector3 (scale, scale, 1);

        float size = GetComponent<SpriteRenderer>().bounds.size.x;
        // A random point is clamped one sprite width in from each edge, then shifted to centre on
        // zero; width 5.625 and size 0.3 give x between -2.51 and 2.51.
        float xPos = Mathf.Clamp(width * Random.value, size, width - size) - width / 2;
        float yPos = Mathf.Clamp(top * Random.value, size, top - size) - top / 2;
		transform.position = new Vector3 (xPos, yPos, 0);

        StartCoroutine(DespawnTimer(Random.Range(3f, 8f)));
    }

    public void AddPowerUpListener(IPowerUpListener listener)
    {
        _listener = listener;
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Player"))
        {
			// Disabling the collider stops a second collection, and collected keeps DespawnTimer
			// from fading it later.
			GetComponent<CircleCollider2D>().enabled = false;
            collected = true;
            _listener.OnPowerUpCollected(this);
            StartCoroutine(FadeOut(0.5f, 0.4f, false));
        }
    }

    IEnumerator FadeOut(float timeForFade, float flashUp, bool despawn)
    {

        SpriteRenderer rend = GetComponent<SpriteRenderer>();

        // Collected power-ups are only hidden, not destroyed, so their object can still run
        // Activate; despawned ones are destroyed after the fade.
        if (!despawn)
        {
            transform.localScale = transform.localScale * 1.4f;
        }

        float fadeTime = 0.0f;
        while (fadeTime < timeForFade)
        {
            yield return null;
            fadeTime += Time.deltaTime;
            rend.material.color = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, (timeForFade - fadeTime) / timeForFade);
        }
        rend.material.color = Color.clear;
        rend.enabled = false;

        if (despawn)
        {
            _listener.OnPowerUpDespawned();
            Destroy(gameObject);
        }
    }

    IEnumerator DespawnTimer(float t)
    {
        yield return new WaitForSeconds(t);
        if (!collected)
        {
            GetComponent<CircleCollider2D>().enabled = false;
            StartCoroutine(FadeOut(0.5f, 0.4f, true));
        }
    }

    public void Die()
    {
        StartCoroutine(PostDelayedDestruction(3f));
    }

    IEnumerator PostDelayedDestruction(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

}
