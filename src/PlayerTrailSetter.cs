using UnityEngine;

/// <summary>
/// No behaviour; both Unity callbacks in this component are empty.
/// </summary>
public class PlayerTrailSetter : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

}
