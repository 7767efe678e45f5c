/*
 * Removes the hit effect object two seconds after it starts, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class TriShotHitEffectScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(DelayedDeath());
    }

    IEnumerator DelayedDeath()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
