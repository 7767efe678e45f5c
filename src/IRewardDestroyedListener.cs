/// <summary>
/// A single callback, with no arguments, raised when a reward is destroyed.
/// </summary>
public interface IRewardDestroyedListener {
    void OnRewardDestroyed();
}
