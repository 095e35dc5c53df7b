/// <summary>
/// (int)type indexes the cost icon arrays, gold first and diamond second.
/// </summary>
public enum CostType
{
    Gold = 0,
    Diamond = 1,
    Yuan = 2,
    Lottery = 3,
    None = 4
}
