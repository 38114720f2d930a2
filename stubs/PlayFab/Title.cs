// Stand-in for the PlayFab service (a game's server): a plain stand-in. The title lives in memory
// for the process: accounts (by Android device id), the logged-in session, user data,
// title display names, statistics and groups. Answers are queued and delivered through the
// caller's callbacks at the start of a later frame (UnityEngine.EngineLoop.NextFrame).
// EngineLoop.Reset clears the title.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    /// <summary>An error the title answers a request with (turned into a PlayFabError).</summary>
    internal class TitleError : Exception
    {
        internal readonly PlayFabErrorCode Code;
        internal readonly int HttpCode;

        internal TitleError(PlayFabErrorCode code, int httpCode, string message) : base(message)
        {
            Code = code;
            HttpCode = httpCode;
        }
    }

    internal static class Title
    {
        internal const string PlayerEntityType = "title_player_account";
        internal const string GroupEntityType = "group";

        internal class Account
        {
            internal string PlayFabId;
            internal string EntityId;
            internal string DisplayName;
            internal readonly Dictionary<string, UserDataRecord> Data = new Dictionary<string, UserDataRecord>();
            internal readonly Dictionary<string, int> Statistics = new Dictionary<string, int>();
            // When each statistic got its value (earlier ranks first among equal values).
            internal readonly Dictionary<string, long> StatisticStamp = new Dictionary<string, long>();
        }

        internal class Group
        {
            internal string Id;
            internal string Name;
            internal readonly List<string> MemberEntityIds = new List<string>();
        }

        static readonly Dictionary<string, Account> byLogin = new Dictionary<string, Account>();
        static readonly Dictionary<string, Account> byPlayFabId = new Dictionary<string, Account>();
        static readonly List<Group> groups = new List<Group>();
        static long stampCounter;

        /// <summary>The account this process is logged in as (null before login).</summary>
        internal static Account Session;

        internal static IEnumerable<Account> Accounts => byPlayFabId.Values;
        internal static List<Group> Groups => groups;

        internal static long NextStamp() => ++stampCounter;

        internal static string NewId() => RandomNumberGenerator.GetHexString(16);

        /// <summary>Finds the account for a login key; creates it when allowed.</summary>
        internal static Account Login(string loginKey, bool create, out bool newlyCreated)
        {
            newlyCreated = false;
            if (!byLogin.TryGetValue(loginKey, out Account account))
            {
                if (!create)
                    throw new TitleError(PlayFabErrorCode.AccountNotFound, 400, "User not found");
                account = new Account { PlayFabId = NewId(), EntityId = NewId() };
                byLogin[loginKey] = account;
                byPlayFabId[account.PlayFabId] = account;
                newlyCreated = true;
            }
            Session = account;
            return account;
        }

        /// <summary>The account with that PlayFabId; null means the logged-in player.</summary>
        internal static Account Find(string playFabId)
        {
            if (string.IsNullOrEmpty(playFabId)) return Session;
            if (byPlayFabId.TryGetValue(playFabId, out Account account)) return account;
            throw new TitleError(PlayFabErrorCode.AccountNotFound, 400, "User not found");
        }

        internal static Account FindByEntity(string entityId)
        {
            foreach (Account account in byPlayFabId.Values)
                if (account.EntityId == entityId) return account;
            throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: entity " + entityId + " not found");
        }

        /// <summary>Runs a request now (after the login and connection checks) and queues its answer
        /// for a later frame.</summary>
        internal static void Call<TResult>(string apiEndpoint, bool needsLogin, Func<TResult> work,
            Action<TResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabError error = null;
            TResult result = default(TResult);
            if (needsLogin && Session == null)
            {
                error = new PlayFabError(apiEndpoint, PlayFabErrorCode.NotAuthenticated, 401,
                    "Must be logged in to call this method");
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                error = new PlayFabError(apiEndpoint, PlayFabErrorCode.ServiceUnavailable, 503,
                    "Cannot connect to destination host");
            }
            else
            {
                try { result = work(); }
                catch (TitleError e) { error = new PlayFabError(apiEndpoint, e.Code, e.HttpCode, e.Message); }
            }

            Later(() =>
            {
                if (error != null)
                {
                    if (errorCallback != null) errorCallback(error);
                    else Debug.LogError(error.GenerateErrorReport());
                }
                else if (resultCallback != null)
                {
                    resultCallback(result);
                }
            });
        }

        // ---- delivery on a later frame ----

        static bool hooked;

        static void Later(Action answer)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.Resetting += Clear;
            }
            EngineLoop.NextFrame(answer);
        }

        static void Clear()
        {
            hooked = false;
            EngineLoop.Resetting -= Clear;
            byLogin.Clear();
            byPlayFabId.Clear();
            groups.Clear();
            Session = null;
            stampCounter = 0;
        }
    }
}
