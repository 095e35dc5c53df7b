/// <summary>
/// Cast from the server's spree "type".
/// </summary>
public enum SpreeCostType
{
    FirstSpree = 0,
    DiamondBuy = 1,
    RMBBuy = 2,
    Cash = 3
}
