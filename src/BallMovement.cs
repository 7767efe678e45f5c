/*
 * Moves the player ball from calibrated tilt on Android, or from the arrow keys in the Windows
 * editor. It keeps the ball inside the camera view and turns it toward its motion. Start sizes the
 * ball and its bounds from the screen, and Update turns input into the shared diff vector and
 * fires the held power-up. FixedUpdate then steers the Rigidbody2D toward diff times speed.
 * Touching a Line starts the Exploder2D explosion, whose callback ends the game through the score
 * manager and the game-over canvas.
 */
using UnityEngine;
using System.Collections;
using Exploder2D;

public class BallMovement : MonoBehaviour 
{
	private Rigidbody2D body;
	private Vector3 destination = Vector3.zero;
	public float speed = 1;
	public float rotationSpeed = 1;
	/// <summary>
	/// Target input direction, written by Update and read by FixedUpdate; only its x and y are set.
	/// </summary>
	Vector3 diff = Vector3.zero;
    private bool canUsePower = true;
    public float powerCooldown = 3f;
    private Vector3 startingOffset;

	public Exploder2DObject exploder;
	public GameObject gameCanvas;
	public GameObject gameOverCanvas;
	public ScoreManager scoreManager;
	public GameObject powerUpIconUI;
    public VisualCooldownScript visCooldown;
	float rightBoundary;
	float leftBoundary;
	float topBoundary;
	float bottomBoundary;

	public GameObject explosion;
	/// <summary>
	/// Ball scale computed in Start, reused to size the break explosion.
	/// </summary>
	float originalScale;
	GameObject tempExplosion;
    public PowerUp currentPowerUp;
    Quaternion calibrationQuaternion;
    AudioSource audioSource;
    public bool slowDown;

	void Start()
	{
        SetTrail();

        // Calibrate before the first Update so the tilt held at start reads as level.
        CalibrateAccelerometer();

        audioSource = GetComponent<AudioSource>();
		body = GetComponent<Rigidbody2D>();
		//get the coordinates of the edge of the camera		
		float top = Camera.main.orthographicSize * 2;
		float width = top / Screen.height * Screen.width;
		//scale the ball depending on the screen size
		float scale = Mathf.Sqrt(width*top/2)/(40);
		transform.localScale = new Vector3 (scale, scale, 1);
		originalScale = scale;
		//set up the boundries for the ball so can't go outside the camera
		rightBoundary = (width / 2) - (GetComponent<SpriteRenderer>().bounds.size.x / 2) ;
		leftBoundary = -(width / 2) + (GetComponent<SpriteRenderer>().bounds.size.x / 2) ;
		bottomBoundary = -(top / 2) + (GetComponent<SpriteRenderer>().bounds.size.y / 2) ;
		topBoundary = (top / 2) - (GetComponent<SpriteRenderer>().bounds.size.y / 2) ;

		GetComponent<SpriteRenderer> ().color = GetComponent<SpriteRenderer> ().material.color;
	}

    void CalibrateAccelerometer()
    {
        Vector3 accelerationSnapshot = Input.acceleration;
        // Inverting the rotation from straight back to the starting tilt maps that tilt onto
        // Vector3.back, so its x and y read as zero; a device that starts exactly flat gives the
        // identity.
        Quaternion rotateQuaternion = Quaternion.FromToRotation(Vector3.back, accelerationSnapshot);
        calibrationQuaternion = Quaternion.Inverse(rotateQuaternion);
    }

	void Update()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            Vector3 accelerationSnapshot = Input.acceleration;
            Vector3 newVector = calibrationQuaternion * accelerationSnapshot;
            diff.x = newVector.x;
            diff.y = newVector.y;

            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
            {
                if (currentPowerUp != null)
                {
                    currentPowerUp.GetComponent<PowerUp>().Activate(transform);
                }
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Axes run from -1 to 1, so diff stays within ±0.25.
            diff.x = Input.GetAxis("Horizontal") / 4;
            diff.y = Input.GetAxis("Vertical") / 4;

            // Dead zone: diff is zeroed only when both components are within ±0.1, that is, a raw
            // axis below 0.4 on each.
            if (diff.x < 0.1f && diff.x > -0.1f && diff.y < 0.1f && diff.y > -0.1f)
            {
                diff = Vector3.zero;
            }
            //if pressed, set the destination where the player has pressed
            if (Input.GetMouseButtonDown(0))
            {
                destination = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (currentPowerUp != null)
                {
                    currentPowerUp.GetComponent<PowerUp>().Activate(transform);
                }
            }
        }
	}

    public void OnPowerUpUsed()
    {
        currentPowerUp = null;
    }


	void FixedUpdate() 
	{        
        // Eases velocity toward the target instead of setting it. With speed 1 and a 0.02 s step
        // it moves 2% of the way each physics step, and Lerp clamps the factor at 1 for large
        // speeds.
        body.velocity = Vector2.Lerp(body.velocity, diff * speed, Time.fixedDeltaTime * speed);

        // Clamping after steering puts a ball that was pushed past a bound back onto it every
        // step.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, leftBoundary, rightBoundary),Mathf.Clamp(transform.position.y, bottomBoundary, topBoundary),0);

        //do the rotation of it towards the movement direction
        if (diff.x > 0.04f || diff.x < -0.04f || diff.y > 0.04f || diff.y < -0.04f)
        {
            // Inputs under 0.04 on both axes leave the heading unchanged. The -90 turns the
            // sprite's local up axis toward the motion, so diff (1,0) gives atan2 0 and a -90°
            // target.
            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg - 90f;
            Quaternion q = Quaternion.Euler(new Vector3(0, 0, angle));
            transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.fixedDeltaTime * rotationSpeed);
        }
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// check if collided with lines and call explosion
		if (col.gameObject.tag.Equals ("Line")) {
			Explode();
		}
	}

	void Explode()
	{
		// Explosion starts small at the ball's centroid, and OnExplosion is called back with its
		// state.
		Exploder2DUtils.SetActive(exploder.gameObject, true);

	    exploder.Radius = 0.1f;
	    exploder.transform.position = Exploder2DUtils.GetCentroid(this.gameObject);

	    exploder.Explode(this.OnExplosion);
	}

	void OnExplosion(float time, Exploder2DObject.ExplosionState state)
	{
		if (state == Exploder2DObject.ExplosionState.ExplosionFinished) 
        {
            // If the ball object is still active when an explosion finishes, another one is
            // started; the game-over steps run only once it is inactive.
            if (gameObject.activeSelf)
            {
                Explode();
            }
            else
            {
                // Game over: vibrate, hide the power-up icon, drop any held power-up and its
                // casting flag, remove a leftover break explosion, slow time to 40% and show the
                // game-over screen.
                Handheld.Vibrate();
                powerUpIconUI.SetActive(false);
                if (currentPowerUp != null)
                {
                    Destroy(currentPowerUp);
                    InternalGlobals.Instance.CastingPowerUp = false;
                }
                if (tempExplosion != null)
                {
                    Destroy(tempExplosion);
                }
                Time.timeScale = 0.4f;
                scoreManager.GameOver();
                gameOverCanvas.SetActive(true);
            }
		}
	}

    void TriggerPowerBreak()
    {
        // canUsePower blocks re-entry until PowerCooldown clears it powerCooldown seconds later,
        // separately from the 0.4 s animation.
        if (canUsePower)
        {
            audioSource.Play();
            canUsePower = false;
            StartCoroutine(PowerOn(0.4f));
            StartCoroutine(PowerCooldown(powerCooldown));
        }
    }

    IEnumerator PowerOn(float animationTime)
    {
        visCooldown.TriggerOnCooldown(powerCooldown);
        tempExplosion = Instantiate(explosion, transform.position, Quaternion.identity) as GameObject;
        tempExplosion.transform.localScale = new Vector3(originalScale, originalScale, 0);
        float elapsedTime = 0.0f;
        float startScale = tempExplosion.transform.localScale.x;
        float explosionRadius = startScale * 2f;

        Vector2 explosionPoint = transform.position;        

        //Explosion visualization and logic.
        while (elapsedTime < animationTime)
        {
            elapsedTime += Time.deltaTime;
            // Scale grows linearly from 1x to 3x the start: at half the animation it is startScale
            // + 0.5 * 2 * startScale, which is 2x.
            float scaler = startScale + (elapsedTime / animationTime) * explosionRadius;
            tempExplosion.transform.localScale = new Vector3(scaler, scaler, 1); 

            // The overlap radius follows the sprite's current width and the centre stays at the
            // start point, so every Line inside the growing circle is killed each frame.
            Collider2D[] hits = Physics2D.OverlapCircleAll(explosionPoint, tempExplosion.GetComponent<SpriteRenderer>().bounds.size.x / 2);
            foreach (var hit in hits)
            {
                if(hit.gameObject.tag.Equals("Line"))
                {
                    hit.gameObject.GetComponent<LineScript>().Die();
                }
            }
            yield return null;
        }
        Destroy(tempExplosion);
    }

    IEnumerator PowerCooldown(float time)
    {
        yield return new WaitForSeconds(time);
        canUsePower = true;
    }

    void SetTrail()
    {
        // The name from InternalGlobals must match a child path, or Find returns null and the next
        // line throws.
        Transform t = transform.Find(InternalGlobals.Instance.GetTrail());
        t.gameObject.SetActive(true);
    }

}
