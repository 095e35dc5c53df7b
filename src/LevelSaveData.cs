/// <summary>
/// Saved progress for one level: best rank, record time, stars, lock and new flags, and task
/// states.
/// </summary>
public class LevelSaveData {
    public int playerRank = 0;
    public float recordTime = 0;
    public int starCount = 0;
    public bool isLock;
    public bool isNew;
    public LevelTask[] tasks;
}
