/// <summary>
/// Callbacks for a power-up being collected (with sender), used, or despawned.
/// </summary>
public interface IPowerUpListener
{
    void OnPowerUpCollected(PowerUp sender);
    void OnPowerUpUsed();
    void OnPowerUpDespawned();
}
