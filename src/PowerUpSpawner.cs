/*
 * Keeps one power-up in play at a time. Update starts a spawn coroutine only while canSpawnNext is
 * set, and each spawned power-up registers this spawner as its listener. The flag turns true again
 * only when that power-up reports being collected or despawned. Collecting replaces the player's
 * held power-up, shows its sprite in the UI icon and plays a sound; using it hides the icon and
 * tells the player's movement script.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PowerUpSpawner : MonoBehaviour, IPowerUpListener
{
    private float worldScreenHeight;
    private float worldScreenWidth;
    private float scaler;

    private AudioSource audioSource;
    public GameObject powerUpIconUI;
    public GameObject player;


    bool canSpawnNext = true;


    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (canSpawnNext)
        {
            // Cleared before starting the coroutine so later frames don't start extra spawns
            // during the wait.
            canSpawnNext = false;
            StartCoroutine(SpawnNextAtTime( Random.Range(3f, 6f)));
        }
    }

    public void OnPowerUpCollected(PowerUp sender)
    {
        BallMovement playerMovement = player.GetComponent<BallMovement>();

        if (playerMovement.currentPowerUp != null)
        {
            //player already has a powerup
            playerMovement.currentPowerUp.Die();
        }
        playerMovement.currentPowerUp = sender;

        powerUpIconUI.GetComponent<Image>().sprite = sender.powerUpSprite;
        powerUpIconUI.SetActive(true);

        audioSource.pitch = Random.Range(1f, 1.4f);
        audioSource.Play();

        canSpawnNext = true;
    }

    public void OnPowerUpUsed()
    {
        powerUpIconUI.SetActive(false);
        player.GetComponent<BallMovement>().OnPowerUpUsed();
    }

    public void OnPowerUpDespawned()
    {
        canSpawnNext = true;
    }


    IEnumerator SpawnNextAtTime(float t)
    {
        yield return new WaitForSeconds(t);

        GameObject powerUp = (GameObject)Instantiate(PowerUpFactory.GetRandomPowerUp());
        powerUp.GetComponent<PowerUp>().AddPowerUpListener(this);
    }
}
