/*
 * Once activated, fires three projectiles from the player's "Projectile Point" child, one forward
 * and one turned 30 degrees to each side, then removes itself.
 */
using UnityEngine;

public class TriShotPowerUp : PowerUp
{


    Transform player;

    public GameObject triShotPreFab;
    public float shotSpeed = 10f;


    public override void Activate(Transform playerTransform)
    {
        player = playerTransform;
        TriggerPowerUp();
    }


    void TriggerPowerUp()
    {
        GetComponent<AudioSource>().Play();
        // Notifying the listener hides the UI icon and informs the player's movement script.
        _listener.OnPowerUpUsed();

        //shot forward
        Vector3 pos = player.Find("Projectile Point").transform.position;
        GameObject forwardShot = Instantiate(triShotPreFab, pos, player.rotation) as GameObject;
        forwardShot.GetComponent<Rigidbody2D>().AddForce(player.rotation * Vector2.up * shotSpeed);

        //shot left
        Quaternion lRot = Quaternion.Euler(player.rotation.eulerAngles + new Vector3(0, 0, 30));
        GameObject leftShot = Instantiate(triShotPreFab, pos, lRot) as GameObject;
        leftShot.GetComponent<Rigidbody2D>().AddForce(lRot * Vector2.up * shotSpeed);

        //shot right
        Quaternion rRot = Quaternion.Euler(player.rotation.eulerAngles + new Vector3(0, 0, -30));
        GameObject rightShot = Instantiate(triShotPreFab, pos, rRot) as GameObject;
        rightShot.GetComponent<Rigidbody2D>().AddForce(rRot * Vector2.up * shotSpeed);

        Die();
    }
}
