// Stand-in for the PlayFab Unity SDK (PlayFab.ClientModels): the request and result types of the
// client calls the game and its own classes make. Plain data, as in the SDK.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class EntityKey
    {
        public string Id;
        public string Type;
    }

    public class EntityTokenResponse
    {
        public EntityKey Entity;
    }

    public class LoginWithAndroidDeviceIDRequest
    {
        public string AndroidDeviceId;
        public bool? CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
        public bool NewlyCreated;
        public EntityTokenResponse EntityToken;
    }

    public class UserDataRecord
    {
        public string Value;
        public DateTime LastUpdated;
    }

    public class GetUserDataRequest
    {
        /// <summary>null: every key.</summary>
        public List<string> Keys;
        /// <summary>null: the logged-in player.</summary>
        public string PlayFabId;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class UpdateUserDataRequest
    {
        /// <summary>Keys to write; a key given with a null value is removed.</summary>
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName;
    }

    public class GetTimeRequest
    {
    }

    public class GetTimeResult
    {
        /// <summary>Server time, UTC.</summary>
        public DateTime Time;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class GetPlayerStatisticsRequest
    {
        /// <summary>null: every statistic the player has.</summary>
        public List<string> StatisticNames;
    }

    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
    }

    public class GetPlayerStatisticsResult
    {
        public List<StatisticValue> Statistics;
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        /// <summary>null: 10; at most 100.</summary>
        public int? MaxResultsCount;
    }

    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public string DisplayName;
        public int StatValue;
        /// <summary>0 for the first place.</summary>
        public int Position;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }
}
