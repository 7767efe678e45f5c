/*
 * Each frame moves this object to the average world position of the objects in the array.
 */
using UnityEngine;

public class meanPos : MonoBehaviour {

	public GameObject[] objects;
	Vector3 posSum = Vector3.zero;

	// Update is called once per frame
	void Update () {
		posSum = Vector3.zero;
		foreach(GameObject obj in objects) {
			posSum += obj.transform.position;
		}

		transform.position = posSum/objects.Length;
	}
}
