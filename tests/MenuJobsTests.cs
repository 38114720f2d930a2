// The menu's jobs: scene 0 built by the host, driven through its wired buttons as a player
// would, with PlayFab's stand-in holding the data; then the rules those jobs rest on.
using System;
using System.Collections.Generic;
using Host;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Every test builds its own player from nothing through Menu(), or through World.Fresh and
    /// Boot.Start directly in the leaderboard test, and then reads results in two places: the saved
    /// PlayFab records through Saved() and the live texts through Text(). Changes made with Write
    /// or SaveValue only reach the screen after Reload, so each test reloads after writing.
    /// </summary>
    public class MenuJobsTests
    {
        // ---------------------------------------------------------------- helpers

        // A new player: the menu started, logged in, the account created and the loading screen gone.
        static MenuManager Menu()
        {
            World.Fresh();
            // Anything that must exist at the first load goes between Fresh and Start. The
            // leaderboard test uses that gap to seed two other accounts before the menu boots.
            Boot.Start();
            return Loaded();
        }

        /// <summary>
        /// Menu, Reload and the tests that trigger a load themselves (retry, language switch,
        /// offline chest) all wait here. Each call therefore costs up to 30 s of waiting plus a
        /// fixed 10 s. It returns MenuManager.Instance as it is after that load.
        /// </summary>
        static MenuManager Loaded()
        {
            World.Until(() => MenuManager.Instance != null && MenuManager.Instance.READYCHESTFLAG
                && !MenuManager.Instance.SplashAndLoadingCanvas.activeSelf, 30f, "the menu to load");
            World.Seconds(10);   // until a player without a name has had each card category shown (2 s each)
            return MenuManager.Instance;
        }

        /// <summary>
        /// Every click in this file passes the same 3 to World.Click. A step whose effect needs
        /// longer adds its own World.Frames after the click.
        /// </summary>
        static void Click(string name) => World.Click(name, 3);

        // A button on a shown canvas (pages out of view sit under a canvas that draws nothing).
        static bool Shown(string button) =>
            Array.Exists(Commands.ListButtons().Split(new[] { ", ", "\n", " " }, StringSplitOptions.RemoveEmptyEntries), n => n == button);

        /// <summary>
        /// Gives null rather than throwing when no active Text has that name. The tab-badge check
        /// relies on this to see a badge that has been hidden.
        /// </summary>
        static string Text(string name) => Commands.FindActive<Text>(name)?.text;

        /// <summary>
        /// Each call reads the records again, so a value read after a click reflects what that
        /// click saved.
        /// </summary>
        static Dictionary<string, UserDataRecord> Saved() => World.Saved();

        /// <summary>
        /// Used both for PLAYERDATA and for hero records such as hero_Turtle. JsonUtility fills
        /// only the fields named in the JSON, so fields the record lacks keep their defaults. A key
        /// that was never saved throws from the dictionary lookup.
        /// </summary>
        static PlayerValue SavedValue(string key) => JsonUtility.FromJson<PlayerValue>(Saved()[key].Value);

        /// <summary>
        /// Only for plain integer records such as GOLD and DIAMOND. A JSON record would make
        /// int.Parse throw.
        /// </summary>
        static int SavedInt(string key) => int.Parse(Saved()[key].Value);

        // The saved card records (skill and item cards) that hold cards: name -> count.
        static Dictionary<string, int> CardCounts()
        {
            var counts = new Dictionary<string, int>();
            // Every saved key passes through here, including GOLD, DIAMOND and the SKILLSDATA
            // strings. The quoted-field check on the line below keeps values like "1000" away from
            // FromJson.
            foreach (var record in Saved())
            {
                // skill records read as items keep their numberOfCardsNumber
                int count = record.Value.Value.Contains("\"numberOfCardsNumber\"") ? JsonUtility.FromJson<ItemValue>(record.Value.Value).numberOfCardsNumber : 0;
                // Records holding zero cards are left out. So right after a chest opens, the
                // result holds exactly the cards it gave, and OpenGoldChest can compare it with a
                // three-entry dictionary.
                if (count > 0) counts[record.Key] = count;
            }
            return counts;
        }

        // A gold chest bought in the market fills slot 1; tapping it starts its time.
        static void BuyGoldChest()
        {
            Click("MarketTab");
            Click("BuyGoldChestButton");
            // A new player starts with 250 diamonds and has 150 after this purchase (see the chest
            // test), so a gold chest costs 100 here.
            Click("PopupCanvas/BuyButton");
            World.Frames(10);
            Click("HomeTab");
            // The first tap on a filled slot starts its countdown and leaves its popup open. That
            // is why the offline test can press CHEST1PopupOpenButton straight after this helper.
            Click("CHEST1Button");
            World.Frames(10);
        }

        // A bought gold chest opened at once with diamonds; the seed fixes its random picks, which
        // are checked: these cards, 10 each.
        static void OpenGoldChest(int seed, params string[] cards)
        {
            BuyGoldChest();
            // The seed is set after the purchase and just before the open click, so it fixes the
            // draws made from that click on. Each seed used in this file is always passed with the
            // same three card names (1163 with OrtakBlind, OrtakShield, OrtakExtraAmmo; 1025 with
            // OrtakBlock, Cannon2, item_WizardHat).
            UnityEngine.Random.InitState(seed);
            Click("CHEST1PopupOpenButton");
            World.Frames(10);
            var expected = new Dictionary<string, int>();
            foreach (var card in cards) expected[card] = 10;
            // Dictionary equality here compares key/value pairs, not order. A fourth card, a count
            // other than 10, or a name the seed did not draw all fail.
            Assert.Equal(expected, CardCounts());
        }

        /// <summary>
        /// Applies the change to the object it is given and returns the object's JSON. With
        /// PlayerValue, a class, the caller's object is changed as well.
        /// </summary>
        static string Set<T>(T value, Action<T> change) { change(value); return JsonUtility.ToJson(value); }

        static void Write(Dictionary<string, string> data)
        {
            bool done = false;
            // A failed save throws from the error callback instead of letting the wait below time
            // out without a reason.
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = data }, r => done = true, e => throw new Exception(e.GenerateErrorReport()));
            // The success callback must arrive within 2 s. The running menu still shows the old
            // values, so callers follow with Reload.
            World.Until(() => done, 2f, "saving");
        }

        static MenuManager Reload()
        {
            // Scene 0 is loaded again without World.Fresh, so the saved records and PlayerPrefs
            // carry over into the new load.
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            return Loaded();
        }

        // ---------------------------------------------------------------- 1. log in and load

        [Fact]
        public void Login_FirstRunCreatesThePlayersRecordsAndTheHeaderShowsThem_TheNextLoadReadsThemBack()
        {
            Menu();
            var data = Saved();
            // A sample of the keys a first run creates: the player record, the four heroes, both
            // currencies, and one skill, cannon and hat card.
            foreach (var key in new[] { "PLAYERDATA", "hero_Turtle", "hero_Penguin", "hero_Monkey", "hero_Ostrich", "GOLD", "DIAMOND", "OrtakHeal", "Cannon1", "item_CowboyHat" })
                Assert.True(data.ContainsKey(key), key + " saved");
            // A new account shows level 1, 0 XP and 50 needed, which is the first entry of
            // requiredNumberOfHero, along with 1000 gold and 250 diamonds. These starting balances
            // are the base for every gold and diamond figure below.
            Assert.Equal(("1", "0", "50", "1000", "250"), (Text("LevelText"), Text("XPText"), Text("XPRequiredText"), Text("GoldText"), Text("DiamondText")));

            Write(new Dictionary<string, string> { { "GOLD", "777" } });
            Reload();
            // 777 can only come from the saved record, which shows the header reads GOLD back
            // rather than a local default.
            Assert.Equal("777", Text("GoldText"));
        }
        [Fact]
        public void Login_WithoutInternet_TheErrorPopupShows_AndItsRetryLoads()
        {
            Menu();
            // Cutting the network after the menu has loaded is enough to bring up the error popup
            // within 5 frames.
            Commands.Net(false);
            World.Frames(5);
            Assert.NotNull(Commands.FindButton("RetryButton"));
            Assert.Equal(LanguageManager.Instance.titleErrorText, Text("ErrorTitleText"));
            Commands.Net(true);
            Click("RetryButton");
            // Retry is followed by a full load, and the header then shows the saved gold again.
            Loaded();
            Assert.Equal("1000", Text("GoldText"));
        }

        // ---------------------------------------------------------------- 2. display name

        [Fact]
        public void ChangeName_SetsThePlayFabAndLocalName_ThenTheTutorialLoads()
        {
            Menu();
            Click("ChangeNameButton");
            Commands.Type("NameInput", "Captain");
            Click("ConfirmNameButton");
            // A name that is accepted moves the game on to scene 3, the tutorial, within 5 s.
            World.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3, 5f, "the tutorial");
            Assert.Equal("Captain", PlayerPrefs.GetString("DisplayName"));
            PlayFabPlayerStats.Instance.GetLeaderBoard();
            // The leaderboard is keyed by the PlayfabID kept in PlayerPrefs. Finding the quoted
            // name in that row shows the name also reached PlayFab, not only PlayerPrefs.
            World.Until(() => PlayFabPlayerStats.Instance.LeaderboardList.TryGetValue(PlayerPrefs.GetString("PlayfabID"), out string row) && row.Contains("\"Captain\""), 2f, "the name on the leaderboard");
        }

        [Fact]
        public void ChangeName_ARefusedNameShowsTheErrorText_AnEmptyFieldChangesNothing()
        {
            Menu();
            Click("ChangeNameButton");
            Commands.Type("NameInput", "");
            string title = Text("ChangeNameTitle");
            Click("ConfirmNameButton");
            World.Frames(10);
            // An empty field sends nothing, so the title text is unchanged.
            Assert.Equal(title, Text("ChangeNameTitle"));
            Commands.Type("NameInput", "ab");   // PlayFab wants 3 to 25 characters
            Click("ConfirmNameButton");
            World.Frames(10);
            // A two-character name is sent and refused, and the title switches to the error text.
            // No display name is stored and the scene stays on the menu.
            Assert.Equal(LanguageManager.Instance.titleChangeNameERRORText, Text("ChangeNameTitle"));
            Assert.Equal("", PlayerPrefs.GetString("DisplayName"));
            Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }

        // ---------------------------------------------------------------- 3. heroes

        [Fact]
        public void Heroes_TheArrowsBrowse_SelectPicksTheHeroForBattle()
        {
            Menu();
            Click("HeroesTab");
            // From the starting turtle, one step forward shows the penguin with health 100, damage
            // 5 and ammo 150.
            Click("NextHeroButton");
            Assert.Equal(LanguageManager.Instance.penguinDescHeroTabText, Text("HeroDescText"));
            Assert.Equal(("100", "5", "150"), (Text("HeroHealthText"), Text("HeroDamageText"), Text("HeroAmmoText")));
            // Selecting writes the hero's key to selectedHeroForBattle in PlayerPrefs. The skills
            // and items tests use this key to see which hero their saves go to.
            Click("SelectHeroButton");
            Assert.Equal("hero_Penguin", PlayerPrefs.GetString("selectedHeroForBattle"));
            World.Seconds(1.2f);
            Click("PrevHeroButton");
            // Two steps back from the penguin land on the ostrich, so going back from the turtle
            // wraps round to the ostrich.
            Click("PrevHeroButton");
            Assert.Equal(LanguageManager.Instance.ostrichDescHeroTabText, Text("HeroDescText"));
        }

        // ---------------------------------------------------------------- 4. stat points

        [Fact]
        public void Stats_APointSpentRaisesTheHerosHealth_ResetGivesItBackForGold()
        {
            Menu();
            // Saved before the reload because the reset reads the hero's item set.
            Write(new Dictionary<string, string> { { "ITEMSDATA_hero_Turtle", "hero_Turtle;[0, Cannon1]" } });  // the reset reads the hero's item set
            Reload();
            Click("HeroesTab");
            Click("HealthPlusButton");
            World.Frames(10);
            // One health point raises the hero's health from 100 to 105, and the point is saved to
            // hero_Turtle at once.
            Assert.Equal(("1", "105"), (Text("StatHealthText"), Text("HeroHealthText")));
            Assert.Equal(1, SavedValue("hero_Turtle").statHealth);
            Click("ResetStatsButton");
            World.Frames(10);
            var hero = SavedValue("hero_Turtle");   // level 1 + the item set's level 1
            Assert.Equal((0, 2), (hero.statHealth, hero.statTotalValue));
            // Resetting costs gold: 1000 goes down to 800, so a reset costs 200 here.
            Assert.Equal(800, SavedInt("GOLD"));
            Assert.Equal("0", Text("StatHealthText"));
        }

        // ---------------------------------------------------------------- 5. tabs, lists, details

        [Fact]
        public void Tabs_ShowTheirPages_FiltersShowOneCategory_ACardShowsItsDetails()
        {
            Menu();
            Assert.True(Shown("BattleButton"));
            Click("CardsTab");
            // Opening another tab hides the home page's canvas, so its buttons drop out of
            // ListButtons.
            Assert.False(Shown("BattleButton"));
            Click("ItemDamageButton");
            Assert.True(Shown("item_PirateAxe"));
            Assert.False(Shown("item_CowboyHat"));
            Click("SkillsTabButton");
            Click("SkillCommonButton");
            Assert.True(Shown("OrtakHeal"));
            Assert.False(Shown("TurtleTotem"));
            Click("OrtakHeal");
            // A new player's OrtakHeal holds 0 of 10 cards and shows + 150. That 150 matches the
            // gold an upgrade takes in the upgrade tests.
            Assert.Equal(("0/10", "+ 150"), (Text("SkillBarText"), Text("SkillBuyText")));
            Click("CardInfoButton");
            Assert.Equal(LanguageManager.Instance.rarityCommonText, Text("RarityTextSkillInfoCanvas"));
            Click("MarketTab");
            Assert.True(Shown("BuyGoldChestButton"));
            Click("BoosterButton");
            Assert.True(Shown("Gold2xBoosterButton"));
            Click("SocialTab");
            Assert.True(Shown("LeaderboardTabButton"));
            Click("HeroesTab");
            Assert.True(Shown("SelectHeroButton"));
            // The badge reads the CardsNotification value from PlayerPrefs. One frame is enough
            // for it to show.
            PlayerPrefs.SetInt("CardsNotification", 2);
            World.Frames(1);
            Assert.Equal("2", Text("CardsTabBadgeText"));
            Click("CardsTab");
            // Opening the cards tab hides the badge, and Text then gives null.
            Assert.Null(Text("CardsTabBadgeText"));
        }

        // ---------------------------------------------------------------- 6. card upgrades

        [Fact]
        public void Upgrade_ASkillCardWithEnoughCardsAndGold_RaisesItsLevelAndTakesTheGold()
        {
            Menu();
            // The chest gives OrtakShield the 10 cards it needs. It is opened with diamonds, so
            // gold stays at 1000.
            OpenGoldChest(1163, "OrtakBlind", "OrtakShield", "OrtakExtraAmmo");
            Click("CardsTab");
            Click("SkillsTabButton");
            Click("SkillCommonButton");
            Click("OrtakShield");
            Click("UpgradeSkillCardButton");
            Click("PopupCanvas/UpgradeButton");
            World.Frames(10);
            var skill = JsonUtility.FromJson<SkillValue>(Saved()["OrtakShield"].Value);
            // The upgrade uses all 10 cards and takes the card to level 2. The next upgrade price
            // goes up to 400.
            Assert.Equal((2, 0, 400), (skill.LEVEL, skill.numberOfCardsNumber, skill.SkillBuy));
            // 1000 − 150 = 850.
            Assert.Equal(850, SavedInt("GOLD"));
        }

        [Fact]
        public void Upgrade_AnItemCardWithEnoughCardsAndGold_RaisesItsLevelAndTakesTheGold()
        {
            Menu();
            OpenGoldChest(1025, "OrtakBlock", "Cannon2", "item_WizardHat");
            Click("CardsTab");
            Click("ItemHealthButton");
            Click("item_WizardHat");
            Click("UpgradeItemCardButton");
            Click("PopupCanvas/UpgradeButton");
            World.Frames(10);
            var item = JsonUtility.FromJson<ItemValue>(Saved()["item_WizardHat"].Value);
            // An item upgrade uses only 2 of the 10 cards, leaving 8. Gold falls from 1000 to 500,
            // so it costs 500.
            Assert.Equal((2, 8), (item.LEVEL, item.numberOfCardsNumber));
            Assert.Equal(500, SavedInt("GOLD"));
        }

        // ---------------------------------------------------------------- 7. skills

        [Fact]
        public void Skills_EquipThreeAtMostSavedForTheHero_AndUnequip()
        {
            Menu();
            OpenGoldChest(1163, "OrtakBlind", "OrtakShield", "OrtakExtraAmmo");
            Click("HeroesTab");
            Click("NextHeroButton");
            // Without this step the skills would be saved for the turtle instead.
            Click("SelectHeroButton");   // the skills go to the hero selected for battle
            World.Seconds(1.2f);
            Click("CardsTab");
            Click("SkillsTabButton");
            Click("SkillCommonButton");
            // Four skills are picked in a row, but the list keeps only the first three.
            // OrtakExtraAmmo is left out.
            foreach (var skill in new[] { "OrtakHeal", "OrtakBlind", "OrtakShield", "OrtakExtraAmmo" })
            {
                Click(skill);
                Click("SelectSkillCardButton");
            }
            World.Frames(5);
            // The record is the hero's key followed by one ;[slot, skill] entry per equipped
            // skill, in slot order.
            Assert.Equal("hero_Penguin;[0, OrtakHeal];[1, OrtakBlind];[2, OrtakShield]", Saved()["SKILLSDATA_hero_Penguin"].Value);
            Click("OrtakBlind");
            Click("SelectSkillCardButton");
            World.Frames(5);
            // Selecting an equipped skill again unequips it. The other entries keep their slot
            // numbers, so slot 1 is left as a gap rather than the list being renumbered.
            Assert.Equal("hero_Penguin;[0, OrtakHeal];[2, OrtakShield]", Saved()["SKILLSDATA_hero_Penguin"].Value);
        }

        // ---------------------------------------------------------------- 8. items

        [Fact]
        public void Items_EquipAHatAndACannonSavedForTheHero_TheHerosStatsFollow_AndUnequip()
        {
            Menu();
            // No hero is selected in this test, so the items go to the turtle and are saved under
            // ITEMSDATA_hero_Turtle.
            OpenGoldChest(1025, "OrtakBlock", "Cannon2", "item_WizardHat");
            Click("CardsTab");
            Click("ItemHealthButton");
            Click("item_WizardHat");
            Click("SelectItemCardButton");
            Click("ItemCannonButton");
            Click("Cannon2");
            Click("SelectItemCardButton");
            World.Frames(10);
            string saved = Saved()["ITEMSDATA_hero_Turtle"].Value;
            Assert.Contains("item_WizardHat", saved);
            Assert.Contains("Cannon2", saved);
            var hero = SavedValue("hero_Turtle");   // item level + the player's level point; Cannon2 gives 2 damage
            Assert.Equal((2, 2), (hero.statHealth, hero.statDamage));
            Click("ItemHealthButton");
            Click("item_WizardHat");
            Click("SelectItemCardButton");
            World.Frames(10);
            Assert.DoesNotContain("item_WizardHat", Saved()["ITEMSDATA_hero_Turtle"].Value);
            // Unequipping the hat lowers the saved health stat from 2 to 1, leaving only the
            // player's level point.
            Assert.Equal(1, SavedValue("hero_Turtle").statHealth);
        }

        // ---------------------------------------------------------------- 9. chests

        [Fact]
        public void Chest_BoughtWithDiamondsFillsTheFirstSlot_TappedItsTimerCountsDown()
        {
            Menu();
            BuyGoldChest();
            // 250 − 100 = 150. The chest is stored in the first entry of the player's myChest.
            Assert.Equal("150", Text("DiamondText"));
            Assert.Equal("GOLDCHEST", SavedValue("PLAYERDATA").myChest[0]);
            var slot = Commands.FindButton("CHEST1Button").GetComponent<RewardSystem>();
            Assert.True(slot._timerIsReady);
            var left = slot._remainingTime;
            // The tap in BuyGoldChest starts the count at 8 hours. The one-minute margin covers
            // the frames that pass before this check.
            Assert.InRange(left, TimeSpan.FromHours(8) - TimeSpan.FromMinutes(1), TimeSpan.FromHours(8));
            World.Seconds(2);
            Assert.True(slot._remainingTime < left);
            // The label counts down as hours:minutes:seconds with two digits each. Two seconds
            // after the start it reads 07:59:5x.
            Assert.StartsWith("07:59:5", Text("CHEST1Label"));
        }

        [Fact]
        public void Chest_TappedWhenItsTimeIsUp_OpensIntoThreeCardsOf10_FreesTheSlot_AllSaved()
        {
            Menu();
            BuyGoldChest();
            // The slot's start time is kept in PlayerPrefs under the chest name plus the slot
            // index, as a UTC clock time. Moving it 9 hours back makes the 8-hour chest due.
            PlayerPrefs.SetString("GOLDCHEST0", DateTime.UtcNow.AddHours(-9).ToString("HH:mm:ss"));   // a gold chest takes 8 hours
            Click("CHEST1Button");
            World.Frames(10);
            Assert.Equal(new[] { 10, 10, 10 }, CardCounts().Values);
            Assert.Equal("", SavedValue("PLAYERDATA").myChest[0]);
            // Diamonds stay at 150 because a chest whose time is up opens without a fee.
            Assert.Equal(150, SavedInt("DIAMOND"));
            Assert.Equal("", PlayerPrefs.GetString("GOLDCHEST0"));
            Assert.False(Commands.FindButton("CHEST1Button").interactable);
            // The badge counts the three cards the chest gave.
            Assert.Equal("3", Text("CardsTabBadgeText"));
        }

        // ---------------------------------------------------------------- 10. boosters

        [Fact]
        public void Booster_BoughtWithDiamonds_ActivatedItsTimerRunsOnHome()
        {
            Menu();
            Click("MarketTab");
            Click("BoosterButton");
            Click("Gold2xBoosterButton");
            Click("PopupCanvas/BuyButton");
            World.Frames(10);
            // 250 − 50 = 200, so a gold booster costs 50. The purchase only fills a myBooster
            // entry. Activation is the separate step below.
            Assert.Equal("200", Text("DiamondText"));
            Assert.Equal("Gold2x", SavedValue("PLAYERDATA").myBooster[0]);
            Click("MyBoosterButton");
            Click("MyGold2xBooster(Clone)");
            World.Frames(10);
            // Activation stores a value under the booster's name in PlayerPrefs.
            Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("Gold2x")));
            World.Seconds(2);
            Click("HomeTab");
            // A booster runs for an hour. Two seconds after activation the home page shows 59
            // minutes and 5x seconds.
            Assert.StartsWith("59m 5", Text("Booster1TimeText"));
        }

        // ---------------------------------------------------------------- 11. gold video

        [Fact]
        public void GoldVideo_Watched_AddsTheGoldAndSavesIt()
        {
            Menu();
            Click("GoldVideoButton");
            Click("WatchButton");
            World.Frames(20);
            // Watching the gold video adds 100: 1000 becomes 1100, and the header shows the same.
            Assert.Equal(1100, SavedInt("GOLD"));
            Assert.Equal("1100", Text("GoldText"));
        }

        // ---------------------------------------------------------------- 12. diamonds (IAP)

        [Fact]
        public void Diamonds_TheStoreAnswersUnpaid_NothingIsAdded_APaidPurchaseAddsThePack()
        {
            Menu();
            Click("MarketTab");
            Click("Diamond500Button");
            World.Frames(10);
            // The store answers the first purchase as unpaid, and the diamonds stay at 250.
            Assert.Equal(250, SavedInt("DIAMOND"));
            // Entry 1 of DiamondProducts is the product behind Diamond500Button. The approval
            // covers only the next purchase.
            UnityEngine.Purchasing.StandInStore.ApproveNextPurchaseForTest(Scenes.DiamondProducts[1]);
            Click("Diamond500Button");
            World.Frames(10);
            // 250 + 500 = 750, saved and shown.
            Assert.Equal(750, SavedInt("DIAMOND"));
            Assert.Equal("750", Text("DiamondText"));
        }

        // ---------------------------------------------------------------- 13. settings

        [Fact]
        public void Settings_SwitchesAreSaved_LanguageReloadsInTheOtherTongue_PrivacyOpens_ResetClears()
        {
            Menu();
            Click("SettingsButton");
            Click("SoundButton");
            Click("MusicButton");
            Click("MessageButton");
            // Each switch turns its setting off and writes "0" to PlayerPrefs. Sound off also
            // disables the effects source.
            Assert.Equal(("0", "0", "0"), (PlayerPrefs.GetString("SoundSetting"), PlayerPrefs.GetString("MusicSetting"), PlayerPrefs.GetString("MessageSetting")));
            Assert.False(SoundManager.Instance.EffectsSource.enabled);
            var (stdout, printed) = (Console.Out, new System.IO.StringWriter());
            // The privacy button prints its OpenURL call to the console. Standard output is
            // captured around this one click and then restored.
            Console.SetOut(printed);
            Click("PrivacyButton");
            Console.SetOut(stdout);
            Assert.Contains("OpenURL: https://studio.example/", printed.ToString());
            Click("ResetSettingsButton");
            // Reset clears the setting back to an empty string.
            Assert.Equal("", PlayerPrefs.GetString("SoundSetting"));
            // Read before the switch so the text loaded afterwards can be compared with it.
            string english = LanguageManager.Instance.titleErrorText;
            Click("SettingsButton");
            Click("LanguageButton");
            // Choosing the language reloads the menu, so the test waits for a full load before
            // reading the new texts.
            Loaded();
            Assert.Equal("tr", PlayerPrefs.GetString("language"));
            Assert.NotEqual(english, LanguageManager.Instance.titleErrorText);
        }

        // ---------------------------------------------------------------- 14. social

        [Fact]
        public void Social_TheClansListShowsThePlayersClan_TheSocialTabOpensOnChat()
        {
            Menu();
            // The group is created for the logged-in player before the reload, so the clans list
            // reads it on load.
            PlayFabGroupsAPI.CreateGroupForTest("Turtles");
            Reload();
            Click("SocialTab");
            // The social tab opens on the chat page.
            Assert.True(MenuManager.Instance.tabMenuSystem.ChatTabMenuGameObject.activeInHierarchy);
            Click("ClansTabButton");
            Assert.Equal("Turtles", Text("ClanNameText"));
        }

        // ---------------------------------------------------------------- 15. chat

        [Fact]
        public void Chat_AfterLoginJoinsGlobalAndGreets()
        {
            Menu();
            // The display name is read from PlayerPrefs at load, so it is set before Reload.
            PlayerPrefs.SetString("DisplayName", "Captain");
            Reload();
            ExitGames.Client.Photon.Chat.ChatChannel global = null;
            // Chat connects after the load. The test waits up to 5 s until the global channel
            // exists and holds a message.
            World.Until(() => ChatManager.Instance.chatClient.TryGetChannel("global", out global) && global.Messages.Count > 0, 5f, "the greeting");
            Assert.Contains("says 'hi' from Captain", global.Messages.ConvertAll(m => m.ToString()));
        }

        // ---------------------------------------------------------------- 16. leaderboard

        [Fact]
        public void Leaderboard_HomeRowsComeFromTheStoredScores()
        {
            World.Fresh();
            // Two other accounts are seeded before the menu boots.
            Seed("p1", "Ayla", 40);
            Seed("p2", "Berk", 90);
            Boot.Start();
            Loaded();
            var rows = MenuManager.Instance.tabMenuSystem.HomeLeaderBoardContent.GetComponentsInChildren<LeaderBoardPlayerPrefabsOnHome>();
            // The rows are ordered by score from highest down, numbered from 1, and show name and
            // score.
            Assert.Equal(new[] { "1 Berk 90", "2 Ayla 40" }, Array.ConvertAll(rows, r => r.OrderText.text + " " + r.NameText.text + " " + r.LeagueScoreText.text));
        }

        static void Seed(string customId, string name, int score)
        {
            // Counts the two update callbacks. The wait below needs both of them.
            int done = 0;
            PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest { AndroidDeviceId = customId, CreateAccount = true }, r =>
            {
                // Both updates are sent inside the login callback, so they run as the account just
                // created for this customId.
                PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = name }, u => done++, e => throw new Exception(e.GenerateErrorReport()));
                PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
                {
                    Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "LeagueScore", Value = score } }
                }, u => done++, e => throw new Exception(e.GenerateErrorReport()));
            }, e => throw new Exception(e.GenerateErrorReport()));
            // All three calls must finish within the same 2 s.
            World.Until(() => done == 2, 2f, "seeding " + name);
        }

        // ---------------------------------------------------------------- 17. battle

        [Fact]
        public void Battle_TheLeagueButtonSetsTheModeAndLoadsTheOnlineScene()
        {
            // Set before Menu, which starts the boot.
            World.UseTestRelayPort();
            Menu();
            Click("LeagueBattleButton");
            World.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1, 5f, "the online scene");
            // The league button writes battle mode "1" before loading scene 1.
            Assert.Equal("1", PlayerPrefs.GetString("BATTLEMODE"));
        }
        // ---------------------------------------------------------------- the rules

        static void SaveValue(string key, Action<PlayerValue> change) =>
            Write(new Dictionary<string, string> { { key, Set(SavedValue(key), change) } });

        [Fact]
        public void LevelUp_At50HeroPointsTheLevelRises_TheRestCarriesOver_EveryHeroGetsAStatPoint()
        {
            Menu();
            // 60 hero points against a first step of 50.
            SaveValue("PLAYERDATA", p => p.numberOfHeroNumber = 60);
            Reload();
            // The level rises to 2. The surplus carries over (60 − 50 = 10), and the next step
            // needs 100.
            Assert.Equal(("2", "10", "100"), (Text("LevelText"), Text("XPText"), Text("XPRequiredText")));
            var player = SavedValue("PLAYERDATA");
            Assert.Equal((2, 10), (player.currentLevel, player.numberOfHeroNumber));
            // The penguin, which is not the selected hero, also holds 2 points, showing the
            // level's stat point reaches every hero.
            Assert.Equal(2, SavedValue("hero_Penguin").statTotalValue);
            // Nine steps lead from level 1 to the top level of 10.
            Assert.Equal(new[] { 50, 100, 150, 250, 350, 500, 750, 1000, 1500 }, player.requiredNumberOfHero);

            // At the top level (10) the header shows the last step's need and the level stays.
            SaveValue("PLAYERDATA", p => { p.currentLevel = 10; p.numberOfHeroNumber = 2000; });
            Reload();
            // At level 10, 2000 points do not raise the level any further. The requirement shows
            // the last step, 1500.
            Assert.Equal(("10", "2000", "1500"), (Text("LevelText"), Text("XPText"), Text("XPRequiredText")));
        }

        [Fact]
        public void StatPoints_EachStatStopsAt10_AndNeedsAFreePoint()
        {
            Menu();
            // Health is already at its cap of 10, with one free point.
            SaveValue("hero_Turtle", h => { h.statHealth = 10; h.statTotalValue = 1; });
            Reload();
            Click("HeroesTab");
            Click("HealthPlusButton");
            Click("AmmoPlusButton");
            World.Frames(10);
            Click("DamagePlusButton");
            World.Frames(10);
            var hero = SavedValue("hero_Turtle");
            // Health stays at 10, but the point is not lost. Ammo takes it, going to 1 and leaving
            // 0 free, so the damage press finds no point and damage stays at 0.
            Assert.Equal((10, 1, 0, 0), (hero.statHealth, hero.statAmmo, hero.statDamage, hero.statTotalValue));
        }

        [Fact]
        public void Upgrade_RefusedWithTooFewCardsOrTooLittleGold()
        {
            Menu();
            OpenGoldChest(1025, "OrtakBlock", "Cannon2", "item_WizardHat");
            // One gold short of the 150 an upgrade costs.
            Write(new Dictionary<string, string> { { "GOLD", "149" } });
            Reload();
            Click("CardsTab");
            Click("SkillsTabButton");
            Click("SkillCommonButton");
            // OrtakHeal is refused for having no cards. OrtakBlock has 10 cards from the chest but
            // is refused for lack of gold.
            foreach (var card in new[] { "OrtakHeal", "OrtakBlock" })   // 0 of 10 cards; 10 cards but too little gold
            {
                Click(card);
                Click("UpgradeSkillCardButton");
                Click("PopupCanvas/UpgradeButton");
                World.Frames(10);
                Assert.Equal(1, JsonUtility.FromJson<SkillValue>(Saved()[card].Value).LEVEL);
            }
            // Neither refusal takes any gold.
            Assert.Equal(149, SavedInt("GOLD"));
        }

        [Fact]
        public void ChestSlots_FeeAndTimeByChest_HalvedWhileTime2xIsActive()
        {
            Menu();
            // One chest of each kind, so each slot's fee and time can be read.
            SaveValue("PLAYERDATA", p => p.myChest = new[] { "GOLDCHEST", "JADECHEST", "CRIMSONCHEST", "LEGENDARYCHEST" });
            Reload();
            var slots = MenuManager.Instance.ChestContent.GetComponentsInChildren<RewardSystem>();
            // Fee, hours and minutes are joined unpadded, so 8 hours shows as "8:0". The gold,
            // jade, crimson and legendary chests take 80, 120, 160 and 240 diamonds.
            Assert.Equal(new[] { "80 8:0", "120 12:0", "160 16:0", "240 23:59" }, Array.ConvertAll(slots, r => r.FEEWITHDIAMOND + " " + r.hours + ":" + r.minutes));
            // A Time2x value present in PlayerPrefs at load counts as active.
            PlayerPrefs.SetString("Time2x", "10:00:00");
            Reload();
            slots = MenuManager.Instance.ChestContent.GetComponentsInChildren<RewardSystem>();
            // With it active, the gold, jade and crimson fees and times are halved. The legendary
            // chest is pinned as 120 and 11:29.
            Assert.Equal(new[] { "40 4:0", "60 6:0", "80 8:0", "120 11:29" }, Array.ConvertAll(slots, r => r.FEEWITHDIAMOND + " " + r.hours + ":" + r.minutes));
        }

        [Fact]
        public void ChestPurchase_RefusedWithoutDiamonds_OrWithoutAFreeSlot()
        {
            Menu();
            // One diamond short of a gold chest's 100.
            Write(new Dictionary<string, string> { { "DIAMOND", "99" } });
            Reload();
            Click("MarketTab");
            Click("BuyGoldChestButton");
            Assert.False(Commands.FindButton("PopupCanvas/BuyButton").interactable);
            Click("PopupCanvas/CloseButton");
            // All four slots are full, with diamonds to spare. The missing free slot alone now
            // blocks the purchase, and the popup explains why.
            SaveValue("PLAYERDATA", p => p.myChest = new[] { "GOLDCHEST", "GOLDCHEST", "GOLDCHEST", "GOLDCHEST" });
            Write(new Dictionary<string, string> { { "DIAMOND", "1000" } });
            Reload();
            Click("MarketTab");
            Click("BuyGoldChestButton");
            Assert.False(Commands.FindButton("PopupCanvas/BuyButton").interactable);
            Assert.Equal(LanguageManager.Instance.NoSlotBoosterPopupText, Text("BuyText"));
        }

        [Fact]
        public void ChestOpenNow_TakesItsDiamondFee_TheButtonIsOffWhenTheDiamondsFallShort()
        {
            Menu();
            // Uses the myChest array a new account already has.
            SaveValue("PLAYERDATA", p => p.myChest[0] = "GOLDCHEST");
            Write(new Dictionary<string, string> { { "DIAMOND", "79" } });
            Reload();
            Click("CHEST1Button");
            World.Frames(10);
            // Opening this gold chest at once costs 80 diamonds. With 79 the button shows the fee
            // but stays off.
            Assert.Equal("80", Text("CHEST1PopupOpenButtonText"));
            Assert.False(Commands.FindButton("CHEST1PopupOpenButton").interactable);
            Write(new Dictionary<string, string> { { "DIAMOND", "80" } });
            Reload();
            Click("CHEST1Button");
            World.Frames(10);
            Click("CHEST1PopupOpenButton");
            World.Frames(10);
            // Exactly 80 is enough. The balance drops to 0 and the slot is emptied.
            Assert.Equal((0, ""), (SavedInt("DIAMOND"), SavedValue("PLAYERDATA").myChest[0]));
        }

        [Fact]
        public void ChestOpenNow_WithoutInternet_OpensNothingAndKeepsItsTime_OpensOnceItIsBack()
        {
            Menu();
            BuyGoldChest();
            string started = PlayerPrefs.GetString("GOLDCHEST0");
            // The chest's timer is running and its popup is open when the connection goes.
            Application.SetInternetReachability(NetworkReachability.NotReachable);
            Click("CHEST1PopupOpenButton");
            World.Frames(10);
            Application.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
            // Loaded waits for the menu to be ready again before the saved values are read.
            Loaded();
            // Nothing was taken: 150 diamonds, the chest still in slot 1, and its start time
            // unchanged.
            Assert.Equal((150, "GOLDCHEST"), (SavedInt("DIAMOND"), SavedValue("PLAYERDATA").myChest[0]));
            Assert.Equal(started, PlayerPrefs.GetString("GOLDCHEST0"));
            Click("CHEST1Button");
            World.Frames(10);
            Click("CHEST1PopupOpenButton");
            World.Frames(10);
            // Once back online the open goes through: 150 − 80 = 70, and both the slot and its
            // start time are cleared.
            Assert.Equal((70, ""), (SavedInt("DIAMOND"), SavedValue("PLAYERDATA").myChest[0]));
            Assert.Equal("", PlayerPrefs.GetString("GOLDCHEST0"));
        }

        [Fact]
        public void Boosters_EachBoughtOneTakesASlot_RefusedWithoutDiamonds()
        {
            Menu();
            Write(new Dictionary<string, string> { { "DIAMOND", "100" } });
            Reload();
            Click("MarketTab");
            Click("BoosterButton");
            // 100 diamonds pay for two boosters at 50 each. On the third pass the popup is only
            // opened, to check its buy button.
            for (int i = 0; i < 3; i++)
            {
                Click("Gold2xBoosterButton");
                if (i < 2) Click("PopupCanvas/BuyButton");
                World.Frames(10);
            }
            Assert.False(Commands.FindButton("PopupCanvas/BuyButton").interactable);
            var player = SavedValue("PLAYERDATA");
            // Each purchase fills the next free entry, and the third entry stays empty. The range
            // takes the first three entries.
            Assert.Equal(new[] { "Gold2x", "Gold2x", "" }, player.myBooster[..3]);
            Assert.Equal(0, SavedInt("DIAMOND"));
            // The count shows how many unused boosters of this kind are held.
            Assert.Equal("2", Text("MyGold2xBoosterCount"));
        }

        [Fact]
        public void Booster_ActivatedOnAnEarlierDay_HasExpiredAtTheNextLoad()
        {
            Menu();
            SaveValue("PLAYERDATA", p => p.myBooster[0] = "Gold2x");
            // The day number is counted in whole days since 1 January 1970, taken from today's UTC
            // date.
            int today = (int)(DateTime.UtcNow.Date - new DateTime(1970, 1, 1)).TotalDays;
            PlayerPrefs.SetString("Gold2x", "23:00:00");
            // The activation day is stored under this key, and setting it to yesterday makes the
            // booster count as expired at the next load.
            PlayerPrefs.SetString("Gold2x{_date", (today - 1).ToString());
            Reload();
            World.Frames(20);
            Assert.Equal("", SavedValue("PLAYERDATA").myBooster[0]);
            // Expiry clears both the booster's entry in myBooster and its activation value in
            // PlayerPrefs.
            Assert.Equal("", PlayerPrefs.GetString("Gold2x"));
        }
    }
}
