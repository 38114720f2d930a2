// Stand-in for the PlayFab Unity SDK (PlayFab.PlayFabClientAPI, PlayFabError, PlayFabErrorCode): a
// plain stand-in answering from the in-memory title (Title.cs). Same
// signatures as the SDK; every call answers through its callbacks on a later frame, fails with
// NotAuthenticated before login and with ServiceUnavailable while there is no internet.
using System;
using System.Collections.Generic;
using System.Text;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// Holds only the five codes these calls raise, where PlayFab's enum has many more; their
    /// numbers match PlayFab's.
    /// </summary>
    public enum PlayFabErrorCode
    {
        InvalidParams = 1000,
        AccountNotFound = 1001,
        NameNotAvailable = 1058,
        NotAuthenticated = 1074,
        ServiceUnavailable = 1123,
    }

    public class PlayFabError
    {
        public int HttpCode;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        internal string ApiEndpoint;

        internal PlayFabError(string apiEndpoint, PlayFabErrorCode error, int httpCode, string message)
        {
            ApiEndpoint = apiEndpoint;
            Error = error;
            HttpCode = httpCode;
            ErrorMessage = message;
        }

        public string GenerateErrorReport()
        {
            var report = new StringBuilder();
            report.Append(ApiEndpoint).Append(": ").Append(ErrorMessage);
            report.Append(" (").Append(Error).Append(", HTTP ").Append(HttpCode).Append(')');
            return report.ToString();
        }

        public override string ToString() => GenerateErrorReport();
    }

    public static class PlayFabClientAPI
    {
        const int DisplayNameMin = 3, DisplayNameMax = 25;
        const int LeaderboardDefaultSize = 10, LeaderboardMaxSize = 100;

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback,
            Action<PlayFabError> errorCallback)
        {
            Title.Call("/Client/LoginWithAndroidDeviceID", false, () =>
            {
                if (string.IsNullOrEmpty(request.AndroidDeviceId))
                    throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: an id is required");
                Title.Account account = Title.Login(request.AndroidDeviceId, request.CreateAccount == true, out bool newlyCreated);
                return new LoginResult
                {
                    PlayFabId = account.PlayFabId,
                    NewlyCreated = newlyCreated,
                    EntityToken = new EntityTokenResponse
                    {
                        Entity = new EntityKey { Id = account.EntityId, Type = Title.PlayerEntityType }
                    }
                };
            }, resultCallback, errorCallback);
        }

        /// <summary>Keys null: every key. PlayFabId null: the logged-in player; another id reads that
        /// player's data.</summary>
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback,
            Action<PlayFabError> errorCallback)
        {
            Title.Call("/Client/GetUserData", true, () =>
            {
                // Copies every record of another player's data regardless of permission, unlike
                // PlayFab, which gives another player only the data marked public.
                Title.Account account = Title.Find(request.PlayFabId);
                var data = new Dictionary<string, UserDataRecord>();
                foreach (KeyValuePair<string, UserDataRecord> entry in account.Data)
                {
                    if (request.Keys != null && !request.Keys.Contains(entry.Key)) continue;
                    data[entry.Key] = new UserDataRecord { Value = entry.Value.Value, LastUpdated = entry.Value.LastUpdated };
                }
                return new GetUserDataResult { Data = data };
            }, resultCallback, errorCallback);
        }

        /// <summary>Writes the given keys of the logged-in player; a null value removes its key.</summary>
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback,
            Action<PlayFabError> errorCallback)
        {
            Title.Call("/Client/UpdateUserData", true, () =>
            {
                if (request.Data == null || request.Data.Count == 0)
                    throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: Data is empty");
                foreach (string key in request.Data.Keys)
                    if (string.IsNullOrWhiteSpace(key))
                        throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: empty key");

                Title.Account account = Title.Session;
                DateTime now = DateTime.UtcNow;
                foreach (KeyValuePair<string, string> entry in request.Data)
                {
                    string key = entry.Key.Trim();
                    if (entry.Value == null) account.Data.Remove(key);
                    else account.Data[key] = new UserDataRecord { Value = entry.Value, LastUpdated = now };
                }
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>PlayFab's rules: 3 to 25 characters (InvalidParams), unique in the title regardless
        /// of case (NameNotAvailable).</summary>
        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request,
            Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Title.Call("/Client/UpdateUserTitleDisplayName", true, () =>
            {
                string name = request.DisplayName;
                if (name == null || name.Length < DisplayNameMin || name.Length > DisplayNameMax)
                    throw new TitleError(PlayFabErrorCode.InvalidParams, 400,
                        "Invalid input parameters: DisplayName must be between " + DisplayNameMin + " and " + DisplayNameMax + " characters");
                foreach (Title.Account other in Title.Accounts)
                    if (other != Title.Session && string.Equals(other.DisplayName, name, StringComparison.OrdinalIgnoreCase))
                        throw new TitleError(PlayFabErrorCode.NameNotAvailable, 400, "Name not available");
                Title.Session.DisplayName = name;
                return new UpdateUserTitleDisplayNameResult { DisplayName = name };
            }, resultCallback, errorCallback);
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback,
            Action<PlayFabError> errorCallback)
        {
            // Reads the local machine's clock, so unlike PlayFab, whose answer is the server's
            // time, the result cannot show a skew between the device clock and the server.
            Title.Call("/Client/GetTime", true, () => new GetTimeResult { Time = DateTime.UtcNow },
                resultCallback, errorCallback);
        }

        /// <summary>Sets the logged-in player's statistics (the last value written counts).</summary>
        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request,
            Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Title.Call("/Client/UpdatePlayerStatistics", true, () =>
            {
                if (request.Statistics == null || request.Statistics.Count == 0)
                    throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: Statistics is empty");
                foreach (StatisticUpdate update in request.Statistics)
                    if (update == null || string.IsNullOrEmpty(update.StatisticName))
                        throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: StatisticName is required");
                foreach (StatisticUpdate update in request.Statistics)
                {
                    // Always overwrites the value, where PlayFab applies the aggregation method
                    // set for the statistic (last, sum, min or max). PlayFab also refuses this
                    // client call unless the title allows clients to post statistics.
                    Title.Session.Statistics[update.StatisticName] = update.Value;
                    Title.Session.StatisticStamp[update.StatisticName] = Title.NextStamp();
                }
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>The logged-in player's statistics; StatisticNames null: all of them. A statistic the
        /// player has no value for is left out.</summary>
        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request,
            Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Title.Call("/Client/GetPlayerStatistics", true, () =>
            {
                var list = new List<StatisticValue>();
                foreach (KeyValuePair<string, int> stat in Title.Session.Statistics)
                    if (request.StatisticNames == null || request.StatisticNames.Contains(stat.Key))
                        list.Add(new StatisticValue { StatisticName = stat.Key, Value = stat.Value });
                return new GetPlayerStatisticsResult { Statistics = list };
            }, resultCallback, errorCallback);
        }

        /// <summary>Every player with a value for the statistic, highest first (equal values: the
        /// earlier one first), from StartPosition, at most MaxResultsCount (10 if unset, 100 at most).</summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback,
            Action<PlayFabError> errorCallback)
        {
            Title.Call("/Client/GetLeaderboard", true, () =>
            {
                int max = request.MaxResultsCount ?? LeaderboardDefaultSize;
                if (string.IsNullOrEmpty(request.StatisticName) || request.StartPosition < 0 || max < 0 || max > LeaderboardMaxSize)
                    throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters");

                var ranked = new List<Title.Account>();
                foreach (Title.Account account in Title.Accounts)
                    if (account.Statistics.ContainsKey(request.StatisticName)) ranked.Add(account);
                string stat = request.StatisticName;
                ranked.Sort((a, b) =>
                {
                    int byValue = b.Statistics[stat].CompareTo(a.Statistics[stat]);
                    return byValue != 0 ? byValue : a.StatisticStamp[stat].CompareTo(b.StatisticStamp[stat]);
                });

                var board = new List<PlayerLeaderboardEntry>();
                for (int i = request.StartPosition; i < ranked.Count && board.Count < max; i++)
                {
                    board.Add(new PlayerLeaderboardEntry
                    {
                        PlayFabId = ranked[i].PlayFabId,
                        DisplayName = ranked[i].DisplayName,
                        StatValue = ranked[i].Statistics[stat],
                        Position = i
                    });
                }
                return new GetLeaderboardResult { Leaderboard = board };
            }, resultCallback, errorCallback);
        }
    }
}
