/// <summary>
/// The lottery's two kinds of draw, the gold draw and the diamond draw.
/// </summary>
public enum LotteryType
{
    GoldLottery,
    DiamondLottery
}
