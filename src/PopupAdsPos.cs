/// <summary>
/// Cast from the server's ad "pos".
/// </summary>
public enum PopupAdsPos
{
    PopupDialog = 0,
    Competition = 1,
    Multiplay = 2
}
