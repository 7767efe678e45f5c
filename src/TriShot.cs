/*
 * Projectile that destroys itself after 3 seconds, or sooner on its first Line contact. On that
 * contact it kills the line and spawns an explosion at its own position and rotation.
 */
using UnityEngine;
using System.Collections;

public class TriShot : MonoBehaviour 
{
    public GameObject explosion;

	void Start () 
    {
        StartCoroutine(TimeOut(3f));
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        // check if collided with lines and call explosion
        if (col.gameObject.tag.Equals("Line"))
        {
            col.gameObject.GetComponent<LineScript>().Die();
            Instantiate(explosion, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }

	IEnumerator TimeOut (float time)
	{
		yield return new WaitForSeconds (time);

		Destroy (this.gameObject);
	}
}
