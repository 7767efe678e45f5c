/*
 * Callbacks for a reward collected, with its GameObject, or for expiry.
 */
using UnityEngine;

public interface IRewardCollectedListener {
    void OnRewardCollected(GameObject go);
    void OnRewardExpired();
}
