/// <summary>
/// Stored as an int in PlayerPrefs and sent to the server (key a31); a new mission is Undone (0).
/// </summary>
public enum MissionState
{
    Undone = 0,
    Done = 1,
    Received = 2
}
