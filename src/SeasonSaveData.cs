/// <summary>
/// Saved progress for one season: its lock flag, star total and its levels' save data.
/// </summary>
public class SeasonSaveData
{
    public bool isLock;
	public int starCount = 0;
    public LevelSaveData[] levelDatas;
}
