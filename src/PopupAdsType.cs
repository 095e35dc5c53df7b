/// <summary>
/// Cast from the server's ad "type".
/// </summary>
public enum PopupAdsType
{
    Spree = 0,
    Competition = 1,
    Url = 2,
    OnlyShow = 3,
    SpecialSpree = 4
}
