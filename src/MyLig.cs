/// <summary>
/// Lig kademeleri, kupa sayisina gore kucukten buyuge (bkz. GameManager.SetLeague).
/// </summary>
public enum MyLig
{
    Bronz3,
    Bronz2,
    Bronz1,
    Silver3,
    Silver2,
    Silver1,
    Gold3,
    Gold2,
    Gold1,
    Platinum3,
    Platinum2,
    Platinum1,
    Diamond3,
    Diamond2,
    Diamond1,
    Master,
    Legendary
}
