/// <summary>
/// Power-up kinds; EXPLODE is the only value.
/// </summary>
public enum PowerUpType
{
    EXPLODE
}
