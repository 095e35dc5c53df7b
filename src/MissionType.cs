/// <summary>
/// Add_Up are the lifetime missions, the only ones MissionData syncs from GameData.
/// </summary>
public enum MissionType
{
    Add_Up = 0,
    Daily = 1
}
