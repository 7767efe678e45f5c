/*
 * Scrolls each row down by Speed units per second. Once a row drops below yLimit, it jumps back to
 * yStart and reactivates its inactive child sprite objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Exploder2D.Demo
{
public class MovingObjects : MonoBehaviour
{
	public List<GameObject> rows;

	public float Speed = 10.0f;
	public float yStart = 22.5f;
	public float yLimit = 0.3f;

	void Update ()
	{
		foreach (GameObject row in rows)
		{ 
			row.transform.position -= new Vector3 (0, Speed * Time.deltaTime, 0);

			if (row.transform.position.y < yLimit)
			{
				// The two-argument Vector3 sets z to 0.
				row.transform.position = new Vector3(row.transform.position.x, yStart);

				var restoredList = row.GetComponentsInChildren<SpriteRenderer>(true);

				foreach (SpriteRenderer restored in restoredList)
					Exploder2DUtils.SetActiveRecursively(restored.gameObject, true);
			}
		}
	}
}
}
