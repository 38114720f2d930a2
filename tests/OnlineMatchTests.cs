// The online match's jobs (issue 8): scene 1 over the Photon stand-in's relay. A match is this test
// process as the master (Player1, driven like the host's commands, paced in real time as the host
// is) against a real host process (`dotnet Host.dll`, Player2) typed to through its stdin and read
// through its `show` output. Then the rules the jobs rest on.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OnlineMatchTests
    {
        // ---------------------------------------------------------------- helpers

        // A host process: `dotnet Host.dll` with its own device id and this run's relay port.
        sealed class Peer : IDisposable
        {
            readonly Process process;
            readonly StringBuilder output = new StringBuilder();
            int marks;

            public Peer(string device)
            {
                var info = new ProcessStartInfo("dotnet", "\"" + typeof(Boot).Assembly.Location + "\"")
                {
                    RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                    UseShellExecute = false,
                };
                info.Environment["GAME_DEVICE_ID"] = device + "-" + Guid.NewGuid().ToString("N");
                info.Environment["PHOTON_RELAY_PORT"] = Environment.GetEnvironmentVariable("PHOTON_RELAY_PORT");
                process = Process.Start(info);
                process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Append(e.Data).Append('\n'); };
                process.ErrorDataReceived += (s, e) => { };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }

            public void Send(string line) { process.StandardInput.WriteLine(line); process.StandardInput.Flush(); }

            string Text { get { lock (output) return output.ToString(); } }

            // Runs the command and returns what it printed (an unknown command after it marks the end);
            // the master side keeps playing meanwhile.
            public string Ask(string command)
            {
                string mark = "mark" + (++marks);
                int from = Text.Length;
                Send(command);
                Send(mark);
                Play(() => Text.IndexOf("unknown command: " + mark, from, StringComparison.Ordinal) >= 0, 10f, command);
                string t = Text;
                return t.Substring(from, t.IndexOf("! unknown command: " + mark, from, StringComparison.Ordinal) - from);
            }

            public string Show() => Ask("show");

            public void Quit()
            {
                try { Send("quit"); } catch (Exception) { }
                if (!process.WaitForExit(5000)) process.Kill(true);
            }

            public void Dispose()
            {
                if (!process.HasExited) { try { process.Kill(true); } catch (Exception) { } }
                process.Dispose();
            }
        }

        // The value a `show` printed for NAME.
        static string Value(string show, string name)
        {
            foreach (var line in show.Split('\n'))
            {
                var l = line.Trim();
                if (l.StartsWith(name + ": ")) return l.Substring(name.Length + 2);
                if (l.StartsWith(name + " [slider]: ")) return l.Substring(name.Length + 11);
            }
            return null;
        }

        static float Number(string show, string name) =>
            float.Parse(Value(show, name) ?? "NaN", System.Globalization.CultureInfo.InvariantCulture);

        // Frames at the host's pace (60 a second of real time) until the condition holds.
        static void Play(Func<bool> done, float seconds, string what)
        {
            var clock = Stopwatch.StartNew();
            long frames = 0;
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                if (done()) return;
                EngineLoop.Tick(1f / 60f);
                frames++;
                double ahead = frames / 60.0 - clock.Elapsed.TotalSeconds;
                if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
            if (what != null) Assert.True(done(), "timed out waiting for " + what);
        }

        static void PlayFor(float seconds) => Play(() => false, seconds, null);

        static void Click(string name)
        {
            Assert.True(Commands.Run("click " + name), "click " + name + " among " + Commands.ListButtons());
            World.Frames(2);
        }

        // This process: a new player in the menu, then Battle (the first in: the room's master).
        static void MasterPressesBattle(params string[] skills)
        {
            World.UseTestRelayPort();
            World.Fresh();
            Boot.Start();
            World.Until(() => MenuManager.Instance != null && MenuManager.Instance.READYCHESTFLAG
                && !MenuManager.Instance.SplashAndLoadingCanvas.activeSelf, 30f, "the menu to load");
            World.Seconds(10);
            if (skills.Length > 0) Equip(skills);
            Click("BattleButton");
        }

        static bool Started => GameManager.Instance != null && GameManager.Instance.ISREADY;

        // Both press Battle; returns the other player's host process once the match has begun.
        static Peer Match(params string[] masterSkills)
        {
            World.UseTestRelayPort();
            var peer = new Peer("p2");
            MasterPressesBattle(masterSkills);
            peer.Send("wait 11");
            peer.Send("click BattleButton");
            Play(() => Started, 40f, "the match to start");
            return peer;
        }

        // The equipped skills of the master's hero (a new player's hero is the turtle), as the menu saves them.
        static void Equip(params string[] skills)
        {
            string value = "hero_Turtle" + string.Concat(skills.Select((s, i) => ";[" + i + ", " + s + "]"));
            bool done = false;
            PlayFab.PlayFabClientAPI.UpdateUserData(new PlayFab.ClientModels.UpdateUserDataRequest
            {
                Data = new System.Collections.Generic.Dictionary<string, string> { { "SKILLSDATA_hero_Turtle", value } }
            }, r => done = true, e => throw new Exception(e.GenerateErrorReport()));
            World.Until(() => done, 2f, "saving");
        }

        // ---------------------------------------------------------------- 1, 3. matchmaking and setup

        [Fact]
        public void Matchmaking_BothMeetInOneRoom_MasterIsPlayer1_SetupMirroredOnBoth_TimerShared()
        {
            using var peer = Match();
            try
            {
                Assert.True(PhotonNetwork.isMasterClient);
                Assert.Equal(2, PhotonNetwork.room.PlayerCount);
                PlayFor(2f);
                var h1 = GameObject.FindGameObjectWithTag("Player1");
                var h2 = GameObject.FindGameObjectWithTag("Player2");
                Assert.True(h1.GetComponent<PhotonView>().isMine && !h2.GetComponent<PhotonView>().isMine);
                Assert.True(h1.transform.position.x < h2.transform.position.x);
                Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<TurretManager>().Length);
                var buttons = peer.Ask("buttons");
                Assert.Contains("EmojiClientButton", buttons);
                Assert.DoesNotContain("EmojiMasterButton", buttons);
                var show = peer.Show();
                int mine = int.Parse(GameManager.Instance.timeText.text);
                Assert.InRange(Number(show, "TimeText"), mine - 2, mine + 1);
                Assert.True(mine < Scenes.OnlineRoundSeconds);
                Assert.Equal("100", Value(show, "Player2Slider"));
                Assert.Contains(UnityEngine.Object.FindObjectsOfType<Obstacle>(), o => o.name.StartsWith("MiddleObstacle"));
            }
            finally { peer.Quit(); }
        }
    
        // ---------------------------------------------------------------- 2. alone

        [Fact]
        public void Alone_After20SecondsTheGameLeavesTheRoomAndOpensTheMatchAgainstTheComputer()
        {
            MasterPressesBattle();
            World.UntilNet(() => PhotonNetwork.inRoom, 10f, "the room");
            World.Seconds(15);
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            World.UntilNet(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2, 10f, "the AI match");
            Assert.False(PhotonNetwork.inRoom);
        }

        // ---------------------------------------------------------------- 5, 6. skills and emoji

        [Fact]
        public void SkillsAndEmoji_EachSeenByTheOtherClient()
        {
            var peer = Match("OrtakStun", "OrtakSureUzatici", "OrtakHeal");
            try
            {
                Play(() => Commands.FindButton("OrtakStunButton_py1") != null, 5f, "the skill buttons");
                Click("OrtakStunButton_py1");
                Play(() => Value(peer.Show(), "Skill2InfoAnimationText") == LanguageManager.Instance.OrtakStun, 5f, "the stun on the other side");
                PlayFor(3f);
                Click("OrtakHealButton_py1");
                Play(() => Value(peer.Show(), "Skill1InfoAnimationText") == LanguageManager.Instance.OrtakHeal, 5f, "the heal on the other side");

                // The time extension adds its seconds to this player's round timer.
                int before = int.Parse(GameManager.Instance.timeText.text);
                PlayFor(3f);
                Click("SureUzaticiButton_py1");
                PlayFor(1.2f);
                Assert.InRange(int.Parse(GameManager.Instance.timeText.text), before + 1, before + 3);

                peer.Send("click EmojiClientButton");
                peer.Send("click EmojiClient2");
                Play(() => GameManager.Instance.emojiShowObjectClient.activeSelf, 5f, "the other's emoji");
                Assert.Equal("balloon_turtle_2", GameManager.Instance.emojiShowObjectClient.GetComponent<UnityEngine.UI.Image>().sprite.name);
            }
            finally { peer.Quit(); peer.Dispose(); }
        }

        // ---------------------------------------------------------------- 7, 8. the opponent leaves; the end

        [Fact]
        public void OpponentQuits_TheOneWhoStaysWins_TheRewardIsSaved_AndContinueLeavesToTheMenu()
        {
            using var peer = Match();
            PlayFor(2f);
            peer.Quit();
            Play(() => GameManager.Instance.GAMEFINISCANVAS.activeSelf, 10f, "the result screen");
            PlayFor(2f);
            Assert.Equal(LanguageManager.Instance.statusVictoryText, GameManager.Instance.StatusText.text);
            Click("ContinueButton");
            Play(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0, 10f, "the menu");
            string gold = null;
            PlayFab.PlayFabClientAPI.GetUserData(new PlayFab.ClientModels.GetUserDataRequest(), r => gold = r.Data["GOLD"].Value, e => { });
            World.Until(() => gold != null, 2f, "the saved gold");
            Assert.Equal((1000 + Scenes.WinGold).ToString(), gold);
        }

        // ---------------------------------------------------------------- the rules

        [Fact]
        public void SetLeague_TrophiesGiveTheTier_EachUpperBoundInTheLowerTier_Above3000TheTopRankDecides()
        {
            World.Fresh();
            var go = new GameObject("GameManager");
            go.SetActive(false);
            var gm = go.AddComponent<GameManager>();
            Assert.Equal(MyLig.Bronz3, gm.SetLeague("0"));
            Assert.Equal(MyLig.Bronz3, gm.SetLeague("100"));
            Assert.Equal(MyLig.Bronz2, gm.SetLeague("101"));
            Assert.Equal(MyLig.Silver3, gm.SetLeague("450"));
            Assert.Equal(MyLig.Gold1, gm.SetLeague("1350"));
            Assert.Equal(MyLig.Platinum1, gm.SetLeague("2100"));
            Assert.Equal(MyLig.Diamond3, gm.SetLeague("2101"));
            Assert.Equal(MyLig.Diamond1, gm.SetLeague("3000"));
            Assert.Equal(MyLig.Diamond1, gm.SetLeague("3500"));
            PlayerPrefs.SetString("TOP110", "1");
            Assert.Equal(MyLig.Master, gm.SetLeague("3500"));
            PlayerPrefs.SetString("TOP110", "2");
            Assert.Equal(MyLig.Legendary, gm.SetLeague("3500"));
        }
    }
}
