/// <summary>
/// Ties one daily slot to a template index and its saved progress.
/// </summary>
public class DailyMissionSaveData
{
	public int missionIndex;
	public MissionSaveData missionData;
}
