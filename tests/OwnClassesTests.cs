// The game's own classes as the game uses them: components on GameObjects with their
// inspector fields set before Awake, PlayFab login through PlayFabAuthenticator, frames ticked.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tests build the game's components as a scene would, log in through the shared LogIn
    /// helper, and wait on asynchronous PlayFab, Photon and coroutine work with World.Until,
    /// World.UntilNet and World.Frames; each test calls World.Fresh first.
    /// </summary>
    public class OwnClassesTests
    {
        // ---------------------------------------------------------------- helpers

        // A scene object: fields set as the inspector would, then activated (Awake).
        static T Place<T>(string name, Action<T> inspector = null) where T : MonoBehaviour
        {
            var go = new GameObject(name);
            // Deactivating before AddComponent holds back Awake, so the inspector callback can set
            // fields that Awake reads; activating again then runs it.
            go.SetActive(false);
            T component = go.AddComponent<T>();
            inspector?.Invoke(component);
            go.SetActive(true);
            return component;
        }

        static PlayFabAuthenticator LogIn()
        {
            var auth = Place<PlayFabAuthenticator>("PlayFabAuthenticator");
            // Login finishes in a callback, so the helper waits up to five seconds for the
            // authenticator to report its PlayFab ID.
            World.Until(() => auth.isHavePlayfabID, 5f, "PlayFab login");
            return auth;
        }

        // Another player of the title with a league score (logs the session in as them).
        static void SeedPlayer(string customId, int leagueScore)
        {
            bool done = false;
            // The statistic update runs in the login's success callback, so the score lands on the
            // account just logged in or created for that device ID; an error from either call is
            // thrown from its callback.
            PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest { AndroidDeviceId = customId, CreateAccount = true },
                r => PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
                {
                    Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "LeagueScore", Value = leagueScore } }
                }, u => done = true, e => throw new Exception(e.GenerateErrorReport())),
                e => throw new Exception(e.GenerateErrorReport()));
            // done is set only by the update's success callback, so this waits for the login and
            // the update together.
            World.Until(() => done, 2f, "seeding " + customId);
        }

        /// <summary>
        /// Only hours, minutes and seconds are kept, so 14:05:09.5 UTC becomes "14:05:09" and the
        /// date is dropped.
        /// </summary>
        static string TimeOfDay(DateTime utc) => new TimeSpan(utc.Hour, utc.Minute, utc.Second).ToString();

        // A chest slot as MenuManager fills it, with its start time as MenuManager/BoosterManager keep it.
        static RewardSystem Chest(int hours, int minutes, string startedAt)
        {
            LogIn();
            Place<TimeManager>("TimeManager");
            // A null start leaves the key unset, which stands for a chest that was never started.
            if (startedAt != null) PlayerPrefs.SetString("w0", startedAt);
            // "w0" is both the PlayerPrefs key the start time is read from and the value the tests
            // expect in ActiveChest.
            var chest = Place<RewardSystem>("Chest", c => { c.saveThisName = "w0"; c.hours = hours; c.minutes = minutes; });
            // Ten frames give the chest and TimeManager time to run their start-up work before the
            // tests read the chest's fields.
            World.Frames(10);
            return chest;
        }

        /// <summary>
        /// Five seconds either way absorbs the wall-clock time between writing the start and the
        /// chest computing what is left.
        /// </summary>
        static void AssertClose(TimeSpan expected, TimeSpan actual) =>
            Assert.InRange(actual, expected - TimeSpan.FromSeconds(5), expected + TimeSpan.FromSeconds(5));

        // ---------------------------------------------------------------- RewardSystem (chest timer)

        [Fact]
        public void Chest_NotStarted_IsNotRunning()
        {
            World.Fresh();
            RewardSystem chest = Chest(2, 0, null);

            Assert.False(chest._timerIsReady);
            Assert.Equal(TimeSpan.Zero, chest._remainingTime);
            // An idle chest leaves ActiveChest unset, which GetString reads as empty.
            Assert.Equal("", PlayerPrefs.GetString("ActiveChest"));
        }

        [Fact]
        public void Chest_StartedTenMinutesAgo_RunsWithTheRestOfItsTimeAndIsTheActiveChest()
        {
            World.Fresh();
            RewardSystem chest = Chest(2, 0, TimeOfDay(DateTime.UtcNow.AddMinutes(-10)));

            Assert.True(chest._timerIsReady);
            // Two hours less the ten minutes already passed leaves 110 minutes.
            AssertClose(TimeSpan.FromMinutes(110), chest._remainingTime);
            Assert.Equal("w0", PlayerPrefs.GetString("ActiveChest"));
        }

        [Fact]
        public void Chest_StartedLongerAgoThanItsTime_IsDoneAndNoLongerActive()
        {
            World.Fresh();
            // Preset so the test can see the finished chest clear it.
            PlayerPrefs.SetString("ActiveChest", "w0");
            // 121 minutes is one past the chest's 120.
            RewardSystem chest = Chest(2, 0, TimeOfDay(DateTime.UtcNow.AddMinutes(-121)));

            Assert.False(chest._timerIsReady);
            Assert.Equal(TimeSpan.Zero, chest._remainingTime);
            Assert.Equal("", PlayerPrefs.GetString("ActiveChest"));
        }

        // Only the time of day is kept: a start later in the day than now was yesterday, before
        // midnight (the 23:59 legendary chest started 23:58 ago has one minute left, not 24:01).
        [Fact]
        public void Chest_StartedBeforeMidnight_SeenAfterMidnight_CountsTheDayThatPassed()
        {
            World.Fresh();
            RewardSystem chest = Chest(23, 59, TimeOfDay(DateTime.UtcNow.AddMinutes(2)));

            Assert.True(chest._timerIsReady);
            AssertClose(TimeSpan.FromMinutes(1), chest._remainingTime);
        }

        // ---------------------------------------------------------------- PhotonInRoomRoundTimer

        [Fact]
        public void RoundTimer_CountsFromTheRoomsStartAndStopsAtZero()
        {
            World.Fresh();
            World.UseTestRelayPort();
            var timer = Place<PhotonInRoomRoundTimer>("PhotonManager", t => t.SecondsPerTurn = 90);
            // Added after activation, on the same object as the timer; a fresh Version each run
            // keeps this client out of rooms made by other runs.
            var connect = timer.gameObject.AddComponent<PhotonOnStartConnect>();
            connect.Version = "own-" + Guid.NewGuid().ToString("N");

            // no start known yet: the whole turn; a start asked for before the room waits for it
            World.Frames(1);
            // With no start time known, the whole 90-second turn remains.
            Assert.Equal(90, timer.photonRemainingTime);
            // Asked for before any room exists; the assertions below show the start is written
            // once the room is joined.
            timer.StartRoundNow();
            // the relay answers over a socket: give it real time between frames
            World.UntilNet(() => PhotonNetwork.inRoom, 10f, "a Photon room");
            World.Frames(1);
            Assert.True(PhotonNetwork.room.CustomProperties.ContainsKey("ROUNDSTARTTIME"));
            Assert.Equal(90, timer.photonRemainingTime);

            // the other client's start, through the room property: 30.5 s ago, then long ago
            PhotonNetwork.room.SetCustomProperties(new Hashtable { { "ROUNDSTARTTIME", PhotonNetwork.time - 30.5 } });
            World.Frames(1);
            Assert.Equal(60, timer.photonRemainingTime);

            // 200 seconds is past the 90-second turn, and the remaining time holds at zero instead
            // of going negative.
            PhotonNetwork.room.SetCustomProperties(new Hashtable { { "ROUNDSTARTTIME", PhotonNetwork.time - 200 } });
            World.Frames(1);
            Assert.Equal(0, timer.photonRemainingTime);
        }

        // ---------------------------------------------------------------- PlayFabPlayerStats

        static void AwaitTop110(Action call)
        {
            // Clearing both keys first means the wait below can only end on values written by this
            // call.
            PlayerPrefs.DeleteKey("MainSCORE");
            PlayerPrefs.DeleteKey("TOP110");
            call();
            World.Until(() => PlayerPrefs.GetString("TOP110") != "", 2f, "the leaderboard");
        }

        [Fact]
        public void Stats_GetStatsLoadsTheSavedScore_OrTheDefaultWhenNoneIsSaved()
        {
            World.Fresh();
            PlayFabAuthenticator auth = LogIn();
            var stats = Place<PlayFabPlayerStats>("PlayFabPlayerStats");

            // With no score saved, the argument 1000 is what ends up in MainSCORE, and -1 marks
            // the player as off the board.
            AwaitTop110(() => stats.GetStats(1000));
            Assert.Equal("1000", PlayerPrefs.GetString("MainSCORE"));
            Assert.Equal("-1", PlayerPrefs.GetString("TOP110"));

            // The wait below ends when MainSCORE reads "3200".
            stats.SaveStats(3200);
            World.Until(() => PlayerPrefs.GetString("MainSCORE") == "3200", 2f, "SaveStats");
            AwaitTop110(() => stats.GetStats(1000));
            Assert.Equal("3200", PlayerPrefs.GetString("MainSCORE"));
            // LeaderboardList is keyed by PlayFab ID and holds each entry as JSON for
            // LeaderboardListProperties.
            Assert.Equal(3200, JsonUtility.FromJson<LeaderboardListProperties>(stats.LeaderboardList[auth._playFabPlayerIdCache]).playerStatValue);
        }

        /// <summary>
        /// Every seeded player scores 5000 or more, above the 3000 saved, so the player ranks
        /// playersAbove + 1: rank 10 gives "2", rank 11 gives "1", and rank 101 gives "-1".
        /// </summary>
        [Theory]
        [InlineData(9, "2")]    // 10th: top 10
        [InlineData(10, "1")]   // 11th: top 100
        [InlineData(100, "-1")] // 101st: not on the board
        public void Stats_Top110_FollowsThePlayersRank(int playersAbove, string top110)
        {
            World.Fresh();
            // SeedPlayer leaves the session logged in as the last seeded player; LogIn then logs
            // in again before this player's score is saved.
            for (int i = 0; i < playersAbove; i++) SeedPlayer("other" + i, 5000 + i);
            LogIn();
            var stats = Place<PlayFabPlayerStats>("PlayFabPlayerStats");
            stats.SaveStats(3000);
            World.Until(() => PlayerPrefs.GetString("MainSCORE") == "3000", 2f, "SaveStats");

            // The default of 0 does not apply here because a score is already saved.
            AwaitTop110(() => stats.GetStats(0));

            Assert.Equal(top110, PlayerPrefs.GetString("TOP110"));
        }

        // ---------------------------------------------------------------- LanguageManager

        [Fact]
        public void Language_TrGivesTurkish_OtherwiseEnglish_AlsoWhenTheReloadedMenuBringsASecondCopy()
        {
            World.Fresh();
            // Set before the manager is placed, so it is in place when the manager activates.
            PlayerPrefs.SetString("language", "tr");
            var title = new GameObject("Title").AddComponent<Text>();
            var lang = Place<LanguageManager>("LanguageManager", l => l.titleChangeNameText = title);

            Assert.Equal("ZAFER", lang.statusVictoryText);
            Assert.Equal("İsmini Seç", title.text);

            // SettingsManager switches the language and reloads the menu: its copy renews the kept one
            PlayerPrefs.SetString("language", "en");
            var newTitle = new GameObject("Title").AddComponent<Text>();
            // This second copy stands for the one a reloaded menu scene brings with it.
            var copy = Place<LanguageManager>("LanguageManager", l => l.titleChangeNameText = newTitle);
            // Unity destroys objects only at the end of a frame, so one frame must pass before the
            // copy is gone.
            World.Frames(1);

            Assert.Same(lang, LanguageManager.Instance);
            // Unity's overloaded == reports a destroyed object as null, which Assert.Null on the
            // C# reference would not see.
            Assert.True(copy == null);
            Assert.Equal("VICTORY", lang.statusVictoryText);
            // The kept instance has read "en" and taken the copy's title field.
            Assert.Equal("Choose Your Name", newTitle.text);
        }

        // ---------------------------------------------------------------- PlayFabAuthenticator

        [Fact]
        public void Authenticator_FirstRun_CreatesTheDevicesAccountAndKeepsItsId()
        {
            World.Fresh();
            PlayFabAuthenticator auth = LogIn();

            Assert.False(string.IsNullOrEmpty(auth._playFabPlayerIdCache));
            // The ID is held both in memory and in PlayerPrefs under "PlayfabID".
            Assert.Equal(auth._playFabPlayerIdCache, PlayerPrefs.GetString("PlayfabID"));
        }

        [Fact]
        public void Authenticator_WithoutInternet_WaitsAndLogsInWhenItComesBack()
        {
            World.Fresh();
            Application.SetInternetReachability(NetworkReachability.NotReachable);
            var auth = Place<PlayFabAuthenticator>("PlayFabAuthenticator");
            // Twelve seconds with no reachability: the authenticator must neither log in nor store
            // an ID.
            World.Seconds(12);

            Assert.False(auth.isHavePlayfabID);
            Assert.Equal("", PlayerPrefs.GetString("PlayfabID"));

            Application.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
            // The same authenticator logs in once reachability returns, so it keeps checking
            // instead of giving up.
            World.Until(() => auth.isHavePlayfabID, 10f, "login after the internet came back");
            Assert.Equal(auth._playFabPlayerIdCache, PlayerPrefs.GetString("PlayfabID"));
        }

        // ---------------------------------------------------------------- ClanManager

        // Without a clan: the list is empty and MYGROUPID is cleared (the list with a clan is MenuJobsTests' job test).
        [Fact]
        public void Clans_WithoutAClan_TheListIsEmptyAndMyGroupIdIsEmpty()
        {
            World.Fresh();
            var noClan = Place<ClanManager>("ClanManager"); // waits for the login below
            LogIn();
            World.Until(() => noClan.isCompleted, 2f, "clans without a clan");
            Assert.Empty(noClan.GroupNameById);
            // The "unset" default tells a key cleared to empty apart from one never written.
            Assert.Equal("", PlayerPrefs.GetString("MYGROUPID", "unset"));
        }

        // ---------------------------------------------------------------- TimeManager

        [Fact]
        public void Time_DateIsMinusOneUntilTheServerTimeIsFetched()
        {
            World.Fresh();
            var time = Place<TimeManager>("TimeManager");
            // -1 stands for no server date yet.
            Assert.Equal(-1, time.getCurrentDateNow());

            // before login the fetch fails: still unknown
            bool failedFetch = false;
            // Fetch wraps getTime so the test learns when the coroutine has ended, whether or not
            // the fetch worked.
            time.StartCoroutine(Fetch(time, () => failedFetch = true));
            World.Until(() => failedFetch, 2f, "failed fetch");
            Assert.Equal(-1, time.getCurrentDateNow());

            LogIn();
            bool fetched = false;
            time.StartCoroutine(Fetch(time, () => fetched = true));
            World.Until(() => fetched, 2f, "fetch");
            // Whole days since the Unix epoch in UTC; 1970-01-11 would give 10.
            Assert.Equal((int)(DateTime.UtcNow.Date - new DateTime(1970, 1, 1)).TotalDays, time.getCurrentDateNow());
        }

        static System.Collections.IEnumerator Fetch(TimeManager time, Action done)
        {
            // Yielding the nested coroutine resumes only after getTime has finished, so done runs
            // after it.
            yield return time.StartCoroutine(time.getTime());
            done();
        }
    }
}
