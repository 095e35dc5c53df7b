/// <summary>
/// Cast from the server's "type"; 0 (a failed parse) is no board.
/// </summary>
public enum RankType
{
    Diamond = 1,
    Competition = 2
}
