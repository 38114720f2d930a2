// The match against the computer (scene 2): reached from the menu as a player reaches it
// once, then loaded directly after the login; driven by touches and the wired buttons; then the
// rules the jobs rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.World;

namespace Game.Tests
{
    public class AIMatchTests : QuietLog
    {

        // ---------------------------------------------------------------- helpers

        // A new player logged in on the menu; `data` is saved to the player's PlayFab record first
        // (equipped skills), then the menu is loaded again to read it.
        internal static void Player(Dictionary<string, string> data = null)
        {
            World.UseTestRelayPort();
            World.Fresh();
            Boot.Start();
            MenuLoaded();
            World.Seconds(10);   // a new player's cards (and cannons) are saved category by category, 2 s each
            if (data == null) return;
            bool done = false;
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = data }, r => done = true, e => throw new Exception(e.GenerateErrorReport()));
            World.Until(() => done, 2f, "saving");
        }

        static void MenuLoaded() =>
            World.Until(() => MenuManager.Instance != null && MenuManager.Instance.READYCHESTFLAG
                && !MenuManager.Instance.SplashAndLoadingCanvas.activeSelf, 30f, "the menu to load");

        // Scene 2 loaded directly (the path through the menu, whose league button sets the battle
        // mode, is the first test's).
        static GameManagerAI Match(string mainScore = null)
        {
            PlayerPrefs.SetString("BATTLEMODE", "1");
            if (mainScore != null) PlayerPrefs.SetString("MainSCORE", mainScore);
            SceneManager.LoadScene(2);
            return Started();
        }

        // The league battle from the menu: no opponent comes in 20 s, the AI match loads (the online
        // scene has asked for the match-end video by then).
        static GameManagerAI ViaMenu()
        {
            Click("LeagueBattleButton");
            World.Until(() => SceneManager.GetActiveScene().buildIndex == 2, 25f, "no opponent: the AI match");
            return Started();
        }

        static GameManagerAI Started()
        {
            World.Until(() => GameManagerAI.Instance != null && GameManagerAI.Instance.gamestarted, 10f, "the match to start");
            World.Seconds(2.6f);   // heroes find each other (2 s), skills are set (2.5 s)
            return GameManagerAI.Instance;
        }

        static PlayerValue User => WarManagerAI.Instance.playerUser_Value;
        static PlayerValue AI => WarManagerAI.Instance.playerAI_Value;
        static AIHeroManager UserHero => GameObject.FindWithTag("Player1").GetComponent<AIHeroManager>();
        static AIHeroManager AIHero => GameObject.FindWithTag("PlayerAI").GetComponent<AIHeroManager>();
        static AITurretManager UserTurret => GameManagerAI.Instance.UserCannon.GetComponent<AITurretManager>();
        static AIPlayerManager Bot => GameManagerAI.Instance.AICannon.transform.GetChild(2).GetComponent<AIPlayerManager>();

        // Where a world point shows on the screen (the camera's pinhole projection).
        internal static Vector2 ScreenOf(Vector3 w)
        {
            var cam = Camera.main;
            var d = Quaternion.Inverse(cam.transform.rotation) * (w - cam.transform.position);
            float f = (Screen.height / 2f) / (float)Math.Tan(cam.fieldOfView * 0.5f * Math.PI / 180.0);
            return new Vector2(Screen.width / 2f + d.x / d.z * f, Screen.height / 2f + d.y / d.z * f);
        }

        internal static void Touch(Vector2 p, TouchPhase phase, int frames = 1)
        {
            Commands.Touch(p.x, p.y, phase);
            World.Frames(frames);
        }

        internal static void TapAmmo(int times)
        {
            var pile = ScreenOf(GameManagerAI.Instance.UserAmmo.transform.position);
            for (int i = 0; i < times; i++) { Touch(pile, TouchPhase.Began); Touch(pile, TouchPhase.Ended, 3); }
        }

        // Hold on the cannon (charging), then release: the shot.
        internal static void HoldAndFire(int frames = 40)
        {
            var cannon = ScreenOf(GameManagerAI.Instance.UserCannon.transform.position + new Vector3(0, 1.5f, 0));
            Touch(cannon, TouchPhase.Began);
            Touch(cannon, TouchPhase.Stationary, frames);
            Touch(cannon, TouchPhase.Ended, 8);   // the shell leaves 0.1 s after the release
        }

        static float[] ObstacleHealth() =>
            UnityEngine.Object.FindObjectsOfType<ObstacleAI>().Select(o => o.current_healthObstacle).ToArray();

        // ---------------------------------------------------------------- 1-4. start, fire, obstacles, the computer

        [Fact]
        public void Start_NoOpponentFor20sLeadsToTheAIMatch_ThePlayerLoadsSwingsChargesAndHits_TheComputerFiresBack()
        {
            Player();
            var gm = ViaMenu();

            Assert.Equal("hero_Turtle1(Clone)", gm.UserPlayer.name);
            Assert.NotNull(gm.AIPlayer);
            Assert.Equal(("Turret1", "AITurret"), (gm.UserCannon.tag, gm.AICannon.tag));
            Assert.False(string.IsNullOrEmpty(gm.Player2NameText.text));
            Assert.NotNull(GameObject.Find("map1(Clone)"));
            Assert.NotNull(GameObject.Find("MiddleObstacle_Local(Clone)"));
            Assert.True(ObstacleHealth().Length > 1);
            Assert.Equal(150, User.ammo);
            World.Seconds(2);
            Assert.True(int.Parse(GameObject.Find("CounterText").GetComponent<Text>().text) < Scenes.AIRoundSeconds);

            // Five taps on the ammo pile load five rounds.
            TapAmmo(5);
            Assert.Equal((5, 145, "145"), (UserTurret.bullet_size_counter, User.ammo, gm.player1BulletTotalCountText.text));

            // Charge and fire: the shell leaves under the game's own pull and hits something.
            var obstaclesBefore = ObstacleHealth().Sum();
            HoldAndFire();
            var shell = UnityEngine.Object.FindObjectsOfType<AIBulletManager>().First(b => b.owner == "Turret1");
            World.Frames(3);
            Assert.False(shell.GetComponent<Rigidbody>().useGravity);
            World.Until(() => !shell, 6f, "the shell to hit");
            Assert.True(ObstacleHealth().Sum() < obstaclesBefore || AI.currentHealth < 100, "the shell hit an obstacle or the computer");

            // Then a swipe up on the left half raises the barrel.
            float before = gm.UserCannon.transform.GetChild(0).eulerAngles.x;
            Touch(new Vector2(300, 300), TouchPhase.Began);
            for (int i = 0; i < 20; i++) Touch(new Vector2(250, 350 + i * 10), TouchPhase.Moved);
            Touch(new Vector2(250, 550), TouchPhase.Ended, 3);
            Assert.NotEqual(before, gm.UserCannon.transform.GetChild(0).eulerAngles.x);

            // The computer searches, aims and fires at the player.
            AIBulletManager theirs = null;
            World.Until(() => (theirs = UnityEngine.Object.FindObjectsOfType<AIBulletManager>().FirstOrDefault(b => b.owner == "AITurret")) != null, 15f, "the computer's shot");
            // (it may have been fired while the player's shell flew: then it is found further on)
            World.Frames(20);
            Assert.True(!theirs || theirs.transform.position.x < gm.AICannon.transform.position.x - 5, "the computer's shell flies towards the player");
            Assert.True(AI.ammo < AI.ammoAtStart);
        }

        // ---------------------------------------------------------------- 5. skills

        static Dictionary<string, string> Skills(params string[] names) => new Dictionary<string, string>
        {
            { "SKILLSDATA_hero_Turtle", "hero_Turtle" + string.Concat(names.Select((n, i) => ";[" + i + ", " + n + "]")) }
        };

        [Fact]
        public void Skills_HealBlockAndExtraAmmo_ThenStunFreezeAndDoubleShot_TakeEffectFromTheirButtons()
        {
            Player(Skills("OrtakHeal", "OrtakBlock", "OrtakExtraAmmo"));
            Match();
            UserHero.Damage(30);
            Click("OrtakHeal_py1");
            Assert.Equal(80f, User.currentHealth);
            Assert.False(Commands.FindButton("OrtakHeal_py1").interactable);   // cooling down
            Click("OrtakBlock_py1");
            UserHero.Damage(10);
            Assert.Equal(80f, User.currentHealth);
            TapAmmo(5);
            Click("OrtakExtraAmmo_py1");
            Assert.Equal(150, User.ammo);   // +15 % of the start, up to the start

            SaveThen(Skills("OrtakStun", "OrtakFreeze", "OrtakDoubleShot"));
            Match();
            Click("OrtakStun_py1");
            Assert.False(Bot.game_started);   // the computer stops aiming and firing for the stun
            var aiCannon = GameManagerAI.Instance.AICannon.GetComponent<AITurretManager>();
            Assert.Equal(30f, aiCannon.rotate_speed);
            Click("OrtakFreeze_py1");
            Assert.Equal(5f, aiCannon.rotate_speed);   // slowed, then back to its speed
            World.Until(() => aiCannon.rotate_speed == 30f, 20f, "the freeze to end");
            Click("OrtakDoubleShot_py1");
            HoldAndFire();
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<AIBulletManager>(), b => b.owner == "Turret1" && b.name.Contains("OrtakDoubleShot"));
        }

        // A seed whose next two dice (Random.Range(1, 7)) add up to more than 6: the gamble is won.
        static void WinningDice()
        {
            for (int seed = 1; ; seed++)
            {
                UnityEngine.Random.InitState(seed);
                if (UnityEngine.Random.Range(1, 7) + UnityEngine.Random.Range(1, 7) > 6) { UnityEngine.Random.InitState(seed); return; }
            }
        }

        static string BulletInfo(int side) => GameObject.Find("Skill" + side + "BulletInfoAnimationText").GetComponent<Text>().text;

        [Fact]
        public void Skills_TheGambleTopsUpToTheStart_TheCheapShotFiresFromAnUnmovedAim_ThePortalFacesAsTheHero_WisdomReplaysWhatItPrepared()
        {
            Player(Skills("MonkeyBadGambe", "MonkeyCheapShot", "TurtleGeriTepme"));
            UnityEngine.Random.InitState(8);   // the computer: a monkey with the gamble, block and freeze
            var gm = Match("2100");
            Assert.Contains("MonkeyBadGambe", AIHero.GetComponent<PlayerInputAI>().skillsDictionary.Keys);

            // The player's won gamble takes 30 % of the computer's ammo, up to the player's start.
            TapAmmo(5);
            int steal = (int)(AI.ammo * 0.3f), theirs = AI.ammo;
            WinningDice();
            Click("MonkeyBadGambe_py1");
            World.Seconds(2.1f);
            Assert.Equal((150, theirs - steal), (User.ammo, AI.ammo));
            Assert.Equal(("+5", "-" + steal), (BulletInfo(1), BulletInfo(2)));

            // The computer, short of ammo, gambles too (and wins): it stops at its own start.
            World.Until(() => User.ammo < 150, 20f, "the computer's gamble");
            World.Seconds(2.1f);
            Assert.Equal((AI.ammoAtStart, 105), (AI.ammo, User.ammo));
            Assert.Equal(("+" + (AI.ammoAtStart - theirs + steal), "-45"), (BulletInfo(2), BulletInfo(1)));

            // The cheap shot repeats the last shot when the barrel has not moved since.
            HoldAndFire();
            World.Seconds(1f);
            int shells = UnityEngine.Object.FindObjectsOfType<AIBulletManager>().Count(b => b.owner == "Turret1");
            Click("MonkeyCheapShot_py1");
            World.Until(() => UnityEngine.Object.FindObjectsOfType<AIBulletManager>().Count(b => b.owner == "Turret1") > shells, 3f, "the repeated shot");

            // The portal keeps the hero's facing, tilted by its offset.
            Click("TurtleGeriTepme_py1");
            World.Frames(2);
            var portal = GameObject.Find("anim_TurtleGeriTepme_SimplePortalGreen(Clone)");
            Assert.Equal(gm.UserPlayer.transform.eulerAngles.y, portal.transform.eulerAngles.y, 1);

            // Wisdom replays the skill it was armed with, even when another is used before the tap,
            // and gives back the hero's own skills unchanged.
            SaveThen(Skills("TurtleAnchientWisdom", "OrtakHeal", "OrtakBlock"));
            UnityEngine.Random.InitState(3);   // a penguin with extra ammo, block and heal
            Match("2100");
            var skills = UserHero.GetComponent<PlayerInputAI>().skillsDictionary;
            UserHero.Damage(30);
            Click("OrtakHeal_py1");
            Click("TurtleAnchientWisdom_py1");
            Click("OrtakBlock_py1");
            Click("TurtleAnchientWisdom_py1");
            Assert.Equal(90f, User.currentHealth);
            Assert.Equal(("OrtakHeal", "OrtakBlock"), (skills["OrtakHeal"].SkillName, skills["OrtakBlock"].SkillName));

            // Then a skill the hero doesn't own is lent for one replay only.
            World.Seconds(skills["TurtleAnchientWisdom"].coolDown + 0.5f);
            TapAmmo(20);
            AIHero.GetComponent<PlayerSkillsAI>().SkillManager("OrtakExtraAmmo", false);
            Click("TurtleAnchientWisdom_py1");
            Click("TurtleAnchientWisdom_py1");
            Assert.Equal(150, User.ammo);
            Assert.DoesNotContain("OrtakExtraAmmo", skills.Keys);
        }

        static void SaveThen(Dictionary<string, string> data)
        {
            bool done = false;
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = data }, r => done = true, e => throw new Exception(e.GenerateErrorReport()));
            World.Until(() => done, 2f, "saving");
        }

        // ---------------------------------------------------------------- 6. the end, rewards, video, menu

        [Fact]
        public void Win_ALethalHitEndsTheMatch_RewardsAndTheNextChestAreSaved_TheVideoAddsGoldThenTheMenuShowsIt()
        {
            Player();
            var gm = ViaMenu();
            string chest = PlayerPrefs.GetString("WINCHESTLIST").Substring(0, 1);
            AIHero.Damage(AI.currentHealth);
            World.Until(() => gm.GAMEFINISCANVAS.activeSelf, 2f, "the result screen");
            Assert.Equal(LanguageManager.Instance.statusVictoryText, gm.StatusText.text);
            Assert.Equal((Scenes.WinGold.ToString(), Scenes.WinXP.ToString(), "20"), (gm.GoldText.text, gm.XPText.text, gm.KupaText.text));
            World.Frames(5);
            var saved = Saved();
            var player = JsonUtility.FromJson<PlayerValue>(saved["PLAYERDATA"].Value);
            Assert.Equal((1000 + Scenes.WinGold, Scenes.WinXP, "20"), (int.Parse(saved["GOLD"].Value), player.numberOfHeroNumber, player.myLeagueScore));
            Assert.Equal(new Dictionary<string, string> { { "w", "WOODCHEST" }, { "s", "SILVERCHEST" } }[chest], player.myChest[0]);
            Assert.Equal("1", PlayerPrefs.GetString("WINCHESTLISTINDEX"));

            Click("WatchButton");
            World.Until(() => SceneManager.GetActiveScene().buildIndex == 0, 5f, "the menu after the video");
            Assert.True(int.Parse(Saved()["GOLD"].Value) > 1000 + Scenes.WinGold, "the video added gold");
            MenuLoaded();
            Assert.Equal(Saved()["GOLD"].Value, Commands.FindActive<Text>("GoldText").text);
        }

        [Fact]
        public void DefeatAndDraw_ALethalHitOnThePlayerLoses_TheTimersEndWithBothAliveDraws_ContinueLoadsTheMenu()
        {
            Player();
            var gm = Match();
            UserHero.Damage(User.currentHealth + 1);
            World.Until(() => gm.GAMEFINISCANVAS.activeSelf, 2f, "the result screen");
            Assert.Equal((LanguageManager.Instance.statusDefeatText, Scenes.LostGold.ToString()), (gm.StatusText.text, gm.GoldText.text));
            World.Frames(5);
            Assert.Equal(1000 + Scenes.LostGold, int.Parse(Saved()["GOLD"].Value));

            gm = Match();
            var timer = gm.GetComponent<RoomTimerAI>();
            Assert.True(timer.leftGameDuration < Scenes.AIRoundSeconds && timer.leftGameDuration > Scenes.AIRoundSeconds - 5);
            timer.leftGameDuration = 2;   // the last two seconds of the round
            World.Seconds(2.5f);
            Assert.True(gm.GAMEFINISCANVAS.activeSelf);
            Assert.Equal(("0", LanguageManager.Instance.statusDrawText), (GameObject.Find("CounterText").GetComponent<Text>().text, gm.StatusText.text));
            Click("ContinueButton");
            World.Until(() => SceneManager.GetActiveScene().buildIndex == 0, 5f, "the menu");
            var player = JsonUtility.FromJson<PlayerValue>(Saved()["PLAYERDATA"].Value);
            Assert.Equal((1000 + 2 * Scenes.LostGold, 2 * Scenes.LostXP), (int.Parse(Saved()["GOLD"].Value), player.numberOfHeroNumber));
        }

        // ---------------------------------------------------------------- 7. lost connection

        [Fact]
        public void LostConnection_TheErrorPopupShows_BackOnItsRetryGoesOn()
        {
            Player();
            var gm = Match();
            Commands.Net(false);
            World.Frames(3);
            Assert.Equal(LanguageManager.Instance.titleErrorText, Commands.FindActive<Text>("TitleText").text);
            Assert.NotNull(Commands.FindButton("RetryButton"));
            Commands.Net(true);
            Click("RetryButton");
            World.Until(() => SceneManager.GetActiveScene().buildIndex == 0, 5f, "back to the menu");
        }

        // ---------------------------------------------------------------- the rules

        [Fact]
        public void Damage_BlockStopsIt_TheOpponentsTotemAddsATenth_ReflectionReturnsAShare_SpiritShieldIgnoresSomeHits()
        {
            Player();
            Match();
            UserHero.Damage(20);
            Assert.Equal(80f, User.currentHealth);
            User.damageable = false;
            UserHero.Damage(20);
            Assert.Equal(80f, User.currentHealth);
            User.damageable = true;
            AI.TotemMode = true;
            UserHero.Damage(20);
            Assert.Equal(58f, User.currentHealth, 3);
            AI.TotemMode = false;
            User.reflectionRate = 50;
            UserHero.Damage(10);
            Assert.Equal((48f, 95f), (User.currentHealth, AI.currentHealth));
            User.reflectionRate = 0;

            UserHero.isSpiritShieldOn = true;
            UnityEngine.Random.InitState(7);
            int ignored = 0;
            for (int i = 0; i < 200; i++)
            {
                float hp = User.currentHealth;
                UserHero.Damage(0.1f);
                if (User.currentHealth == hp) ignored++;
            }
            Assert.InRange(ignored, 8, 40);   // about 11 in 100
        }

        [Fact]
        public void BotLevel_FollowsMainScore_AndTheComputerDrawsThatManyDifferentSkills()
        {
            Player();
            foreach (var (score, level, skills) in new[] { ("299", 4, 1), ("750", 2, 2), ("2100", 1, 3) })
            {
                Match(score);
                World.Seconds(0.6f);
                Assert.Equal(level, Bot.BotLevel);
                var drawn = AIHero.GetComponent<PlayerInputAI>().skillsDictionary;
                Assert.Equal(skills, drawn.Count);
                var container = GameObject.Find("Skill2Container").transform;
                var shown = Enumerable.Range(0, container.childCount).Select(container.GetChild)
                    .Where(c => c.gameObject.activeSelf && !c.name.StartsWith("Space")).Select(c => c.name.Replace("_py2", ""));
                Assert.Equal(drawn.Keys.OrderBy(k => k), shown.OrderBy(k => k));
            }
        }
    }
}
