// What Unity's scene files hold: the four scenes by build index, and scene 0 ("MainMenu-Landscape-Responsive")
// built here: the menu's components on named GameObjects, their inspector fields wired, the buttons wired
// to the public methods a scene would wire, and the menu-side prefabs (inspector prefab references).
// Art and sound are blank placeholders. Scenes 1-3 are built in ScenesBattle.cs.
using System.Collections.Generic;
using GUIAnimator;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The name registered for build index 0 by RegisterAll. Boot.Start loads index 0, so this
        /// is the first scene the host builds.
        /// </summary>
        public const string MenuScene = "MainMenu-Landscape-Responsive";

        /// <summary>
        /// Each Register call passes a builder method as a delegate, not its result, so no
        /// GameObject is made here. Boot.Start calls this before SceneManager.LoadScene(0); a load
        /// of an index with no builder registered has nothing to build.
        /// </summary>
        public static void RegisterAll()
        {
            // Index 0 is the menu, built by BuildMenu below; the menu's BattleButton and
            // LeagueBattleButton call mm.LoadScene to leave it.
            SceneManager.Register(0, MenuScene, BuildMenu);
            // Indices 1 to 3 pair the online room, the AI room and the tutorial with their own
            // builders, so each is made only when its index is loaded.
            SceneManager.Register(1, "MultiRoom1", BuildOnline);
            SceneManager.Register(2, "MultiRoom1-AI", BuildAI);
            SceneManager.Register(3, "Tutorial", BuildTutorial);
        }

        // ---------------------------------------------------------------------------------------
        // Menu data: heroes, cannons, item and skill cards (the scene's inspector values)
        // ---------------------------------------------------------------------------------------

        // Order = MenuManager.availableAvatars (HEROSDATA: 0 Turtle, 1 Penguin, 2 Monkey, 3 Ostrich).
        public static readonly string[] Heroes = { "hero_Turtle", "hero_Penguin", "hero_Monkey", "hero_Ostrich" };

        /// <summary>
        /// The order here is the order of mm.availableCannon in BuildMenu. Each name also becomes
        /// an item card with kategory 3, the Cannon filter.
        /// </summary>
        public static readonly string[] Cannons = { "Cannon1", "Cannon2", "Cannon3" };

        // Item cards by category (ItemPrefabs.itemKategory: 0 Health, 1 Damage, 2 Ammo, 3 Cannon).
        // Head pieces give health, belts and axes damage, face and neck pieces ammo.
        public static readonly string[] HealthItems =
        {
            "item_CowboyHat", "item_ImamCap", "item_IndianHat", "item_MexicanHat", "item_PirateHat",
            "item_RowdyHat", "item_SoldierHelmet", "item_StreamerHead", "item_VikingHelmet", "item_WizardHat"
        };
        /// <summary>
        /// Eight damage items, given kategory 1 by BuildCardsPage, so the Damage filter button
        /// (ChangeItemFromButton(1)) matches them.
        /// </summary>
        public static readonly string[] DamageItems =
        {
            "item_CowboyBelt", "item_ImamBelt", "item_IndianAxe", "item_MexicanBelt", "item_PirateAxe",
            "item_RowdyBelt", "item_VikingAxe", "item_WizardBelt"
        };
        /// <summary>
        /// Twelve names: seven face pieces and then five neck pieces. All of them get kategory 2,
        /// the Ammo filter.
        /// </summary>
        public static readonly string[] AmmoItems =
        {
            "item_ImamBeard", "item_RowdyEyebrow", "item_PirateEyePatch", "item_SoldierGlass", "item_StreamerMic",
            "item_VikingBeard", "item_WizardGlass",
            "item_CowboyNeck", "item_IndianNeckless", "item_MexicanScarf", "item_SoldierName", "item_StreamerNeckless"
        };
        // Worn with ImamBeard / VikingBeard; no card of their own.
        public static readonly string[] ExtraItemParts = { "item_ImamEyebrow", "item_VikingMustache" };

        // Skill cards: name, category (SkillPrefabs.skillKategory: 0 common, 1 Turtle, 2 Penguin,
        // 3 Ostrich, 4 Monkey), rarity.
        public static readonly (string name, int kategory, string rarity)[] Skills =
        {
            ("OrtakSureUzatici", 0, "common"), ("OrtakStun", 0, "rare"), ("OrtakBlock", 0, "common"),
            ("OrtakExtraAmmo", 0, "common"), ("OrtakFreeze", 0, "rare"), ("OrtakDoubleShot", 0, "rare"),
            ("OrtakBlind", 0, "rare"), ("OrtakUnstoppable", 0, "veryrare"), ("OrtakHeal", 0, "common"),
            ("OrtakShield", 0, "common"), ("OrtakCriticalHit", 0, "veryrare"),
            ("TurtleMeditasyon", 1, "common"), ("TurtleLittleTurtle", 1, "rare"), ("TurtleGeriTepme", 1, "rare"),
            ("TurtleTotem", 1, "veryrare"), ("TurtleAnchientWisdom", 1, "veryrare"), ("TurtleAvatarMode", 1, "legendary"),
            ("TurtleSpiritShield", 1, "rare"),
            ("PenguenKokmusBalik", 2, "common"), ("PenguenKopekbaligi", 2, "rare"), ("PenguenSpecialOps", 2, "rare"),
            ("PenguenSnipe", 2, "veryrare"), ("PenguenDeathShot", 2, "legendary"), ("PenguenMissileBomb", 2, "veryrare"),
            ("PenguenFrozenFish", 2, "rare"),
            ("KusCiftYumurta", 3, "common"), ("KusKendiniTopaKoy", 3, "rare"), ("KusYumurtlama", 3, "rare"),
            ("KusYumyBomb", 3, "veryrare"), ("KusShotForShot", 3, "rare"), ("KusBouncingEgg", 3, "veryrare"),
            ("KusHealtyEgg", 3, "legendary"),
            ("MonkeyBadGambe", 4, "rare"), ("MonkeyPoisonBomb", 4, "veryrare"), ("MonkeyGotcha", 4, "rare"),
            ("MonkeyCheapShot", 4, "common"), ("MonkeyThief", 4, "veryrare"), ("MonkeyTrippleShot", 4, "rare"),
            ("MonkeyCheatingDeath", 4, "legendary"),
        };

        /// <summary>
        /// Index i pairs with amounts[i] in BuildMarketPage ({100, 500, 1000, 2500}), which names
        /// and labels each diamond button. The loop there runs to DiamondProducts.Length, so a
        /// product added here without a matching amount would make amounts[i] throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static readonly string[] DiamondProducts =
        {
            "com.dramelin.madgangcannonfight.diamond100", "com.dramelin.madgangcannonfight.diamond500",
            "com.dramelin.madgangcannonfight.diamond1000", "com.dramelin.madgangcannonfight.diamond2500"
        };

        // ---------------------------------------------------------------------------------------
        // Scene 0
        // ---------------------------------------------------------------------------------------

        public static void BuildMenu()
        {
            // ---- persistent singletons and services ----
            var soundGo = Build.Go("SoundManager");
            // The SoundManager object stays the parent of its two AudioSources, which are made as
            // its children below.
            var sound = soundGo.AddComponent<SoundManager>();
            // Effects and music get separate AudioSource objects, so each source is set on its own
            // field.
            sound.EffectsSource = Build.Go("EffectsSource", soundGo.transform).AddComponent<AudioSource>();
            sound.MusicSource = Build.Go("MusicSource", soundGo.transform).AddComponent<AudioSource>();
            // Thirty-three clip slots, each filled below with a blank placeholder named sound0 to
            // sound32, so no slot is left null.
            sound.clips = new AudioClip[33];
            // For example, index 7 holds a clip named "sound7". The index is the only thing that
            // tells the clips apart.
            for (int i = 0; i < sound.clips.Length; i++) sound.clips[i] = new AudioClip("sound" + i);

            // The language component is kept in a local variable because the change-name canvas
            // further down fills its title and button text fields.
            var languageGo = Build.Go("LanguageManager");
            var language = languageGo.AddComponent<LanguageManager>();
            // These three components are added with no fields set. Only their presence in the
            // scene is arranged here.
            Build.Go("SceneUIAnimatorManager").AddComponent<SceneUIAnimatorManager>();
            Build.Go("PlayFabPlayerStats").AddComponent<PlayFabPlayerStats>();
            Build.Go("TimeManager").AddComponent<TimeManager>();
            // One PlayFabAuthenticator instance is shared. The chat manager, MenuManager and
            // TabMenuSystem all get this same reference.
            var auth = Build.Go("PlayFabAuthenticator").AddComponent<PlayFabAuthenticator>();
            var clanManager = Build.Go("ClanManager").AddComponent<ClanManager>();
            var chat = Build.Go("ChatManager").AddComponent<ChatManager>();
            chat.playFabAuthenticator = auth;
            // Made bare, with no component added; only its name is set.
            Build.Go("COPYHEROITEMSET");

            // MenuManager and GoogleMobileAdsScript sit on the same GameObject.
            var mmGo = Build.Go("MenuManager");
            // mm is the hub of the scene. Almost every builder below writes an inspector field of
            // it or wires a button to one of its public methods.
            var mm = mmGo.AddComponent<MenuManager>();
            mmGo.AddComponent<GoogleMobileAdsScript>();
            var tabsGo = Build.Go("TabMenuSystem");
            var tabs = tabsGo.AddComponent<TabMenuSystem>();
            // The aspect component gets many containers from the page builders; it is passed into
            // each of them for that reason.
            var aspect = Build.Go("AspectRatioSettings").AddComponent<AspectRatioSettings>();

            // These are the inspector references between managers; they are set here before any
            // page is built.
            mm.tabMenuSystem = tabs;
            mm.playFabAuthenticator = auth;
            // An inspector value copied as it stands.
            mm.gamePublishAtWeek = 44;
            mm.GOLD = 1000;     // the new player's gold and diamonds (saved at the first load)
            mm.DIAMOND = 250;
            // TabMenuSystem gets the same authenticator and the clan manager made above.
            tabs.playFabAuthenticator = auth;
            tabs.clanManager = clanManager;

            // ---- menu-side prefabs (inspector prefab references) ----
            mm.availableAvatars = new GameObject[Heroes.Length];
            // Avatar index i is hero i of Heroes: 0 Turtle, 1 Penguin, 2 Monkey, 3 Ostrich.
            for (int i = 0; i < Heroes.Length; i++) mm.availableAvatars[i] = HeroAvatarPrefab(Heroes[i]);
            mm.availableCannon = new GameObject[Cannons.Length];
            // Each cannon gets a Barrel object made with the cannon's transform passed as parent,
            // and ObjectRotate is added to that barrel, not to the cannon.
            for (int i = 0; i < Cannons.Length; i++)
            {
                var c = Build.P(Cannons[i]);
                Build.P(Cannons[i] + "Barrel", c.transform).AddComponent<ObjectRotate>();
                mm.availableCannon[i] = c;
            }
            // Every item is combined with every hero, ExtraItemParts included even though they
            // have no card. That gives (10 + 8 + 12 + 2) × 4 = 128 entries.
            var uiSet = new List<GameObject>();
            var allItems = new List<string>();
            allItems.AddRange(HealthItems); allItems.AddRange(DamageItems); allItems.AddRange(AmmoItems); allItems.AddRange(ExtraItemParts);
            // Item-major order: entry index = itemIndex × 4 + heroIndex. For example,
            // "item_CowboyHat_hero_Turtle" is 0, "item_CowboyHat_hero_Ostrich" is 3 and
            // "item_ImamCap_hero_Turtle" is 4. Reordering either loop changes every index.
            foreach (var item in allItems)
                foreach (var hero in Heroes)
                    uiSet.Add(Build.P(item + "_" + hero));
            mm.ItemsUISet = uiSet.ToArray();

            // Each popup prefab is built once here and stored in a MenuManager field.
            mm.ServerConnectionERROR = MenuErrorPopupPrefab();
            // The chest popup and the market's booster popup are two separate calls to
            // BoosterPopupPrefab, so they are distinct objects with different names.
            mm.chestPopupPrefab = BoosterPopupPrefab("ChestPopup");
            mm.cardUpgradePopupPrefab = CardUpgradePopupPrefab();
            mm.RewardCoinPopupPrefab = RewardCoinPopupPrefab();
            // Two owned-booster prefabs, in the order Gold2x then Time2x, each built with its
            // booster name as saveThisBoosterName.
            mm.MyBoosterPrefabs = new[] { MyBoosterPrefab("MyGold2xBooster", "Gold2x"), MyBoosterPrefab("MyTime2xBooster", "Time2x") };
            // Kept in a local variable rather than a MenuManager field; it reaches the shop
            // boosters through BuildMarketPage and ShopBooster.
            var boosterPopupPrefab = BoosterPopupPrefab("BoosterPopup");
            // These are the row prefabs for the leaderboard and clan lists; see
            // LeaderboardRowPrefab and ClanRowPrefab for their child layout.
            tabs.LeaderBoardListPrefab = LeaderboardRowPrefab();
            tabs.clanListPrefab = ClanRowPrefab();

            // ---- sprites (blank placeholders) ----
            mm.ChestSprites = Build.Sprites("chest", 6);
            mm.unCheckChestSprite = new Sprite("chestEmpty");
            mm.boosterSprite = Build.Sprites("booster", 2);
            tabs.tabButtonSelectImage = new Sprite("tabSelect");
            tabs.tabButtonNormalImage = new Sprite("tabNormal");
            tabs.tabButtonLittleImage = new Sprite("tabLittle");
            tabs.tabButtonBigImage = new Sprite("tabBig");
            tabs.MasterSprite = new Sprite("master");
            tabs.MasterHomeSprite = new Sprite("masterHome");
            tabs.LeaderBoardListBG = Build.Sprites("leaderboardRow", 2);
            tabs.ClanListBG = Build.Sprites("clanRow", 2);
            tabs.itemButtonSelectImage = new Sprite("itemSelect");
            tabs.itemButtonNormalImage = new Sprite("itemNormal");

            // ---- inspector numbers ----
            tabs.minHeightButton = 160;
            tabs.LeaderBoardContentHeight = 200;
            tabs.LeaderBoardContentWidth = 1000;
            tabs.skillsContentHeight = 400;
            tabs.skillCardWidth = 300;
            tabs.itemsContentHeight = 400;
            tabs.itemsCardWidth = 300;
            tabs.clansContentHeight = 100;
            tabs.clansContentWidth = 1000;

            // ================= Main canvas: header, tab pages, tab bar =================
            var main = Build.Canvas("MainCanvas").transform;
            var master = Build.Image("MasterContainer", main).gameObject;
            tabs.MasterContainer = master;
            // GameContainer and the header both hang off MasterContainer; the aspect component
            // gets each of them.
            aspect.GameContainer = Build.WithLayoutElement("GameContainer", master.transform);
            var header = Build.WithLayout<HorizontalLayoutGroup>("Header", master.transform).transform;
            aspect.ContentSETTINGSContainer = header.gameObject;
            // The header texts are assigned to MenuManager fields and carry no text of their own.
            mm.LevelText = Build.Text("LevelText", header);
            mm.numberOfHeroNumberText = Build.Text("XPText", header);
            mm.requiredNumberOfHeroText = Build.Text("XPRequiredText", header);
            mm.GOLDText = Build.Text("GoldText", header);
            mm.DIAMONDText = Build.Text("DiamondText", header);
            // A lambda, so the argument true is fixed here; the Close button in BuildSettings
            // calls the same method with false.
            Build.Button("SettingsButton", header, "Settings", () => mm.SettingsPopUp(true));
            // A method group is passed directly, since RewardPopupOpen takes no argument.
            Build.Button("GoldVideoButton", header, "Free gold", mm.RewardPopupOpen);

            // TabPage is the parent of the page on show. TabMenuSystem gets it as
            // TabMenuParentObject.
            var tabPage = Build.Ui("TabPage", master.transform);
            tabs.TabMenuParentObject = tabPage;

            var offScreen = Build.Canvas("OffScreenCanvas", null, enabled: false).transform;
            // There are two parking parents on the off-screen canvas: one for whole tab pages and
            // one for sub-pages. BuildCardsPage and BuildMarketPage read the second, so it must
            // exist before they run.
            tabs.OtherTabMenuParentObject = Build.Ui("OtherTabMenuParent", offScreen);
            tabs.OtherTABSYSTEMParentObject = Build.Ui("OtherTabSystemParent", offScreen);

            // Five tab buttons in bar order: Heroes, Cards, Home, Market, Social. Each is wired to
            // the TabMenuSystem method of the same name.
            var tabBar = Build.WithLayout<HorizontalLayoutGroup>("TabBar", master.transform).transform;
            tabs.HeroesGameObjectButton = TabButton("HeroesTab", tabBar, tabs.Heroes);
            tabs.CardsGameObjectButton = TabButton("CardsTab", tabBar, tabs.Cards);
            tabs.HomeGameObjectButton = TabButton("HomeTab", tabBar, tabs.Home);
            tabs.MarketGameObjectButton = TabButton("MarketTab", tabBar, tabs.Market);
            tabs.SocialGameObjectButton = TabButton("SocialTab", tabBar, tabs.Social);

            // Pages are made where TabMenuSystem.Start puts them (Home shown, the others out of view).
            var away = tabs.OtherTabMenuParentObject.transform;
            // Home is made under TabPage and so starts on the shown canvas. The other four start
            // under the off-screen parent, so at first only Home's buttons can be found by `click`
            // without falling back.
            var home = Build.Ui("HomePage", tabPage.transform).transform;
            var heroes = Build.Ui("HeroesPage", away).transform;
            var cards = Build.Ui("CardsPage", away).transform;
            var market = Build.Ui("MarketPage", away).transform;
            var social = Build.Ui("SocialPage", away).transform;
            tabs.HomeGameObject = home.gameObject;
            tabs.HeroesGameObject = heroes.gameObject;
            tabs.CardsGameObject = cards.gameObject;
            tabs.MarketGameObject = market.gameObject;
            tabs.SocialGameObject = social.gameObject;

            // These calls need the off-screen parents, tabs and aspect set above. BuildMarketPage
            // also fills popupTargets, which is emptied only at the end of this method.
            BuildHomePage(home, mm, tabs, aspect);
            BuildHeroesPage(heroes, mm, aspect);
            BuildCardsPage(cards, mm, tabs, aspect);
            BuildMarketPage(market, mm, tabs, aspect, boosterPopupPrefab);
            BuildSocialPage(social, tabs);

            // ================= Other canvases =================
            var settingsCanvas = Build.Canvas("SettingsCanvas");
            mm.SettingsCanvas = settingsCanvas;
            BuildSettings(settingsCanvas.transform, mm);

            // The skill-info panel texts are created but stored in no field. Only their object
            // names, each ending in SkillInfoCanvas, identify them.
            var skillInfo = Build.Canvas("SkillInfoCanvas");
            mm.SkillInfoCanvas = skillInfo;
            var skillInfoPanel = Build.Ui("SkillInfoPanel", skillInfo.transform);
            skillInfoPanel.AddComponent<GAui>();
            Build.Text("CardNameTextSkillInfoCanvas", skillInfoPanel.transform);
            Build.Image("CardBGSkillInfoCanvas", skillInfoPanel.transform);
            Build.Text("CardDescriptionTextSkillInfoCanvas", skillInfoPanel.transform);
            Build.Text("GoldPriceTextSkillInfoCanvas", skillInfoPanel.transform);
            Build.Text("CooldownTextSkillInfoCanvas", skillInfoPanel.transform);
            Build.Text("RarityTextSkillInfoCanvas", skillInfoPanel.transform);
            Build.Text("UpgrageTextSkillInfoCanvas", skillInfoPanel.transform);
            // Closing calls SkillInfoCanvasPopUp(false); nothing in this file calls it with true.
            Build.Button("CloseSkillInfoButton", skillInfoPanel.transform, "Close", () => mm.SkillInfoCanvasPopUp(false));

            // The change-name canvas holds the title, the input field and the confirm button.
            var changeName = Build.Canvas("ChangeNameCanvas");
            mm.ChangeNameCanvas = changeName;
            language.titleChangeNameText = Build.Text("ChangeNameTitle", changeName.transform, "Choose your name");
            // The input object gets an Image and then the InputField itself, which MenuManager
            // keeps as ChangeNameInputField. The `type NameInput TEXT` command writes that field's
            // text.
            var inputGo = Build.Ui("NameInput", changeName.transform);
            inputGo.AddComponent<Image>();
            mm.ChangeNameInputField = inputGo.AddComponent<InputField>();
            // UpdateDisplayName is added through Build.Button as an ordinary listener. The line
            // below adds a second listener to the same onClick.
            var confirm = Build.Button("ConfirmNameButton", changeName.transform, mm.UpdateDisplayName);
            // before the tutorial, every hero gets the example set it plays with (OrtakHeal, Cannon1)
            UnityEditor.Events.UnityEventTools.AddPersistentListener(confirm.onClick, mm.OpenTutorialForSaveExampleSkills);
            // The OK label is a child of the confirm button, and LanguageManager keeps it so its
            // text can be set.
            language.buttonChangeNameText = Build.Text("ConfirmNameText", confirm.transform, "OK");
            // The lambda reads mm.ChangeNameCanvas when clicked, not when built, so it opens
            // whatever canvas that field holds at the time.
            Build.Button("ChangeNameButton", header, "Name", () => mm.ChangeNameCanvas.SetActive(true));

            // The splash canvas holds a Slider ranged 0 to 100 and a loading text, both kept by
            // MenuManager.
            var splash = Build.Canvas("SplashAndLoadingCanvas");
            mm.SplashAndLoadingCanvas = splash;
            var sliderGo = Build.Ui("LoadingSlider", splash.transform);
            var slider = sliderGo.AddComponent<Slider>();
            // Setting minValue before maxValue leaves the range at 0 to 100. `show` prints the
            // slider's value with the invariant culture.
            slider.minValue = 0;
            slider.maxValue = 100;
            mm.loadingSlider = slider;
            mm.loadingText = Build.Text("LoadingText", splash.transform);

            // The battle-loading canvas carries only a fixed "Loading battle" text.
            mm.ToBattleLoadingCanvas = Build.Canvas("ToBattleLoadingCanvas");
            Build.Text("ToBattleLoadingText", mm.ToBattleLoadingCanvas.transform, "Loading battle");

            // The popup canvas is made last, after the market page. The shop BoosterManagers
            // created earlier collected in popupTargets, and here they all get this canvas.
            var popupCanvas = Build.Canvas("PopupCanvas");
            mm.boosterPopupCanvas = popupCanvas;
            foreach (var bm in popupTargets) bm.boosterPopupCanvas = popupCanvas;
            // The list is static. Clearing it means a later BuildMenu, such as a second load of
            // scene 0, will not hand its new canvas to managers from an earlier build, and the
            // list does not keep growing.
            popupTargets.Clear();
        }

        /// <summary>
        /// This list holds each shop BoosterManager from ShopBooster until the end of BuildMenu,
        /// because the canvas they need is created after the market page.
        /// </summary>
        static readonly List<BoosterManager> popupTargets = new List<BoosterManager>();

        /// <summary>
        /// Child order matters: child 0 is the background and child 1 the badge, with the badge
        /// text under the badge rather than under the button.
        /// </summary>
        static GameObject TabButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
        {
            var b = Build.Ui(name, parent);
            // The tab button gets a LayoutElement and no Image of its own; its background and
            // badge are its children.
            b.AddComponent<LayoutElement>();
            Build.Image(name + "BG", b.transform);                       // child 0: background
            var badge = Build.Image(name + "Badge", b.transform).gameObject; // child 1: notification badge
            Build.Text(name + "BadgeText", badge.transform, "");
            // The listener is a delegate bound to the tabs instance passed in by BuildMenu, such
            // as tabs.Heroes.
            b.AddComponent<Button>().onClick.AddListener(onClick);
            return b;
        }

        // A sub-tab button: child 0 is its background image.
        static GameObject SubTabButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick, string label)
        {
            // Child 1 holds the label text. MyBoosterButton has a badge added as child 2 in
            // BuildMarketPage.
            var b = Build.Ui(name, parent);
            Build.Image(name + "BG", b.transform);
            Build.Text(name + "Text", b.transform, label);
            b.AddComponent<Button>().onClick.AddListener(onClick);
            return b;
        }

        // ---- Home: chest slots, active boosters, leaderboard, battle buttons ----
        static void BuildHomePage(Transform home, MenuManager mm, TabMenuSystem tabs, AspectRatioSettings aspect)
        {
            // Four chest slots, CHEST1 to CHEST4, under ChestContent. mm.chestPopups is sized 4 to
            // match, with index i for slot i + 1.
            var chestPanel = Build.Ui("ChestPanel", home);
            aspect.ChestPanelObject = chestPanel;
            var chestContent = Build.Ui("ChestContent", chestPanel.transform);
            mm.ChestContent = chestContent;
            mm.chestPopups = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // For example, i = 0 gives names like "CHEST1Button" and "CHEST1BGChestPopup".
                string n = "CHEST" + (i + 1);
                var slot = Build.Button(n + "Button", chestContent.transform);
                // RewardSystem sits on the slot's button object and gets the timer text, the
                // open-now button and the popup from the children made below.
                var rs = slot.gameObject.AddComponent<RewardSystem>();
                Build.Image(n + "ChestBG", slot.transform);                 // child 0
                rs.timerText = Build.Text(n + "Label", slot.transform, "");     // child 1: the timer
                var popup = Build.Image(n + "BGChestPopup", slot.transform);  // child 2: the slot's popup
                // A per-iteration copy is needed here. A C# for-loop variable is shared by every
                // closure, so without the copy every close button would call ChestPopupClose(4)
                // after the loop ends.
                int slotIndex = i;
                Build.Button(n + "PopupCloseButton", popup.transform, "Close", () => mm.ChestPopupClose(slotIndex));
                // The label starts empty; the comment on this line says it shows the diamond fee.
                rs.openNowButton = Build.Button(n + "PopupOpenButton", popup.transform, "", rs.OpenNow);  // label: the diamond fee
                rs.chestPopup = popup.gameObject;
                // The same popup object is stored in both RewardSystem.chestPopup and
                // mm.chestPopups[i].
                mm.chestPopups[i] = popup.gameObject;
                // Tapping a filled slot starts its timer (the start time is kept under saveThisName),
                // opens it when its time is up, else shows its popup.
                UnityEditor.Events.UnityEventTools.AddPersistentListener(slot.onClick, rs.ChestTapped);
            }

            // The active-booster markers are in the order Gold2x then Time2x, the same order as
            // MyBoosterPrefabs.
            var boosters = Build.WithLayout<VerticalLayoutGroup>("MyBoosterActiveContainer", home);
            aspect.MyBoosterActiveContainer = boosters;
            mm.activeBoosterContent = new[]
            {
                Build.Image("Gold2xActive", boosters.transform).gameObject,
                Build.Image("Time2xActive", boosters.transform).gameObject
            };
            // Each booster container gets its time text as a child, and both are kept by
            // MenuManager.
            mm.Booster1Container = Build.Ui("Booster1Container", boosters.transform);
            mm.Booster1TimeText = Build.Text("Booster1TimeText", mm.Booster1Container.transform);
            mm.Booster2Container = Build.Ui("Booster2Container", boosters.transform);
            mm.Booster2TimeText = Build.Text("Booster2TimeText", mm.Booster2Container.transform);

            // This is the parent for the home leaderboard rows; TabMenuSystem gets it as
            // HomeLeaderBoardContent.
            tabs.HomeLeaderBoardContent = Build.Ui("HomeLeaderBoardContent", home);

            // This spawn point goes to both MenuManager and the aspect component.
            mm.playerSelectedSpawnPoint = Build.Ui("PlayerSelectedSpawnPoint", home);
            aspect.playerSelectedSpawnPointObject = mm.playerSelectedSpawnPoint;

            // Both battle buttons call LoadScene: true for the ordinary battle, false for the
            // league battle.
            Build.Button("BattleButton", home, "Battle", () => mm.LoadScene(true));
            Build.Button("LeagueBattleButton", home, "League battle", () => mm.LoadScene(false));
        }

        // ---- Heroes: the hero on show, its stats, arrows and select ----
        static void BuildHeroesPage(Transform heroes, MenuManager mm, AspectRatioSettings aspect)
        {
            // This spawn point is on the Heroes page, which starts off-screen.
            mm.playerAvatarSpawnPoint = Build.Ui("PlayerAvatarSpawnPoint", heroes);

            var stats = Build.WithLayout<VerticalLayoutGroup>("HeroStatsContainer", heroes).transform;
            aspect.HeroStatsContainer = stats.gameObject;
            // The field names stand as they are: damageHealth holds the damage text, and
            // ammoHealth the ammo text.
            mm.heroHealth = Build.Text("HeroHealthText", stats);
            mm.damageHealth = Build.Text("HeroDamageText", stats);
            mm.ammoHealth = Build.Text("HeroAmmoText", stats);
            mm.statTotal = Build.Text("StatTotalText", stats);
            mm.statHealth = Build.Text("StatHealthText", stats);
            // The stat names are passed as string literals, so a misspelt name still compiles.
            Build.Button("HealthPlusButton", stats, "+", () => mm.PlayerStatsValue("Health"));
            mm.statDamage = Build.Text("StatDamageText", stats);
            Build.Button("DamagePlusButton", stats, "+", () => mm.PlayerStatsValue("Damage"));
            mm.statAmmo = Build.Text("StatAmmoText", stats);
            Build.Button("AmmoPlusButton", stats, "+", () => mm.PlayerStatsValue("Ammo"));
            // The argument 200 and the label's "200 gold" are separate literals; changing the cost
            // means changing both.
            Build.Button("ResetStatsButton", stats, "Reset (200 gold)", () => mm.PlayerStatsReset(200));

            var ability = Build.WithLayout<VerticalLayoutGroup>("HeroAbilityContainer", heroes).transform;
            aspect.HeroAbilityContainer = ability.gameObject;
            mm.HeroDescText = Build.Text("HeroDescText", ability);

            var select = Build.WithLayout<HorizontalLayoutGroup>("HeroSelectButtonContainer", heroes).transform;
            aspect.HeroSelectButtonContainer = select.gameObject;
            // changeAvatar steps by -1 or +1 through availableAvatars, the four heroes in Heroes
            // order.
            mm.PrevHeroButton = Build.Button("PrevHeroButton", select, "<", () => mm.changeAvatar(-1));
            // The select button is kept twice, as a Button and as its GameObject.
            mm.SelectHeroButton = Build.Button("SelectHeroButton", select, "Select", () => mm.SelectedAvatar(true));
            mm.SelectCharacterButtonGameobject = mm.SelectHeroButton.gameObject;
            mm.NextHeroButton = Build.Button("NextHeroButton", select, ">", () => mm.changeAvatar(1));
        }

        // ---- Cards: items and skills, their filters, the selected card's details ----
        static void BuildCardsPage(Transform cards, MenuManager mm, TabMenuSystem tabs, AspectRatioSettings aspect)
        {
            // The Items and Skills sub-tab buttons are stored as GameObjects and wired to
            // ItemsTabMenu and SkillsTabMenu.
            var subTabs = Build.WithLayout<HorizontalLayoutGroup>("ItemAndSkillTabMenuContainer", cards).transform;
            aspect.ItemAndSkillTabMenuContainer = subTabs.gameObject;
            tabs.ItemsTabButton = Build.Button("ItemsTabButton", subTabs, "Items", tabs.ItemsTabMenu).gameObject;
            tabs.SkillssTabButton = Build.Button("SkillsTabButton", subTabs, "Skills", tabs.SkillsTabMenu).gameObject;

            // Items starts under CardMenuParent on the page, and Skills under the off-screen
            // sub-page parent.
            var cardParent = Build.Ui("CardMenuParent", cards);
            tabs.CardMenuParentObject = cardParent;
            var awaySub = tabs.OtherTABSYSTEMParentObject.transform;

            // ----- Items -----
            var items = Build.Ui("ItemsPage", cardParent.transform).transform;
            tabs.ItemsGameObject = items.gameObject;
            aspect.ItemTabSpaceContainer = Build.WithLayoutElement("ItemTabSpaceContainer", items);
            var filters = Build.Ui("ItemFilters", items).transform;
            // Filter indices 0 to 3 match the itemKategory slot that ItemCard sets, so
            // ChangeItemFromButton(2) corresponds to cards built with kategory 2 (ammo).
            aspect.ContainerHealthContent = Build.WithLayout<HorizontalLayoutGroup>("HealthFilterContainer", filters);
            tabs.itemsHealthButtonBG = Build.Button("ItemHealthButton", aspect.ContainerHealthContent.transform, "Health", () => tabs.ChangeItemFromButton(0)).gameObject;
            aspect.ContainerDamageContent = Build.WithLayout<HorizontalLayoutGroup>("DamageFilterContainer", filters);
            tabs.itemsDamageButtonBG = Build.Button("ItemDamageButton", aspect.ContainerDamageContent.transform, "Damage", () => tabs.ChangeItemFromButton(1)).gameObject;
            aspect.ContainerAmmoContent = Build.WithLayout<HorizontalLayoutGroup>("AmmoFilterContainer", filters);
            tabs.itemsAmmoButtonBG = Build.Button("ItemAmmoButton", aspect.ContainerAmmoContent.transform, "Ammo", () => tabs.ChangeItemFromButton(2)).gameObject;
            aspect.ContainerCannonContent = Build.WithLayout<HorizontalLayoutGroup>("CannonFilterContainer", filters);
            tabs.itemsCannonButtonBG = Build.Button("ItemCannonButton", aspect.ContainerCannonContent.transform, "Cannon", () => tabs.ChangeItemFromButton(3)).gameObject;

            var itemContainer = Build.WithLayout<VerticalLayoutGroup>("ItemContainer", items).transform;
            aspect.ItemContainer = itemContainer.gameObject;
            var itemScroll = Build.Ui("ItemTabScroll", itemContainer);
            // SelectCharacterItems sits on the scroll object; its scroll content is the same
            // ItemContent that TabMenuSystem gets as itemsContent.
            var sci = itemScroll.AddComponent<SelectCharacterItems>();
            var itemContent = Build.Ui("ItemContent", itemScroll.transform);
            tabs.itemsContent = itemContent;
            sci.characterItemScrollContent = itemContent;
            sci.itemAdd = new GameObject[4];   // three items and the cannon
            // This builds 10 + 8 + 12 + 3 = 33 item cards, in the order health, damage, ammo,
            // cannon. ExtraItemParts get no card.
            foreach (var n in HealthItems) ItemCard(itemContent.transform, n, 0);
            foreach (var n in DamageItems) ItemCard(itemContent.transform, n, 1);
            foreach (var n in AmmoItems) ItemCard(itemContent.transform, n, 2);
            foreach (var n in Cannons) ItemCard(itemContent.transform, n, 3);

            var selectedItem = Build.WithLayout<HorizontalLayoutGroup>("ItemSelectedCardContainer", items).transform;
            aspect.ItemSelectedCardContainer = selectedItem.gameObject;
            Build.Image("SelectedItemCardImage", selectedItem);
            Build.Text("ItemDescriptionText", selectedItem);
            // The three nested objects exist so that the comment's parent chain from ItemBuyText
            // holds.
            var buyRow = Build.Ui("ItemBuyRow", selectedItem);            // ItemBuyText's parent.parent.parent
            var buyBox = Build.Ui("ItemBuyBox", buyRow.transform);
            var buyIcon = Build.Ui("ItemBuyIcon", buyBox.transform);
            Build.Text("ItemBuyText", buyIcon.transform);
            Build.Image("ItemBarImage", selectedItem);
            Build.Text("ItemBarText", selectedItem);
            var levelBox = Build.Ui("ItemLevelBox", selectedItem);        // CardItemLevelText's parent
            Build.Text("CardItemLevelText", levelBox.transform);
            Build.Text("ItemStatText", selectedItem);
            // These two buttons get no listener here.
            Build.Button("SelectItemCardButton", selectedItem, "Select");
            Build.Button("UpgradeItemCardButton", selectedItem, "Upgrade");

            var heroSpawn = Build.WithLayout<VerticalLayoutGroup>("ItemSelectedItemHeroSpawnContainer", items).transform;
            aspect.ItemSelectedItemHeroSpawnContainer = heroSpawn.gameObject;
            // These are the item page spawn points for the hero and the cannon, both kept by
            // MenuManager.
            mm.ItemsPlayerAvatarSpawnPoint = Build.Ui("ItemsPlayerSpawnPoint", heroSpawn);
            mm.ItemsCannonAvatarSpawnPoint = Build.Ui("ItemsCannonSpawnPoint", heroSpawn);

            var selectedMenu = Build.WithLayoutElement("SelectedItemsMenu", items);
            aspect.SelectedItemsMenu = selectedMenu;
            // Spawn points for the chosen items and the chosen cannon, under SelectedItemsMenu.
            sci.itemsSpawnPoint = Build.Ui("ItemsSpawnPoint", selectedMenu.transform);
            sci.itemCannonsSpawnPoint = Build.Ui("ItemCannonsSpawnPoint", selectedMenu.transform);

            // ----- Skills -----
            var skills = Build.Ui("SkillsPage", awaySub).transform;
            tabs.SkillsGameObject = skills.gameObject;
            var skillFilters = Build.Ui("SkillFilters", skills).transform;
            tabs.skillsCommonButtonBG = Build.Button("SkillCommonButton", skillFilters, "Common", () => tabs.ChangeSkillFromButton(0)).gameObject;
            // Filter indices follow skillKategory (1 Turtle, 2 Penguin, 3 Ostrich, 4 Monkey), not
            // the Heroes order, where Monkey is 2 and Ostrich is 3.
            tabs.skillsHero1ButtonBG = SkillHeroButton("SkillTurtleButton", skillFilters, () => tabs.ChangeSkillFromButton(1));
            tabs.skillsHero2ButtonBG = SkillHeroButton("SkillPenguinButton", skillFilters, () => tabs.ChangeSkillFromButton(2));
            tabs.skillsHero3ButtonBG = SkillHeroButton("SkillOstrichButton", skillFilters, () => tabs.ChangeSkillFromButton(3));
            tabs.skillsHero4ButtonBG = SkillHeroButton("SkillMonkeyButton", skillFilters, () => tabs.ChangeSkillFromButton(4));

            var skillScroll = Build.Ui("SkillTabScroll", skills);
            // SelectCharacterSkills sits on the scroll; its scroll content is the same
            // SkillContent that TabMenuSystem gets as skillsContent.
            var scs = skillScroll.AddComponent<SelectCharacterSkills>();
            var skillContent = Build.Ui("SkillContent", skillScroll.transform);
            tabs.skillsContent = skillContent;
            scs.characterSkillScrollContent = skillContent;
            scs.skillAdd = new GameObject[3];  // three skills at most
            scs._SPACE = Build.P("SkillSpace");
            // This builds 39 skill cards: 11 common, then 7 each for Turtle, Penguin, Ostrich and
            // Monkey, in Skills order.
            foreach (var s in Skills) SkillCard(skillContent.transform, s.name, s.kategory, s.rarity);

            // Like the item page, the selected skill's details are a row of named images, texts
            // and buttons under the attribute container.
            var attr = Build.WithLayoutElement("SkillAttributeContainer", skills);
            aspect.SkillAttributeContainer = attr;
            var attrSel = Build.WithLayout<HorizontalLayoutGroup>("SkillAttributeSelectedContainer", attr.transform).transform;
            aspect.SkillAttributeSelectedContainer = attrSel.gameObject;
            Build.Image("SelectedCardImage", attrSel);
            Build.Text("CardNameText", attrSel);
            Build.Text("CardLevelText", attrSel);
            Build.Text("SkillDescriptionText", attrSel);
            Build.Text("SkillBuyText", attrSel);
            Build.Image("SkillBarImage", attrSel);
            Build.Text("SkillBarText", attrSel);
            // CardInfoButton gets no listener; select and upgrade are kept by TabMenuSystem.
            Build.Button("CardInfoButton", attrSel, "Info");
            tabs.selectSkillCardButton = Build.Button("SelectSkillCardButton", attrSel, "Select");
            tabs.upgradeSkillCardButton = Build.Button("UpgradeSkillCardButton", attrSel, "Upgrade");
            scs.skillsSpawnPoint = Build.Ui("SkillsSpawnPoint", skills);
        }

        // A hero filter button: a Button with an Image, and a second Button at child 0 / child 0.
        static GameObject SkillHeroButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
        {
            // The same onClick delegate is wired to both the outer button and the inner Icon
            // button at child 0 / child 0, so tapping either one applies the same filter.
            var b = Build.Button(name, parent, onClick);
            var frame = Build.Ui(name + "Frame", b.transform);
            Build.Button(name + "Icon", frame.transform, onClick);
            return b.gameObject;
        }

        // A card: Button + Image; child 0 selected mark, 1 upgrade badge, 2 name, 3 lock.
        static GameObject CardObject(Transform parent, string name, string label)
        {
            // The card is built through Build.Button with no label, and its Image gets a
            // placeholder sprite named after the card.
            var card = Build.Button(name, parent);
            card.GetComponent<Image>().sprite = new Sprite(name);
            // The selected mark starts inactive. Because every child is made in a fixed order, its
            // index stays 0.
            Build.Image(name + "Selected", card.transform, active: false);
            Build.Image(name + "UpgradeBadge", card.transform);
            Build.Text(name + "Name", card.transform, label);
            Build.Image(name + "Lock", card.transform);
            return card.gameObject;
        }

        /// <summary>
        /// Exactly one of the four itemKategory flags is true, the one at kategory. An index
        /// outside 0 to 3 would throw here.
        /// </summary>
        static void ItemCard(Transform parent, string name, int kategory)
        {
            var card = CardObject(parent, name, name);
            var ip = card.AddComponent<ItemPrefabs>();
            ip.itemKategory = new bool[4];
            ip.itemKategory[kategory] = true;
            ip.IsActive = true;
            ip.ItemName = name;
            // For example, "item_CowboyHat" with kategory 0 gives "CowboyHat (+health)". "Cannon1"
            // with kategory 3 has no prefix to strip and gives "Cannon1 (+cannon)".
            ip.ItemDescription = name.Replace("item_", "") + " (+" + (kategory == 0 ? "health" : kategory == 1 ? "damage" : kategory == 2 ? "ammo" : "cannon") + ")";
            // Cannons are the only items given rarity "rare"; every other item is "common".
            ip.rarity = kategory == 3 ? "rare" : "common";
            // All items start at level 1 of 5, cost 500 and hold no spare cards.
            ip.LEVEL = 1;
            ip.maxLevel = 5;
            ip.ItemBuy = 500;
            ip.numberOfCardsNumber = 0;
            ip.sprite = new Sprite(name);
        }

        /// <summary>
        /// Five kategory flags with one set, matching the category numbers in Skills. All skills
        /// share the same level, price, cooldown and duration values.
        /// </summary>
        static void SkillCard(Transform parent, string name, int kategory, string rarity)
        {
            var card = CardObject(parent, name, name);
            var sp = card.AddComponent<SkillPrefabs>();
            sp.skillKategory = new bool[5];
            sp.skillKategory[kategory] = true;
            sp.IsActive = true;
            sp.SkillName = name;
            sp.SkillDescription = name;
            sp.SkillInfoDescription = name;
            sp.rarity = rarity;
            sp.sprite = new Sprite(name);
            sp.LEVEL = 1;
            sp.maxLevel = 10;
            sp.SkillBuy = 150;
            sp.numberOfCardsNumber = 0;
            sp.coolDown = 3;
            sp.effectDuration = 2;
            sp.lifeTime = 2;
            // Only the named skills get a specific amount; every other skill keeps each of these
            // fields at its default.
            switch (name)
            {
                case "OrtakHeal": sp.healAmount = 10; break;
                // OrtakCriticalHit sets two fields: healAmount 20 and critRate 2.
                case "OrtakCriticalHit": sp.healAmount = 20; sp.critRate = 2; break;   // chance (%)
                case "KusHealtyEgg": sp.healAmount = 10; break;
                case "OrtakExtraAmmo": sp.ammoChange = 5; break;
                case "OrtakSureUzatici": sp.proLongAmmount = 5; break;
                case "TurtleSpiritShield": sp.damageAmount = 20; break;                  // chance (%)
                case "MonkeyTrippleShot": sp.multi_adeti = 3; break;
                // multi_adeti is 2 for the double shot and 3 for the triple shot.
                case "OrtakDoubleShot": sp.multi_adeti = 2; break;
            }
        }

        // ---- Market: chests, diamonds (IAP), boosters, my boosters ----
        static void BuildMarketPage(Transform market, MenuManager mm, TabMenuSystem tabs, AspectRatioSettings aspect, GameObject boosterPopupPrefab)
        {
            // There are three sub-tab buttons. Treasure is shown on the page, while the booster
            // pages sit under the off-screen sub-page parent.
            var subTabs = Build.Ui("MarketTabs", market).transform;
            tabs.TreasureButton = SubTabButton("TreasureButton", subTabs, tabs.TreasureTabMenu, "Treasure");
            tabs.BoosterButton = SubTabButton("BoosterButton", subTabs, tabs.BoosterTabMenu, "Boosters");
            tabs.MyBoosterButton = SubTabButton("MyBoosterButton", subTabs, tabs.MyBoosterTabMenu, "My boosters");
            // The badge is added after SubTabButton has made child 0 (background) and child 1
            // (label), so it lands at child 2.
            Build.Image("MyBoosterButtonBadge", tabs.MyBoosterButton.transform);    // child 2: badge

            var marketParent = Build.Ui("MarketMenuParent", market);
            tabs.MarketMenuParentObject = marketParent;
            var awaySub = tabs.OtherTABSYSTEMParentObject.transform;

            var treasure = Build.Ui("TreasurePage", marketParent.transform).transform;
            tabs.TreasureGameObject = treasure.gameObject;
            // The argument passed to MarketBuyChest equals the number in each label, but they are
            // separate literals.
            Build.Button("BuyGoldChestButton", treasure, "Gold chest 100", () => mm.MarketBuyChest(100));
            Build.Button("BuyJadeChestButton", treasure, "Jade chest 250", () => mm.MarketBuyChest(250));
            Build.Button("BuyCrimsonChestButton", treasure, "Crimson chest 500", () => mm.MarketBuyChest(500));
            Build.Button("BuyLegendaryChestButton", treasure, "Legendary chest 1000", () => mm.MarketBuyChest(1000));
            var diamonds = Build.WithLayout<GridLayoutGroup>("DiamondScrollContent", treasure);
            aspect.DiamondScrollContent = diamonds;
            int[] amounts = { 100, 500, 1000, 2500 };
            for (int i = 0; i < DiamondProducts.Length; i++)
            {
                // Button names come from the amount, so "Diamond100Button" to "Diamond2500Button".
                var b = Build.Button("Diamond" + amounts[i] + "Button", diamonds.transform, amounts[i] + " diamonds");
                var iap = b.gameObject.AddComponent<IAPButton>();
                iap.productId = DiamondProducts[i];
                // The completion listener passes the product id string, not the entry from
                // amounts, to DIAMONDADDINPURCHASER.
                iap.onPurchaseComplete.AddListener(product => mm.DIAMONDADDINPURCHASER(product.definition.id));
                // Clicking the button calls IAPButton.PurchaseProduct; crediting happens only on
                // the purchase-complete event above.
                b.onClick.AddListener(iap.PurchaseProduct);
            }

            // Both booster pages start under the off-screen parent. The shop boosters share the
            // popup prefab made in BuildMenu.
            var boosterPage = Build.Ui("BoosterPage", awaySub).transform;
            tabs.BoosterGameObject = boosterPage.gameObject;
            ShopBooster(boosterPage, "Gold2xBoosterButton", "Gold2x", boosterPopupPrefab);
            ShopBooster(boosterPage, "Time2xBoosterButton", "Time2x", boosterPopupPrefab);

            var myBoosterPage = Build.Ui("MyBoosterPage", awaySub).transform;
            tabs.MyBoosterGameObject = myBoosterPage.gameObject;
            mm.MyBoosterContent = Build.Ui("MyBoosterContent", myBoosterPage);
        }

        // A booster for sale in the market (its own Button listener, added in Start, buys it).
        static void ShopBooster(Transform parent, string name, string boosterName, GameObject popupPrefab)
        {
            // The Button is stored as timerButton but given no listener here.
            var go = Build.Ui(name, parent);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            go.AddComponent<GAui>();
            Build.Image(name + "Icon", go.transform).sprite = new Sprite(boosterName);   // child 0
            var bm = go.AddComponent<BoosterManager>();
            bm.SHOPINMARKET = true;
            // Each shop booster is priced at 50 and lasts 1 hour, 0 minutes and 0 seconds.
            bm.BoosterPriceForDeamon = 50;
            bm.saveThisBoosterName = boosterName;
            // The icon is made first so it stays at child 0, ahead of the badge, label, progress
            // and count.
            bm.notificationObjest = Build.Image(name + "Badge", go.transform).gameObject;
            bm.boosterPopupPrefab = popupPrefab;
            bm.hours = 1; bm.minutes = 0; bm.seconds = 0;
            bm.timeLabel = Build.Text(name + "Label", go.transform, boosterName);
            bm.timerButton = button;
            bm._progress = Build.Image(name + "Progress", go.transform);
            bm.boosterCountText = Build.Text(name + "Count", go.transform, "");
            // The booster is queued here so that BuildMenu can set its popup canvas once that
            // canvas exists.
            popupTargets.Add(bm);
        }

        // ---- Social: clans, create clan, chat, clan name, requests, leaderboard ----
        static void BuildSocialPage(Transform social, TabMenuSystem tabs)
        {
            // Six sub-tab buttons, each wired to the TabMenuSystem method stored beside it; some
            // of those method names are spelt as they stand, such as CreateClanTabMen.
            var subTabs = Build.Ui("SocialTabs", social).transform;
            tabs.ClansTabButton = SubTabButton("ClansTabButton", subTabs, tabs.ClansTabMenu, "Clans");
            tabs.CreateClanTabButton = SubTabButton("CreateClanTabButton", subTabs, tabs.CreateClanTabMen, "Create clan");
            tabs.ChatTabButton = SubTabButton("ChatTabButton", subTabs, tabs.ChatClanTabMen, "Chat");
            tabs.ClanNameTabButton = SubTabButton("ClanNameTabButton", subTabs, tabs.ClanNameTabMenu, "My clan");
            tabs.RequestClanTabButton = SubTabButton("RequestClanTabButton", subTabs, tabs.RequestClanTabMenu, "Requests");
            tabs.LeaderboardTabButton = SubTabButton("LeaderboardTabButton", subTabs, tabs.LeaderboardTabMenu, "Leaderboard");

            var clans = Build.Ui("ClansMenu", social);
            tabs.ClansTabMenuGameObject = clans;
            tabs.clansContent = Build.Ui("ClansContent", clans.transform);
            // Clan rows go under ClanListContent, which is nested inside ClansContent.
            tabs.clanListInstantiateContent = Build.Ui("ClanListContent", tabs.clansContent.transform);

            var create = Build.Ui("CreateClanMenu", social);
            tabs.CreateClanTabMenuGameObject = create;
            var clanGui = create.AddComponent<ClanGUI>();
            // Three group types, which the arrow buttons step through with changeGroupType(-1) and
            // changeGroupType(+1).
            clanGui.GroupType = new[] { "Open", "Invite only", "Closed" };
            clanGui.GroupTypeText = Build.Text("GroupTypeText", create.transform, "Open");
            Build.Button("GroupTypePrevButton", create.transform, "<", () => clanGui.changeGroupType(-1));
            Build.Button("GroupTypeNextButton", create.transform, ">", () => clanGui.changeGroupType(1));

            // These menus are created empty and only assigned to TabMenuSystem.
            tabs.ChatTabMenuGameObject = Build.Ui("ChatMenu", social);
            tabs.ClanNameTabMenuGameObject = Build.Ui("ClanNameMenu", social);
            tabs.RequestClanTabMenuGameObject = Build.Ui("RequestClanMenu", social);
            tabs.LeaderboardTabMenuGameObject = Build.Ui("LeaderboardMenu", social);
            tabs.OTHERTABSGameObject = Build.Ui("OtherTabs", social);
        }

        // ---- Settings popup ----
        static void BuildSettings(Transform canvas, MenuManager mm)
        {
            var panel = Build.Ui("SettingsPanel", canvas);    // child 0, animated in and out
            panel.AddComponent<GAui>();
            var row = Build.WithLayout<HorizontalLayoutGroup>("SettingsButtons", panel.transform).transform;
            // SettingsManager is made with only a name passed to Build.Go, not under the canvas;
            // its buttons reach it through their listeners.
            var sm = Build.Go("SettingsManager").AddComponent<SettingsManager>();
            sm.soundOn = new Sprite("soundOn"); sm.soundOff = new Sprite("soundOff");
            sm.musicOn = new Sprite("musicOn"); sm.musicOff = new Sprite("musicOff");
            sm.messageOn = new Sprite("messageOn"); sm.messageOff = new Sprite("messageOff");
            sm.BGOn = new Sprite("bgOn"); sm.BGOff = new Sprite("bgOff");
            // Two flag sprites; the language button shows one through countryFlagBG.
            sm.countryFlags = new[] { new Sprite("flagEn"), new Sprite("flagTr") };

            // Each toggle's icon is a child of its button and is kept by SettingsManager together
            // with the button.
            var soundB = Build.Button("SoundButton", row, "Sound", sm.SoundSetting);
            sm.SoundButton = soundB.gameObject;
            sm.SoundSprite = Build.Image("SoundIcon", soundB.transform).gameObject;
            var musicB = Build.Button("MusicButton", row, "Music", sm.MusicSetting);
            sm.MusicButton = musicB.gameObject;
            sm.MusicSprite = Build.Image("MusicIcon", musicB.transform).gameObject;
            var messageB = Build.Button("MessageButton", row, "Messages", sm.MessageSetting);
            sm.MessageButton = messageB.gameObject;
            sm.MessageSprite = Build.Image("MessageIcon", messageB.transform).gameObject;
            var languageB = Build.Button("LanguageButton", row, "Language", sm.LanguageSetting);
            sm.countryFlagBG = Build.Image("FlagImage", languageB.transform);
            Build.Button("PrivacyButton", row, "Privacy", sm.PrivacyButton);
            Build.Button("ResetSettingsButton", row, "Reset", sm.ResetSettings);
            // The close button is placed under the panel, not in the button row.
            Build.Button("CloseSettingsButton", panel.transform, "Close", () => mm.SettingsPopUp(false));
        }

        // ---------------------------------------------------------------------------------------
        // Menu prefabs
        // ---------------------------------------------------------------------------------------

        // A hero for the menu's spawn points: Animator, HeroRigPointForItemSet and its rig points.
        static GameObject HeroAvatarPrefab(string hero)
        {
            // The hero prefab carries the Animator and rig component on its root, with the model
            // as a child.
            var go = Build.P(hero);
            var animator = go.AddComponent<Animator>();
            // Five placeholder clips with lengths of 1, 1.5 and 2 seconds, in this order.
            animator.runtimeAnimatorController = new RuntimeAnimatorController(
                new AnimationClip("Idle", 1f), new AnimationClip("Selection", 1.5f),
                new AnimationClip("SelectionScreenAfk", 2f), new AnimationClip("SelectionScreenAfk1", 2f),
                new AnimationClip("SelectionScreenAfk2", 2f));
            var rig = go.AddComponent<HeroRigPointForItemSet>();
            var model = Build.P(hero + "Model", go.transform);
            rig.HeroTransform = model.transform;
            // All four rig points are children of the model, not of the prefab root.
            rig.headRigPoint = Build.P("Head", model.transform).transform;
            rig.JawRigPoint = Build.P("Jaw", model.transform).transform;
            rig.spine1RigPoint = Build.P("Spine1", model.transform).transform;
            rig.spine4RigPoint = Build.P("Spine4", model.transform).transform;
            return go;
        }

        static GameObject MenuErrorPopupPrefab()
        {
            // The error popup's texts and retry button are wired into ErrorPopUpCanvasContainer,
            // with the retry text under the button.
            var go = Build.P("ServerConnectionERROR");
            go.AddComponent<GAui>();
            var c = go.AddComponent<ErrorPopUpCanvasContainer>();
            c.titleText = Build.PText("ErrorTitleText", go.transform);
            c.errorMessageText = Build.PText("ErrorMessageText", go.transform);
            c.retryButton = Build.PButton("RetryButton", go.transform);
            c.retryText = Build.PText("RetryText", c.retryButton.transform);
            return go;
        }

        static GameObject BoosterPopupPrefab(string name)
        {
            var go = Build.P(name);
            go.AddComponent<GAui>();
            // The popup's parts are grouped into content objects (sprite, text, buy,
            // congratulation), each wired into BoosterPopupMainContainer.
            var c = go.AddComponent<BoosterPopupMainContainer>();
            c.BoosterNameTect = Build.PText("PopupTitleText", go.transform);
            c.CloseButton = Build.PButton("CloseButton", go.transform, "X");
            c.MessageSpriteContent = Build.P("MessageSpriteContent", go.transform);
            c.BoosterBG = Build.PImage("PopupImage", c.MessageSpriteContent.transform);
            c.MessageTextContent = Build.P("MessageTextContent", go.transform);
            c.MessageCongText = Build.PText("MessageCongText", c.MessageTextContent.transform);
            c.MessageCommentText = Build.PText("MessageCommentText", c.MessageTextContent.transform);
            c.BuyBoosterContainerButton = Build.P("BuyContainer", go.transform);
            c.BuyBoosterButton = Build.PButton("BuyButton", c.BuyBoosterContainerButton.transform);
            c.BuyText = Build.PText("BuyText", c.BuyBoosterButton.transform);
            c.CongBoosterContainerButton = Build.P("CongContainer", go.transform);
            c.CongBoosterContentButtonText = Build.PText("CongText", c.CongBoosterContainerButton.transform);
            return go;
        }

        static GameObject CardUpgradePopupPrefab()
        {
            var go = Build.P("CardUpgradePopup");
            go.AddComponent<GAui>();
            // The upgrade button's text is made right after the button, which keeps it at child 0.
            var c = go.AddComponent<CardPopupMainContainer>();
            c.TitleText = Build.PText("UpgradeTitleText", go.transform);
            c.CloseButton = Build.PButton("CloseButton", go.transform, "X");
            c.CardBGImage = Build.PImage("UpgradeCardImage", go.transform);
            c.MaxText = Build.PText("UpgradeMaxText", go.transform);
            c.BarInBG = Build.PImage("UpgradeBar", go.transform);
            c.BarText = Build.PText("UpgradeBarText", go.transform);
            c.DescriptionText = Build.PText("UpgradeDescriptionText", go.transform);
            c.BuyText = Build.PText("UpgradePriceText", go.transform);
            c.UpgradeButton = Build.PButton("UpgradeButton", go.transform);
            c.UpgradeText = Build.PText("UpgradeButtonText", c.UpgradeButton.transform);   // child 0
            return go;
        }

        static GameObject RewardCoinPopupPrefab()
        {
            var go = Build.P("RewardCoinPopup");
            go.AddComponent<GAui>();
            // Every text, image and button of the reward popup is stored in
            // RewardCoinPopupContainer.
            var c = go.AddComponent<RewardCoinPopupContainer>();
            c.WatchText = Build.PText("WatchTitleText", go.transform);
            c.FreeGoldText = Build.PText("FreeGoldText", go.transform);
            c.ChestBGImage = Build.PImage("RewardImage", go.transform);
            c.YouWillRecieveText = Build.PText("YouWillReceiveText", go.transform);
            c.WatchButton = Build.PButton("WatchButton", go.transform);
            c.WatchButtonText = Build.PText("WatchButtonText", c.WatchButton.transform);
            c.CloseButton = Build.PButton("CloseButton", go.transform, "X");
            return go;
        }

        // A booster the player owns (MenuManager.MyBoosterPrefabs): tapping it activates it.
        static GameObject MyBoosterPrefab(string name, string boosterName)
        {
            var go = Build.P(name);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            go.AddComponent<GAui>();
            Build.PImage(name + "Icon", go.transform).sprite = new Sprite(boosterName);   // child 0
            var bm = go.AddComponent<BoosterManager>();
            // Unlike a shop booster, this one has SHOPINMARKET false, no price, no badge and no
            // popup prefab set.
            bm.SHOPINMARKET = false;
            bm.saveThisBoosterName = boosterName;
            bm.hours = 1; bm.minutes = 0; bm.seconds = 0;
            bm.timeLabel = Build.PText(name + "Label", go.transform, boosterName);
            bm.timerButton = button;
            bm._progress = Build.PImage(name + "Progress", go.transform);
            bm.boosterCountText = Build.PText(name + "Count", go.transform, "");
            return go;
        }

        static GameObject LeaderboardRowPrefab()
        {
            var go = Build.P("LeaderboardRow");
            // A row's background, rank, name and league score are stored in
            // LeaderBoardPlayerPrefabsOnHome fields.
            var c = go.AddComponent<LeaderBoardPlayerPrefabsOnHome>();
            c.BackgroundImage = Build.PImage("RowBG", go.transform).gameObject;
            c.OrderText = Build.PText("RankText", go.transform);
            c.NameText = Build.PText("PlayerNameText", go.transform);
            c.LeagueScoreText = Build.PText("LeagueScoreText", go.transform);
            return go;
        }

        // A clan row: child 0 background; rank at 1/0/0/0/0, name at 1/1/0/1/0; "ClanRankText" for
        // rows past the first screen.
        static GameObject ClanRowPrefab()
        {
            // Creation order fixes the indices. ClanRowBody is child 1 because the background is
            // made first, and the name path reaches NameInner as child 1 only because ClanIcon is
            // made before it.
            var go = Build.P("ClanRow");
            Build.PImage("ClanRowBG", go.transform);
            var body = Build.P("ClanRowBody", go.transform);
            // Rank path trace: Body (1), RankColumn (0), RankBox (0), RankInner (0), ClanRank (0).
            var rankCol = Build.P("RankColumn", body.transform);
            var r1 = Build.P("RankBox", rankCol.transform);
            var r2 = Build.P("RankInner", r1.transform);
            Build.PText("ClanRank", r2.transform);
            var nameCol = Build.P("NameColumn", body.transform);
            // Name path trace: Body (1), NameColumn (1), NameBox (0), NameInner (1), ClanNameText
            // (0).
            var n1 = Build.P("NameBox", nameCol.transform);
            Build.PImage("ClanIcon", n1.transform);
            var n2 = Build.P("NameInner", n1.transform);
            Build.PText("ClanNameText", n2.transform);
            // This text hangs straight off the row root, after the body, so it is child 2.
            Build.PText("ClanRankText", go.transform);
            return go;
        }
    }
}
