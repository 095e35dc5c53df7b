/// <summary>
/// Kinds of task; RaceController.Collect counts Roller, Spiral, Knocked and GetCoin.
/// </summary>
public enum TaskType
{
    NoDamage,
    Spiral,
    Roller,
    Knocked,
    /// <summary>
    /// The only kind Collect counts without adding nitrogen.
    /// </summary>
    GetCoin,
    UseMotor,
    LimitTime,
    UseWeapon
}
