/*
 * Runs one two-player match scene on top of Photon room custom properties. Behind a loading
 * canvas, property changes deliver names, the map, obstacles and each player's JSON state; once
 * both players' data exist, every change refreshes the health and ammo UI and checks for a
 * finished match. GAMESTART plays a short loading bar and then starts the round timer, which
 * Update polls until time runs out or a health reaches zero. The chosen draw, win or loss screen
 * adjusts PlayerPrefs copies of the PlayFab user data loaded in Start, and
 * SaveGameDataforGameFinish writes those copies back. Shared state is the static Instance, the
 * public flags and several PlayerPrefs keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;
using ExitGames.Client.Photon;
using DG.Tweening;

/// <summary>
/// Other scripts reach the match state through Instance; Awake overwrites it, so the GameManager
/// that woke last is the one they see.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static int[] gameTime;
    public static float startDelay;
    /// <summary>
    /// Set either by ManageGameTime when the timer reaches zero or by CheckPlayerHealthControl when
    /// a health reaches zero; Update reacts to it only once, because it also checks gameFinishFlag.
    /// </summary>
    public  bool gameIsFinished;


    //--->> GLOBAL VARIABLES >>--//
    [Header("Realtime Light Objesi")]
    public Light directionalLight;

    /// <summary>
    /// Doubled in Awake when the Gold2x key holds any non-empty text, so an Inspector value of 50
    /// becomes 100; WINUI adds it to the cached gold.
    /// </summary>
    [Header("Odada KAZANAN OYUNCUYA VERILECEK GOLD DEGERI")]
    public int ADDGOLD;
    /// <summary>
    /// Doubled under the same Gold2x rule as ADDGOLD; both LOSTUI and DRAWUI add this amount to the
    /// cached gold.
    /// </summary>
    [Header("Odada KAYBEDEN OYUNCUYA VERILECEK GOLD DEGERI")]
    public int LOSTGOLD;

    /// <summary>
    /// WINUI adds this number unchanged to numberOfHeroNumber and shows it as the XP gain; no
    /// league value multiplies it in this class.
    /// </summary>
    [Header("Odada KAZANAN OYUNCUYA VERILECEK EXPERIENCE ORANI -> KARSILASILAN RAKIBE GORE KAZANILAN LIG PUANI ILE CARPILICAKTIR")]
    public int ExperienceWinningRate;
    /// <summary>
    /// LOSTUI and DRAWUI both add this to numberOfHeroNumber and show it as the XP gain.
    /// </summary>
    [Header("Odada Kaybeden veya Beraberlikte OYUNCUYA VERILECEK EXPERIENCE ORANI")]
    public int ExperienceLostAndDrawRate;
    /// <summary>
    /// Copy of the round timer's seconds; ManageGameTime raises any negative value to 0 before it
    /// goes into timeText.
    /// </summary>
    private int remainingTime;


    // CLIENT PLAYERLAR ICIN //
    public bool gameFinishFlag;
    /// <summary>
    /// WIN sets it and DRAW clears it. LoadGameDataforGameFinish tests isDraw first and isWinner
    /// second, so a match that sets neither ends on the loss screen.
    /// </summary>
    public bool isWinner;
    // BERABERLIK HALI
    private bool isDraw;

    /// <summary>
    /// Set when a health reaches zero, so the timeout branches in CheckPlayerHealthControl do not
    /// also start a draw for the same match.
    /// </summary>
    public bool lastPlayersHealthFinishFlag;
    /// <summary>
    /// Lets the result screens add gold to the cached total only once per scene, even if a result
    /// coroutine runs twice.
    /// </summary>
    public bool isTakeGold;
    /// <summary>
    /// Guards the league-score and XP update in WINUI and LOSTUI so it happens once; DRAWUI does
    /// not check it.
    /// </summary>
    public bool isTakePlayerData;

    // DIGER SINIFLARA ERISMEK ICIN //
    public PhotonInRoomRoundTimer photonInRoomRoundTimer;
    /// <summary>
    /// Found by GameObject name in Awake; Start asks it for ads, and the finish buttons ask it to
    /// show them.
    /// </summary>
    private GoogleMobileAdsScript googleMobileAdsScript;
    /// <summary>
    /// Its isStart flag tells CheckGameStartForAI whether the match began, and photonLeaveGame
    /// clears that flag.
    /// </summary>
    private PhotonOnJoinedInstantiate photonOnJoinedInstantiate;

    // SLIDER VE DIGER PLAYERLARIN ELEMANLARI //
    public GameObject Player1HealthSlider;
    /// <summary>
    /// When left unassigned, SetUI looks it up by the name "Player2Slider" the first time player
    /// 2's data arrives.
    /// </summary>
    public GameObject Player2HealthSlider;

    // SLIDER VE DIGER PLAYERLARIN ELEMANLARI //
    public GameObject PlayerSizeSlider;
    /// <summary>
    /// FindUIObject rebinds both of these to the local side's cannon sliders, found by name.
    /// </summary>
    public GameObject PlayerForceSlider;

    //TEXTS//
    [Header("Player1Name Text")]
    public Text Player1NameText;
    [Header("Player2Name Text")]
    public Text Player2NameText;
    [Header("Time Text")]
    public Text timeText;
    [Header("Cannon1BulletSizeText Text Object")]
    public Text cannon1BulletSizeText;
    [Header("Cannon2BulletSizeText Text Object")]
    public Text cannon2BulletSizeText;

    [Header("player1BulletTotalContainer Object")]
    public GameObject player1BulletCountContainer;
    [Header("Player1BulletTotalCountText Text Object")]
    public Text player1BulletTotalCountText;

    [Header("player2BulletTotalContainer Object")]
    public GameObject player2BulletCountContainer;
    [Header("Player2BulletTotalCountText Text Object")]
    public Text player2BulletTotalCountText;



    [Header("Cannon1DirectionImage Object")]
    public Image Cannon1DirectionImage;
    [Header("Cannon2DirectionImage Object")]
    public Image Cannon2DirectionImage;


    //COUNDOWN//
    [Header("Countdown Gösterilecek GameObject")]
    public GameObject countdownValue;
    [Header("Count Down İçin gösterilecek Rakamları Ekle - (Sondan Sırala)")]
    public Texture2D[] countdownNumber;

    // EMOJIS //
    // MASTER client//
    [Header("Master Tarafindaki Emoji Contenti")]
    public GameObject emojiMasterButtonContent;
    [Header("Master Tarafindaki Emoji Liste Contenti")]
    public GameObject emojiMasterContent;
    [Header("Master Tarafindaki Gosterilecek Emoji Objesi")]
    public GameObject emojiShowObjectMaster;
    //client//
    [Header("Client Tarafindaki Emoji Contenti")]
    public GameObject emojiCientButtonContent;
    [Header("Client Tarafindaki Emoji Liste Contenti")]
    public GameObject emojiClientContent;
    [Header("Client Tarafindaki Gosterilecek Emoji Objesi")]
    public GameObject emojiShowObjectClient;
    /// <summary>
    /// FindHeroNameForEmoji indexes these per-hero arrays with the emoji number. Each array needs
    /// at least as many sprites as the emoji list has children, because FindUIObject fills one
    /// button per child.
    /// </summary>
    [Header("EMOJI SPRITE")]
    [Header("Turtle Emoji Spritlari")]
    public Sprite[] TurtleEmoji;
    [Header("Penguin Emoji Spritlari")]
    public Sprite[] PenguinEmoji;
    [Header("Ostrich Emoji Spritlari")]
    public Sprite[] OstrichEmoji;
    [Header("Monkey Emoji Spritlari")]
    public Sprite[] MonkeyEmoji;
    /// <summary>
    /// The balloon sprite shown above a hero when an EMOJI room property arrives; it uses the same
    /// indices as the button sprites.
    /// </summary>
    [Header("EMOJI Ballon SPRITE")]
    [Header("Turtle Ballon Emoji Spritlari")]
    public Sprite[] TurtleBallonEmoji;
    [Header("Penguin Ballon Emoji Spritlari")]
    public Sprite[] PenguinBallonEmoji;
    [Header("Ostrich Ballon Emoji Spritlari")]
    public Sprite[] OstrichBallonhEmoji;
    [Header("Monkey Ballon Emoji Spritlari")]
    public Sprite[] MonkeyBallonEmoji;


    //>>>>>>>>>--> GAME FINISH UI ZONE-->>>>>>>>//
    [Header("**************GAME FINISH CANVAS****************")]
    public GameObject GAMEFINISCANVAS;
    [Header("Kupa Container")]
    public GameObject KupaObject;
    [Header("Chest Container")]
    public GameObject ChestContainer;
    [Header("SpaceKupa Container Object")]
    public GameObject SpaceKupaObject;
    [Header("Light Object")]
    public GameObject LightObject;
    [Header("Status Text")]
    public Text StatusText;
    [Header("Gold Text")]
    public Text GoldText;
    [Header("Kupa Text")]
    public Text KupaText;
    [Header("XP Text")]
    public Text XPText;
    [Header("Chest Gameobject")]
    public GameObject ChestGameObject;
    [Header("Chest Sprites")]
    public Sprite[] ChestSprites;
    [Header("Chest Text")]
    public Text ChestText;
    [Header("Watch Object Button")]
    public Button WatchButton;
    [Header("WatchButton Text")]
    public Text WatchButtonText;
    [Header("Return Menu Object Button")]
    public Button ReturnMenuButton;

    // GLOBAL PLAYER VE VERILERI //
    public PlayerValue player1;
    public PlayerValue player2;
    /// <summary>
    /// Raw JSON from the room properties. Once both strings are non-empty, SetUI and
    /// CheckPlayerHealthControl run on every later property change.
    /// </summary>
    private string player1Data;
    private string player2Data;
    /// <summary>
    /// League trophy count as text; SetLeague parses it with int.Parse, so it must be plain integer
    /// text.
    /// </summary>
    private string player1Stats;
    private string player2Stats;
    /// <summary>
    /// Split from the EMOJI property as sender then index: "2;3" gives {"2","3"}, meaning the
    /// second player sent emoji 3.
    /// </summary>
    private string[] emojiData;
    /// <summary>
    /// Raised when fresh JSON for that player arrives and cleared by SetUI after the slider and
    /// ammo text are redrawn, so only the changed side shakes.
    /// </summary>
    public bool isActivePlayer1;
    public bool isActivePlayer2;
    /// <summary>
    /// GAMESTART sets this, so the countdown coroutine starts only once.
    /// </summary>
    public bool ISPREPARY;
    /// <summary>
    /// Set at the end of the countdown; before that, Update neither runs the timer nor checks for a
    /// finished or abandoned match.
    /// </summary>
    public bool ISREADY;
    /// <summary>
    /// Makes the one-player-left handling in Update run a single time.
    /// </summary>
    public bool ISEXITPLAYER;
    [Header("LOADING CANVAS")]
    public GameObject LOADINGCANVAS;
    [Header("VERILERI ESITLEME CANVAS")]
    public GameObject PREPARYCANVAS;
    /// <summary>
    /// Used on a 0 to 100 scale, both by the countdown bar and by the scene-load progress in
    /// CheckGameStartForAI.
    /// </summary>
    public Slider loadingSlider;
    public Text loadingText;

    [Header("SKILL canvas for Bad Gambe")]
    public GameObject skillCanvasForBadGambe;
    [Header("Zar Spritlari Bad Gambe icin")]
    public Sprite[] zarSprite;
    //---<< GLOBAL VARIABLES END <<<---//


    //+++++++++ YENI EKLENEN KISIMLAR ++++++++++//

    [Header("Genel Responsive Canvas")]
    public GameObject GeneralCanvas;
    [Header("internet gittiginde gosterilecek prefab")]
    public GameObject ServerConnectionERROR;
    /// <summary>
    /// Press counter for SelectEmojiContent; even values open the emoji list and odd values close
    /// it.
    /// </summary>
    private int emojiContentActive;
    [Header("OBSTACLE DATA OBJECTS")]
    public GameObject[] obstacleLists = new GameObject[12];

    //MAP DATA
    public GameObject mapSelected;



    /// <summary>
    /// Takes the static Instance, applies the Gold2x doubling, shows the loading canvas, turns the
    /// round timer off and caches the ads and join scripts before any Start runs.
    /// </summary>
    private void Awake()
    {
        // Set in Awake so other components can already use GameManager.Instance in their own
        // Start.
        Instance = this;

        // Any non-empty Gold2x value counts, even "0". With ADDGOLD 40 and LOSTGOLD 10, the
        // amounts become 80 and 20.
        ADDGOLD = (!string.IsNullOrEmpty(PlayerPrefs.GetString("Gold2x")) ? (ADDGOLD * 2) : (ADDGOLD));  //2 Kez KASA ACMA REKLAMINI IZLERSE ALDIGI Gold Kadar Gold VERECEK// 
        LOSTGOLD = (!string.IsNullOrEmpty(PlayerPrefs.GetString("Gold2x")) ? (LOSTGOLD * 2) : (LOSTGOLD)); //2 Kez KASA ACMA REKLAMINI IZLERSE KAYBETTIGI Gold Kadar Gille VERECEK// 

        //ARKA PLANDA LOADING CANVASI ACTIF EDILDI//
        LOADINGCANVAS.SetActive(true);

        //PhotonUpdate fonksiyonlari devreden cikarildi//
        photonInRoomRoundTimer = GameObject.Find("PhotonManager").GetComponent<PhotonInRoomRoundTimer>();
        // The timer stays off until CountDownForGameStart turns it on and starts the round; Update
        // turns it off again when the match ends.
        GameObject.Find("PhotonManager").GetComponent<PhotonInRoomRoundTimer>().enabled = false;

        // REWARDED ZONE //
        googleMobileAdsScript = GameObject.Find("GoogleMobileAds").GetComponent<GoogleMobileAdsScript>();

        // OYUN BASLAYINCA CALISMASI GEREKEN FONKSIYON //
        photonOnJoinedInstantiate = GameObject.Find("PhotonManager").GetComponent<PhotonOnJoinedInstantiate>();


        // KUPA CONTAINER OPTIONS //
        SpaceKupaObject.SetActive(false);

        //KASA SORUSUNU CEVAPLAMADAN ANASAYFAYA DONULURSE KARSILASTIGIN RAKIP OYUNCU ANASAYFAYA DONMUS OLUYOR SONUC OLARAK O MAC
        //ONGELLENMEYE DUSUYOR, BU DURUMDA HER 2 OYUNCUYA KASA SORULDUGU ICIN HATA YAPABILIYOR DOGRUDAN ANA SAYFADAN CIKARTIYORUZ* PHOTONNETWORKINROOMROUNDTIMER*
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) && PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            // A non-empty WhichIsShowAdvertisement together with a BATTLEMODE containing "1" gives
            // the league-points label, and every other case gives the gold label. Each result
            // screen makes the same choice again.
            WatchButtonText.text = LanguageManager.Instance.lp2XText; 
        }
        else
        {
            WatchButtonText.text = LanguageManager.Instance.gold2XText; 
        }
    }

    /// <summary>
    /// Hides the finish canvas, mutes music until the countdown, locks landscape, requests ads,
    /// loads the player's saved data and arms the 20-second start check.
    /// </summary>
    void Start()
    {
        GAMEFINISCANVAS.SetActive(false);

        // OYUN BASLANGICINA KADAR OYUN MUSIGINI DURDURUYOR//
        SoundManager.Instance.MusicSource.enabled = false;

        // OYUN ORIENTATIONU YATAY OLARAK BELIRLIYORUZ //
        CheckScreenOrientationForLandscape();

        // PLAYER OYUNA BASLAYINCA VIDEO REWARDED VE INTERSTITIAL REQUESTINI AYARLIYORUZ
        googleMobileAdsScript.RequestInterstitial();
        googleMobileAdsScript.RequestRewardBasedVideo(false);

        // Fills the _GameManagerTempPLAYERDATA, GOLD and DIAMOND keys from PlayFab. The result
        // screens change gold and experience only when these keys hold values, and a failed
        // request shows the error popup.
        LoadGameDataforGameFinish(true);

        // OYUN BASLADIKTAN BIR SURE SONRA OYUN BASLATILMADIYSA // BU FONKSIYON AI ICIN OLUYOR // YORUM SATIRINA ALINABILIR********
        StartCoroutine(CheckGameStartForAI(20f));
    }

    /// <summary>
    /// After waiting _waitTime seconds, abandons the room if the join script still reports no
    /// start, then loads scene build index 2 while showing progress.
    /// </summary>
    public IEnumerator CheckGameStartForAI(float _waitTime)
    {
        // OYUN BASLADIKTAN BIR SURE SONRA OYUN BASLATILMADIYSA //

        yield return new WaitForSeconds(_waitTime);
        if (!photonOnJoinedInstantiate.isStart)
        {
            // Passing false keeps photonLeaveGame from loading scene 0, because this coroutine
            // loads scene 2 itself.
            StartCoroutine(photonLeaveGame(false));

            AsyncOperation operation;
            operation = SceneManager.LoadSceneAsync(2);

            loadingSlider.value = 0;

            while (!operation.isDone)
            {
                // Unity holds async load progress at 0.9 until activation, so dividing by 0.9 maps
                // that point to 1; a progress of 0.45 gives 0.5 and shows "50 %".
                float progress = Mathf.Clamp01(operation.progress / .9f);
                Debug.Log(progress);
                loadingSlider.value = (progress * 100);
                loadingText.text = ((int)(progress * 100)).ToString() + " %";
                yield return null;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Outside a Photon room, nothing in the match loop runs.
        if (PhotonNetwork.room != null)
        {
            // OYUN BASLADIYSA//
            if (ISREADY)
            {
                // OYUNUN SURESINI BASLATIYOR//
                StartCoroutine(ManageGameTime());


                // Runs on a single frame only: gameFinishFlag blocks repeats. It clears the ready
                // keys so a later match starts from fresh, fetches the leaderboard, stops the
                // timer and then lets CheckPlayerHealthControl decide the result.
                if (gameIsFinished && !gameFinishFlag)
                {
                    Debug.Log("!!! GAME FINISH !!!");


                    // VERILERI KAYDEDECEGIMIZ KONTROL //
                    gameFinishFlag = true;

                    // PLAYERLAR HAZIR DEGILDI OYUNA BASLIYA TIKLAYINCA OYUNU BITIRINCE PARALARIN MASTER CLIENTTE DUSURULMESINI ENGELLEMEK ICIN TEKRAR O BILGILERI SIFIRLAMAIK GEREK // 
                    // MAC BITINCE HAZIRLIKLARI SIFIRLA //
                    PlayerPrefs.DeleteKey("PLAYER1READY");
                    PlayerPrefs.DeleteKey("PLAYER2READY");

                    // LEADERBOARR ICIN LEADERBOARD BIR KEZ CIKSIN DIYE ALIYORUZ //
                    PlayFabPlayerStats.Instance.GetLeaderBoard();

                    // TIME VE DIGERLERINI DURDURUYORUZ //
                    GameObject.Find("PhotonManager").GetComponent<PhotonInRoomRoundTimer>().enabled = false;

                    // OYUN BITTIGINDE HEALTH KONTROLU YAPILIYOR VE DEGERLERI GONDERILIYOR //
                    CheckPlayerHealthControl();
                }
            }


            // EGER MASTERCLIENT OYUNDAN ERKEN CIKARSA //
            if (ISREADY && PhotonNetwork.room.PlayerCount == 1 && !ISEXITPLAYER && !gameIsFinished)
            {
                // A started, unfinished match with one player left is scored as a win for the one
                // who stayed. The master zeroes player2 and the other client zeroes player1, so
                // CheckPlayerHealthControl reaches the WIN branch for the local side.
                ISEXITPLAYER = true;
                Debug.Log("OYUN YARIDA BIRAKILDI");
                if (PhotonNetwork.isMasterClient)
                {
                    player2.currentHealth = 0;
                }
                else
                {
                    player1.currentHealth = 0;
                }
                CheckPlayerHealthControl();
            }
        }
    }

    /// <summary>
    /// Allows only the two landscape orientations and lets the device rotate between them.
    /// </summary>
    void CheckScreenOrientationForLandscape()
    {
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    /// <summary>
    /// Photon calls this when room custom properties change. Each known key is handled on its own,
    /// so one change may update names, map, obstacles, player data and emoji together, and the
    /// final check then refreshes the UI.
    /// </summary>
    public void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
        Debug.Log("OnPhotonCustomRoomPropertiesChanged");
        if (propertiesThatChanged.ContainsKey("PLAYER1DISPLAYNAME"))
        {
            Player1NameText.text = (string)propertiesThatChanged["PLAYER1DISPLAYNAME"];
        }

        if (propertiesThatChanged.ContainsKey("PLAYER2DISPLAYNAME"))
        {
            Player2NameText.text = (string)propertiesThatChanged["PLAYER2DISPLAYNAME"];
        }

        if (propertiesThatChanged.ContainsKey("MAPDATA"))
        {
            // Every MAPDATA change creates another map instance from Resources.
            CreateMap((string)propertiesThatChanged["MAPDATA"]);
        }
        //MAP OBSTACLE OLUSUTURMA
        if (propertiesThatChanged.ContainsKey("MAPOBSTACLEDATA"))
        {
            // Replaces the current obstacles with the ones listed in the JSON; an empty string
            // leaves them as they are.
            CreateObstableMap((string)propertiesThatChanged["MAPOBSTACLEDATA"]);
        }

        // EGER MASTER CLIENT GELDIYSE //
        if (propertiesThatChanged.ContainsKey("PLAYER1DATA"))
        {
            // MASTERCLIENT A IT OLAN VERILERI ALIYORUZ //
            player1Data = (string)propertiesThatChanged["PLAYER1DATA"];
            // JsonUtility builds a new PlayerValue, so player1 now refers to a fresh object
            // holding the master's latest health and ammo.
            player1 = JsonUtility.FromJson<PlayerValue>(player1Data);
            isActivePlayer1 = true;
            PlayerPrefs.SetString("PLAYER1READY", "1");
        }



        // EGER CLIENT GELDIYSE //
        if (propertiesThatChanged.ContainsKey("PLAYER2DATA"))
        {
            // CLIENTA AIT OLAN VERILERI ALIYORUZ //
            player2Data = (string)propertiesThatChanged["PLAYER2DATA"];
            // Same handling as for player 1, using the second player's JSON and the PLAYER2READY
            // key.
            player2 = JsonUtility.FromJson<PlayerValue>(player2Data);
            isActivePlayer2 = true;
            PlayerPrefs.SetString("PLAYER2READY", "1");
        }

        // PLAYER1 LEAGUE SCORE //
        if (propertiesThatChanged.ContainsKey("PLAYER1STATS"))
        {
            player1Stats = (string)propertiesThatChanged["PLAYER1STATS"];
        }

        // PLAYER2 LEAGUE SCORE //
        if (propertiesThatChanged.ContainsKey("PLAYER2STATS"))
        {
            player2Stats = (string)propertiesThatChanged["PLAYER2STATS"];
        }

        if (propertiesThatChanged.ContainsKey("EMOJI"))
        {
            var tempString = (string)propertiesThatChanged["EMOJI"];
            // GELEN PARAMETRELERI ' ; ' A GORE AYIRIYORUZ //
            emojiData = tempString.Split(';');

            // HERONUN CANVAS ZONENI DUZENLIYORUZ // master mi client mi oldugunu bilip ereisiyorus //
            StartCoroutine(HeroEmojiProcess(emojiData));
        }

        if (!string.IsNullOrEmpty(player1Data) && !string.IsNullOrEmpty(player2Data))
        {
            // Only the sides whose data arrived in this change have their flags set, so only those
            // sliders and ammo texts update.
            SetUI(isActivePlayer1, isActivePlayer2);
            // Checking health on each property change means a hit that drops a health to zero ends
            // the match without waiting for the timer.
            CheckPlayerHealthControl();
        }
    }

    /// <summary>
    /// Entry point that starts the match once both players are ready. ISPREPARY turns repeated
    /// calls into no-ops, so only one countdown runs.
    /// </summary>
    public void GAMESTART()
    {
        // PLAYERLAR TAM HAZIRSA OYUN BASLAYACAK // TIME KONTROL YAPILIYOR //
        if (!ISPREPARY)
        {
            ISPREPARY = true;

            // COUNTDOWN BASLATILIYOR //
            StartCoroutine(CountDownForGameStart());
        }
    }

    /// <summary>
    /// Resets the camera aspect, fills the loading bar, hides the preparation canvas, checks sound,
    /// then marks the match ready and starts the networked round timer.
    /// </summary>
    private IEnumerator CountDownForGameStart()
    {
        Debug.Log("OYUNCULAR EŞİTLENİYOR **************");
        // CANVAS AYARLARINI YENIDEN DUZENLIYORUZ //
        CameraSettings.Instance.AspectRatioSettings();

        // LOADING ANIMASYONU BASLIYOR //
        loadingSlider.value = 0;
        // Fifty steps of 2 with at least 0.01 s between them take the slider from 0 to 100. The
        // text shows the value before each step, so the last text reads "98 %".
        for (int i = 0; i < 50; i++)
        {
            loadingText.text = (loadingSlider.value).ToString() + " %";
            loadingSlider.value += 2;
            yield return new WaitForSeconds(0.01f);
        }

        // OYUN UYARI CANVASI AC // VERILER BEKLENIYOR BASTIRMAYI SONLANDIR // BUNDAN SONRA COUNTDOWN BASLAYACAK //
        PREPARYCANVAS.SetActive(false);

        // SES DURUMUNU KONTROL EDIYORUZ //
        SoundManager.Instance.CheckSoundSystem();

        // ISREADY is raised before the timer starts, so Update begins polling time in the same
        // frame the round starts.
        ISREADY = true;
        GameObject.Find("PhotonManager").GetComponent<PhotonInRoomRoundTimer>().enabled = true;
        photonInRoomRoundTimer.StartRoundNow();
    }

    /// <summary>
    /// Decides the match result from both healths once both players' data exist. Each side's block
    /// either reacts to that player dying or, on a timeout with health left, treats the match as a
    /// draw. Death and victory animations go to everyone by RPC, and each client starts only its
    /// own LOST, WIN or DRAW coroutine.
    /// </summary>
    private void CheckPlayerHealthControl()
    {
        // OYUNDAKI METODLARI VERILERI KONTROL EDIYORUZ //
        if (!string.IsNullOrEmpty(player1Data) && !string.IsNullOrEmpty(player2Data))
        {
            Debug.Log("**************gamemanager: player1:" + player1.currentHealth + " ->PLAYER2:" + player2.currentHealth);
            Debug.Log("**************gamemanager: player1Ammo:" + player1.ammo + " ->PLAYER2Ammo:" + player2.ammo);

            // OYUNCULARA HEALTH VERILERINE GORE WIN VE LOST ANIMASYONU YAPTIRIYORUZ //
            // PLAYER1 KAYBETTIYSE //
            if (player1.currentHealth <= 0)
            {
                // ANIMASYON BASLIYOR //
                gameIsFinished = true;

                // Marking a health-based finish here stops the timeout draw branches from also
                // running.
                lastPlayersHealthFinishFlag = true;
                // PLAYERLARA GORE GONDERIPYORUZ //
                if (PhotonNetwork.isMasterClient)
                {
                    GameObject myPlayer = GameObject.FindGameObjectWithTag("Player1");
                    PlayerManager playerManager = myPlayer.GetComponent<PlayerManager>();
                    // The explosion colour is chosen from the hero type in the GameObject name; a
                    // name matching none of the four leaves this null, and the RPC receives null.
                    string ExplosionIndexName = null;

                    if (myPlayer.name.Contains("Monkey"))
                    {
                        ExplosionIndexName = "anim_death_SoulExplosionOrange";
                    }
                    else if (myPlayer.name.Contains("Ostrich"))
                    {
                        ExplosionIndexName = "anim_death_SoulExplosionPurple";
                    }
                    else if (myPlayer.name.Contains("Penguin"))
                    {
                        ExplosionIndexName = "anim_death_SoulExplosionCrimson";
                    }
                    else if (myPlayer.name.Contains("Turtle"))
                    {
                        ExplosionIndexName = "anim_death_SoulExplosionGreen";
                    }

                    // PhotonTargets.All plays the death on both clients. The master owns Player1,
                    // so a zero player1 health counts as a loss here.
                    playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Death", null, ExplosionIndexName);
                    StartCoroutine(LOST(true, false, false));
                }
                else
                {
                    GameObject myPlayer = GameObject.FindGameObjectWithTag("Player2");
                    PlayerManager playerManager = myPlayer.GetComponent<PlayerManager>();
                    // On the non-master client, a zero player1 health means its own hero, Player2,
                    // won, so only the victory animation is sent.
                    playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Victory", null, null);
                    StartCoroutine(WIN(false, true));
                }
            }
            else if (PhotonNetwork.isMasterClient && gameIsFinished && !lastPlayersHealthFinishFlag)
            {
                // ANIMASYON BASLIYOR //
                GameObject myPlayer = GameObject.FindGameObjectWithTag("Player1");
                // Timeout with both healths above zero: each client kills only its own hero and
                // runs DRAW. The master handles Player1 here, and the other client handles Player2
                // in the mirror branch below.
                PlayerManager playerManager = myPlayer.GetComponent<PlayerManager>();
                string ExplosionIndexName = null;

                if (myPlayer.name.Contains("Monkey"))
                {
                    ExplosionIndexName = "anim_death_SoulExplosionOrange";
                }
                else if (myPlayer.name.Contains("Ostrich"))
                {
                    ExplosionIndexName = "anim_death_SoulExplosionPurple";
                }
                else if (myPlayer.name.Contains("Penguin"))
                {
                    ExplosionIndexName = "anim_death_SoulExplosionCrimson";
                }
                else if (myPlayer.name.Contains("Turtle"))
                {
                    ExplosionIndexName = "anim_death_SoulExplosionGreen";
                }
                playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Death", null, ExplosionIndexName);

                // MASTER CLIENT OZELINDE ALACAGI DATALAR AKTIF EDILIYOR //
                StartCoroutine(DRAW());
            }




            // PLAYER2 KAYBETTIYSE //
            if (player2.currentHealth <= 0)
            {

                // ANIMASYON BASLIYOR //
                gameIsFinished = true;

                // Mirror of the player 1 block: a zero player2 health is a win for the master and
                // a loss for the client that owns Player2.
                lastPlayersHealthFinishFlag = true;
                // PLAYERLARA GORE GONDERIPYORUZ //
                if (PhotonNetwork.isMasterClient)
                {
                    GameObject myPlayer = GameObject.FindGameObjectWithTag("Player1");
                    PlayerManager playerManager = myPlayer.GetComponent<PlayerManager>();
                    playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Victory", null, null);
                    StartCoroutine(WIN(true, false));
                }
                else
                {
                    GameObject myPlayer = GameObject.FindGameObjectWithTag("Player2");
                    PlayerManager playerManager = myPlayer.GetComponent<PlayerManager>();
                    string ExplosionIndexName = null;

                    if (myPlayer.name.Contains("Monkey"))
                    {
                        ExplosionIndexName = "anim_death_SoulExplosionOrange";
                    }
                    else if (myPlayer.name.Contains("Ostrich"))
                    {
                        ExplosionIndexName = "anim_death_SoulExplosionPurple";
                    }
                    else if (myPlayer.name.Contains("Penguin"))
                    {
                        ExplosionIndexName = "anim_death_SoulExplosionCrimson";
                    }
                    else if (myPlayer.name.Contains("Turtle"))
                    {
                        ExplosionIndexName = "anim_death_SoulExplosionGreen";
                    }

                    playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Death", null, ExplosionIndexName);
                    StartCoroutine(LOST(false, true, false));
                }
            }
            else if (!PhotonNetwork.isMasterClient && gameIsFinished && !lastPlayersHealthFinishFlag)
            {

                // ANIMASYON BASLIYOR //
                GameObject myPlayer = GameObject.FindGameObjectWithTag("Player2");
                // The client's side of the timeout draw; it needs !isMasterClient so that only one
                // branch per client runs.
                PlayerManager playerManager = myPlayer.GetComponent<PlayerManager>();

                string ExplosionIndexName = null;

                if (myPlayer.name.Contains("Monkey"))
                {
                    ExplosionIndexName = "anim_death_SoulExplosionOrange";
                }
                else if (myPlayer.name.Contains("Ostrich"))
                {
                    ExplosionIndexName = "anim_death_SoulExplosionPurple";
                }
                else if (myPlayer.name.Contains("Penguin"))
                {
                    ExplosionIndexName = "anim_death_SoulExplosionCrimson";
                }
                else if (myPlayer.name.Contains("Turtle"))
                {
                    ExplosionIndexName = "anim_death_SoulExplosionGreen";
                }

                playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Death", null, ExplosionIndexName);

                // MASTER CLIENT OZELINDE ALACAGI DATALAR AKTIF EDILIYOR //
                StartCoroutine(DRAW());
            }
        }
    }

    /// <summary>
    /// Sets isDraw and clears isWinner so LoadGameDataforGameFinish picks DRAWUI. No league change
    /// is recorded, and DRAWUI never reads one.
    /// </summary>
    private IEnumerator DRAW()
    {
        isDraw = true;
        isWinner = false;
        yield return new WaitForSeconds(0.0001f);
        // SES OYNATMAYI BURAYA COYDUN//
        SoundManager.Instance.PlaySkillSoundIndex(30);       //30 ==> GAME LOST SOUND

        // CLIENTLARIN GOLD DATALARINI ALIYORUZ//
        LoadGameDataforGameFinish(false);
    }

    /// <summary>
    /// Records the league-point amount for WINUI and sets isWinner before building the result
    /// screen. _player1 is true on the master and _player2 on the other client, so the first Stats
    /// argument is always the local player's.
    /// </summary>
    private IEnumerator WIN(bool _player1, bool _player2)
    {
        // SES OYNATMAYI BURAYA COYDUN//
        SoundManager.Instance.PlaySkillSoundIndex(31);       ////31 ==> GAME WIN SOUND



        yield return new WaitForSeconds(0.003f);

        Debug.Log("***GameManager -> WIN " + PlayerPrefs.GetString("MainSCORE"));
        // MainSCORE must hold integer text, or int.Parse throws and the win screen never appears.
        int playerScore = int.Parse(PlayerPrefs.GetString("MainSCORE"));
        int myScorePuan = 0;

        // OYUNCU1 KAZANDIYSA //
        if (_player1)
        {
            Debug.Log("****WIN -> _player1");
            MyLig _myMyLeagueScore = SetLeague(player1Stats);
            MyLig enemyLig = SetLeague(player2Stats);
            // Example: own 150 trophies (Bronz2) against 500 (Silver2) gives 5 from AddScorePuan.
            myScorePuan = AddScorePuan(_myMyLeagueScore, enemyLig);
        }

        // OYUNCU2 KAZANDIYSA //
        if (_player2)
        {
            MyLig _myMyLeagueScore = SetLeague(player2Stats);
            MyLig enemyLig = SetLeague(player1Stats);
            myScorePuan = AddScorePuan(_myMyLeagueScore, enemyLig);
        }

        if (PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            // The amount WINUI adds, and LOSTUI subtracts, is fixed by mode: 20 when BATTLEMODE
            // contains "1", otherwise 0.
            PlayerPrefs.SetInt("addMyScoreForMyLeague", 20); // TRASH METOD bu metod kaybedilen veya kazanilan rutbe puaninin hesaplanmasinda anlik bir yontem //
        }
        else
        {
            PlayerPrefs.SetInt("addMyScoreForMyLeague", 0); // TRASH METOD ozel mod oldugu icin LP KAZANMIYOR //
        }

        // Set last, so the screen selection in LoadGameDataforGameFinish already sees the win.
        isWinner = true;

        LoadGameDataforGameFinish(false);
    }

    /// <summary>
    /// Loss counterpart of WIN. isWinner is left unchanged, so unless isDraw was set earlier,
    /// LoadGameDataforGameFinish picks LOSTUI.
    /// </summary>
    private IEnumerator LOST(bool _player1, bool _player2, bool _isDraw)
    {
        // SES OYNATMAYI BURAYA COYDUN//
        SoundManager.Instance.PlaySkillSoundIndex(30);       //30 ==> GAME LOST SOUND
        yield return new WaitForSeconds(0.003f);



        // MainSCORE must hold integer text here as well, or the loss screen never appears.
        int playerScore = int.Parse(PlayerPrefs.GetString("MainSCORE"));
        int myScorePuan = 0;

        // OYUNCU1 KAZANMAMISSA //
        if (_player1)
        {

            MyLig _myMyLeagueScore = SetLeague(player1Stats);
            MyLig enemyLig = SetLeague(player2Stats);
            myScorePuan = AddScorePuan(_myMyLeagueScore, enemyLig);
        }

        // OYUNCU2 KAZANAMMISSA //
        if (_player2)
        {

            MyLig _myMyLeagueScore = SetLeague(player2Stats);
            MyLig enemyLig = SetLeague(player1Stats);
            myScorePuan = AddScorePuan(_myMyLeagueScore, enemyLig);
        }


        if (PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            PlayerPrefs.SetInt("addMyScoreForMyLeague", 20); // TRASH METOD bu metod kaybedilen veya kazanilan rutbe puaninin hesaplanmasinda anlik bir yontem //
        }
        else
        {
            PlayerPrefs.SetInt("addMyScoreForMyLeague", 0); // TRASH METOD ozel mod oldugu icin LP KAZANMIYOR //
        }
        // LOSTUI subtracts the stored amount from the cached league score.
        LoadGameDataforGameFinish(false);
    }

    /// <summary>
    /// Maps a trophy count to a league. Upper bounds are inclusive: 450 gives Silver3 and 451 gives
    /// Silver2. Non-numeric text throws in int.Parse.
    /// </summary>
    public MyLig SetLeague(string _LeagueScore)
    {
        int TrophyCount = int.Parse(_LeagueScore);
        if (0 <= TrophyCount && TrophyCount <= 100)
        {
            return MyLig.Bronz3;
        }
        if (100 < TrophyCount && TrophyCount <= 200)
        {
            return MyLig.Bronz2;
        }

        if (200 < TrophyCount && TrophyCount <= 300)
        {
            return MyLig.Bronz1;
        }

        if (300 < TrophyCount && TrophyCount <= 450)
        {
            return MyLig.Silver3;
        }

        if (450 < TrophyCount && TrophyCount <= 600)
        {
            return MyLig.Silver2;
        }

        if (600 < TrophyCount && TrophyCount <= 750)
        {
            return MyLig.Silver1;
        }

        if (750 < TrophyCount && TrophyCount <= 950)
        {
            return MyLig.Gold3;
        }

        if (950 < TrophyCount && TrophyCount <= 1150)
        {
            return MyLig.Gold2;
        }

        if (1150 < TrophyCount && TrophyCount <= 1350)
        {
            return MyLig.Gold1;
        }

        if (1350 < TrophyCount && TrophyCount <= 1600)
        {
            return MyLig.Platinum3;
        }

        if (1600 < TrophyCount && TrophyCount <= 1850)
        {
            return MyLig.Platinum2;
        }

        if (1850 < TrophyCount && TrophyCount <= 2100)
        {
            return MyLig.Platinum1;
        }

        if (2100 < TrophyCount && TrophyCount <= 2400)
        {
            return MyLig.Diamond3;
        }

        if (2400 < TrophyCount && TrophyCount <= 2700)
        {
            return MyLig.Diamond2;
        }

        if (2700 < TrophyCount && TrophyCount <= 3000)
        {
            return MyLig.Diamond1;
        }
        // Counts below 0 or above 3000 fall through to the TOP110 key: -1 gives Diamond1, 1 gives
        // Master and 2 gives Legendary.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("TOP110")))
        {
            if (int.Parse(PlayerPrefs.GetString("TOP110")) == -1)
            {
                return MyLig.Diamond1;
            }
            else if (int.Parse(PlayerPrefs.GetString("TOP110")) == 1)
            {
                return MyLig.Master;
            }
            else if (int.Parse(PlayerPrefs.GetString("TOP110")) == 2)
            {
                return MyLig.Legendary;
            }
        }

        // Any other TOP110 value, or none, removes the key and treats the player as Diamond1.
        PlayerPrefs.DeleteKey("TOP110");
        return MyLig.Diamond1;
    }


    /*
    * ##METODUN GENEL MANTIGI ## //
    * KAZANILAN RUTBEYE VE RAKIBIN RUTBESINE GORE KAZANILACAK PUANLARI KONTROL EDEN METOD //
    * myergescore = puanimvm //
    * enemyergescore = rakibimin puani //
    * enemyrank = rakibimin lig  //
    * myrank = benim ligim //
    * 
    * example1: benim puanim bronze3 //   (0,100 + ) ligindeysem
    * example2: enemy puanim bronze 3  //  (0 , 100 + ) ligindeysem
    * */
    private int AddScorePuan(MyLig mylig, MyLig enemyLig)
    {

        // Bonus from own league against the opponent's. A division higher in the same tier gives
        // 1, two higher gives 2, and the next tier up gives 5. Lower or far-off leagues hit
        // default 0, so Gold1 against Diamond3 gives 0. Master and Legendary always get 0.
        switch (mylig)
        {
            case MyLig.Bronz3:

                switch (enemyLig)
                {
                    // Bronz3 is the lowest band (0 to 100 trophies), so Bronz3 against Bronz1 is
                    // two divisions up and gives 2.
                    case MyLig.Bronz3: return 0;
                    case MyLig.Bronz2: return 1;
                    case MyLig.Bronz1: return 2;
                    case MyLig.Silver3: return 5;
                    case MyLig.Silver2: return 5;
                    case MyLig.Silver1: return 5;
                    default: return 0;
                }
            case MyLig.Bronz2:

                switch (enemyLig)
                {
                    case MyLig.Bronz3: return 0;
                    case MyLig.Bronz2: return 0;
                    case MyLig.Bronz1: return 1;
                    case MyLig.Silver3: return 5;
                    case MyLig.Silver2: return 5;
                    case MyLig.Silver1: return 5;
                    default: return 0;
                }
            case MyLig.Bronz1:

                switch (enemyLig)
                {
                    case MyLig.Bronz3: return 0;
                    case MyLig.Bronz2: return 0;
                    case MyLig.Bronz1: return 0;
                    case MyLig.Silver3: return 5;
                    case MyLig.Silver2: return 5;
                    case MyLig.Silver1: return 5;
                    default: return 0;
                }
            case MyLig.Silver3:

                switch (enemyLig)
                {
                    case MyLig.Bronz3: return 0;
                    case MyLig.Bronz2: return 0;
                    case MyLig.Bronz1: return 0;
                    case MyLig.Silver3: return 0;
                    case MyLig.Silver2: return 1;
                    case MyLig.Silver1: return 2;
                    case MyLig.Gold3: return 5;
                    case MyLig.Gold2: return 5;
                    case MyLig.Gold1: return 5;
                    default: return 0;
                }
            case MyLig.Silver2:

                switch (enemyLig)
                {
                    case MyLig.Bronz3: return 0;
                    case MyLig.Bronz2: return 0;
                    case MyLig.Bronz1: return 0;
                    case MyLig.Silver3: return 0;
                    case MyLig.Silver2: return 0;
                    case MyLig.Silver1: return 1;
                    case MyLig.Gold3: return 5;
                    case MyLig.Gold2: return 5;
                    case MyLig.Gold1: return 5;
                    default: return 0;
                }
            case MyLig.Silver1:

                switch (enemyLig)
                {
                    case MyLig.Bronz3: return 0;
                    case MyLig.Bronz2: return 0;
                    case MyLig.Bronz1: return 0;
                    case MyLig.Silver3: return 0;
                    case MyLig.Silver2: return 0;
                    case MyLig.Silver1: return 0;
                    case MyLig.Gold3: return 5;
                    case MyLig.Gold2: return 5;
                    case MyLig.Gold1: return 5;
                    default: return 0;
                }
            case MyLig.Gold3:

                switch (enemyLig)
                {
                    case MyLig.Silver3: return 0;
                    case MyLig.Silver2: return 0;
                    case MyLig.Silver1: return 0;
                    case MyLig.Gold3: return 0;
                    case MyLig.Gold2: return 1;
                    case MyLig.Gold1: return 2;
                    case MyLig.Platinum3: return 5;
                    case MyLig.Platinum2: return 5;
                    case MyLig.Platinum1: return 5;
                    default: return 0;
                }
            case MyLig.Gold2:

                switch (enemyLig)
                {
                    case MyLig.Silver3: return 0;
                    case MyLig.Silver2: return 0;
                    case MyLig.Silver1: return 0;
                    case MyLig.Gold3: return 0;
                    case MyLig.Gold2: return 0;
                    case MyLig.Gold1: return 1;
                    case MyLig.Platinum3: return 5;
                    case MyLig.Platinum2: return 5;
                    case MyLig.Platinum1: return 5;
                    default: return 0;
                }
            case MyLig.Gold1:

                switch (enemyLig)
                {
                    case MyLig.Silver3: return 0;
                    case MyLig.Silver2: return 0;
                    case MyLig.Silver1: return 0;
                    case MyLig.Gold3: return 0;
                    case MyLig.Gold2: return 0;
                    case MyLig.Gold1: return 0;
                    case MyLig.Platinum3: return 5;
                    case MyLig.Platinum2: return 5;
                    case MyLig.Platinum1: return 5;
                    default: return 0;
                }
            case MyLig.Platinum3:

                switch (enemyLig)
                {
                    case MyLig.Gold3: return 0;
                    case MyLig.Gold2: return 0;
                    case MyLig.Gold1: return 0;
                    case MyLig.Platinum3: return 0;
                    case MyLig.Platinum2: return 1;
                    case MyLig.Platinum1: return 2;
                    case MyLig.Diamond3: return 5;
                    case MyLig.Diamond2: return 5;
                    case MyLig.Diamond1: return 5;
                    default: return 0;
                }
            case MyLig.Platinum2:

                switch (enemyLig)
                {
                    case MyLig.Gold3: return 0;
                    case MyLig.Gold2: return 0;
                    case MyLig.Gold1: return 0;
                    case MyLig.Platinum3: return 0;
                    case MyLig.Platinum2: return 0;
                    case MyLig.Platinum1: return 1;
                    case MyLig.Diamond3: return 5;
                    case MyLig.Diamond2: return 5;
                    case MyLig.Diamond1: return 5;
                    default: return 0;
                }
            case MyLig.Platinum1:

                switch (enemyLig)
                {
                    case MyLig.Gold3: return 0;
                    case MyLig.Gold2: return 0;
                    case MyLig.Gold1: return 0;
                    case MyLig.Platinum3: return 0;
                    case MyLig.Platinum2: return 0;
                    case MyLig.Platinum1: return 0;
                    case MyLig.Diamond3: return 5;
                    case MyLig.Diamond2: return 5;
                    case MyLig.Diamond1: return 5;
                    default: return 0;
                }
            case MyLig.Diamond3:

                switch (enemyLig)
                {
                    case MyLig.Platinum3: return 0;
                    case MyLig.Platinum2: return 0;
                    case MyLig.Platinum1: return 0;
                    case MyLig.Diamond3: return 0;
                    case MyLig.Diamond2: return 1;
                    case MyLig.Diamond1: return 2;
                    case MyLig.Master: return 5;
                    case MyLig.Legendary: return 5;
                    default: return 0;
                }
            case MyLig.Diamond2:

                switch (enemyLig)
                {
                    case MyLig.Platinum3: return 0;
                    case MyLig.Platinum2: return 0;
                    case MyLig.Platinum1: return 0;
                    case MyLig.Diamond3: return 0;
                    case MyLig.Diamond2: return 0;
                    case MyLig.Diamond1: return 1;
                    case MyLig.Master: return 5;
                    case MyLig.Legendary: return 5;
                    default: return 0;
                }
            case MyLig.Diamond1:

                switch (enemyLig)
                {
                    case MyLig.Platinum3: return 0;
                    case MyLig.Platinum2: return 0;
                    case MyLig.Platinum1: return 0;
                    case MyLig.Diamond3: return 0;
                    case MyLig.Diamond2: return 0;
                    case MyLig.Diamond1: return 0;
                    case MyLig.Master: return 5;
                    case MyLig.Legendary: return 5;
                    default: return 0;
                }
            // Top leagues earn no bonus whatever the opponent.
            case MyLig.Master: return 0;
            case MyLig.Legendary: return 0;
            // An own league not listed above yields -1.
            default:
                return -1;
        }

    }

    /// <summary>
    /// Reads the round timer's remaining seconds once, after one yield, and shows them. Reaching
    /// zero or below marks the match finished and displays 0; for example, -3 shows "0".
    /// </summary>
    private IEnumerator ManageGameTime()
    {
        yield return new WaitForSeconds(0);

        remainingTime = photonInRoomRoundTimer.photonRemainingTime;

        string[] _tempList = new string[remainingTime.ToString().Length];

        for (int i = 0; i < remainingTime.ToString().Length; i++)
        {
            _tempList[i] = System.Convert.ToString(remainingTime.ToString()[i]);
        }

        // OYUNUN SURESI BITTIYSE // 
        if (remainingTime <= 0)
        {
            // OYUNU BITIR//
            gameIsFinished = true;

            // SAYAC OYUNU 0 GOSTERSIN //
            remainingTime = 0;
        }

        timeText.text = remainingTime.ToString();
    }

    /// <summary>
    /// Replaces the clip on this object's AudioSource but starts playback only when nothing is
    /// already playing.
    /// </summary>
    private void PlaySfx(AudioClip _clip)
    {
        GetComponent<AudioSource>().clip = _clip;
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
    }


    //BUTON UZERINDEN CAGIRDIGIMIZ EXIT FONKSIYONU // OYUNU KAYIT EDIP PLAYFABA YUKLEMEK YERINE OYUNU AYAGA DUSURMEDEN TUTUP ANA MENUYE GONDEREN FONKSIYON VE COUTINE KULLANILMAKTADIR BUTON UZERINDEN
    public void photonLeaveGameInButton()
    {
        // Shows the synchronizing overlay before leaving, so the player sees progress while the
        // room is dropped and the menu loads.
        PREPARYCANVAS.SetActive(true);
        loadingText.text = LanguageManager.Instance.synchronizingDataText;

        StartCoroutine(photonLeaveGame(true));
    }

    /// <summary>
    /// Clears both player-active flags and the start flag, leaves the room and disconnects. Scene 0
    /// loads only when _isChangeScene is true and the active scene is not the landscape main menu.
    /// </summary>
    public IEnumerator photonLeaveGame(bool _isChangeScene)
    {
        PhotonOnJoinedInstantiate.Instance.player1Active = false;
        PhotonOnJoinedInstantiate.Instance.player2Active = false;

        photonOnJoinedInstantiate.isStart = false;

        // odadan ayrilinsiglicek menuye geri donucek gibi islemler burda olmali//
        PhotonNetwork.LeaveRoom(true);
        // Disconnecting right after LeaveRoom drops the Photon connection completely rather than
        // returning to the lobby.
        PhotonNetwork.Disconnect();


        if (SceneManager.GetActiveScene().name != "MainMenu-Landscape-Responsive" & _isChangeScene)
        {
            SceneManager.LoadSceneAsync(0);
            yield return new WaitForSeconds(0.0001f);
        }
    }

    /// <summary>
    /// Hides every emoji element, then binds the local side's cannon sliders and emoji buttons.
    /// Each button's image, found at child(0).child(0), gets the local hero's non-balloon sprite
    /// for its index.
    /// </summary>
    public void FindUIObject()
    {
        emojiMasterButtonContent.SetActive(false);
        emojiMasterContent.SetActive(false);
        emojiShowObjectMaster.SetActive(false);

        emojiCientButtonContent.SetActive(false);
        emojiClientContent.SetActive(false);
        emojiShowObjectClient.SetActive(false);


        if (PhotonNetwork.isMasterClient)
        {
            PlayerSizeSlider = GameObject.Find("Player1CannonPowerSlider");
            PlayerForceSlider = GameObject.Find("Player1CannonSlider");

            emojiMasterButtonContent.SetActive(true);
            GameObject myPlayer = GameObject.FindGameObjectWithTag("Player1");
            for (int i = 0; i < emojiMasterContent.transform.childCount; i++)
            {
                // Button i shows emoji i, so the per-hero sprite arrays must be at least as long
                // as the child list.
                emojiMasterContent.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = FindHeroNameForEmoji(myPlayer.name, i + "", false);
            }
        }
        else
        {
            PlayerSizeSlider = GameObject.Find("Player2CannonPowerSlider");
            PlayerForceSlider = GameObject.Find("Player2CannonSlider");

            emojiCientButtonContent.SetActive(true);
            GameObject myPlayer = GameObject.FindGameObjectWithTag("Player2");
            for (int i = 0; i < emojiClientContent.transform.childCount; i++)
            {
                emojiClientContent.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = FindHeroNameForEmoji(myPlayer.name, i + "", false);
            }
        }
    }

    public void SelectEmojiContent()
    {
        // Only the local side's list toggles. Counter values 0, 1 and 2 give open, closed and
        // open.
        if (PhotonNetwork.isMasterClient)
        {
            if (emojiContentActive % 2 == 0)
            {
                emojiMasterContent.SetActive(true);
            }
            else
            {
                emojiMasterContent.SetActive(false);
            }
        }
        else
        {
            if (emojiContentActive % 2 == 0)
            {
                emojiClientContent.SetActive(true);
            }
            else
            {
                emojiClientContent.SetActive(false);
            }
        }
        emojiContentActive++;
    }
    /// <summary>
    /// Clamps negative healths to 0 on the shared player objects, then redraws the flagged sides'
    /// health sliders and ammo texts and shakes their ammo containers.
    /// </summary>
    public void SetUI(bool updatePlayer1, bool updatePlayer2)
    {
        // OYUN BITTIGINDE ELDE HEALTH DEGERI 0'DAN KUCUK OLABILIYOR //
        if (player1.currentHealth <= 0)
        {
            player1.currentHealth = 0;
        }

        if (player2.currentHealth <= 0)
        {
            player2.currentHealth = 0;
        }


        // OYUNCU1'E AIT KISIM // 
        if (updatePlayer1)
        {
            if (Player1HealthSlider == null)
            {
                // Found by name once; later calls reuse the stored reference.
                Player1HealthSlider = GameObject.Find("Player1Slider");
                Player1HealthSlider.GetComponent<Slider>().value = player1.currentHealth;
            }
            else
            {
                Player1HealthSlider.GetComponent<Slider>().value = player1.currentHealth;
            }
            player1BulletTotalCountText.text = player1.ammo.ToString();
            player1BulletCountContainer.GetComponent<AnimationForUI>().Shake();

            // Clearing the flag means the next refresh touches this side only after new
            // PLAYER1DATA arrives.
            isActivePlayer1 = false;
        }

        // OYUNCU2'E AIT KISIM // 
        if (updatePlayer2)
        {
            if (Player2HealthSlider == null)
            {
                Player2HealthSlider = GameObject.Find("Player2Slider");
                Player2HealthSlider.GetComponent<Slider>().value = player2.currentHealth;
            }
            else
            {
                Player2HealthSlider.GetComponent<Slider>().value = player2.currentHealth;
            }
            player2BulletTotalCountText.text = player2.ammo.ToString();
            player2BulletCountContainer.GetComponent<AnimationForUI>().Shake();


            isActivePlayer2 = false;
        }
    }

    /// <summary>
    /// Shows and animates the local player's bullet-size text; it writes a value only for type
    /// "Size" while the player's UI is visible. 100 shows "MAX" and 37 shows "37".
    /// </summary>
    public IEnumerator SetSliders(int changing_value, string type)
    {
        if (PhotonNetwork.isMasterClient)
        {
            cannon1BulletSizeText.transform.gameObject.SetActive(true);
            SceneUIAnimatorManager.Instance.PlayInAnimator(cannon1BulletSizeText.GetComponent<GUIAnimator.GAui>());

            if (type == "Size" && player1.UIVisible)
            {
                if (changing_value == 100)
                {
                    cannon1BulletSizeText.text = "MAX";

                }
                else
                {
                    cannon1BulletSizeText.text = changing_value + "";
                }
            }
        }
        else
        {

            cannon2BulletSizeText.transform.gameObject.SetActive(true);
            SceneUIAnimatorManager.Instance.PlayInAnimator(cannon2BulletSizeText.GetComponent<GUIAnimator.GAui>());

            if (type == "Size" && player2.UIVisible)
            {
                if (changing_value == 100)
                {
                    cannon2BulletSizeText.text = "MAX";

                }
                else
                {
                    cannon2BulletSizeText.text = changing_value + "";
                }
            }


        }
        // The closing wait of 0.05 × 40 = 2 seconds comes after all changes, so a caller yielding
        // on this coroutine resumes two seconds later.
        yield return new WaitForSeconds(0.05f * 40);

    }

    /// <summary>
    /// Publishes an emoji as the room property "1;index" from the master or "2;index" from the
    /// other client; the room-property callback turns it into the balloon display.
    /// </summary>
    public void HeroEmojiSetRoom(string index)
    {
        string _playerIndex;
        if (PhotonNetwork.isMasterClient)
        {
            _playerIndex = "1";
        }
        else
        {
            _playerIndex = "2";
        }
        ExitGames.Client.Photon.Hashtable newCustomProps = new ExitGames.Client.Photon.Hashtable();
        newCustomProps["EMOJI"] = _playerIndex + ";" + index;
        PhotonNetwork.room.SetCustomProperties(newCustomProps);
    }

    /// <summary>
    /// Shows the sender's balloon for two seconds. A "1" sender uses the master-side object and
    /// Player1's hero; any other sender uses the client side and Player2's hero.
    /// </summary>
    private IEnumerator HeroEmojiProcess(string[] _emoji)
    {

        GameObject myPlayer1 = GameObject.FindGameObjectWithTag("Player1");
        GameObject myPlayer2 = GameObject.FindGameObjectWithTag("Player2");

        if (_emoji[0] == "1")
        {
            emojiShowObjectMaster.SetActive(true);

            SceneUIAnimatorManager.Instance.PlayInAnimator(emojiShowObjectMaster.GetComponent<GUIAnimator.GAui>());
            emojiShowObjectMaster.GetComponent<Image>().sprite = FindHeroNameForEmoji(myPlayer1.name, _emoji[1], true);

            yield return new WaitForSeconds(2);
            emojiShowObjectMaster.SetActive(false);

        }
        else
        {
            emojiShowObjectClient.SetActive(true);
            SceneUIAnimatorManager.Instance.PlayInAnimator(emojiShowObjectClient.GetComponent<GUIAnimator.GAui>());
            emojiShowObjectClient.GetComponent<Image>().sprite = FindHeroNameForEmoji(myPlayer2.name, _emoji[1], true);

            yield return new WaitForSeconds(2);
            emojiShowObjectClient.SetActive(false);
        }
    }

    /// <summary>
    /// The hero type comes from substrings such as "hero_Turtle" in the GameObject name. An
    /// unmatched name returns null, leaving the image empty, and _index must be integer text within
    /// the chosen array.
    /// </summary>
    private Sprite FindHeroNameForEmoji(string _heroName, string _index, bool _isBallon)
    {
        if (_heroName.Contains("hero_Turtle"))
        {
            if (_isBallon)
            {
                return TurtleBallonEmoji[int.Parse(_index)];
            }
            else
            {
                return TurtleEmoji[int.Parse(_index)];
            }
        }
        else if (_heroName.Contains("hero_Penguin"))
        {
            if (_isBallon)
            {
                return PenguinBallonEmoji[int.Parse(_index)];
            }
            else
            {
                return PenguinEmoji[int.Parse(_index)];
            }
        }
        else if (_heroName.Contains("hero_Ostrich"))
        {
            if (_isBallon)
            {
                return OstrichBallonhEmoji[int.Parse(_index)];
            }
            else
            {
                return OstrichEmoji[int.Parse(_index)];
            }
        }
        else if (_heroName.Contains("hero_Monkey"))
        {
            if (_isBallon)
            {
                return MonkeyBallonEmoji[int.Parse(_index)];
            }
            else
            {
                return MonkeyEmoji[int.Parse(_index)];
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Draw result screen: dims the light and sets the draw text, hides the chest, adds LOSTGOLD
    /// and the loss/draw XP to the cached values, shows the finish canvas, then saves without the
    /// ad or leaving.
    /// </summary>
    public IEnumerator DRAWUI()
    {
        //WATCH BUTTON IN GOLD OR LittlePADDLE -> this system already controlled in showAdvertisement function //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) && PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            WatchButtonText.text = LanguageManager.Instance.lp2XText;
        }
        else
        {
            WatchButtonText.text = LanguageManager.Instance.gold2XText;
        }

        //GAME INFO IMAGES // Arka plandaki butun verileri reusable hale getireceg//
        LightObject.SetActive(false);
        StatusText.text = LanguageManager.Instance.statusDrawText;
        // Both branches hide the chest; outside a mode containing "1", the trophy panel is also
        // swapped for the space panel.
        if (PlayerPrefs.GetString("BATTLEMODE").Contains("1"))      //LITTLEPADDLE MODE//
        {
            ChestContainer.SetActive(false);
        }
        else
        {
            ChestContainer.SetActive(false);
            KupaObject.SetActive(false);
            SpaceKupaObject.SetActive(true);
        }

        // GOLD STATU  //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")) && !isTakeGold)
        {
            isTakeGold = true;
            // Example: cached gold "300" with LOSTGOLD 10 becomes "310", and GoldText shows "10".
            var _temp = int.Parse(PlayerPrefs.GetString("_GameManagerTempGOLD"));
            _temp = _temp + LOSTGOLD;
            GoldText.text = LOSTGOLD.ToString();
            PlayerPrefs.SetString("_GameManagerTempGOLD", _temp.ToString());
        }

        // EXPERIENCE STATU //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")))
        {
            PlayerValue _temp = JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA"));
            // No flag guards this step, so each DRAWUI run adds the XP to the cached data again.
            _temp.numberOfHeroNumber = _temp.numberOfHeroNumber + ExperienceLostAndDrawRate;
            XPText.text = ExperienceLostAndDrawRate.ToString();
            PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", JsonUtility.ToJson(_temp));
        }

        // UI ESIT ANIMASYON BASLIYOR //
        GAMEFINISCANVAS.SetActive(true);
        SceneUIAnimatorManager.Instance.PlayInAnimator(GAMEFINISCANVAS.transform.GetChild(0).GetComponent<GUIAnimator.GAui>());
        yield return new WaitForSeconds(0.00002f);
        // false saves the cached values to PlayFab but keeps them in PlayerPrefs, so the button
        // save later sends the same data.
        SaveGameDataforGameFinish(false);


    }

    /// <summary>
    /// Win result screen: lights up and sets the victory text, adds ADDGOLD, the league amount and
    /// the winning XP, and may award a chest from the scripted chest list. The canvas is shown
    /// inside the player-data block, so without cached player data, or on a second run, WINUI only
    /// saves.
    /// </summary>
    public IEnumerator WINUI()
    {
        // WATCH BUTTON IN GOLD OR LittlePADDLE //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) && PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            WatchButtonText.text = LanguageManager.Instance.lp2XText;
        }
        else
        {
            WatchButtonText.text = LanguageManager.Instance.gold2XText;
        }

        //GAME INFO IMAGES // Arka plandaki butun verileri reusable hale getireceg//
        LightObject.SetActive(true);
        StatusText.text = LanguageManager.Instance.statusVictoryText;
        if (!PlayerPrefs.GetString("BATTLEMODE").Contains("1"))      // KUPA CONTAINER AYARLARI NORMAL MODEYSE //
        {

            KupaObject.SetActive(false);
            SpaceKupaObject.SetActive(true);
        }


        // GOLD STATU  //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")) && !isTakeGold)
        {
            isTakeGold = true;
            var _temp = int.Parse(PlayerPrefs.GetString("_GameManagerTempGOLD"));
            // Example: cached gold "300" with ADDGOLD 80 becomes "380".
            _temp = _temp + ADDGOLD;
            GoldText.text = ADDGOLD.ToString();
            PlayerPrefs.SetString("_GameManagerTempGOLD", _temp.ToString());
        }

        // EXPERIENCE STATU //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")) && !isTakePlayerData)
        {
            isTakePlayerData = true;
            PlayerValue _temp = JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA"));

            int _myLeagueScore = int.Parse(_temp.myLeagueScore);         //Stringtir
            // Example: myLeagueScore "480" plus the stored 20 becomes "500"; in a mode without "1"
            // the stored 0 leaves it unchanged.
            _myLeagueScore = _myLeagueScore + PlayerPrefs.GetInt("addMyScoreForMyLeague");

            _temp.myLeagueScore = _myLeagueScore.ToString();
            _temp.numberOfHeroNumber = _temp.numberOfHeroNumber + ExperienceWinningRate;
            XPText.text = ExperienceWinningRate.ToString();
            KupaText.text = PlayerPrefs.GetInt("addMyScoreForMyLeague").ToString();

            // CHEST CHECK  //  
            bool _isContainChest = false;
            string _chestName = null;
            int _chestNumber = UnityEngine.Random.Range(0, 100); // chestin hangi tipte olacagini belirlemek icin atiliyor
            int _chestSpriteId = 0;

            Debug.Log("mychest1:" + _temp.myChest.Length);
            // Only the first myChest entry without "CHEST" in it receives a chest; _isContainChest
            // stops later entries from also getting one. myChest must not be null.
            for (int i = 0; i < _temp.myChest.Length; i++)
            {
                Debug.Log("mychest2:" + _temp.myChest[i]);
                if (!_temp.myChest[i].Contains("CHEST"))
                {
                    if (!_isContainChest)
                    {
                        _isContainChest = true;
                        Debug.Log("WINCHESTLISTINDEX:" + PlayerPrefs.GetString("WINCHESTLISTINDEX"));
                        // The chest type is the character of WINCHESTLIST at position
                        // WINCHESTLISTINDEX; both keys must be set, and the index must be integer
                        // text within the string.
                        string _chestIndex = (PlayerPrefs.GetString("WINCHESTLIST"))[int.Parse(PlayerPrefs.GetString("WINCHESTLISTINDEX"))] + "";

                        // Each letter maps to a stored chest name, a localized label and a sprite
                        // slot. Any other character is stored as is, with a null label and sprite
                        // 0.
                        switch (_chestIndex)
                        {
                            // per 8 chest item by index// oranlari degisecek bu onemli degil//
                            case "w": // WOODCHEST
                                _chestIndex = "WOODCHEST";
                                _chestName = LanguageManager.Instance.chestWoodText;
                                _chestSpriteId = 5;
                                break;
                            case "s":
                                _chestIndex = "SILVERCHEST";
                                _chestName = LanguageManager.Instance.chestSilverText;
                                _chestSpriteId = 4;
                                break;
                            case "g":
                                _chestIndex = "GOLDCHEST";
                                _chestName = LanguageManager.Instance.chestGoldText;
                                _chestSpriteId = 1;
                                break;
                            case "j":
                                _chestIndex = "JADECHEST";
                                _chestName = LanguageManager.Instance.chestJadeText;
                                _chestSpriteId = 2;
                                break;
                            case "c":
                                _chestIndex = "CRIMSONCHEST";
                                _chestName = LanguageManager.Instance.chestCrimsonText;
                                _chestSpriteId = 0;
                                break;
                            case "l":
                                _chestIndex = "LEGENDARYCHEST";
                                _chestName = LanguageManager.Instance.chestLegendaryText;
                                _chestSpriteId = 3;
                                break;

                        }

                        _temp.myChest[i] = _chestIndex;
                        // The index advances by one and wraps from 33 back to 0, so positions 0 to
                        // 33 are used and WINCHESTLIST needs at least 34 characters.
                        if (int.Parse(PlayerPrefs.GetString("WINCHESTLISTINDEX")) >= 33)
                        {
                            Debug.Log("WINCHESTLISTINDEX2:" + PlayerPrefs.GetString("WINCHESTLISTINDEX"));

                            PlayerPrefs.SetString("WINCHESTLISTINDEX", "0");
                        }
                        else
                        {
                            PlayerPrefs.SetString("WINCHESTLISTINDEX", (int.Parse(PlayerPrefs.GetString("WINCHESTLISTINDEX")) + 1).ToString());
                        }
                    }
                }
            }

            Debug.Log("mychest4:" + _temp);

            // With no free slot, the chest panel is hidden; the chest text and sprite below are
            // still set, using a null label and sprite 0.
            if (!_isContainChest)
            {
                ChestContainer.SetActive(false);
            }

            ChestText.text = _chestName + LanguageManager.Instance.chestText;
            ChestGameObject.GetComponent<Image>().sprite = ChestSprites[_chestSpriteId];


            // UI ESIT ANIMASYON BASLIYOR //
            GAMEFINISCANVAS.SetActive(true);
            SceneUIAnimatorManager.Instance.PlayInAnimator(GAMEFINISCANVAS.transform.GetChild(0).GetComponent<GUIAnimator.GAui>());

            // TEMP SAVE ID //
            PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", JsonUtility.ToJson(_temp));
            Debug.Log("*****SAVE PLAYER:" + JsonUtility.ToJson(_temp));
        }
        yield return new WaitForSeconds(0.00002f);
        SaveGameDataforGameFinish(false);


    }

    /// <summary>
    /// Loss result screen: dims the light and sets the defeat text, hides the chest, adds LOSTGOLD
    /// and the loss/draw XP, lowers the league score, shows the canvas, then saves without the ad
    /// or leaving.
    /// </summary>
    public IEnumerator LOSTUI()
    {
        // WATCH BUTTON IN GOLD OR LittlePADDLE //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) && PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            WatchButtonText.text = LanguageManager.Instance.lp2XText;
        }
        else
        {
            WatchButtonText.text = LanguageManager.Instance.gold2XText;
        }

        //GAME INFO IMAGES // 
        LightObject.SetActive(false);
        StatusText.text = LanguageManager.Instance.statusDefeatText;
        // KUPA CONTAINER AYARLARI NORMAL MODEYSE // 
        if (PlayerPrefs.GetString("BATTLEMODE").Contains("1"))      //LITTLEPADDLE MODE//
        {
            ChestContainer.SetActive(false);
        }
        else
        {
            ChestContainer.SetActive(false);
            KupaObject.SetActive(false);
            SpaceKupaObject.SetActive(true);
        }

        // GOLD STATU  //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")) && !isTakeGold)
        {
            isTakeGold = true;
            var _temp = int.Parse(PlayerPrefs.GetString("_GameManagerTempGOLD"));
            _temp = _temp + LOSTGOLD;
            GoldText.text = LOSTGOLD.ToString();
            PlayerPrefs.SetString("_GameManagerTempGOLD", _temp.ToString());
        }
        // EXPERIENCE STATU //
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")) && !isTakePlayerData)
        {
            isTakePlayerData = true;
            PlayerValue _temp = JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA"));

            int _myLeagueScore = int.Parse(_temp.myLeagueScore);         //Stringtir
            // Subtracts the amount LOST stored, which is 20 when BATTLEMODE contains "1" and 0
            // otherwise.
            _myLeagueScore = _myLeagueScore - PlayerPrefs.GetInt("addMyScoreForMyLeague");

            // Scores never go below zero: "15" minus 20 gives -5, which is stored as "0".
            if (_myLeagueScore <= 0)
                _temp.myLeagueScore = "0";
            else
                _temp.myLeagueScore = _myLeagueScore.ToString();

            _temp.numberOfHeroNumber = _temp.numberOfHeroNumber + ExperienceLostAndDrawRate;
            XPText.text = ExperienceLostAndDrawRate.ToString();
            PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", JsonUtility.ToJson(_temp));
        }


        // CHEST CHECK // DEFAULT FORMAT //WOODCHEST //
        ChestText.text = "-";
        // Loss screens show a dash and hide the chest image instead of showing a reward.
        ChestGameObject.GetComponent<Image>().enabled = false;


        // UI ESIT ANIMASYON BASLIYOR //
        GAMEFINISCANVAS.SetActive(true);
        SceneUIAnimatorManager.Instance.PlayInAnimator(GAMEFINISCANVAS.transform.GetChild(0).GetComponent<GUIAnimator.GAui>());
        yield return new WaitForSeconds(0.00002f);
        SaveGameDataforGameFinish(false);

    }

    /// <summary>
    /// true fetches PlayFab user data into the _GameManagerTemp* keys; a key missing from the
    /// response leaves the earlier cached value. false picks the result screen, with a draw first,
    /// then a win, else a loss.
    /// </summary>
    private void LoadGameDataforGameFinish(bool _isStart)
    {
        if (_isStart)
        {
            var request = new GetUserDataRequest
            {
                PlayFabId = PlayerPrefs.GetString("PlayfabID"),
            };
            PlayFabClientAPI.GetUserData(request,
                result =>
                {
                    Debug.Log("Got user data:");
                    if (result.Data != null && result.Data.ContainsKey("PLAYERDATA"))
                    {
                        Debug.Log("PLAYERDATA: " + result.Data["PLAYERDATA"].Value);
                        PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", result.Data["PLAYERDATA"].Value);
                    }
                    if (result.Data != null && result.Data.ContainsKey("GOLD"))
                    {
                        Debug.Log("GOLD: " + result.Data["GOLD"].Value);
                        PlayerPrefs.SetString("_GameManagerTempGOLD", result.Data["GOLD"].Value);
                    }
                    if (result.Data != null && result.Data.ContainsKey("DIAMOND"))
                    {
                        Debug.Log("DIAMOND: " + result.Data["DIAMOND"].Value);
                        PlayerPrefs.SetString("_GameManagerTempDIAMOND", result.Data["DIAMOND"].Value);
                    }
                },
                error =>
                {
                    Debug.Log("Got error retrieving user data:");
                    Debug.Log(error.GenerateErrorReport());
                    // A failed fetch replaces the general canvas with the error popup, whose retry
                    // button leaves the match.
                    ErrorPopUp(true);
                }
            );
        }
        else
        {
            if (isDraw)
            {
                StartCoroutine(DRAWUI());
            }
            else if (isWinner)
            {
                StartCoroutine(WINUI());
            }
            else
            {
                StartCoroutine(LOSTUI());
            }
        }
    }
    /// <summary>
    /// Reports the cached league score to the leaderboard stats and uploads the three cached keys.
    /// Only a button call (true) shows the ad and overlay, and after success clears the caches and
    /// leaves to the menu. The automatic false call after each result screen keeps them.
    /// </summary>
    public void SaveGameDataforGameFinish(bool _isClick)
    {
        if (_isClick)
        {
            // BUTTONDAN CAGRILIYOR BU TARAFTAN REKLAMI GOSTERIYORUZ //
            ShowAdvertisement();

            PREPARYCANVAS.SetActive(true);
            loadingText.text = LanguageManager.Instance.synchronizingDataText;
        }
        // Parses myLeagueScore from the cached player JSON, so that key must hold valid
        // PlayerValue JSON with integer text there.
        PlayFabPlayerStats.Instance.SaveStats(int.Parse(JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")).myLeagueScore));
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest
        {
            Data = new Dictionary<string, string>
            {
                {"PLAYERDATA", PlayerPrefs.GetString("_GameManagerTempPLAYERDATA") },
                {"GOLD", PlayerPrefs.GetString("_GameManagerTempGOLD") },
                {"DIAMOND", PlayerPrefs.GetString("_GameManagerTempDIAMOND") }
            }
        }, result =>
        {
            if (_isClick)
            {
                Debug.Log("Successfully updated user data");
                PlayerPrefs.DeleteKey("_GameManagerTempPLAYERDATA");
                PlayerPrefs.DeleteKey("_GameManagerTempGOLD");
                PlayerPrefs.DeleteKey("_GameManagerTempDIAMOND");
                PlayerPrefs.DeleteKey("addMyScoreForMyLeague");
                PlayerPrefs.DeleteKey("WATCHEDREWARDVIDEO");
                StartCoroutine(photonLeaveGame(true));
            }
        }, error =>
        {
            Debug.Log("Got error setting user data MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
            if (_isClick)
            {
                // Hiding the overlay after a failed button save lets the player press the button
                // again.
                PREPARYCANVAS.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Destroys the previous obstacles, then creates one object per entry with a non-empty name,
    /// loading it from Resources by that name and giving it the stored position, zero rotation and
    /// stored scale.
    /// </summary>
    public void CreateObstableMap(string _obstacleData)
    {
        // gelen map verisini ve random obstcaleverisini degiskene cekiyoruz //
        if (string.IsNullOrEmpty(_obstacleData))
        {
            return;
        }
        // The data is a JSON array of ObstacleData, read through JsonHelper.
        ObstacleData[] obstacleData = JsonHelper.FromJson<ObstacleData>(_obstacleData);

        //onceki obstacleleri destroy ediyoruz //
        for (int i = 0; i < obstacleLists.Length; i++)
        {
            if (obstacleLists[i] != null)
            {
                Destroy(obstacleLists[i]);
            }
        }


        // map olusturma //
        for (int i = 0; i < obstacleData.Length; i++)
        {
            // obscatle olusturma ve isimlendirme data tipi ile objeyi store edip belli degerini degistirip olusturma //
            if (!string.IsNullOrEmpty(obstacleData[i].obstacleName))
            {
                obstacleLists[i] = Instantiate(Resources.Load(obstacleData[i].obstacleName), obstacleData[i].transformPos, Quaternion.Euler(0, 0, 0)) as GameObject;
                obstacleLists[i].transform.localScale = obstacleData[i].transformScale;

            }

        }

    }
    private bool isFirstRun = true;
    /// <summary>
    /// Loads the prefab named "map" plus the index, so "3" loads "map3", and parents it under the
    /// SceneObjects object.
    /// </summary>
    public void CreateMap(string _mapIndex)
    {
        GameObject ParentObject = GameObject.Find("SceneObjects");
        mapSelected = Instantiate(Resources.Load("map" + _mapIndex)) as GameObject;
        mapSelected.transform.SetParent(ParentObject.transform);
    }

    /// <summary>
    /// Clears the ready and reward-video keys and runs the loss screen. LOSTUI runs synchronously
    /// up to its first yield, so the loss adjustments reach the cached PlayerPrefs values during
    /// quit.
    /// </summary>
    private void OnApplicationQuit()
    {

        PlayerPrefs.DeleteKey("PLAYER1READY");
        PlayerPrefs.DeleteKey("PLAYER2READY");
        PlayerPrefs.DeleteKey("WATCHEDREWARDVIDEO");
        StartCoroutine(LOSTUI());
    }

    public void GameEndRewardedVideo()
    {
        // Hands off to the ads script's rewarded video with true.
        googleMobileAdsScript.ShowRewardBasedVideo(true);
    }

    public void ShowAdvertisement()
    {
        // A ShowAds value of "1", or an empty one, shows the interstitial. Any other value skips
        // the ad once and becomes "1", so "0" skips this time and shows the ad on the next call.
        if (PlayerPrefs.GetString("ShowAds").Contains("1") || string.IsNullOrEmpty(PlayerPrefs.GetString("ShowAds")))
        {
            googleMobileAdsScript.ShowInterstitial();
        }
        else
        {
            PlayerPrefs.SetString("ShowAds", "1");
        }
    }

    /// <summary>
    /// Does nothing when failed is false. Otherwise it clears the general canvas, fills the error
    /// prefab's texts, places a copy on the canvas whose retry button leaves the match, and
    /// animates it in.
    /// </summary>
    public void ErrorPopUp(bool failed)
    {
        if (failed)
        {

            DestroyGeneralCanvas();
            // The texts go onto the prefab before it is instantiated, so the copy carries them.
            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().titleText.text = LanguageManager.Instance.titleErrorText;
            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().errorMessageText.text = LanguageManager.Instance.messageErrorText;
            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().retryText.text = LanguageManager.Instance.buttonErrorText;
            GameObject tempConnectionError = Instantiate(ServerConnectionERROR, GeneralCanvas.transform, false);
            tempConnectionError.GetComponent<ErrorPopUpCanvasContainer>().retryButton.onClick.AddListener(() => photonLeaveGameInButton());
            SceneUIAnimatorManager.Instance.PlayInAnimator(tempConnectionError.GetComponent<GUIAnimator.GAui>());
        }
    }

    private void DestroyGeneralCanvas()
    {
        // Destroy waits until the end of the frame, so removing children while iterating over the
        // transform does not change the loop.
        foreach (Transform child in GeneralCanvas.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
