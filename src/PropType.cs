/// <summary>
/// The eight prop slots in order (0 the random draw), then the random-prop effects.
/// </summary>
public enum PropType
{
    Roll,
    StartSprint,
    Reserve,
    Shield,
    RevivalSprint,
    Performance,
    Missile,
    AddNitrogen,
    Coin,
    Nitrogen,
    Weapon
}
