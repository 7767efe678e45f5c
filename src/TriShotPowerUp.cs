using UnityEngine;

public class TriShotPowerUp : PowerUp
{


    Transform playert;//player transform

    public GameObject triShotPreFab;
    public float shotSpeed = 10f;


    public override void Activate(Transform playerTransform)
    {
        playert = playerTransform;
        TriggerPowerUp();
    }


    void TriggerPowerUp()
    {
        GetComponent<AudioSource>().Play();
        // The listener hides the icon and tells the player before the shots go out.
        _listener.OnPowerUpUsed();

        //shot forward
        Vector3 pos = playert.Find("Projectile Point").transform.position;
        GameObject pTS = Instantiate(triShotPreFab, pos, playert.rotation) as GameObject;
        pTS.GetComponent<Rigidbody2D>().AddForce(playert.rotation * Vector2.up * shotSpeed);

        //shot left
        Quaternion lRot = Quaternion.Euler(playert.rotation.eulerAngles + new Vector3(0, 0, 30));
        // Side shots turn the player's facing by plus or minus 30 degrees about Z. Each force uses
        // its own rotation, so the three shots spread.
        GameObject pTSL = Instantiate(triShotPreFab, pos, lRot) as GameObject;
        pTSL.GetComponent<Rigidbody2D>().AddForce(lRot * Vector2.up * shotSpeed);

        //shot right
        Quaternion rRot = Quaternion.Euler(playert.rotation.eulerAngles + new Vector3(0, 0, -30));
        GameObject pTSR = Instantiate(triShotPreFab, pos, rRot) as GameObject;
        pTSR.GetComponent<Rigidbody2D>().AddForce(rRot * Vector2.up * shotSpeed);

        // Only one volley per pickup.
        Die();
    }
}
