// The online match's jobs: scene 1 over the Photon stand-in's relay (its own process). A
// match is this test process as the master (Player1, driven like the host's commands, paced in real
// time as the host is) against a real host process (`dotnet Host.dll`, Player2; the master where the
// master quits) typed to through its stdin and read through its `show` output. Then the rules the
// jobs rest on.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.World;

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

        // This process: a new player in the menu, then Battle (the first in: the room's master).
        static void MasterPressesBattle(params string[] skills)
        {
            InTheMenu();
            if (skills.Length > 0) Equip(skills);
            Click("BattleButton");
        }

        static void InTheMenu()
        {
            World.UseTestRelayPort();
            World.Fresh();
            Boot.Start();
            World.Until(() => MenuManager.Instance != null && MenuManager.Instance.READYCHESTFLAG
                && !MenuManager.Instance.SplashAndLoadingCanvas.activeSelf, 30f, "the menu to load");
            World.Seconds(10);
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

        // The other presses Battle first (its process starts the relay and it is the room's master),
        // then this process, once the other shows its waiting screen.
        static Peer MatchAfterTheOther()
        {
            World.UseTestRelayPort();
            var peer = new Peer("p1");
            peer.Send("wait 8");
            peer.Send("click BattleButton");
            InTheMenu();
            Play(() => peer.Show().Contains("Canvas LoadingCanvas"), 30f, "the other's waiting screen");
            PlayFor(2f);
            Click("BattleButton");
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

        // ---------------------------------------------------------------- 1, 3, 7. matchmaking, setup, the timer's end

        [Fact]
        public void Matchmaking_BothMeetInOneRoom_MasterIsPlayer1_SetupMirroredOnBoth_TimerShared_ItsEndIsADraw()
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

                // The round's end: the master's timer, set short as the inspector would, runs out with
                // both heroes standing: a draw, its reward saved.
                GameManager.Instance.photonInRoomRoundTimer.SecondsPerTurn -= GameManager.Instance.photonInRoomRoundTimer.photonRemainingTime - 1;
                Play(() => GameManager.Instance.GAMEFINISCANVAS.activeSelf, 5f, "the result screen");
                Assert.Equal("0", GameManager.Instance.timeText.text);
                Assert.Equal(LanguageManager.Instance.statusDrawText, GameManager.Instance.StatusText.text);
                PlayFor(1f);
                Assert.Equal((1000 + Scenes.LostGold).ToString(), Saved("GOLD"));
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

        // ---------------------------------------------------------------- 4. fire

        // The screen point whose ray meets the object (the cannon the player taps to charge).
        static Vector2 ScreenPointOf(GameObject go)
        {
            for (int x = 0; x < Screen.width; x += 8)
                for (int y = 0; y < Screen.height; y += 8)
                    if (Physics.RaycastAll(Camera.main.ScreenPointToRay(new Vector3(x, y, 0))).Any(h => h.transform == go.transform))
                        return new Vector2(x + 8, y + 8);
            throw new Exception("not on screen: " + go.name);
        }

        // The master loads a round, drags to aim at 60 degrees, holds the cannon for that many frames
        // (the power grows each frame) and lets go.
        static void Shoot(Vector2 cannon, int chargeFrames)
        {
            Click("Player1AddBulletButton");
            PlayFor(0.5f);
            Commands.Touch(200, 346, TouchPhase.Began); EngineLoop.Tick(1f / 60f);
            Commands.Touch(300, 520, TouchPhase.Moved); PlayFor(0.4f);
            Commands.Touch(300, 520, TouchPhase.Ended); PlayFor(3.5f);
            Commands.Touch(cannon.x, cannon.y, TouchPhase.Began); EngineLoop.Tick(1f / 60f);
            Commands.Touch(cannon.x, cannon.y, TouchPhase.Stationary);
            for (int i = 0; i < chargeFrames; i++) EngineLoop.Tick(1f / 60f);
            Commands.Touch(cannon.x, cannon.y, TouchPhase.Ended);
        }

        [Fact]
        public void Fire_LoadAimChargeRelease_TheShellFlies_HitsTheWallAndTheOtherHero_HealthDropsOnBoth()
        {
            using var peer = Match();
            try
            {
                PlayFor(2f);
                var at = ScreenPointOf(GameObject.FindGameObjectWithTag("Turret1"));
                var wall = UnityEngine.Object.FindObjectsOfType<Obstacle>().First(o => o.name.StartsWith("MiddleObstacle"));

                // A weak shot climbs and falls into the middle wall.
                Shoot(at, 25);
                Play(() => UnityEngine.Object.FindObjectsOfType<BulletManager>().Length > 0, 1f, "the shell");
                var shell = UnityEngine.Object.FindObjectsOfType<BulletManager>()[0];
                float startX = shell.transform.position.x;
                Play(() => wall.currentHealthObstacle < wall.healthObstacle, 5f, "the wall hit");
                Assert.Equal(100f, GameManager.Instance.player1.currentHealth);

                // A stronger one clears the wall and lands on the other hero: its owner's client
                // takes the hit, both screens show it.
                Shoot(at, 32);
                Play(() => Number(peer.Show(), "Player2Slider") < 100, 10f, "the hit on the other screen");
                Play(() => Number(Commands.Show(), "Player2Slider") < 100, 5f, "the hit on this screen");
                Assert.Equal("100", Value(Commands.Show(), "Player1Slider"));
                Assert.True(startX > -33f);
            }
            finally { peer.Quit(); }
        }

        // ---------------------------------------------------------------- 5, 6. skills and emoji

        [Fact]
        public void SkillsAndEmoji_EachSeenByTheOtherClient()
        {
            var peer = Match("OrtakStun", "OrtakHeal");
            try
            {
                Play(() => Commands.FindButton("OrtakStunButton_py1") != null, 5f, "the skill buttons");
                Click("OrtakStunButton_py1");
                Play(() => Value(peer.Show(), "Skill2InfoAnimationText") == LanguageManager.Instance.OrtakStun, 5f, "the stun on the other side");
                // The stun's frost keeps the facing of the stunned hero's head.
                var frost = GameObject.Find("anim_stun_FrostMissileBlue(Clone)");
                Assert.Equal(GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>().headRigPoint.eulerAngles.y, frost.transform.eulerAngles.y, 1);
                PlayFor(3f);
                Click("OrtakHealButton_py1");
                Play(() => Value(peer.Show(), "Skill1InfoAnimationText") == LanguageManager.Instance.OrtakHeal, 5f, "the heal on the other side");

                peer.Send("click EmojiClientButton");
                peer.Send("click EmojiClient2");
                Play(() => GameManager.Instance.emojiShowObjectClient.activeSelf, 5f, "the other's emoji");
                Assert.Equal("balloon_turtle_2", GameManager.Instance.emojiShowObjectClient.GetComponent<UnityEngine.UI.Image>().sprite.name);
            }
            finally { peer.Quit(); peer.Dispose(); }
        }

        // The time extension: its button shows on both screens, and its seconds reach both clocks
        // (the round's length is the room's). The double shot: a touch after firing splits the
        // shell into its two small shells.
        [Fact]
        public void TimeExtension_BothClocksRunLonger_DoubleShot_ATouchSplitsTheShell()
        {
            using var peer = Match("OrtakSureUzatici", "OrtakDoubleShot");
            try
            {
                Play(() => Commands.FindButton("OrtakSureUzaticiButton_py1") != null, 5f, "the skill buttons");
                Assert.Contains("OrtakSureUzaticiButton_py1", peer.Ask("buttons"));
                int before = int.Parse(GameManager.Instance.timeText.text);
                Click("OrtakSureUzaticiButton_py1");
                PlayFor(1.5f);
                int mine = int.Parse(GameManager.Instance.timeText.text);
                Assert.InRange(mine, before + 2, before + 5);
                Assert.InRange(Number(peer.Show(), "TimeText"), mine - 2, mine + 1);

                Click("OrtakDoubleShotButton_py1");
                Shoot(ScreenPointOf(GameObject.FindGameObjectWithTag("Turret1")), 28);
                Play(() => UnityEngine.Object.FindObjectsOfType<BulletManager>().Length > 0, 1f, "the shell");
                PlayFor(0.3f);
                Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BulletManager>(), b => b.name.Contains("_mini"));
                Commands.Touch(960, 540, TouchPhase.Began); EngineLoop.Tick(1f / 60f);
                Commands.Touch(960, 540, TouchPhase.Ended);
                Play(() => UnityEngine.Object.FindObjectsOfType<BulletManager>().Count(b => b.name.Contains("_OrtakDoubleShot_mini")) == 2, 1f, "the two small shells");
                Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BulletManager>(), b => b.name.Contains("_OrtakDoubleShot("));
            }
            finally { peer.Quit(); }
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
            Assert.Equal((1000 + Scenes.WinGold).ToString(), Saved("GOLD"));
        }

        // The other player, the room's master, quits: the relay runs on in its own process, this
        // client sees the master leave the room, and the game's own check here gives it the win.
        [Fact]
        public void MasterQuits_TheRelayRunsOn_TheOneWhoStaysWins_TheRewardIsSaved()
        {
            using var peer = MatchAfterTheOther();
            Assert.False(PhotonNetwork.isMasterClient);
            PlayFor(2f);
            peer.Quit();
            Play(() => GameManager.Instance.GAMEFINISCANVAS.activeSelf, 10f, "the result screen");
            PlayFor(2f);
            Assert.Equal(LanguageManager.Instance.statusVictoryText, GameManager.Instance.StatusText.text);
            Assert.Equal((1000 + Scenes.WinGold).ToString(), Saved("GOLD"));
        }

        // The saved value of KEY in this player's PlayFab data.
        static string Saved(string key) => World.Saved()[key].Value;

        // The damage rules on the master's hero, through its PlayerDamage on a live match, then a lethal
        // Gotcha: win here, lose there, each reward saved to its player's PlayFab data, and the
        // double-reward video saves the doubled gold.
        [Fact]
        public void EndOfMatch_DamageRules_AHeroAt0_WinHereLoseThere_RewardsSavedOnBoth_TheVideoDoublesTheGold()
        {
            using var peer = Match();
            try
            {
                PlayFor(2f);
                var gm = GameManager.Instance;
                var damage = GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerDamage>();
                var skills = damage.playerSkill;
                damage.Damage(10);
                Assert.Equal(90f, gm.player1.currentHealth);
                gm.player2.TotemMode = true;            // the opponent's totem adds 10 percent
                damage.Damage(10);
                gm.player2.TotemMode = false;
                Assert.Equal(79f, gm.player1.currentHealth);
                gm.player1.reflectionRate = 20;         // a fifth of the hit goes back to the opponent
                damage.Damage(10);
                gm.player1.reflectionRate = 0;
                Assert.Equal(69f, gm.player1.currentHealth);
                Assert.Equal(98f, gm.player2.currentHealth);
                skills.TurtleSpiritShieldFLAG = true;   // a sure spirit shield blocks, a 0 percent one never
                skills.TurtleSpiritShieldChanceValue = 100;
                damage.Damage(10);
                Assert.Equal(69f, gm.player1.currentHealth);
                skills.TurtleSpiritShieldChanceValue = 0;
                damage.Damage(10);
                skills.TurtleSpiritShieldFLAG = false;
                Assert.Equal(59f, gm.player1.currentHealth);
                gm.player1.damageable = false;          // Gotcha: an undamageable hero's hit lands on the opponent...
                skills.ActiveMonkeyGotcha = true;
                damage.Damage(10);
                Assert.Equal(88f, gm.player2.currentHealth);
                gm.player1.specialOpsActive = true;     // ...unless the shield takes it
                damage.Damage(10);
                gm.player1.specialOpsActive = false;
                Assert.Equal(59f, gm.player1.currentHealth);
                Assert.Equal(88f, gm.player2.currentHealth);
                Play(() => Value(peer.Show(), "Player1Slider") == "59" && Value(peer.Show(), "Player2Slider") == "88", 5f, "the health on the other screen");

                damage.Damage(200);
                Play(() => gm.GAMEFINISCANVAS.activeSelf, 5f, "the result screen");
                Assert.Equal(LanguageManager.Instance.statusVictoryText, gm.StatusText.text);
                Play(() => Value(peer.Show(), "StatusText") == LanguageManager.Instance.statusDefeatText, 5f, "the defeat on the other screen");
                PlayFor(1f);
                Assert.Equal((1000 + Scenes.WinGold).ToString(), Saved("GOLD"));
                Assert.Equal(Scenes.WinXP, JsonUtility.FromJson<PlayerValue>(Saved("PLAYERDATA")).numberOfHeroNumber);

                Click("WatchButton");
                Play(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0, 10f, "the menu");
                Assert.Equal((1000 + 2 * Scenes.WinGold).ToString(), Saved("GOLD"));
                peer.Send("click ContinueButton");
                Play(() => Value(peer.Show(), "GoldText") == (1000 + Scenes.LostGold).ToString(), 15f, "the other's saved gold in its menu");
            }
            finally { peer.Quit(); }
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
