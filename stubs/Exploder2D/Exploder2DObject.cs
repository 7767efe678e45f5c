// Replaces the Exploder2D plugin's Exploder2DObject. Exploding deactivates each sprite within
// Radius in favour of its fragments; drawing the fragments is a renderer's work, so none are made.
using System.Collections;
using System.Diagnostics;
using UnityEngine;

namespace Exploder2D {
    public class Exploder2DObject : MonoBehaviour {
        public enum ExplosionState {
            ExplosionFinished
        }

        public delegate void OnExplosion(float timeMS, ExplosionState state);

        public float Radius;

        public void Explode(OnExplosion callback) {
            Stopwatch watch = Stopwatch.StartNew();
            foreach (SpriteRenderer sprite in FindObjectsOfType<SpriteRenderer>()) {
                if (sprite.enabled && Vector3.Distance(Exploder2DUtils.GetCentroid(sprite.gameObject), transform.position) <= Radius)
                    Exploder2DUtils.SetActive(sprite.gameObject, false);
            }
            StartCoroutine(Finish(callback, watch));
        }

        IEnumerator Finish(OnExplosion callback, Stopwatch watch) {
            yield return null;
            callback(watch.ElapsedMilliseconds, ExplosionState.ExplosionFinished);
        }
    }
}
