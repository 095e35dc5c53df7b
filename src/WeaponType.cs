/// <summary>
/// In the order of the weapon ids 0 to 3.
/// </summary>
public enum WeaponType
{
    Boots = 0,
    Bat = 1,
    Chain = 2,
    Cactus = 3
}
