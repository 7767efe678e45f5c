using UnityEngine;

public class JetTrailScript : MonoBehaviour 
{
    private ParticleSystem sys;
    private Transform parentT;
	// Use this for initialization
	void Start () 
    {
        sys = GetComponent<ParticleSystem>();
        parentT = GetComponentInParent<Transform>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // startRotation is in radians. z plus 90 degrees is converted, so z = 0 gives pi/2.
        sys.startRotation = (parentT.rotation.eulerAngles.z + 90) * Mathf.Deg2Rad;
	}
}
