using System;

/// <summary>
/// One prize of a draw pool and its weight. The second draw picks a level of the prize (its
/// weight and the count given) or, for a bike prize, a bike by motor index.
/// </summary>
[Serializable]
public class LotteryData
{
	public LotteryAwardType type;
	public int probabilities;
	public LotteryLevelData[] lotteryLevelData;
	public MotorLotteryData[] motorLotteryData;
}

[Serializable]
public class LotteryLevelData
{
	public int probabilities;
	public int lotteryLevelCount;
}

[Serializable]
public class MotorLotteryData
{
	public int probabilities;
}
