/// <summary>
/// In the order of the server's reward keys "0" to "11" (CompetitionController).
/// </summary>
public enum MultiRewardType
{
    Gold,
    Diamond,
    Prop_Missile,
    Prop_StartSprint,
    Prop_Reserve_Double,
    Prop_Shield,
    Prop_RevivalSprint,
    Prop_Performance,
    Weapon_Cactus,
    Weapon_Chain,
    Weapon_Bat,
    Prop_AddNitrogen
}
