/*
 * Draws one line that wanders between screen edges as a trail, with a matching 2D edge collider.
 * Init places the start on a random edge and spawns a teaser there. When the teaser reports it has
 * finished, Update starts a curved segment to another edge, and each finished segment sets
 * nextPlot so the next one starts. After numOfLines segments the trail is eaten from its tail
 * until two points remain; then the listener is told the line despawned and the object is
 * destroyed. Die instead fades the line out and reports it destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineScript : MonoBehaviour, ILineTeaserFinishedListener {

	ILineListener lineListener;

	float _leftBorder;
	float _rightBorder;
	float _topBorder;
	float _bottomBorder;

	/// <summary>
	/// Indexed by the same 0 to 3 choice as rand: 0 left and 1 right (fixed x), 2 top and 3 bottom
	/// (fixed y).
	/// </summary>
	float[] borders;

	/// <summary>
	/// Time spent advancing DrawDynamic across all segments; once it passes timeForDraw, the tail
	/// starts trimming.
	/// </summary>
	private float totalDrawTime;

	float timeForDraw = 2f;
	int numOfLines = 10;

	public float deathSpeed = 4f;

	GameObject teaser;
	LineRenderer lr;

	
	List<Vector3> positions;
	List<Vector2> edgePositions;
	EdgeCollider2D edgeCollider;

	bool nextPlot;
	bool loaded;

	/// <summary>
	/// Edge index of the most recent point, kept so GetDestinationPoint can pick a different edge.
	/// </summary>
	int rand;

	int lineCount;

	public bool canDie;
	bool dying;

	void Update()
	{
		if(loaded)
		{
			if(nextPlot)
			{
				nextPlot = false;
				if(lineCount < numOfLines)
				{
					StartCoroutine(DrawDynamic(Random.Range(2f, 4f)));
				}
				else
				{
					StartCoroutine(DeathDraw());
				}
			}

			if(canDie)
			{
				lineListener.OnLineDeSpawned();
				Destroy(gameObject);
			}
		}


	}

	public void Die()
	{
		// dying ends the DeathDraw loop, so the trail is no longer trimmed while the line fades
		// out.
		dying = true;
		gameObject.tag = "DeadLine";
		StartCoroutine(DeathAnimation(0.5f));
	}

	public void Init(float leftBorder, float rightBorder, float topBorder, float bottomBorder, float drawTime, int numOfBounces, GameObject teaserPreFab, ILineListener listener)
	{

		lineListener = listener;
		edgeCollider = GetComponent<EdgeCollider2D>();

		timeForDraw = drawTime;
		// numOfBounces becomes the number of segments drawn before the tail is consumed.
		numOfLines = numOfBounces;
		lr = GetComponent<LineRenderer>();
		positions = new List<Vector3>();
		edgePositions = new List<Vector2>();
		_leftBorder = leftBorder;
		_rightBorder = rightBorder;
		_topBorder = topBorder;
		_bottomBorder = bottomBorder;
		borders = new float[4];

		borders[0] = leftBorder;
		borders[1] = rightBorder;
		borders[2] = topBorder;
		borders[3] = bottomBorder;

		rand = Random.Range(0, 4);
		if(rand < 2)
		{
			positions.Add(new Vector3(borders[rand], Random.Range(topBorder, bottomBorder),0));
		}
		else
		{
			positions.Add(new Vector3(Random.Range(leftBorder, rightBorder), borders[rand],0));
		}


		teaser = (GameObject)Instantiate(teaserPreFab, positions[0], Quaternion.identity);
		teaser.GetComponent<LineTeaserScript>().Init(this);
	}

	IEnumerator DrawLineLinear()
	{
		Vector3 destinationPos = GetDestinationPoint();
		Vector3 startPos = positions[positions.Count-1];

		Vector3 currPos = startPos;
		positions.Add(currPos);
		lr.SetVertexCount(positions.Count);


		// t grows by timeForDraw per second, so a segment takes about 1/timeForDraw seconds; with
		// timeForDraw 2 that is half a second.
		for(float t = 0; t < 1; t+=timeForDraw * Time.deltaTime)
		{
			currPos = Vector3.Lerp(startPos, destinationPos, t);

			positions.Add(currPos);
			lr.SetVertexCount(positions.Count);
			lr.SetPositions(positions.ToArray());

			edgePositions.Add(currPos);

			if(edgePositions.Count > 1)
			{
				edgeCollider.points = edgePositions.ToArray();
				edgeCollider.enabled = true;
			}
			yield return null;
		}

		positions.Add(destinationPos);
		lr.SetVertexCount(positions.Count);
		lr.SetPositions(positions.ToArray());

		lineCount++;
		nextPlot = true;
	}

	IEnumerator DrawLineNonLinear(float time)
	{
		Vector3 destinationPos = GetDestinationPoint();
		Vector3 startPos = positions[positions.Count-1];

		Vector3 v1 = Vector3.Lerp(startPos, destinationPos, 0.25f);
		Vector3 v2 = Vector3.Lerp(startPos, destinationPos, 0.75f);

		if( Mathf.Abs(startPos.x-destinationPos.x) > Mathf.Abs(startPos.y-destinationPos.y)  ){ v1.y += Random.Range(-20f, 20f); v2.y += Random.Range(-20f, 20f); }
		else{ v1.x += Random.Range(-20f, 20f); v2.x += Random.Range(-20f, 20f); }

		v1.x = Mathf.Clamp(v1.x, _leftBorder, _rightBorder);
		v1.y = Mathf.Clamp(v1.y, _bottomBorder, _topBorder);

		v2.x = Mathf.Clamp(v2.x, _leftBorder, _rightBorder);
		v2.y = Mathf.Clamp(v2.y, _bottomBorder, _topBorder);

		Vector3 currPos = startPos;
		positions.Add(currPos);
		lr.SetVertexCount(positions.Count);

		var bez = new SimpleBezierCurve(startPos, v1, v2, destinationPos);

		float elapsedTime = 0.0f;
		while (elapsedTime < time)
		{
			elapsedTime += Time.deltaTime;

			// elapsedTime / time runs from 0 toward 1 over time seconds. The last frame can pass 1
			// slightly, and destinationPos is appended after the loop so the segment ends exactly
			// on the edge.
			currPos = bez.GetPointAtTime(elapsedTime / time);
			positions.Add(currPos);
			lr.SetVertexCount(positions.Count);
			lr.SetPositions(positions.ToArray());

			edgePositions.Add(currPos);

			if(edgePositions.Count > 1)
			{
				edgeCollider.points = edgePositions.ToArray();
				edgeCollider.enabled = true;
			}
			yield return null;
		}

		positions.Add(destinationPos);
		lr.SetVertexCount(positions.Count);
		lr.SetPositions(positions.ToArray());

		lineCount++;
		nextPlot = true;
	}


	IEnumerator DrawDynamic(float time)
	{
		Vector3 destinationPos = GetDestinationPoint();
		Vector3 startPos = positions[positions.Count-1];

		// The control points are pushed up to 20 units across the main direction of travel: a
		// mostly horizontal segment bends in y and a vertical one in x. They are then clamped
		// inside the screen.
		Vector3 v1 = Vector3.Lerp(startPos, destinationPos, 0.25f);
		Vector3 v2 = Vector3.Lerp(startPos, destinationPos, 0.75f);
		
		if( Mathf.Abs(startPos.x-destinationPos.x) > Mathf.Abs(startPos.y-destinationPos.y)  ){ v1.y += Random.Range(-20f, 20f); v2.y += Random.Range(-20f, 20f); }
		else{ v1.x += Random.Range(-20f, 20f); v2.x += Random.Range(-20f, 20f); }
		
		v1.x = Mathf.Clamp(v1.x, _leftBorder, _rightBorder);
		v1.y = Mathf.Clamp(v1.y, _bottomBorder, _topBorder);
		
		v2.x = Mathf.Clamp(v2.x, _leftBorder, _rightBorder);
		v2.y = Mathf.Clamp(v2.y, _bottomBorder, _topBorder);
		
		Vector3 currPos = startPos;
		positions.Add(currPos);
		lr.SetVertexCount(positions.Count);
		
		var bez = new SimpleBezierCurve(startPos, v1, v2, destinationPos);

		float timeScaleCounter = 0;
		float elapsedTime = 0.0f;
		while (elapsedTime < time)
		{
			// lineTimeScale slows the line by skipping frames: the counter must reach 1 before the
			// curve advances. With 0.5 the curve moves every second frame, and with 1 or more it
			// moves every frame.
			timeScaleCounter += InternalGlobals.Instance.lineTimeScale;
			if(timeScaleCounter >= 1)
			{
				timeScaleCounter = 0;
			}
			else
			{
				yield return null;
				continue;
			}

			elapsedTime += Time.deltaTime;
			totalDrawTime += Time.deltaTime;


			currPos = bez.GetPointAtTime(elapsedTime / time);
			positions.Add(currPos);



			// Once the total draw time passes timeForDraw, one old point is dropped for each new
			// one, so the trail keeps a fixed length and slides forward.
			if(totalDrawTime > timeForDraw)
			{
				positions.RemoveAt(0);
				edgePositions.RemoveAt(0);
			}

			lr.SetVertexCount(positions.Count);
			lr.SetPositions(positions.ToArray());
			edgePositions.Add(currPos);
			
			// An edge collider needs at least two points, so it is only updated and enabled once
			// there are two.
			if(edgePositions.Count > 1)
			{
				edgeCollider.points = edgePositions.ToArray();
				edgeCollider.enabled = true;
			}

			yield return null;
		}
		
		positions.Add(destinationPos);
		lr.SetVertexCount(positions.Count);
		lr.SetPositions(positions.ToArray());
		
		lineCount++;
		nextPlot = true;
	}
	
	Vector3 GetDestinationPoint()
	{
		int previousRand = rand;

		// Re-rolls until the edge differs from the current one, so no segment starts and ends on
		// the same side.
		do{rand = Random.Range(0,4);}
		while(rand == previousRand);

		Vector3 spot;
		
		if(rand < 2)
		{
			spot = new Vector3(borders[rand], Random.Range(_topBorder, _bottomBorder),0);
		}
		else
		{
			spot = new Vector3(Random.Range(_leftBorder, _rightBorder), borders[rand],0);
		}
		
		return spot;
	}

	IEnumerator DeathDraw()
	{
		float timeScaleCounter = 0;
		while(positions.Count > 2 && !dying)
		{
			timeScaleCounter += InternalGlobals.Instance.lineTimeScale;
			if(timeScaleCounter >= 1)
			{
				timeScaleCounter = 0;
			}
			else
			{
				yield return null;
				continue;
			}

			// Each advancing frame removes up to deathSpeed points from the tail (4 by default),
			// always keeping at least two.
			for(int i = 0; i < deathSpeed; i++)
			{
				if(edgePositions.Count > 2 && positions.Count > 2)
				{
					positions.RemoveAt(0);
					edgePositions.RemoveAt(0);
					lr.SetVertexCount(positions.Count);
					lr.SetPositions(positions.ToArray());
					edgeCollider.points = edgePositions.ToArray();
				}
				else
				{
					// Update sees this on the next frame, notifies the listener and destroys the
					// line.
					canDie = true;
				}

			}
			yield return null;
		}
	}

	IEnumerator DeathAnimation(float time)
	{
		LineRenderer rend = GetComponent<LineRenderer>();

		float elapsedTime = 0.0f;
		while (elapsedTime < time)
		{
			elapsedTime += Time.deltaTime;

			// Alpha falls linearly from 1 to 0; with time 0.5, alpha is 0.5 at 0.25 seconds.
			rend.material.SetColor("_TintColor", new Color(1,1,1,(time-elapsedTime)/time));

			yield return null;
		}

		lineListener.OnLineDestroyed();
		Destroy(gameObject);
	}

	public void OnLineTeaserFinished()
	{
		loaded = true;
		nextPlot = true;
	}
}
