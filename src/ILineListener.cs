/// <summary>
/// Callbacks for a line being destroyed or despawned, with no arguments.
/// </summary>
public interface ILineListener {
    void OnLineDestroyed();
    void OnLineDeSpawned();
}
