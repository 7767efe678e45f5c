using UnityEngine;

/// <summary>
/// An empty component with no state and no per-frame logic.
/// </summary>
public class MiniLineScript : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
