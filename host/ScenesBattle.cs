// The battle scenes as Unity's scene files would hold them: 1 "MultiRoom1" (online), 2
// "MultiRoom1-AI" (against the computer), 3 "Tutorial" (an AI match with the tutorial's hand and
// arrows). The game's components sit on the GameObjects the code finds by name or tag, their
// inspector fields wired, the buttons a scene wires bound to their public methods, plain inspector
// numbers set plainly.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.BattleBuild;

namespace Host
{
    public static partial class Scenes
    {
        // Rewards and round lengths (inspector numbers).
        public const int WinGold = 100, LostGold = 25, WinXP = 30, LostXP = 10;
        /// <summary>
        /// Both matches last 90 seconds, but each constant is read in its own place. AIRoundSeconds
        /// goes to RoomTimerAI.totalGameDuration and to the first CounterText value.
        /// OnlineRoundSeconds goes to PhotonInRoomRoundTimer.SecondsPerTurn and to the first
        /// TimeText value. Changing one leaves the other scene as it was.
        /// </summary>
        public const int AIRoundSeconds = 90, OnlineRoundSeconds = 90;

        // The left and right spawn points (heroes); cannons stand 8 (AI) / 5 (online) inward.
        static readonly Vector3 LeftSpawn = new Vector3(-38f, 0f, 0f), RightSpawn = new Vector3(38f, 0f, 0f);

        // ------------------------------------------------------------------ shared parts

        // The persistent singletons a battle scene relies on (normally made by scene 0); made here
        // only when missing, so a test may load a battle scene directly.
        static void EnsureBattlePersistent()
        {
            // Each singleton is checked on its own. If scene 0 has already made some of them, only
            // the absent ones are built here and the existing instances are kept.
            if (SoundManager.Instance == null)
            {
                var go = Build.Go("SoundManager");
                var sm = go.AddComponent<SoundManager>();
                // Two separate AudioSource components on the same object, so effects and music
                // each have their own source and can play at the same time.
                sm.EffectsSource = go.AddComponent<AudioSource>();
                sm.MusicSource = go.AddComponent<AudioSource>();
                // All 40 slots are filled with clips named "sound0" to "sound39", so any clip
                // index from 0 to 39 finds a non-null clip. An index of 40 or more is outside the
                // array.
                var clips = new AudioClip[40];
                for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip("sound" + i);
                sm.clips = clips;
            }
            if (LanguageManager.Instance == null) Build.Go("LanguageManager").AddComponent<LanguageManager>();
            if (PlayFabPlayerStats.Instance == null) Build.Go("PlayFabPlayerStats").AddComponent<PlayFabPlayerStats>();
            if (TimeManager.sharedInstance == null) Build.Go("TimeManager").AddComponent<TimeManager>();
        }

        // The obstacle spawn points: 16 on the left half, 16 on the right, each half 8 "critical"
        // (near the cannon) and 8 "normal" (towards the middle).
        static GameObject[] ObstacleSpawnPoints(Transform parent)
        {
            // The slot for a point is side * 16 + i. Side 0 is the left half (negative x) and side
            // 1 is the right half (positive x), so slots 0 to 15 are on the left and 16 to 31 on
            // the right.
            var pts = new GameObject[32];
            for (int side = 0; side < 2; side++)
            {
                float sign = side == 0 ? -1f : 1f;
                for (int i = 0; i < 16; i++)
                {
                    // In each half the first eight points (i = 0 to 7) are critical and the last
                    // eight (i = 8 to 15) are normal. The i % 8 below restarts the spacing at 0
                    // for each group.
                    bool critical = i < 8;
                    // Critical points step inward from x = 22 by 1.2: i = 0 gives 22 and i = 7
                    // gives 22 - 7 * 1.2 = 13.6. Normal points step from 16 by 1.4: i = 8 gives 16
                    // and i = 15 gives 16 - 7 * 1.4 = 6.2. The two ranges overlap between 13.6 and
                    // 16.
                    float x = critical ? 22f - (i % 8) * 1.2f : 16f - (i % 8) * 1.4f;
                    // Even indices stand at z = 0 and odd ones at z = -1, so neighbouring points
                    // alternate between two rows.
                    float z = (i % 2 == 0) ? 0f : -1f;
                    // The numeric suffix equals the array slot, so side 1, i = 3 is named
                    // "critical_19". Both builders later split the points with
                    // name.Contains("critical"), so this prefix decides which list a point lands
                    // in.
                    var go = Build.Go((critical ? "critical" : "normal") + "_" + (side * 16 + i), parent);
                    go.transform.position = new Vector3(sign * x, 0f, z);
                    pts[side * 16 + i] = go;
                }
            }
            return pts;
        }

        /// <summary>
        /// Builds the camera with a fixed field of view, position and tilt, and puts CameraSettings
        /// on the same object. A separate root object "Tree1" is placed at a fixed point and stored
        /// in settings.tree1. The tree is also returned, but both builders discard it with out _.
        /// </summary>
        static Camera MainCamera(out CameraSettings settings, out GameObject tree)
        {
            var go = Build.Go("Main Camera");
            // Unity's Camera.main looks up a camera by the MainCamera tag, so this tag lets other
            // code reach this camera that way.
            go.tag = "MainCamera";
            var cam = go.AddComponent<Camera>();
            cam.fieldOfView = 19.9f;
            go.transform.position = new Vector3(0f, 0f, -138.2f);
            go.transform.rotation = Quaternion.Euler(-9.71f, 0f, 0f);
            settings = go.AddComponent<CameraSettings>();
            tree = Build.Go("Tree1");
            tree.transform.position = new Vector3(-41.2f, 26.04f, 7.22f);
            settings.tree1 = tree;
            return cam;
        }

        // The result screen (GAMEFINISCANVAS): child 0 is the animated panel.
        class FinishUI
        {
            /// <summary>
            /// Holder filled by FinishScreen. Each builder copies the fields one by one into the
            /// like-named fields of its game manager.
            /// </summary>
            public GameObject canvas, chestContainer, kupa, spaceKupa, chest, light;
            public Text status, gold, xp, kupaText, chestText, watchText;
            public Button watch, cont;
        }

        static FinishUI FinishScreen()
        {
            var f = new FinishUI();
            f.canvas = Build.Canvas("GameFinishCanvas", null, true, true);
            // Every result element is parented under this panel, which carries the GAui animator.
            // Showing the canvas therefore shows them all through that one animated parent.
            var panel = Build.Ui("FinishPanel", f.canvas.transform);
            panel.AddComponent<GUIAnimator.GAui>();
            f.status = Build.Text("StatusText", panel.transform, "");
            f.gold = Build.Text("GoldText", panel.transform, "0");
            f.xp = Build.Text("XPText", panel.transform, "0");
            f.kupa = Build.Ui("KupaObject", panel.transform);
            f.kupaText = Build.Text("KupaText", f.kupa.transform, "0");
            f.spaceKupa = Build.Ui("SpaceKupaObject", panel.transform);
            f.chestContainer = Build.Ui("ChestContainer", panel.transform);
            // Build.Image returns the image component. The game manager's ChestGameObject field
            // wants the object, so .gameObject is taken here.
            f.chest = Build.Image("ChestImage", f.chestContainer.transform).gameObject;
            f.chestText = Build.Text("ChestText", f.chestContainer.transform, "");
            f.watch = Build.Button("WatchButton", panel.transform);
            f.watchText = Build.Text("WatchButtonText", f.watch.transform, "");
            f.cont = Build.Button("ContinueButton", panel.transform);
            Build.Text("ContinueButtonText", f.cont.transform, "OK");
            // WinLight is made at the scene root, not under the canvas, and starts inactive. Its
            // visibility is controlled apart from the result canvas.
            f.light = Build.Go("WinLight");
            f.light.AddComponent<Light>();
            f.light.SetActive(false);
            // The result canvas starts hidden. The game manager receives it as GAMEFINISCANVAS, so
            // the screen only appears when that code turns it on.
            f.canvas.SetActive(false);
            return f;
        }

        // The "connection lost" popup (instantiated into GeneralCanvas by the code).
        static GameObject ErrorPopupPrefab()
        {
            // The popup is built once and kept on the manager as ServerConnectionERROR. It is not
            // placed under any canvas here.
            var p = P("ServerConnectionErrorPopup");
            p.AddComponent<GUIAnimator.GAui>();
            var c = p.AddComponent<ErrorPopUpCanvasContainer>();
            c.titleText = P("TitleText", p.transform).AddComponent<Text>();
            c.errorMessageText = P("ErrorMessageText", p.transform).AddComponent<Text>();
            var retry = P("RetryButton", p.transform);
            // The retry object gets an Image as well as the Button, and RetryText sits under the
            // retry object, not under the popup root.
            retry.AddComponent<Image>();
            c.retryButton = retry.AddComponent<Button>();
            c.retryText = P("RetryText", retry.transform).AddComponent<Text>();
            return p;
        }

        // The dice panel of MonkeyBadGambe (SkillCanvasForInGame); the two contents double as the
        // CameraSettings dice layouts.
        static SkillCanvasForInGame DiceCanvas(Transform parent)
        {
            // One object carries the SkillCanvasForInGame component. Both builders also store this
            // object as the game manager's skillCanvasForBadGambe.
            var go = Build.Ui("SkillCanvasForBadGambe", parent);
            var s = go.AddComponent<SkillCanvasForInGame>();
            s.DiceMasterContent = VLayout("DiceMasterContent", go.transform);
            s.lefMastertDiceSprite = Build.Image("LeftMasterDice", s.DiceMasterContent.transform);
            s.righMastertDiceSprite = Build.Image("RightMasterDice", s.DiceMasterContent.transform);
            s.DiceClientContent = VLayout("DiceClientContent", go.transform);
            s.lefClientDiceSprite = Build.Image("LeftClientDice", s.DiceClientContent.transform);
            s.righClientDiceSprite = Build.Image("RightClientDice", s.DiceClientContent.transform);
            // Both dice layouts start hidden. The same two objects are later handed to
            // CameraSettings, so the dice component and the camera settings share them rather than
            // holding copies.
            s.DiceMasterContent.SetActive(false);
            s.DiceClientContent.SetActive(false);
            return s;
        }

        /// <summary>
        /// Returns the canvas and gives the slider and its "0 %" text through out parameters.
        /// BuildOnline hides this canvas right after building it, while BuildAIMatch leaves it as
        /// built.
        /// </summary>
        static GameObject PreparyCanvas(out Slider slider, out Text text)
        {
            var c = Build.Canvas("PreparyCanvas");
            slider = MakeSlider("LoadingSlider", c.transform, 100f, 0f);
            text = Build.Text("LoadingText", c.transform, "0 %");
            return c;
        }

        // ------------------------------------------------------------------ scene 1: online match

        // The online skill buttons ("<name>_py1" / "_py2", as PlayerInput finds them).
        static readonly string[] OnlineSkillButtons =
        {
            "TurtleMeditasyonButton", "TurtleLittleTurtleButton", "TurtleGeriTepmeButton", "TurtleTotemButton",
            "TurtleAnchientWisdomButton", "TurtleSpiritShieldButton", "TurtleAvatarModeButton",
            "PenguenKokmusBalikButton", "PenguenKopekbaligiButton", "PenguenSpecialOpsButton", "PenguenSnipeButton",
            "PenguenDeathShotButton", "PenguenMissileBombButton", "PenguenFrozenFishButton", "OrtakSureUzaticiButton",
            "OrtakStunButton", "OrtakUnstoppableButton", "OrtakShieldButton", "OrtakBlockButton",
            "OrtakExtraAmmoButton", "OrtakFreezeButton", "OrtakDoubleShotButton", "OrtakBlindButton",
            "OrtakCriticalHitButton", "OrtakHealButton", "KusCiftYumurtaButton", "KusKendiniTopaKoyButton",
            "KusYumurtlamaButton", "KusYumyBombButton", "KusHealtyEggButton", "KusShotForShotButton",
            "KusBouncingEggButton", "MonkeyBadGambeButton", "MonkeyPoisonBombButton", "MonkeyGotchaButton",
            "MonkeyCheatingDeathButton", "MonkeyCheapShotButton", "MonkeyThiefButton", "MonkeyTrippleShotButton"
        };

        // One side's emoji: the bar button (opens the panel), the panel of five (each child 0 / child
        // 0 shows the icon; a tap sends that emoji) and where a received one shows.
        static void EmojiSide(Transform canvas, GameManager gm, string side, out GameObject buttonContent,
            out GameObject content, out GameObject show)
        {
            // Names come from the side string. For "Master" this makes EmojiMasterButtonContent,
            // EmojiMasterButton, EmojiMasterContent, EmojiMaster0 to EmojiMaster4, and
            // EmojiShowMaster.
            buttonContent = Build.Ui("Emoji" + side + "ButtonContent", canvas);
            // Both sides' bar buttons call the same gm.SelectEmojiContent. The side is not passed
            // to it.
            Build.Button("Emoji" + side + "Button", buttonContent.transform, gm.SelectEmojiContent);
            content = Build.Ui("Emoji" + side + "Content", canvas);
            for (int i = 0; i < 5; i++)
            {
                // A C# for loop shares one i across all iterations. Without this per-iteration
                // copy every lambda would see i after the loop ends, and each button would send
                // "5" instead of "0" to "4".
                int index = i;
                // The emoji is sent as its index in text form, so the five buttons send "0" to
                // "4". These line up with the five-sprite emoji arrays given to the manager below.
                var b = Build.Button("Emoji" + side + i, content.transform, () => gm.HeroEmojiSetRoom(index.ToString()));
                var frame = Build.Ui("Frame", b.transform);
                Build.Image("Icon", frame.transform);
            }
            // The show image sits directly on the game canvas with its own GAui, apart from the
            // panel of five.
            show = Build.Image("EmojiShow" + side, canvas).gameObject;
            show.AddComponent<GUIAnimator.GAui>();
        }

        /// <summary>
        /// Scene 1 is built in a fixed order: singletons, world points, camera, game UI, canvases,
        /// Photon components, then GameManager. Each reference the manager receives must exist
        /// before it is assigned.
        /// </summary>
        static void BuildOnline()
        {
            Prefabs.Held("hero_Penguin1");
            EnsureBattlePersistent();

            Build.Go("SceneUIAnimatorManager").AddComponent<SceneUIAnimatorManager>();
            Build.Go("GoogleMobileAds").AddComponent<GoogleMobileAdsScript>();
            var sun = Build.Go("Directional Light").AddComponent<Light>();
            Build.Go("SceneObjects");

            var spawnRoot = Build.Go("SpawnPoints");
            var sp0 = Build.Go("SpawnPoint1", spawnRoot.transform);
            sp0.transform.position = LeftSpawn;
            var sp1 = Build.Go("SpawnPoint2", spawnRoot.transform);
            sp1.transform.position = RightSpawn;
            var total = ObstacleSpawnPoints(Build.Go("ObstacleSpawnPoints").transform);

            // Only the CameraSettings is kept here. Its UI fields are filled further down, after
            // the direction, bullet-size and dice objects exist.
            MainCamera(out var camSettings, out _);

            // ---- the game screen
            var canvas = Build.Canvas("GameCanvas").transform;
            // No reference to these two sliders is kept, so any code that uses them has to find
            // them by name.
            MakeSlider("Player1Slider", canvas, 100f, 100f);
            MakeSlider("Player2Slider", canvas, 100f, 100f);
            var name1 = Build.Text("Player1NameText", canvas, "");
            var name2 = Build.Text("Player2NameText", canvas, "");
            // The timer text starts out showing 90, the same value given to the room timer below.
            var timeText = Build.Text("TimeText", canvas, OnlineRoundSeconds.ToString());

            var dir1 = VLayout("Cannon1UIDirectionContent", canvas);
            var dirImage1 = Build.Image("Cannon1DirectionImage", dir1.transform);
            MakeSlider("Player1CannonPowerSlider", dir1.transform, 100f, 0f);
            MakeSlider("Player1CannonSlider", dir1.transform, 100f, 0f);
            var dir2 = VLayout("Cannon2UIDirectionContent", canvas);
            var dirImage2 = Build.Image("Cannon2DirectionImage", dir2.transform);
            MakeSlider("Player2CannonPowerSlider", dir2.transform, 100f, 0f);
            MakeSlider("Player2CannonSlider", dir2.transform, 100f, 0f);
            // The ammo buttons (PlayerInput wires them to TurretManager.default_bullet_sizer).
            Build.Button("Player1AddBulletButton", canvas);
            Build.Button("Player2AddBulletButton", canvas);

            // Each side has a container with a layout-element content inside it, and the size text
            // inside that content. Both the container and the content go to CameraSettings, and
            // the text goes to GameManager.
            var size1Container = Build.Ui("Bullet1SizeContainer", canvas);
            var size1Content = LayoutElem("Bullet1SizeContent", size1Container.transform);
            var size1Text = GAuiText("Cannon1BulletSizeText", size1Content.transform, "", false);
            var size2Container = Build.Ui("Bullet2SizeContainer", canvas);
            var size2Content = LayoutElem("Bullet2SizeContent", size2Container.transform);
            var size2Text = GAuiText("Cannon2BulletSizeText", size2Content.transform, "", false);

            var count1 = Build.Ui("Player1BulletCountContainer", canvas);
            // Only the bullet-count containers get AnimationForUI. The count texts inside them
            // start at "0".
            count1.AddComponent<AnimationForUI>();
            var count1Text = Build.Text("Player1BulletTotalCountText", count1.transform, "0");
            var count2 = Build.Ui("Player2BulletCountContainer", canvas);
            count2.AddComponent<AnimationForUI>();
            var count2Text = Build.Text("Player2BulletTotalCountText", count2.transform, "0");

            // Skill buttons for both sides (PlayerInput finds and wires them), then the empty slots.
            var skills1 = Build.Ui("Skill1Container", canvas);
            // Each side gets the 39 listed buttons with its suffix, then three "Space" images.
            // Skill1Container and Skill2Container each end up with 42 children in this order.
            foreach (var s in OnlineSkillButtons) SkillButton(s + "_py1", skills1.transform);
            for (int i = 0; i < 3; i++) Build.Image("Space" + i + "_py1", skills1.transform);
            var skills2 = Build.Ui("Skill2Container", canvas);
            foreach (var s in OnlineSkillButtons) SkillButton(s + "_py2", skills2.transform);
            for (int i = 0; i < 3; i++) Build.Image("Space" + i + "_py2", skills2.transform);

            AnimText("Skill1InfoAnimationText", canvas, false).gameObject.AddComponent<AnimationPunchForUI>();
            AnimText("Skill2InfoAnimationText", canvas, false).gameObject.AddComponent<AnimationPunchForUI>();
            AnimText("Skill1BulletInfoAnimationText", canvas, true).gameObject.AddComponent<AnimationPunchForUI>();
            AnimText("Skill2BulletInfoAnimationText", canvas, true).gameObject.AddComponent<AnimationPunchForUI>();

            // The dice panel is parented to the game canvas. Its two contents are the same objects
            // given to camSettings just below.
            var dice = DiceCanvas(canvas);
            camSettings.cannon1UIDirectionContent = dir1;
            camSettings.cannon2UIDirectionContent = dir2;
            camSettings.Bullet1SizeContent = size1Content;
            camSettings.Bullet1SizeContainer = size1Container;
            camSettings.Bullet2SizeContent = size2Content;
            camSettings.Bullet2SizeContainer = size2Container;
            camSettings.DiceMasterContent = dice.DiceMasterContent;
            camSettings.DiceClientContent = dice.DiceClientContent;

            // The loading canvas stays active, unlike the prepary canvas hidden on the next lines.
            // Only GameManager's LOADINGCANVAS field refers to it.
            var loading = Build.Canvas("LoadingCanvas");
            Build.Text("LoadingCanvasText", loading.transform, "");
            var prepary = PreparyCanvas(out var loadingSlider, out var loadingText);
            prepary.SetActive(false);
            var finish = FinishScreen();
            var leave = Build.Button("LeaveButton", canvas);
            var general = Build.Canvas("GeneralCanvas");

            // ---- Photon: the connect-and-join component, the room timer, the spawner
            var pmGo = Build.Go("PhotonManager");
            pmGo.AddComponent<PhotonOnStartConnect>();
            // Connect, round timer and spawner all sit on one PhotonManager object. The timer's
            // turn length is the 90-second online constant.
            pmGo.AddComponent<PhotonInRoomRoundTimer>().SecondsPerTurn = OnlineRoundSeconds;
            var spawner = pmGo.AddComponent<PhotonOnJoinedInstantiate>();
            var critical = new List<GameObject>();
            var normal = new List<GameObject>();
            // Splits the 32 points by name into 16 critical and 16 normal, keeping the 0-to-31
            // order within each list. The unsplit array also goes to the spawner as
            // TotalObstacleSpawnPoint.
            foreach (var p in total) (p.name.Contains("critical") ? critical : normal).Add(p);
            spawner.criticalObstacleSpawnPoint = critical.ToArray();
            spawner.obstacleSpawnPoint = normal.ToArray();
            spawner.TotalObstacleSpawnPoint = total;
            // The spawner gets the two spawn transforms under the member name "spawnPoint", left
            // at index 0 and right at index 1.
            Prefabs.SetPrivate(spawner, "spawnPoint", new[] { sp0.transform, sp1.transform });

            // ---- GameManager
            var gmGo = Build.Go("GameManager");
            gmGo.AddComponent<AudioSource>();
            var gm = gmGo.AddComponent<GameManager>();
            // Each side gets its own fresh PlayerValue, so the two players never share one object.
            gm.player1 = new PlayerValue();
            gm.player2 = new PlayerValue();
            gm.directionalLight = sun;
            // Win gives 100 gold and 30 XP. A loss gives 25 gold, and a loss or draw gives 10 XP.
            gm.ADDGOLD = WinGold;
            gm.LOSTGOLD = LostGold;
            gm.ExperienceWinningRate = WinXP;
            gm.ExperienceLostAndDrawRate = LostXP;
            gm.Player1NameText = name1;
            gm.Player2NameText = name2;
            gm.timeText = timeText;
            gm.cannon1BulletSizeText = size1Text;
            gm.cannon2BulletSizeText = size2Text;
            gm.player1BulletCountContainer = count1;
            gm.player1BulletTotalCountText = count1Text;
            gm.player2BulletCountContainer = count2;
            gm.player2BulletTotalCountText = count2Text;
            gm.Cannon1DirectionImage = dirImage1;
            gm.Cannon2DirectionImage = dirImage2;
            var countdown = Build.Ui("CountdownValue", canvas);
            countdown.AddComponent<Image>();
            // The countdown image starts hidden. Four textures with the "countdown_" prefix go to
            // countdownNumber.
            countdown.SetActive(false);
            gm.countdownValue = countdown;
            gm.countdownNumber = Texes("countdown_", 4);
            // Master and client emoji controls are built identically apart from their names. The
            // out values are then copied into the manager's like-named fields, including the field
            // spelled emojiCientButtonContent.
            EmojiSide(canvas, gm, "Master", out var mBtn, out var mContent, out var mShow);
            EmojiSide(canvas, gm, "Client", out var cBtn, out var cContent, out var cShow);
            gm.emojiMasterButtonContent = mBtn;
            gm.emojiMasterContent = mContent;
            gm.emojiShowObjectMaster = mShow;
            gm.emojiCientButtonContent = cBtn;
            gm.emojiClientContent = cContent;
            gm.emojiShowObjectClient = cShow;
            // Five sprites per hero for both the emoji and balloon sets, matching the five emoji
            // buttons per side.
            gm.TurtleEmoji = Sprites("emoji_turtle_", 5);
            gm.PenguinEmoji = Sprites("emoji_penguin_", 5);
            gm.OstrichEmoji = Sprites("emoji_ostrich_", 5);
            gm.MonkeyEmoji = Sprites("emoji_monkey_", 5);
            gm.TurtleBallonEmoji = Sprites("balloon_turtle_", 5);
            gm.PenguinBallonEmoji = Sprites("balloon_penguin_", 5);
            gm.OstrichBallonhEmoji = Sprites("balloon_ostrich_", 5);
            gm.MonkeyBallonEmoji = Sprites("balloon_monkey_", 5);
            gm.GAMEFINISCANVAS = finish.canvas;
            gm.KupaObject = finish.kupa;
            gm.ChestContainer = finish.chestContainer;
            gm.SpaceKupaObject = finish.spaceKupa;
            gm.LightObject = finish.light;
            gm.StatusText = finish.status;
            gm.GoldText = finish.gold;
            gm.KupaText = finish.kupaText;
            gm.XPText = finish.xp;
            gm.ChestGameObject = finish.chest;
            // Six chest sprites here and six dice sprites below. The AI builder uses the same
            // counts.
            gm.ChestSprites = Sprites("chest_", 6);
            gm.ChestText = finish.chestText;
            gm.WatchButton = finish.watch;
            gm.WatchButtonText = finish.watchText;
            gm.ReturnMenuButton = finish.cont;
            gm.LOADINGCANVAS = loading;
            gm.PREPARYCANVAS = prepary;
            gm.loadingSlider = loadingSlider;
            gm.loadingText = loadingText;
            gm.skillCanvasForBadGambe = dice.gameObject;
            gm.zarSprite = Sprites("dice_", 6);
            gm.GeneralCanvas = general;
            // The popup object built once above is the value the manager holds. This builder does
            // not place it in GeneralCanvas.
            gm.ServerConnectionERROR = ErrorPopupPrefab();

            // Result screen: double reward by video, continue (save, then the menu); leave the match.
            finish.watch.onClick.AddListener(gm.GameEndRewardedVideo);
            // The continue button passes true to SaveGameDataforGameFinish.
            finish.cont.onClick.AddListener(() => gm.SaveGameDataforGameFinish(true));
            // Only the online scene has a leave button, bound to photonLeaveGameInButton.
            leave.onClick.AddListener(gm.photonLeaveGameInButton);
        }

        // ------------------------------------------------------------------ scene 2 / 3: AI match

        static void BuildAI()
        {
            // Scene 2 is the plain AI match. The returned GameManagerAI object is not needed here
            // and is dropped.
            BuildAIMatch(false);
        }

        static void BuildTutorial()
        {
            // The tutorial first builds a complete AI match. The returned object is used below to
            // reach its RoomTimerAI.
            var gm = BuildAIMatch(true);

            // The tutorial's arrows (Oklar): ten hints the steps show and hide by child index.
            var canvas = GameObject.Find("GameCanvas").transform;
            // GameObject.Find returns only active objects. The lookup above depends on
            // BuildAIMatch having built an active object named "GameCanvas".
            var oklar = Build.Ui("Oklar", canvas);
            // The array order sets each arrow's child index under Oklar. Reordering or inserting
            // entries shifts the index the tutorial steps use.
            string[] arrows =
            {
                "ArrowUp", "ArrowDown", "ArrowFire", "ArrowAttack", "ArrowShield", "ArrowHeal", "ArrowAmmo",
                "ArrowAmmoCount", "ArrowSwing", "ArrowMiddleObstacle"
            };
            // Each stands (screen pixels) by what it points at; the hand goes to the one shown.
            Vector2[] at =
            {
                new Vector2(250, 700), new Vector2(250, 300), new Vector2(330, 420), new Vector2(1600, 450),
                new Vector2(700, 100), new Vector2(800, 100), new Vector2(150, 450), new Vector2(150, 950),
                new Vector2(300, 550), new Vector2(960, 400)
            };
            // The loop runs over arrows.Length and reads at[i], so both arrays must keep the same
            // length (ten each). An arrow without a position would go outside at.
            for (int i = 0; i < arrows.Length; i++)
                Build.Image(arrows[i], oklar.transform, false).transform.position = new Vector3(at[i].x, at[i].y, 0);

            var tmGo = Build.Go("TutorialManager");
            var tm = tmGo.AddComponent<TutorialManager>();
            tm.handPrefab = TutorialHandPrefab();
            // This works because BuildAIMatch returns the object that carries the RoomTimerAI
            // component.
            tm.roomTimerAI = gm.GetComponent<RoomTimerAI>();
            var taskPanel = Build.Ui("TaskPanel", canvas);
            tm.taskMainText = Build.Text("TaskMainText", taskPanel.transform, "");
            tm.taskLastText = Build.Text("TaskLastText", taskPanel.transform, "");
            // The skip button calls tm.SkipTutorial and is also stored as an object in
            // tm.skipButton. Its label is a separate child text.
            var skip = Build.Button("SkipTutorialButton", canvas, tm.SkipTutorial);
            tm.skipButton = skip.gameObject;
            tm.skipTutorialText = Build.Text("SkipTutorialText", skip.transform, "");
        }

        // The pointing hand: an animator ("click"), child 1 holds the open and the pressing hand.
        static GameObject TutorialHandPrefab()
        {
            // HandShadow is child 0 and HandFingers child 1. Under HandFingers, HandOpen starts
            // shown and HandPressed hidden.
            var hand = P("TutorialHand");
            Anim(hand, 0.3f, "Idle", "click");
            P("HandShadow", hand.transform);
            var fingers = P("HandFingers", hand.transform);
            P("HandOpen", fingers.transform);
            P("HandPressed", fingers.transform).SetActive(false);
            // tutorial_el_script and PointerScript both sit on the hand's root next to the
            // animation set up above.
            hand.AddComponent<tutorial_el_script>();
            hand.AddComponent<PointerScript>();
            return hand;
        }

        /// <summary>
        /// Builds scenes 2 and 3 from the same steps as BuildOnline, with these differences: a
        /// CounterText with no reference kept, no direction images, SkillOrder for both skill
        /// containers, a separate emoji layout, no loading canvas and no leave button. The tutorial
        /// argument is not read in this method.
        /// </summary>
        static GameObject BuildAIMatch(bool tutorial)
        {
            Prefabs.Held("hero_Penguin1");
            EnsureBattlePersistent();

            Build.Go("SceneUIAnimatorManager").AddComponent<SceneUIAnimatorManager>();
            Build.Go("GoogleMobileAds").AddComponent<GoogleMobileAdsScript>();
            var sun = Build.Go("Directional Light").AddComponent<Light>();
            Build.Go("SceneObjects");

            var spawnRoot = Build.Go("SpawnPoints");
            var sp0 = Build.Go("SpawnPoint1", spawnRoot.transform);
            sp0.transform.position = LeftSpawn;
            var sp1 = Build.Go("SpawnPoint2", spawnRoot.transform);
            sp1.transform.position = RightSpawn;
            var total = ObstacleSpawnPoints(Build.Go("ObstacleSpawnPoints").transform);

            MainCamera(out var camSettings, out _);

            // ---- the game screen
            var canvas = Build.Canvas("GameCanvas").transform;
            MakeSlider("Player1Slider", canvas, 100f, 100f);
            MakeSlider("Player2Slider", canvas, 100f, 100f);
            var name1 = Build.Text("Player1NameText", canvas, "");
            var name2 = Build.Text("Player2NameText", canvas, "");
            // No reference to CounterText is kept, so its 90 is only its starting text.
            Build.Text("CounterText", canvas, AIRoundSeconds.ToString());

            // Unlike the online screen, the AI direction contents hold only the two sliders and no
            // direction image.
            var dir1 = VLayout("Cannon1UIDirectionContent", canvas);
            MakeSlider("Player1CannonPowerSlider", dir1.transform, 100f, 0f);
            MakeSlider("Player1CannonSlider", dir1.transform, 100f, 0f);
            var dir2 = VLayout("Cannon2UIDirectionContent", canvas);
            MakeSlider("Player2CannonPowerSlider", dir2.transform, 100f, 0f);
            MakeSlider("Player2CannonSlider", dir2.transform, 100f, 0f);

            var size1Container = Build.Ui("Bullet1SizeContainer", canvas);
            var size1Content = LayoutElem("Bullet1SizeContent", size1Container.transform);
            var size1Text = GAuiText("Cannon1BulletSizeText", size1Content.transform, "", false);
            var size2Container = Build.Ui("Bullet2SizeContainer", canvas);
            var size2Content = LayoutElem("Bullet2SizeContent", size2Container.transform);
            var size2Text = GAuiText("Cannon2BulletSizeText", size2Content.transform, "", false);

            var count1 = Build.Ui("Player1BulletCountContainer", canvas);
            count1.AddComponent<AnimationForUI>();
            var count1Text = Build.Text("Player1BulletTotalCountText", count1.transform, "0");
            var count2 = Build.Ui("Player2BulletCountContainer", canvas);
            count2.AddComponent<AnimationForUI>();
            var count2Text = Build.Text("Player2BulletTotalCountText", count2.transform, "0");

            // Skill buttons: the player's (Skill1Container, "<skill>_py1", wired by PlayerInputAI)
            // and the computer's (Skill2Container, "<skill>_py2" in aISkillDict order), each
            // followed by the three empty slots.
            var skills1 = Build.Ui("Skill1Container", canvas);
            // Both containers use the same SkillOrder list, so slot n of the player's container
            // and slot n of the computer's name the same skill.
            foreach (var s in SkillOrder) SkillButton(s + "_py1", skills1.transform);
            for (int i = 0; i < 3; i++) Build.Image("Space" + i + "_py1", skills1.transform);
            var skills2 = Build.Ui("Skill2Container", canvas);
            foreach (var s in SkillOrder) SkillButton(s + "_py2", skills2.transform);
            for (int i = 0; i < 3; i++) Build.Image("Space" + i + "_py2", skills2.transform);

            AnimText("Skill1InfoAnimationText", canvas, false).gameObject.AddComponent<AnimationPunchForUI>();
            AnimText("Skill2InfoAnimationText", canvas, false).gameObject.AddComponent<AnimationPunchForUI>();
            AnimText("Skill1BulletInfoAnimationText", canvas, true).gameObject.AddComponent<AnimationPunchForUI>();
            AnimText("Skill2BulletInfoAnimationText", canvas, true).gameObject.AddComponent<AnimationPunchForUI>();

            // Emoji: the bar button and the panel of five (wired by EmojiControl), and where the
            // chosen one shows.
            Build.Button("EmojiMasterButton", canvas);
            var emojiContent = Build.Ui("EmojiContent1", canvas);
            var emojiPanel = Build.Ui("EmojiPanel", emojiContent.transform);
            // These buttons are numbered 1 to 5, while the online buttons run 0 to 4. No listener
            // is added here, since EmojiControl wires them.
            for (int i = 1; i <= 5; i++) Build.Button("Emoji" + i + "Button", emojiPanel.transform);
            var showPlayer = Build.Ui("EmojiShowAreaPlayer", canvas);
            // Each show image sits inside its own show area, and the areas are what EmojiControl
            // receives.
            Build.Image("EmojiShowPlayer", showPlayer.transform, false).gameObject.AddComponent<GUIAnimator.GAui>();
            var showAI = Build.Ui("EmojiShowAreaAI", canvas);
            Build.Image("EmojiShowAI", showAI.transform, false).gameObject.AddComponent<GUIAnimator.GAui>();

            var dice = DiceCanvas(canvas);

            camSettings.cannon1UIDirectionContent = dir1;
            camSettings.cannon2UIDirectionContent = dir2;
            camSettings.Bullet1SizeContent = size1Content;
            camSettings.Bullet1SizeContainer = size1Container;
            camSettings.Bullet2SizeContent = size2Content;
            camSettings.Bullet2SizeContainer = size2Container;
            camSettings.DiceMasterContent = dice.DiceMasterContent;
            camSettings.DiceClientContent = dice.DiceClientContent;

            // Unlike the online scene, the prepary canvas is not hidden here and stays as
            // PreparyCanvas built it.
            var prepary = PreparyCanvas(out var loadingSlider, out var loadingText);
            var finish = FinishScreen();
            var general = Build.Canvas("GeneralCanvas");

            // ---- the managers (GameManagerAI reads the name generator and the timer from its own
            // object; EmojiControl reads GameManagerAI from its own object)
            var gmGo = Build.Go("GameManagerAI");
            // GameManagerAI, WarManagerAI, RoomTimerAI, NameGenerator and EmojiControl all go on
            // this one object. The existing comment above explains which of them read each other
            // from it.
            var gm = gmGo.AddComponent<GameManagerAI>();
            var war = gmGo.AddComponent<WarManagerAI>();
            // The war manager gets fresh PlayerValue objects for the user and the AI, and a fresh
            // SkillValue for last_used_skill.
            war.playerUser_Value = new PlayerValue();
            war.playerAI_Value = new PlayerValue();
            war.last_used_skill = new SkillValue();
            // The AI round runs for 90 seconds.
            gmGo.AddComponent<RoomTimerAI>().totalGameDuration = AIRoundSeconds;
            gmGo.AddComponent<Lexic.NameGenerator>();
            var emoji = gmGo.AddComponent<EmojiControl>();
            emoji.emojiShowAreaPlayer = showPlayer;
            emoji.emojiShowAreaAI = showAI;

            gm.directionalLight = sun;
            gm.PREPARYCANVAS = prepary;
            gm.loadingSlider = loadingSlider;
            gm.loadingText = loadingText;
            var critical = new List<GameObject>();
            var normal = new List<GameObject>();
            foreach (var p in total) (p.name.Contains("critical") ? critical : normal).Add(p);
            // Same name-based split as in the online scene: 16 critical and 16 normal points. Here
            // the lists go straight to GameManagerAI instead of a Photon spawner.
            gm.criticalObstacleSpawnPoint = critical.ToArray();
            gm.obstacleSpawnPoint = normal.ToArray();
            gm.TotalObstacleSpawnPoint = total;
            gm.Player1NameText = name1;
            gm.Player2NameText = name2;
            gm.cannon1BulletSizeText = size1Text;
            gm.cannon2BulletSizeText = size2Text;
            gm.player1BulletCountContainer = count1;
            gm.player1BulletTotalCountText = count1Text;
            gm.player2BulletCountContainer = count2;
            gm.player2BulletTotalCountText = count2Text;
            // The spawn transforms are handed over left first, as in the online scene.
            Prefabs.SetPrivate(gm, "spawnPoint", new[] { sp0.transform, sp1.transform });
            var heroes = new GameObject[4];
            // The first four entries of Prefabs.Heroes become "hero_<name>1", so Prefabs.Heroes
            // must hold at least four names.
            for (int i = 0; i < 4; i++) heroes[i] = Prefabs.Held("hero_" + Prefabs.Heroes[i] + "1");
            Prefabs.SetPrivate(gm, "heroes", heroes);
            // Three player cannons and three AI cannons, in the order 1, 2, 3.
            Prefabs.SetPrivate(gm, "cannons", new[] { Prefabs.Held("Cannon1"), Prefabs.Held("Cannon2"), Prefabs.Held("Cannon3") });
            Prefabs.SetPrivate(gm, "AIcannons", new[] { Prefabs.Held("Cannon1_AI"), Prefabs.Held("Cannon2_AI"), Prefabs.Held("Cannon3_AI") });
            // Resources.Load returns null for a path it cannot find, and the cast keeps that null,
            // so a missing asset leaves a null slot in obstacles.
            Prefabs.SetPrivate(gm, "obstacles", new[]
            {
                (GameObject)Resources.Load("MiddleObstacle_Local"), (GameObject)Resources.Load("Obstacle_Local"),
                (GameObject)Resources.Load("ObstacleDE_Local")
            });
            // Ten sprites per hero here, against five in the online scene. The member names are
            // passed as they stand.
            Prefabs.SetPrivate(gm, "kusEmojiler", Sprites("emoji_bird_", 10));
            Prefabs.SetPrivate(gm, "kaplumbagaEmojiler", Sprites("emoji_turtle_", 10));
            Prefabs.SetPrivate(gm, "maymunEmojiler", Sprites("emoji_monkey_", 10));
            Prefabs.SetPrivate(gm, "penguenEmojiler", Sprites("emoji_penguin_", 10));
            // Three ammo-pack textures for each of the four heroes.
            gm.AmmoPackMonkey = Texes("ammo_monkey_", 3);
            gm.AmmoPackOstrich = Texes("ammo_ostrich_", 3);
            gm.AmmoPackPenguin = Texes("ammo_penguin_", 3);
            gm.AmmoPackTurtle = Texes("ammo_turtle_", 3);
            // The ammo pile list holds one prefab.
            gm.CephaneYigini = new[] { Prefabs.Held("AmmoPile_local") };
            // The win gold goes to ADDGOLD_var here, where the online GameManager uses ADDGOLD.
            // The other three reward numbers go to like-named fields.
            gm.ADDGOLD_var = WinGold;
            gm.LOSTGOLD = LostGold;
            gm.ExperienceWinningRate = WinXP;
            gm.ExperienceLostAndDrawRate = LostXP;
            gm.LightObject = finish.light;
            gm.StatusText = finish.status;
            gm.ChestContainer = finish.chestContainer;
            gm.KupaObject = finish.kupa;
            gm.SpaceKupaObject = finish.spaceKupa;
            gm.GoldText = finish.gold;
            gm.XPText = finish.xp;
            gm.KupaText = finish.kupaText;
            gm.ChestText = finish.chestText;
            gm.ChestSprites = Sprites("chest_", 6);
            gm.ChestGameObject = finish.chest;
            gm.GAMEFINISCANVAS = finish.canvas;
            gm.WatchButton = finish.watch;
            gm.WatchButtonText = finish.watchText;
            gm.skillCanvasForBadGambe = dice.gameObject;
            gm.zarSprite = Sprites("dice_", 6);
            gm.GeneralCanvas = general;
            // As online, the popup object is built once and held by the manager.
            gm.ServerConnectionERROR = ErrorPopupPrefab();

            // Result screen: the double-reward video and continue (save, then the menu).
            finish.watch.onClick.AddListener(gm.GameEndRewardedVideo);
            // Same result-screen listeners as online: a video for double reward, and continue
            // saving with true.
            finish.cont.onClick.AddListener(() => gm.SaveGameDataforGameFinish(true));
            // The manager object is returned so BuildTutorial can reach components on it.
            return gmGo;
        }
    }
}
