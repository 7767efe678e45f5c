/*
 * Picks one of four power-up prefabs with equal chance and loads it by name from Resources; the
 * caller gets the prefab asset and must instantiate it.
 */
using UnityEngine;

public static class PowerUpFactory
{
    public static GameObject GetRandomPowerUp()
    {
       // Integer Random.Range excludes the upper bound, giving 0 to 3.
       int i = Random.Range(0, 4);
       if (i == 0)
       {
           return Resources.Load("ExplodePowerUp", typeof(GameObject)) as GameObject;
       }
       
       else if (i == 1)
       {
           return Resources.Load("TriShotPowerUp", typeof(GameObject)) as GameObject;
       }
       else if (i == 2)
       {
           return Resources.Load("SlowDownPowerUp", typeof(GameObject)) as GameObject;
       }
       else if (i == 3)
       {
           return Resources.Load("ShrinkPowerUp", typeof(GameObject)) as GameObject;
       }
       return null;
    }
}
