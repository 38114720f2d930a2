/*
 * Keeps the player's league score statistic on PlayFab in step with PlayerPrefs and builds a
 * top-100 leaderboard from it. GetStats reads the score, caches it as MainSCORE and then calls
 * GetLeaderBoard, so the board is refreshed only after a successful read. SaveStats sends a new
 * score and caches it only once the server accepts it. Every call is asynchronous: results arrive
 * in PlayFab callbacks, and errors are only logged, leaving the cached values unchanged.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Lig puani istatistigi ve liderlik tablosu. Sahneler arasi tasinir; ikinci kopya silinir.
/// MainSCORE: oyuncunun lig puani. TOP110: 2 ilk 10'da, 1 ilk 100'de, -1 ilk 100'de degil
/// (MenuManager/GameManager SetLeague 3000 ustunde Legendary/Master/Diamond1 secer).
/// </summary>
public class PlayFabPlayerStats : MonoBehaviour
{
    public static PlayFabPlayerStats Instance;

    private const string LEAGUESCORE = "LeagueScore";
    private const int LEADERBOARDSIZE = 100;

    //PlayFabId -> LeaderboardListProperties JSON, siraya gore
    public Dictionary<string, string> LeaderboardList = new Dictionary<string, string>();

    private void Awake()
    {
        // The return stops a duplicate from overwriting Instance or surviving scene loads before
        // Destroy takes effect.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SaveStats(int _leagueScore)
    {
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest()
        {
            Statistics = new List<StatisticUpdate>
            {
                new StatisticUpdate { StatisticName = LEAGUESCORE, Value = _leagueScore }
            }
        }, result =>
        {
            Debug.Log("SaveStats OK: " + _leagueScore);
            // Runs only in the success callback, so after a failed update MainSCORE keeps its
            // previous value.
            PlayerPrefs.SetString("MainSCORE", _leagueScore.ToString());
        }, error =>
        {
            Debug.Log("SaveStats error: " + error.GenerateErrorReport());
        });
    }

    /// <summary>
    /// Lig puanini MainSCORE'a yukler; oyuncunun puani hic yoksa _defaultScore. Ardindan tablo.
    /// </summary>
    public void GetStats(int _defaultScore)
    {
        PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest()
        {
            StatisticNames = new List<string> { LEAGUESCORE }
        }, result =>
        {
            // A player with no LeagueScore entry keeps the default; for example, GetStats(1000)
            // for a new player stores "1000".
            int _score = _defaultScore;
            foreach (StatisticValue stat in result.Statistics)
            {
                if (stat.StatisticName == LEAGUESCORE)
                {
                    _score = stat.Value;
                }
            }
            PlayerPrefs.SetString("MainSCORE", _score.ToString());
            GetLeaderBoard();
        }, error =>
        {
            Debug.Log("GetStats error: " + error.GenerateErrorReport());
        });
    }

    public void GetLeaderBoard()
    {
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest()
        {
            StatisticName = LEAGUESCORE,
            StartPosition = 0,
            MaxResultsCount = LEADERBOARDSIZE
        }, result =>
        {
            // The list is emptied before each refill so players who left the top 100 do not
            // remain. Entries are keyed by PlayFabId, so a repeated id overwrites its earlier row.
            LeaderboardList.Clear();
            // Stays "-1" when the local player's id is not among the returned entries.
            string _top110 = "-1";
            foreach (PlayerLeaderboardEntry entry in result.Leaderboard)
            {
                LeaderboardListProperties _row = new LeaderboardListProperties();
                _row.playerDisplayName = entry.DisplayName;
                _row.playerStatValue = entry.StatValue;
                LeaderboardList[entry.PlayFabId] = JsonUtility.ToJson(_row);

                if (entry.PlayFabId == PlayerPrefs.GetString("PlayfabID"))
                {
                    // For example, Position 9 (tenth place) gives "2" and Position 10 gives "1".
                    _top110 = entry.Position < 10 ? "2" : "1"; //Position 0'dan baslar
                }
            }
            // Written on every successful fetch, so a player who drops out of the board is reset
            // to "-1".
            PlayerPrefs.SetString("TOP110", _top110);

            //menudeysek (oyun sahnesinde MenuManager yok) tabloyu goster
            if (MenuManager.Instance != null && MenuManager.Instance.tabMenuSystem != null)
            {
                MenuManager.Instance.tabMenuSystem.HomeMenuGetLeaderboard();
            }
        }, error =>
        {
            // On failure, LeaderboardList and TOP110 keep the values from the last successful
            // fetch.
            Debug.Log("GetLeaderBoard error: " + error.GenerateErrorReport());
        });
    }
}
