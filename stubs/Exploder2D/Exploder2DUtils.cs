// Replaces the Exploder2D plugin's Exploder2DUtils: the helpers that the game and the demo call.
using UnityEngine;

namespace Exploder2D {
    public static class Exploder2DUtils {
        /// <summary>
        /// The centre of the object's sprite, or its position where it has none.
        /// </summary>
        public static Vector3 GetCentroid(GameObject go) {
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            return sprite != null ? sprite.bounds.center : go.transform.position;
        }

        public static void SetActive(GameObject go, bool state) {
            go.SetActive(state);
        }

        public static void SetActiveRecursively(GameObject go, bool state) {
            go.SetActive(state);
            for (int i = 0; i < go.transform.childCount; i++)
                SetActiveRecursively(go.transform.GetChild(i).gameObject, state);
        }
    }
}
