/// <summary>
/// Numbered as the reward types of CommonUtil.setLocalRewardByType (12 is the season unlock).
/// </summary>
public enum LotteryAwardType
{
    Coin = 0,
    Diamond = 1,
    Missile = 2,
    StartSprint = 3,
    Reserve_Doubled = 4,
    Shield = 5,
    RevivalSprint = 6,
    Performance = 7,
    Weapon_Cactus = 8,
    Weapon_Chain = 9,
    Weapon_Bat = 10,
    Motor = 11,
    AddNitrogen = 13
}
