/// <summary>
/// Liderlik tablosunun bir satiri; PlayFabPlayerStats.LeaderboardList icinde JSON olarak durur.
/// </summary>
[System.Serializable]
public class LeaderboardListProperties
{
    public string playerDisplayName;
    public int playerStatValue;
}
