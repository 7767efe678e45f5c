/*
 * Keeps a set of animated lines on screen. It spawns LinePreFab instances one second apart until
 * the spawned count reaches currentLineLimit, and passes each one the camera's screen edges,
 * speed, bounce count and teaser prefab. Each line reports back through ILineListener. This class
 * answers by spawning a replacement: after five seconds when a line was killed, and after one
 * second when it ran out on its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LineGenrator : MonoBehaviour, ILineListener {
	/// <summary>
	/// World-space screen edges, filled in by Start from the camera's viewport corners (0,0) and
	/// (1,1) and handed to every line.
	/// </summary>
	private float leftBorder;
	private float rightBorder;
	private float topBorder;
	private float bottomBorder;
	
	public GameObject LinePreFab;
	public GameObject postLinePreFab;

	public GameObject teaserPreFab;


	private int currentLines;
	private bool canLoadNextSet = true;
	
	public int currentLevel = 2;
	public float currentSpeed = 1;
	public int currentLineLimit = 4;
	public int numberOfBounces = 3;
	
	void Start () {
		leftBorder = Camera.main.ViewportToWorldPoint(Vector3.zero).x;
		rightBorder = Camera.main.ViewportToWorldPoint(Vector3.right).x;
		
		topBorder = Camera.main.ViewportToWorldPoint(Vector3.up).y;
		bottomBorder = Camera.main.ViewportToWorldPoint(Vector3.zero).y;
	}

	void Update () {

		// canLoadNextSet stops a second batch from starting while LoadNextSet is still running.
		if(canLoadNextSet && currentLines < currentLineLimit)
		{
			StartCoroutine(LoadNextSet(currentLineLimit - currentLines, currentSpeed, numberOfBounces, 1f));
			canLoadNextSet = false;
		}
	}

	IEnumerator LoadNextSet(int amountToSpawn, float speed, int numOfBounces, float timeBetweenLines)
	{
		for(int i = 0; i < amountToSpawn; i++)
		{
			// The wait comes before each spawn, so a batch of three lines takes three seconds.
			yield return new WaitForSeconds(1);
			GameObject line = (GameObject)Instantiate(LinePreFab, Vector3.zero, Quaternion.identity);
			line.GetComponent<LineScript>().Init(leftBorder, rightBorder, topBorder, bottomBorder, speed, numOfBounces, teaserPreFab, this);
			currentLines++;
		}

		canLoadNextSet = true;
	}

	public void OnLineDestroyed()
	{
		StartCoroutine(SpawnDelayedLine());
	}

	IEnumerator SpawnDelayedLine()
	{
		yield return new WaitForSeconds(5f);
		GameObject line = (GameObject)Instantiate(LinePreFab, Vector3.zero, Quaternion.identity);
		line.GetComponent<LineScript>().Init(leftBorder, rightBorder, topBorder, bottomBorder, currentSpeed, numberOfBounces, teaserPreFab, this);
		
	}

	public void OnLineDeSpawned()
	{
		StartCoroutine(ReSpawnLine());
	}

	IEnumerator ReSpawnLine()
	{
		yield return new WaitForSeconds(1f);
		GameObject line = (GameObject)Instantiate(LinePreFab, Vector3.zero, Quaternion.identity);
		line.GetComponent<LineScript>().Init(leftBorder, rightBorder, topBorder, bottomBorder, currentSpeed, numberOfBounces, teaserPreFab, this);
	}
}
