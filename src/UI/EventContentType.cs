namespace UI
{
    /// <summary>
    /// Event goals; the numbers are the "type" of the server's event contents.
    /// </summary>
    public enum EventContentType
    {
        DAILY = 0,
        ACHIEVEMENT = 1,
        AddUpLogin = 2,
        ContinuousLogin = 3,
        AddUpCostDiamond = 4,
        AddUpCostGold = 5,
        AddUpExchangeGold = 6,
        AddUpRecharge = 7
    }
}
