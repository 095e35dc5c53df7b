/// <summary>
/// MissionData tests (int)type == 0 for the lifetime missions.
/// </summary>
public enum MissionType
{
    Add_Up = 0,
    Daily = 1
}
