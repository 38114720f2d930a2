/*
 * Runs a single-player match against a computer-controlled opponent. On load it fetches the
 * player's saved records from PlayFab, lays out the map and obstacles, spawns both heroes with
 * their cannons and ammo piles, and dresses the user's hero in equipped items before a loading bar
 * hands over to play. ProcessHeroData parses the hero, item and skill records, applies stat
 * bonuses, and stores the results in PLAYERDATA and SKILLSDATAVALUE for WarManagerAI. When
 * GameFinished sees a side at zero health it picks win, loss or draw, updates gold, experience,
 * league score and chests in temporary PlayerPrefs keys, shows the result canvas and writes the
 * values back to PlayFab. A per-frame connection check shows an error popup while offline and
 * leaves the scene once the connection returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Lexic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



/// <summary>
/// Other scripts reach the scene's manager through the static Instance, which Awake sets. The
/// object must also carry a NameGenerator and a RoomTimerAI component, because Start and
/// gameStarter fetch both with GetComponent.
/// </summary>
public class GameManagerAI : MonoBehaviour
{
    /// <summary>
    /// Holds every user data record from the last GetUserData reply, keyed by record name.
    /// ProcessHeroData resolves the hero, skill and item keys against it, and a missing key throws
    /// into that method's catch.
    /// </summary>
    private Dictionary<string, UserDataRecord> DATA = new Dictionary<string, UserDataRecord>();
    /// <summary>
    /// Holds the names of the worn items that are not cannons, three at most. A fourth such item
    /// runs past the array, and the catch in ProcessHeroData turns that into the error popup.
    /// </summary>
    private string[] ITEMSNAME = new string[3];
    /// <summary>
    /// Collects every item instance ItemGiydirme attaches to the user's hero, including the extra
    /// eyebrow and mustache pieces that come with the beards.
    /// </summary>
    public List<GameObject> ItemListesi = new List<GameObject>();
    /// <summary>
    /// gameStarter sets this when the loading bar completes and GameFinished clears it on entry, so
    /// the finish logic runs at most once per match.
    /// </summary>
    public bool gamestarted;
    /// <summary>
    /// LoadGameDataforGameFinish(false) reads isWinner and isDraw to choose the result screen; when
    /// both are false it shows the loss screen.
    /// </summary>
    public bool isWinner = false;
    bool isDraw = false;

    Dictionary<string, float> Player1_AI_Scene_skill_and_Item_Data = new Dictionary<string, float>();
    Dictionary<string, float> Player2_AI_Scene_skill_and_Item_Data = new Dictionary<string, float>();
    /// <summary>
    /// Sets the horizontal gap between a hero and its cannon. The user's cannon is placed 8 units
    /// to the right of spawnPoint[0] and the AI's cannon 8 units to the left of spawnPoint[1].
    /// </summary>
    private float connonCharacterDistanceX = 8f;
    /// <summary>
    /// Awake fills this with the stored MainSCORE text, and CreatePlayer parses it as an integer to
    /// pick the bot level.
    /// </summary>
    private string player1Stats;
    /// <summary>
    /// Once set, later calls to LoadGameDataforGameFinish(false) return at once, so the result
    /// coroutine and its reward changes run a single time.
    /// </summary>
    private bool gameFinish = false;

    [Header("Realtime Light Objesi")] public Light directionalLight;


    [Header("VERILERI ESITLEME CANVAS")] public GameObject PREPARYCANVAS;

    public Slider loadingSlider;

    public Text loadingText;

    [Header("Cannonlarin Onundeki Engel Noktalari")]
    public GameObject[] criticalObstacleSpawnPoint;

    [Header("Oyunda Randomsal Olusturulacak Engel Noktalari")]
    public GameObject[] obstacleSpawnPoint;

    [Header("YENI YAPIDA -> Oyunda Randomsal Olusturulacak Engel Noktalari")]
    public GameObject[] TotalObstacleSpawnPoint;

    public GameObject mapSelected;

    /// <summary>
    /// Holds the instances built by CreateObstableMap, slot for slot with the twelve-entry obstacle
    /// data array. CreateObstableMap destroys any instances left from an earlier build before
    /// refilling.
    /// </summary>
    [Header("OBSTACLE DATA OBJECTS")] public GameObject[] obstacleLists = new GameObject[12];

    public GameObject Player1HealthSlider;

    public GameObject Player2HealthSlider;

    public GameObject Player1SizeSlider;

    public GameObject Player1ForceSlider;

    public GameObject Player2SizeSlider;

    public GameObject Player2ForceSlider;

    /// <summary>
    /// Awake assigns this, so with two managers in a scene the one that woke last is the one other
    /// scripts reach.
    /// </summary>
    public static GameManagerAI Instance;

    string selectedHero;
    string selectedCannon;

    /// <summary>
    /// Starts as the hero's JSON record from DATA. ProcessHeroData rewrites it with the health,
    /// damage and ammo bonuses applied, and CreatePlayer parses it again.
    /// </summary>
    public string PLAYERDATA;
    /// <summary>
    /// Holds the worn non-cannon item names joined by ';' with no leading separator, for example
    /// "item_CowboyHat;item_VikingBeard". ItemGiydirme splits it again to dress the hero.
    /// </summary>
    string ITEMSNAMEVALUE;
    /// <summary>
    /// Holds the resolved skill record values joined with a leading ';'. It starts as null and each
    /// step appends ";" plus a value, so skills A and B give ";A;B".
    /// </summary>
    public string SKILLSDATAVALUE;
    public string[] SKILLSDATA;
    string[] ITEMSDATA;

    [Header("Player1Name Text")] public Text Player1NameText;

    [Header("Player2Name Text")] public Text Player2NameText;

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

    public bool IsActive;
    public string SkillName;
    public Sprite sprite;
    public float coolDown;
    public float lifeTime;
    public float ammoChange;
    public float healAmount;
    public float healFrequency;
    public float effectDuration;
    public float damageAmount;
    public float damageFrequency;
    public float proLongAmmount;

    public int multi_adeti;
    public string skillData;
    public string itemData;
    public int random_for_hero;
    [SerializeField] private Transform[] spawnPoint;
    [SerializeField] private GameObject[] heroes;
    [SerializeField] private GameObject[] cannons;
    [SerializeField] private GameObject[] AIcannons;
    [SerializeField] private GameObject[] obstacles;
    /// <summary>
    /// Awake builds both dictionaries. hero_dict keys must match the stored selectedHero value, and
    /// cannon_dict keys must match cannon item names, or the lookups in CreatePlayer throw.
    /// </summary>
    private Dictionary<string, GameObject> hero_dict;
    private Dictionary<string, GameObject> cannon_dict;

    [SerializeField] private Sprite[] kusEmojiler;
    [SerializeField] private Sprite[] kaplumbagaEmojiler;
    [SerializeField] private Sprite[] maymunEmojiler;
    [SerializeField] private Sprite[] penguenEmojiler;
    /// <summary>
    /// Maps a character name ("Penguin", "Bird", "Monkey", "Turtle") to its emoji sprites. Awake
    /// fills it from the four serialized arrays.
    /// </summary>
    public Dictionary<string, Sprite[]> emojiDict;

    [Header("Tum Ammo Pack Materyalleri")] public Texture2D[] AmmoPackMonkey;

    public Texture2D[] AmmoPackOstrich;

    public Texture2D[] AmmoPackPenguin;

    public Texture2D[] AmmoPackTurtle;

    /// <summary>
    /// Maps a character name to its ammo pile textures, with the Ostrich pack stored under "Bird".
    /// CreatePlayer uses element 0 of the matching array on each ammo pile.
    /// </summary>
    public Dictionary<string, Texture2D[]> AmmoTextureDict;

    /// <summary>
    /// Sets the vertical offset of both cannons from the user's spawn height. At 0, both cannons
    /// sit at spawnPoint[0]'s height.
    /// </summary>
    private float connonCharacterDistanceY = 0f;

    /// <summary>
    /// CreatePlayer assigns these four at spawn time. They are hidden in the inspector because any
    /// value set there is replaced.
    /// </summary>
    [HideInInspector] public GameObject UserPlayer;
    [HideInInspector] public GameObject UserCannon;
    [HideInInspector] public GameObject AIPlayer;
    [HideInInspector] public GameObject AICannon;

    [SerializeField] public GameObject[] CephaneYigini;
    [HideInInspector] public GameObject UserAmmo;

    public GameObject AIAmmo;
    public GameObject deneme;

    GoogleMobileAdsScript googleMobileAdsScript;

    /// <summary>
    /// Gold added on a win. Awake doubles it when the Gold2x preference holds any text.
    /// </summary>
    [Header("Odada KAZANAN OYUNCUYA VERILECEK GOLD DEGERI")]
    public int ADDGOLD_var;

    /// <summary>
    /// Gold added on a loss or draw. Awake doubles it under the same Gold2x condition as the win
    /// amount.
    /// </summary>
    [Header("Odada KAYBEDEN OYUNCUYA VERILECEK GOLD DEGERI")]
    public int LOSTGOLD;

    [Header("Light Object")]
    public GameObject LightObject;

    [Header("Status Text")]
    public Text StatusText;

    [Header("Chest Container")]
    public GameObject ChestContainer;

    [Header("Kupa Container")]
    public GameObject KupaObject;

    [Header("SpaceKupa Container Object")]
    public GameObject SpaceKupaObject;

    [Header("Gold Text")]
    public Text GoldText;

    [Header("XP Text")]
    public Text XPText;

    [Header("Kupa Text")]
    public Text KupaText;

    [Header("Chest Text")]
    public Text ChestText;

    [Header("Chest Sprites")]
    public Sprite[] ChestSprites;

    [Header("Chest Gameobject")]
    public GameObject ChestGameObject;

    /// <summary>
    /// WINUI adds this value unchanged to numberOfHeroNumber and shows it as the experience gained.
    /// </summary>
    [Header(
        "Odada KAZANAN OYUNCUYA VERILECEK EXPERIENCE ORANI -> KARSILASILAN RAKIBE GORE KAZANILAN LIG PUANI ILE CARPILICAKTIR")]
    public int ExperienceWinningRate;

    /// <summary>
    /// DRAWUI and LOSTUI add this value to numberOfHeroNumber and show it as the experience gained.
    /// </summary>
    [Header("Odada Kaybeden veya Beraberlikte OYUNCUYA VERILECEK EXPERIENCE ORANI")]
    public int ExperienceLostAndDrawRate;



    [Header("**************GAME FINISH CANVAS****************")]
    public GameObject GAMEFINISCANVAS;

    [Header("Watch Object Button")] public Button WatchButton;

    [Header("WatchButton Text")] public Text WatchButtonText;

    [Header("SKILL canvas for Bad Gambe")] public GameObject skillCanvasForBadGambe;

    [Header("Zar Spritlari Bad Gambe icin")]
    public Sprite[] zarSprite;

    /// <summary>
    /// The NameGenerator on this GameObject. Start picks its name source, and CreatePlayer takes
    /// the opponent's display name from it.
    /// </summary>
    private NameGenerator namegen;

    [Header("Genel Responsive Canvas")] public GameObject GeneralCanvas;

    [Header("internet gittiginde gosterilecek prefab")]
    public GameObject ServerConnectionERROR;

    /// <summary>
    /// Set while the device reports no connection, so Update reacts only to the change into and out
    /// of the offline state, not on every frame.
    /// </summary>
    private bool InternetCheckFlag = false;

    /// <summary>
    /// Sets up the scene before play. The PlayFab request here is asynchronous, so the dictionaries
    /// built further down are in place before its reply leads to CreatePlayer.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        // The preparation canvas covers the scene until gameStarter hides it at the end of the
        // loading bar.
        PREPARYCANVAS.SetActive(true);
        selectedHero = PlayerPrefs.GetString("selectedHero");
        // Serves as the default cannon. ProcessHeroData replaces it when an equipped item's name
        // contains "Cannon".
        selectedCannon = "Cannon1";
        LOADPLAYERDATA();

        player1Stats = PlayerPrefs.GetString("MainSCORE");


        // Finds the sliders by object name at runtime, which overwrites any references assigned in
        // the inspector.
        Player1HealthSlider = GameObject.Find("Player1Slider");
        Player2HealthSlider = GameObject.Find("Player2Slider");
        Player1SizeSlider = GameObject.Find("Player1CannonPowerSlider");
        Player1ForceSlider = GameObject.Find("Player1CannonSlider");
        
        
        Player2SizeSlider = GameObject.Find("Player2CannonPowerSlider");
        Player2ForceSlider = GameObject.Find("Player2CannonSlider");
        
        // Builds the map and obstacles now, so they exist before the heroes and cannons are
        // spawned.
        CreateSceneObjectsInLocal();

        emojiDict = new Dictionary<string, Sprite[]>()
        {
            {"Penguin", penguenEmojiler},
            {"Bird", kusEmojiler},
            {"Monkey", maymunEmojiler},
            {"Turtle", kaplumbagaEmojiler}
        };

        AmmoTextureDict = new Dictionary<string, Texture2D[]>()
        {
            {"Monkey", AmmoPackMonkey},
            {"Bird", AmmoPackOstrich},
            {"Penguin", AmmoPackPenguin},
            {"Turtle", AmmoPackTurtle}
        };

        // The heroes array order must be Penguin, Ostrich, Monkey, Turtle for these keys.
        // CreatePlayer also picks the AI hero from the same array by index.
        hero_dict = new Dictionary<string, GameObject>()
        {
            {"hero_Penguin", heroes[0]},
            {"hero_Ostrich", heroes[1]},
            {"hero_Monkey", heroes[2]},
            {"hero_Turtle", heroes[3]}
        };

        // The cannons array must hold at least three entries in Cannon1 to Cannon3 order.
        cannon_dict = new Dictionary<string, GameObject>()
        {
            {"Cannon1", cannons[0]},
            {"Cannon2", cannons[1]},
            {"Cannon3", cannons[2]}
        };

        // With Gold2x stored, an inspector value of 50 becomes 100; with it empty or missing, the
        // value is kept.
        ADDGOLD_var = !string.IsNullOrEmpty(PlayerPrefs.GetString("Gold2x"))
            ? ADDGOLD_var * 2
            : ADDGOLD_var;

        LOSTGOLD = !string.IsNullOrEmpty(PlayerPrefs.GetString("Gold2x"))
            ? LOSTGOLD * 2
            : LOSTGOLD;

        // A GameObject named GoogleMobileAds with a GoogleMobileAdsScript must exist in the scene,
        // or this line throws and the rest of Awake is skipped.
        googleMobileAdsScript = GameObject.Find("GoogleMobileAds").GetComponent<GoogleMobileAdsScript>();
        SpaceKupaObject.SetActive(false);
        // The watch button shows the 2x-league-points text only when an ad preference is stored
        // and BATTLEMODE contains "1"; otherwise it shows the 2x-gold text. The result coroutines
        // repeat the same choice.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) &&
            PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            WatchButtonText.text = LanguageManager.Instance.lp2XText;
        }
        else
        {
            WatchButtonText.text = LanguageManager.Instance.gold2XText;
        }
    }

    /// <summary>
    /// Picks the opponent's name source, preloads an interstitial ad, and caches the server's
    /// currency and player records for the end-of-match rewards.
    /// </summary>
    private void Start()
    {
        string[] generators =
        {
            "Lexic.CelticMaleNames", "Lexic.DemonFemaleNames", "Lexic.DemonMaleNames", "Lexic.FantasyFemaleNames",
            "Lexic.FantasyFemaleNames2", "Lexic.FantasyMaleNames", "Lexic.FantasyMaleNames2", "Lexic.KingNames"
        };
        namegen = gameObject.GetComponent<NameGenerator>();
        // The int overload of Random.Range excludes its upper bound, so Range(0, 8) yields an
        // index from 0 to 7 and any of the eight sources can be chosen.
        namegen.namesSourceClass = generators[UnityEngine.Random.Range(0, generators.Length)];
        namegen.RandomNameGenerator();

        googleMobileAdsScript.RequestInterstitial();

        // Passing true only fetches and caches PLAYERDATA, GOLD and DIAMOND in temporary
        // PlayerPrefs keys, so the finish screens and ADDGOLD/ADDDIAMOND build on the server
        // values.
        LoadGameDataforGameFinish(true);
    }
    
    /// <summary>
    /// Polls the connection state every frame. The popup appears only on the change to offline, and
    /// the recovery on the change back.
    /// </summary>
    private void Update()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            

            // The popup is raised only on the first offline frame. The loading text is blanked so
            // no stale progress shows behind it.
            if (!InternetCheckFlag)
            {
                ErrorPopUp(true);
                loadingText.text = " ";
            }
            InternetCheckFlag = true;
        }
        else
        {
            // Runs once when the connection returns: the flag is cleared first, so following
            // frames do nothing more.
            if (InternetCheckFlag)
            {
                InternetCheckFlag = false;
                ErrorPopUp(false);
                
                // Tutorial scenes restart by reloading themselves. Other scenes cover the screen
                // with the syncing message and leave for the first scene through LeaveGame.
                if (SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
                {
                    SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
                }
                else
                {
                    
                    PREPARYCANVAS.SetActive(true);
                    loadingText.text = LanguageManager.Instance.synchronizingDataText;
                    StartCoroutine(LeaveGame());

                }
            }
        }
    }
    
    /// <summary>
    /// Only the true case does anything. It clears the general canvas, sets the localized texts,
    /// and shows a popup whose retry button reloads the player data. Passing false leaves the
    /// screen unchanged.
    /// </summary>
    private void ErrorPopUp(bool failed)
    {
        if (failed)
        {
            DestroyGeneralCanvas();
            // The texts are written on the ServerConnectionERROR prefab reference before it is
            // instantiated, so the new copy carries them.
            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().titleText.text =
                LanguageManager.Instance.titleErrorText;
            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().errorMessageText.text =
                LanguageManager.Instance.messageErrorText;
            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().retryText.text =
                LanguageManager.Instance.buttonErrorText;

            var popup = Instantiate(ServerConnectionERROR, GeneralCanvas.transform, false);
            // Retry only calls LOADPLAYERDATA again. The popup itself is not removed here.
            popup.GetComponent<ErrorPopUpCanvasContainer>().retryButton.onClick.AddListener(() => { LOADPLAYERDATA(); });
            SceneUIAnimatorManager.Instance.PlayInAnimator(popup.GetComponent<GUIAnimator.GAui>());
        }
    }

    /// <summary>
    /// Removes every child of the general canvas. Destroy takes effect at the end of the frame, so
    /// looping over the children while destroying them does not disturb the iteration.
    /// </summary>
    private void DestroyGeneralCanvas()
    {
        foreach (Transform child in GeneralCanvas.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Requests every user data key for the stored PlayFab ID, because Keys is null. A reply with
    /// data goes to ProcessHeroData, and an error shows the connection popup. A reply whose Data is
    /// null does nothing further.
    /// </summary>
    void LOADPLAYERDATA()
    {
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = PlayerPrefs.GetString("PlayfabID"),
            Keys = null
        }, result =>
        {
            Debug.Log("Got user data for GameManagerAI");
            if (result.Data != null)
            {
                DATA = result.Data;
                ProcessHeroData();
            }
        }, error =>
        {
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.GenerateErrorReport());
            ErrorPopUp(true);
        });
    }

    /// <summary>
    /// Removes item attachments from a hero. It checks the four rig points ItemGiydirme attaches to
    /// and destroys each child whose name contains "item".
    /// </summary>
    void ItemSpawnObjectDestroy(GameObject _player1)
    {
        foreach (Transform child in _player1.GetComponent<AIHeroManager>().headRigPoint)
        {
            if (child.name.Contains("item"))
            {
                Destroy(child.gameObject);
            }
        }

        foreach (Transform child in _player1.GetComponent<AIHeroManager>().JawRigPoint)
        {
            if (child.gameObject.name.Contains("item"))
            {
                Destroy(child.gameObject);
            }
        }

        foreach (Transform child in _player1.GetComponent<AIHeroManager>().spine4RigPoint)
        {
            if (child.gameObject.name.Contains("item"))
            {
                Destroy(child.gameObject);
            }
        }

        foreach (Transform child in _player1.GetComponent<AIHeroManager>().spine1RigPoint)
        {
            if (child.gameObject.name.Contains("item"))
            {
                Destroy(child.gameObject);
            }
        }
    }


    /// <summary>
    /// Turns the hero's PlayFab records into match data. It resolves item and skill references,
    /// applies stat bonuses to the hero JSON, starts WarManagerAI's value setup, and then spawns
    /// the players. Any exception shows the connection popup instead.
    /// </summary>
    void ProcessHeroData()
    {
        // These local totals collect each equipped item's health, damage and ammo stats as the
        // items are parsed.
        float statHealth = 0;
        float statDamage = 0;
        int statAmmo = 0;


        try
        {
            if (DATA != null)
            {
                // The hero record must exist under the selectedHero key. Otherwise the indexer
                // throws and the catch shows the popup.
                PLAYERDATA = DATA[selectedHero].Value;


                // Skill and item lists are ';'-separated records under keys built from the hero
                // name. A missing key leaves null, and the matching loop below is skipped.
                SKILLSDATA = DATA.ContainsKey("SKILLSDATA_" + selectedHero)
                    ? DATA["SKILLSDATA_" + selectedHero].Value.Split(new[] {';'})
                    : null;

                ITEMSDATA = DATA.ContainsKey("ITEMSDATA_" + selectedHero)
                    ? DATA["ITEMSDATA_" + selectedHero].Value.Split(new[] {';'})
                    : null;

                    if (ITEMSDATA != null)
                    {
                        int a = 0;
                        // The loop starts at index 1, so the first ';' segment is never resolved.
                        for (var i = 1; i < ITEMSDATA.Length; i++)
                        {
                            // Cuts each segment down to a DATA key by dropping everything up to
                            // and including the first space, plus the final character. For "0
                            // abc,", IndexOf gives 1, so start = 2 and length = 6 - 2 - 1 = 3,
                            // which leaves "abc".
                            var itemValueFirst = ITEMSDATA[i].IndexOf(' ');
                            itemValueFirst += 1;
                            ITEMSDATA[i] = ITEMSDATA[i].Substring(itemValueFirst, ITEMSDATA[i].Length - itemValueFirst - 1);
                            // The extracted text is itself a DATA key whose value is the item's
                            // JSON. The segment is replaced by that JSON before it is parsed.
                            ITEMSDATA[i] = DATA[ITEMSDATA[i]].Value;
                            ItemValue itemvalue = JsonUtility.FromJson<ItemValue>(ITEMSDATA[i]);
                            statHealth += itemvalue.statsHealth;
                            statDamage += itemvalue.statsDamage;
                            statAmmo += itemvalue.statsAmmo;
                            // An item whose name contains "Cannon" sets the cannon to spawn; if
                            // several do, the last one wins. Every other item is recorded as
                            // wearable and counted with a.
                            if (itemvalue.ItemName.Contains("Cannon"))
                            {
                                selectedCannon = itemvalue.ItemName;
                            }
                            else
                            {
                                ITEMSNAME[a] = itemvalue.ItemName;
                                // Joins the names with ';' only between entries, so the first name
                                // is stored without a separator.
                                if (string.IsNullOrEmpty(ITEMSNAMEVALUE))
                                {
                                    ITEMSNAMEVALUE += ITEMSNAME[a];
                                }
                                else
                                {
                                    ITEMSNAMEVALUE += ";" + ITEMSNAME[a];
                                }

                                a++;
                            }
                        }
                    }

                    if (SKILLSDATA != null)
                    {
                        // Skill segments are trimmed the same way as item segments and resolved
                        // through DATA. Their values are then appended to SKILLSDATAVALUE.
                        for (var i = 1; i < SKILLSDATA.Length; i++)
                        {
                            var skillValueFirst = SKILLSDATA[i].IndexOf(' ');
                            skillValueFirst += 1;
                            SKILLSDATA[i] = SKILLSDATA[i].Substring(skillValueFirst, SKILLSDATA[i].Length - skillValueFirst - 1);
                                SKILLSDATA[i] = DATA[SKILLSDATA[i]].Value;

                            SKILLSDATAVALUE = SKILLSDATAVALUE + ";" + SKILLSDATA[i];
                        }
                    }

                print("------------------------------");
                print(DATA[selectedHero]);
                print(PLAYERDATA);
                print("00000000000000000000000000000000");
                print(SKILLSDATA);
                print("=============================");
                print(SKILLSDATAVALUE);
                print("00000000000000000000000000000000");
                print("*******************************");


                // Applies the hero's own stat fields, not the item totals above: health grows by
                // five per statHealth point, damage by half a point per statDamage point, and ammo
                // by five per statAmmo point.
                PlayerValue pLAYERDATA = JsonUtility.FromJson<PlayerValue>(PLAYERDATA);

                // With playerHealth 100 and statHealth 4, health becomes 120, and current health
                // starts at that full value.
                pLAYERDATA.playerHealth += (pLAYERDATA.statHealth * 5);
                pLAYERDATA.currentHealth = pLAYERDATA.playerHealth;

                // With default_bullet_damage 10 and statDamage 3, damage becomes 11.5.
                pLAYERDATA.default_bullet_damage += pLAYERDATA.statDamage/2f;
                
                
                // Tutorial scenes get a flat 400 extra ammo instead of the stat-based bonus.
                if (SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
                {
                    pLAYERDATA.ammo += 400;
                }
                else
                {
                    pLAYERDATA.ammo += (pLAYERDATA.statAmmo * 5);  
                }
                // ammoAtStart keeps the boosted ammo as the starting amount.
                pLAYERDATA.ammoAtStart = pLAYERDATA.ammo;


                // The adjusted record is written back as JSON before WarManagerAI's coroutine
                // starts.
                PLAYERDATA = JsonUtility.ToJson(pLAYERDATA);

                StartCoroutine(WarManagerAI.Instance.PlayerUser_Value_atamalari());
            }


            // Player spawning runs after the hero data has been processed. If processing throws
            // first, the catch shows the popup and no players are spawned.
            StartCoroutine(CreatePlayer());
        }
        catch (Exception e)
        {
            Debug.LogError("hero data process error -> " + e);
            ErrorPopUp(true);
        }
    }

    /// <summary>
    /// Starts the loading bar, then attaches each worn item to the user's hero. The rig point
    /// depends on the item: head items go on the head, beards on the jaw, neck items on spine4, and
    /// belts and axes on spine1. Size and position are then adjusted per character.
    /// </summary>
    void ItemGiydirme()
    {
        // The loading bar starts before the early return, so play begins even when no items are
        // worn.
        StartCoroutine(gameStarter());

        if (string.IsNullOrEmpty(ITEMSNAMEVALUE))
        {
            return;
        }

        GameObject player1;
        // CreatePlayer put the Player1 tag on a child of the hero, so this finds that child and
        // its AIHeroManager rig points.
        player1 = GameObject.FindGameObjectWithTag("Player1");

        string[] itemnamevalues = ITEMSNAMEVALUE.Split(new[] {';'});
        // The character key is taken from the hero object's name and forms the suffix of every
        // item resource name.
        string character = null;
        //giyilen itemler
        if (UserPlayer.name.Contains("Turtle"))
        {
            character = "hero_Turtle";
        }
        else if (UserPlayer.name.Contains("Penguin"))
        {
            character = "hero_Penguin";
        }
        else if (UserPlayer.name.Contains("Ostrich"))
        {
            character = "hero_Ostrich";
        }
        else if (UserPlayer.name.Contains("Monkey"))
        {
            character = "hero_Monkey";
        }

        for (int i = 0; i < itemnamevalues.Length; i++)
        {
            Debug.Log("*******************item1->" + itemnamevalues[i]);


            // Empty names, as produced by an empty segment between separators, are skipped.
            if (!string.IsNullOrEmpty(itemnamevalues[i]))
            {
                if (itemnamevalues[i].Contains("item_CowboyHat") ||
                    itemnamevalues[i].Contains("item_ImamCap") ||
                    itemnamevalues[i].Contains("item_IndianHat") ||
                    itemnamevalues[i].Contains("item_MexicanHat") ||
                    itemnamevalues[i].Contains("item_PirateEyePatch") ||
                    itemnamevalues[i].Contains("item_PirateHat") ||
                    itemnamevalues[i].Contains("item_RowdyEyebrow") ||
                    itemnamevalues[i].Contains("item_RowdyHat") ||
                    itemnamevalues[i].Contains("item_SoldierGlass") ||
                    itemnamevalues[i].Contains("item_SoldierHelmet") ||
                    itemnamevalues[i].Contains("item_StreamerHead") ||
                    itemnamevalues[i].Contains("item_StreamerMic") ||
                    itemnamevalues[i].Contains("item_VikingHelmet") ||
                    itemnamevalues[i].Contains("item_WizardGlass") ||
                    itemnamevalues[i].Contains("item_WizardHat")
                )
                {
                    // Resource names combine item and character, for example
                    // "item_CowboyHat_hero_Turtle". Each item spawns at the rig point facing 270
                    // degrees around Y.
                    GameObject instantiated_item =
                        Instantiate(Resources.Load(itemnamevalues[i] + "_" + character),
                            player1.GetComponent<AIHeroManager>().headRigPoint.position,
                            Quaternion.Euler(0f, 270f, 0f)) as GameObject;
                    // SetParent keeps the world position, so the local position, scale and
                    // rotation set below are relative to the rig point.
                    instantiated_item.transform.SetParent(player1.GetComponent<AIHeroManager>().headRigPoint);
                    ItemListesi.Add(instantiated_item);
                    // Monkey items mostly use a scale of 0.07. The pirate hat and eye patch are
                    // much smaller, and the rowdy hat gets its own position, scale and tilt.
                    if (character.Contains("Monkey"))
                    {
                        if (itemnamevalues[i].Contains("item_PirateHat"))
                        {
                            instantiated_item.transform.localScale = new Vector3(0.0058f, 0.0058f, 0.0058f);
                        }
                        else if (itemnamevalues[i].Contains("item_RowdyHat"))
                        {
                            instantiated_item.transform.localPosition = new Vector3(0.463f, -0.316f, 0.012f);
                            instantiated_item.transform.localScale = new Vector3(0.067f, 0.067f, 0.067f);
                            instantiated_item.transform.localRotation = Quaternion.Euler(-47.061f, 89.94801f, -1.165f);
                        }
                        else if (itemnamevalues[i].Contains("item_PirateEyePatch"))
                        {
                            instantiated_item.transform.localScale = new Vector3(0.006f, 0.006f, 0.006f);
                        }
                        else
                        {
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                    }

                    else if (character.Contains("Ostrich"))
                    {
                        // For the Ostrich, only the soldier helmet gets a position offset and a
                        // slightly larger scale; the other items use 0.07.
                        if (itemnamevalues[i].Contains("item_SoldierHelmet"))
                        {
                            instantiated_item.transform.localPosition = new Vector3(-0.031f, 0.025f, 0.001f);
                            instantiated_item.transform.localScale = new Vector3(0.075f, 0.075f, 0.075f);
                        }
                        else if (itemnamevalues[i].Contains("item_WizardGlass"))
                        {
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                        else
                        {
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                    }
                    else if (character.Contains("Turtle"))
                    {
                        // For the Turtle, the Indian hat gets a small position offset; the other
                        // head items use the default scale.
                        if (itemnamevalues[i].Contains("item_IndianHat"))
                        {
                            instantiated_item.transform.localPosition = new Vector3(0.009f, -0.007f, 0f);
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                        else
                        {
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                    }
                    else if (character.Contains("Penguin"))
                    {
                        // For the Penguin, the rowdy hat and rowdy eyebrow get their own
                        // positions; all Penguin head items use a scale of 0.07.
                        if (itemnamevalues[i].Contains("item_RowdyHat"))
                        {
                            instantiated_item.transform.localPosition = new Vector3(-0.1145f, 0.0978f, 0.0113f);
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                        else if (itemnamevalues[i].Contains("item_RowdyEyebrow"))
                        {
                            instantiated_item.transform.localPosition = new Vector3(-0.0506f, 0.0157f, 0f);
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                        else
                        {
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                    }
                    else
                    {
                        instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                    }
                }
                else if (itemnamevalues[i].Contains("item_ImamBeard") || itemnamevalues[i].Contains("item_VikingBeard"))
                {
                    // Beards attach to the jaw rig point at a uniform 0.07 scale.
                    GameObject instantiated_item =
                        Instantiate(Resources.Load(itemnamevalues[i] + "_" + character),
                            player1.GetComponent<AIHeroManager>().JawRigPoint.position,
                            Quaternion.Euler(0f, 270f, 0f)) as GameObject;

                    instantiated_item.transform.SetParent(player1.GetComponent<AIHeroManager>().JawRigPoint);
                    instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                    ItemListesi.Add(instantiated_item);

                    // The Imam beard also spawns a matching eyebrow piece on the head rig point,
                    // which is tracked in ItemListesi like any other item.
                    if (itemnamevalues[i].Contains("item_ImamBeard"))
                    {
                        GameObject instantiatedEyeBroweImamBeard =
                            Instantiate(Resources.Load("item_ImamEyebrow_" + character),
                                player1.GetComponent<AIHeroManager>().headRigPoint.position,
                                Quaternion.Euler(0f, 270f, 0f)) as GameObject;
                        instantiatedEyeBroweImamBeard.transform.SetParent(player1.GetComponent<AIHeroManager>()
                            .headRigPoint);
                        instantiatedEyeBroweImamBeard.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        ItemListesi.Add(instantiatedEyeBroweImamBeard);
                    }

                    // The Viking beard also spawns a mustache piece on the head rig point.
                    if (itemnamevalues[i].Contains("item_VikingBeard"))
                    {
                        GameObject instantiatedMoustacheVikingBeard =
                            Instantiate(Resources.Load("item_VikingMustache_" + character),
                                player1.GetComponent<AIHeroManager>().headRigPoint.position,
                                Quaternion.Euler(0f, 270f, 0f)) as GameObject;
                        instantiatedMoustacheVikingBeard.transform.SetParent(player1.GetComponent<AIHeroManager>()
                            .headRigPoint);
                        instantiatedMoustacheVikingBeard.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        ItemListesi.Add(instantiatedMoustacheVikingBeard);
                    }
                }
                else if (itemnamevalues[i].Contains("item_CowboyNeck") ||
                         itemnamevalues[i].Contains("item_IndianNeckless") ||
                         itemnamevalues[i].Contains("item_SoldierName") ||
                         itemnamevalues[i].Contains("item_StreamerNeckless") ||
                         itemnamevalues[i].Contains("item_MexicanScarf"))
                {
                    // Neck items attach to spine4. Only the Turtle's streamer necklace gets a
                    // position offset.
                    GameObject instantiated_item =
                        Instantiate(Resources.Load(itemnamevalues[i] + "_" + character),
                            player1.GetComponent<AIHeroManager>().spine4RigPoint.position,
                            Quaternion.Euler(0f, 270f, 0f)) as GameObject;
                    instantiated_item.transform.SetParent(player1.GetComponent<AIHeroManager>().spine4RigPoint);
                    ItemListesi.Add(instantiated_item);
                    if (character.Contains("Turtle"))
                    {
                        if (itemnamevalues[i].Contains("item_StreamerNeckless"))
                        {
                            instantiated_item.transform.localPosition = new Vector3(0.044f, -0.006f, 0f);
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                        else
                        {
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                    }
                    else
                    {
                        instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                    }
                }
                else if (itemnamevalues[i].Contains("item_CowboyBelt") ||
                         itemnamevalues[i].Contains("item_ImamBelt") ||
                         itemnamevalues[i].Contains("item_IndianAxe") ||
                         itemnamevalues[i].Contains("item_MexicanBelt") ||
                         itemnamevalues[i].Contains("item_PirateAxe") ||
                         itemnamevalues[i].Contains("item_RowdyBelt") ||
                         itemnamevalues[i].Contains("item_ImamBelt") ||
                         itemnamevalues[i].Contains("item_VikingAxe") ||
                         itemnamevalues[i].Contains("item_WizardBelt")
                        )
                {
                    // Belts and axes attach to spine1. Only the rowdy belt on the Penguin and on
                    // the Monkey gets a position offset.
                    GameObject instantiated_item =
                        Instantiate(Resources.Load(itemnamevalues[i] + "_" + character),
                            player1.GetComponent<AIHeroManager>().spine1RigPoint.position,
                            Quaternion.Euler(0f, 270f, 0f)) as GameObject;
                    instantiated_item.transform.SetParent(player1.GetComponent<AIHeroManager>().spine1RigPoint);
                    ItemListesi.Add(instantiated_item);

                    if (character.Contains("Penguin"))
                    {
                        if (itemnamevalues[i].Contains("item_RowdyBelt"))
                        {
                            instantiated_item.transform.localPosition = new Vector3(0f, 0.001f, -0.025f);
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                        else
                        {
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                    }
                    else if (character.Contains("Monkey"))
                    {
                        if (itemnamevalues[i].Contains("item_RowdyBelt"))
                        {
                            instantiated_item.transform.localPosition = new Vector3(0f, 0.011f, -0.007f);
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                        else
                        {
                            instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                        }
                    }
                    else
                    {
                        instantiated_item.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns both sides after a short wait. The user gets the selected hero and cannon on the
    /// left; the AI gets a random hero and cannon, mirrored on the right. The method also places
    /// both ammo piles, tags the heroes for lookups, sets the bot level from the user's score, and
    /// then dresses the user's hero.
    /// </summary>
    IEnumerator CreatePlayer()
    {
        Player1NameText.text = PlayerPrefs.GetString("DisplayName");
        // The AI's display name comes from the generator source chosen in Start.
        Player2NameText.text = namegen.GetNextRandomName();

        yield return new WaitForSeconds(0.1f);
        print("SELECTED HEROOOOO : " + PlayerPrefs.GetString("selectedHero"));
        // hero_dict throws if the stored selectedHero is not one of its four keys.
        UserPlayer = Instantiate(hero_dict[selectedHero], spawnPoint[0].position, Quaternion.Euler(0f, 90, 0f));

        // The Turtle's ammo pile sits lower and is smaller than the others, and its box collider
        // is resized to match.
        if (UserPlayer.name.Contains("Turtle"))
        {
            UserAmmo = Instantiate(CephaneYigini[0],
                new Vector3(-43, 3.5f, spawnPoint[0].position.z - 5),
                Quaternion.Euler(0f, 90, 0f));
            UserAmmo.transform.localScale = new Vector3(0, 7, 10);
            UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 2, 1.5f);
        }
        else
        {
            UserAmmo = Instantiate(CephaneYigini[0],
                new Vector3(-42, 5, spawnPoint[0].position.z - 5),
                Quaternion.Euler(0f, 90, 0f));
            UserAmmo.transform.localScale = new Vector3(0, 10, 14);
        }

        // The pile gets the Cephanelik tag and the CephanelikPlayer name so other scripts can find
        // it.
        UserAmmo.tag = "Cephanelik";
        UserAmmo.name ="CephanelikPlayer";

        UserCannon = Instantiate(cannon_dict[selectedCannon],
            new Vector3(spawnPoint[0].position.x + connonCharacterDistanceX,
                spawnPoint[0].position.y + connonCharacterDistanceY, spawnPoint[0].position.z),
            Quaternion.Euler(0f, 90, 0f));
        // turretSagda is false for the user's cannon and true for the AI's, matching their left
        // and right placement.
        UserCannon.GetComponent<AITurretManager>().turretSagda = false;


        // The Player1 tag goes on a different child depending on the hero model's hierarchy. Hero
        // names that match none of these branches get no tag, and ItemGiydirme would then find no
        // Player1 object.
        if (UserPlayer.name.Contains("Monkey"))
        {
            UserPlayer.transform.GetChild(0).tag = "Player1";
            UserAmmo.GetComponent<Renderer>().material.mainTexture = AmmoTextureDict["Monkey"][0];
        }
        else if (UserPlayer.name.Contains("Ostrich1"))
        {
            UserPlayer.transform.GetChild(0).GetChild(0).tag = "Player1";
            UserAmmo.GetComponent<Renderer>().material.mainTexture = AmmoTextureDict["Bird"][0];
        }
        else if (UserPlayer.name.Contains("Penguin"))
        {
            UserPlayer.transform.GetChild(1).GetChild(0).tag = "Player1";
            UserAmmo.GetComponent<Renderer>().material.mainTexture = AmmoTextureDict["Penguin"][0];
        }
        else if (UserPlayer.name.Contains("Turtle"))
        {
            UserPlayer.transform.GetChild(2).GetChild(0).tag = "Player1";
            UserAmmo.GetComponent<Renderer>().material.mainTexture = AmmoTextureDict["Turtle"][0];
        }


        // Random.Range(0, 4) yields 0 to 3, so any of the four heroes can be the opponent,
        // including the user's own hero.
        random_for_hero = UnityEngine.Random.Range(0, 4);
        print("SECILEN INTEGER : " + random_for_hero + " secilen hero : " + heroes[random_for_hero].name);
        AIPlayer = Instantiate(heroes[random_for_hero], spawnPoint[1].position, Quaternion.Euler(0f, -90, 0f));
        // Flipping the sign of the X scale mirrors the AI hero so it faces the user.
        AIPlayer.transform.localScale = new Vector3(AIPlayer.transform.localScale.x * -1, AIPlayer.transform.localScale.y,
            AIPlayer.transform.localScale.z);

        // The AI cannon index is 0, 1 or 2, since the upper bound is excluded. The AIcannons array
        // therefore needs three entries.
        int selectedCanon = UnityEngine.Random.Range(0, 3);
        // The AI cannon's height and depth come from spawnPoint[0], so both cannons stand level on
        // the same depth line.
        AICannon = Instantiate(AIcannons[selectedCanon],
            new Vector3(spawnPoint[1].position.x - connonCharacterDistanceX,
                spawnPoint[0].position.y + connonCharacterDistanceY, spawnPoint[0].position.z),
            Quaternion.Euler(0f, 270, 0f));
        AICannon.GetComponent<AITurretManager>().turretSagda = true;

        PlayerValue pLAYERDATA_user_leauge = JsonUtility.FromJson<PlayerValue>(PLAYERDATA);
        // The bot level falls as the user's score rises: below 300 it is 4, below 750 it is 3,
        // below 2100 it is 2, and otherwise 1. A score of 800, for example, gives level 2.
        if (int.Parse(player1Stats) < 300)
        {
            AICannon.transform.GetChild(2).GetComponent<AIPlayerManager>().BotLevel = 4;
        }
        else if (int.Parse(player1Stats) < 750)
        {
            AICannon.transform.GetChild(2).GetComponent<AIPlayerManager>().BotLevel = 3;
        }
        else if (int.Parse(player1Stats) < 2100)
        {
            AICannon.transform.GetChild(2).GetComponent<AIPlayerManager>().BotLevel = 2;
        }
        else
        {
            AICannon.transform.GetChild(2).GetComponent<AIPlayerManager>().BotLevel = 1;
        }


        // The AI's ammo pile mirrors the user's at positive X, with the same Turtle-specific
        // height and scale.
        if (AIPlayer.name.Contains("Turtle"))
        {
            AIAmmo = Instantiate(CephaneYigini[0],
                new Vector3(43, 3.5f, spawnPoint[0].position.z - 5),
                Quaternion.Euler(0f, 290, 0f));
            AIAmmo.transform.localScale = new Vector3(0, 7, 10);
        }
        else
        {
            AIAmmo = Instantiate(CephaneYigini[0],
                new Vector3(42, 5, spawnPoint[0].position.z - 5),
                Quaternion.Euler(0f, 290, 0f));
            AIAmmo.transform.localScale = new Vector3(0, 10, 14);
        }

        // The AI hero is tagged PlayerAI on the same per-model child path used for the user's
        // hero.
        if (AIPlayer.name.Contains("Monkey"))
        {
            AIPlayer.transform.GetChild(0).tag = "PlayerAI";
            AIAmmo.GetComponent<Renderer>().material.mainTexture = AmmoTextureDict["Monkey"][0];
        }
        else if (AIPlayer.name.Contains("Ostrich1"))
        {
            AIPlayer.transform.GetChild(0).GetChild(0).tag = "PlayerAI";
            AIAmmo.GetComponent<Renderer>().material.mainTexture = AmmoTextureDict["Bird"][0];
        }
        else if (AIPlayer.name.Contains("Penguin"))
        {
            AIPlayer.transform.GetChild(1).GetChild(0).tag = "PlayerAI";
            AIAmmo.GetComponent<Renderer>().material.mainTexture = AmmoTextureDict["Penguin"][0];
        }
        else if (AIPlayer.name.Contains("Turtle"))
        {
            AIPlayer.transform.GetChild(2).GetChild(0).tag = "PlayerAI";
            AIAmmo.GetComponent<Renderer>().material.mainTexture = AmmoTextureDict["Turtle"][0];
        }
        //Aktif itemleri giydiriliyor
        ItemGiydirme();
    }


    /// <summary>
    /// Shows the bullet-size label with its entry animation. For type "Size" the label reads "MAX"
    /// at exactly 100 and otherwise the number itself. Other types only show the label without
    /// changing its text. The two-second wait at the end runs nothing after it.
    /// </summary>
    public IEnumerator SetSliders(int changing_value, string type)
    {
        cannon1BulletSizeText.transform.gameObject.SetActive(true);
        SceneUIAnimatorManager.Instance.PlayInAnimator(cannon1BulletSizeText.GetComponent<GUIAnimator.GAui>());

        if (type == "Size")
        {
            if (changing_value == 100)
            {
                cannon1BulletSizeText.text = "MAX";
                
            }
            else
            {
                cannon1BulletSizeText.text = changing_value.ToString();
            }
        }

        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// Refreshes the ammo counter for each flagged side from WarManagerAI's current values and
    /// shakes that counter's container.
    /// </summary>
    public void AmmoUI(bool hero1, bool hero2)
    {
        if (hero1)
        {
            player1BulletTotalCountText.text = WarManagerAI.Instance.playerUser_Value.ammo.ToString();
            player1BulletCountContainer.GetComponent<AnimationForUI>().Shake();
        }

        if (hero2)
        {
            player2BulletTotalCountText.text = WarManagerAI.Instance.playerAI_Value.ammo.ToString();
            player2BulletCountContainer.GetComponent<AnimationForUI>().Shake();
        }
    }

    /// <summary>
    /// Places the middle piece and random obstacles directly in the scene. Outside the Tutorial it
    /// spends a budget of 0 to 3 obstacles[2] pieces and 2 to 3 obstacles[1] pieces across the
    /// critical points, then across the normal points.
    /// </summary>
    public void CreateSceneObjects()
    {
        //Critical
        GameObject instantiatedcirciltrerrainpages = Instantiate(obstacles[0], new Vector3(0, 0f, 0f),
            Quaternion.Euler(0f, 0f, 0f));
        if (!SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
        {
            // Both budgets exclude their upper bound. ObstacleDEKey is 0 to 3, and ObstacleKey is
            // 2 or 3.
            int ObstacleDEKey = UnityEngine.Random.Range(0, 4);
            int ObstacleKey = UnityEngine.Random.Range(2, 4);
            int carpan = 0;
            int ObjeSayisi=3;
            int renderSonu=0;
            
            for (int i = 0; i < criticalObstacleSpawnPoint.Length; i++)
            {
                // Each critical point has an 80% chance to count toward carpan. Placing only while
                // carpan < 3 allows at most two critical placements.
                int ilkrandom = UnityEngine.Random.Range(0, 100);
                if (ilkrandom < 80)
                {
                    carpan += 1;
                    if (carpan < ObjeSayisi)
                    {
                        // The target point is drawn at random, so the same point can be used more
                        // than once.
                        int deKey = UnityEngine.Random.Range(0, criticalObstacleSpawnPoint.Length);
                        bool Flag = false;
                        // An obstacles[2] piece takes priority. An obstacles[1] piece is placed on
                        // that pass only when no obstacles[2] piece was, so each pass places at
                        // most one obstacle.
                        if (ObstacleDEKey > 0)
                        {
                            ObstacleDEKey--;
                            GameObject instantiatedDE = Instantiate(obstacles[2],
                                criticalObstacleSpawnPoint[deKey].transform.position,
                                Quaternion.Euler(0f, 0f, 0f));
                            instantiatedDE.name = instantiatedDE.name + renderSonu.ToString();
                            instantiatedDE.transform.localScale = new Vector3(UnityEngine.Random.Range(4, 6), UnityEngine.Random.Range(3, 5),
                                4);

                            Flag = true;
                            renderSonu++;
                        }

                        if (ObstacleKey > 0 && Flag == false)
                        {
                            ObstacleKey--;
                            GameObject instantiated = Instantiate(obstacles[1],
                                criticalObstacleSpawnPoint[deKey].transform.position,
                                Quaternion.Euler(0f, 0f, 0f));
                            instantiated.name = instantiated.name + renderSonu.ToString();
                            instantiated.transform.localScale = new Vector3(UnityEngine.Random.Range(6, 10), UnityEngine.Random.Range(4, 8),
                                4);
                            renderSonu++;
                        }
                    }
                }
            }

            //Normal
            for (int i = 0; i < obstacleSpawnPoint.Length; i++)
            {
                // Normal points use whatever budget remains after the critical pass. Each pass
                // places at most one piece, again at a randomly drawn point.
                int deKey = UnityEngine.Random.Range(0, obstacleSpawnPoint.Length);
                bool Flag = false;
                if (ObstacleDEKey > 0)
                {
                    ObstacleDEKey--;
                    GameObject instantiatedDE = Instantiate(obstacles[2],
                        obstacleSpawnPoint[deKey].transform.position,
                        Quaternion.Euler(0f, 0f, 0f));
                    instantiatedDE.name = instantiatedDE.name + renderSonu.ToString();
                    instantiatedDE.transform.localScale = new Vector3(UnityEngine.Random.Range(4, 6), UnityEngine.Random.Range(3, 5),
                        4);

                    Flag = true;
                    renderSonu++;
                }

                if (ObstacleKey > 0 && Flag == false)
                {
                    ObstacleKey--;
                    GameObject instantiated = Instantiate(obstacles[1],
                        obstacleSpawnPoint[deKey].transform.position,
                        Quaternion.Euler(0f, 0f, 0f));
                    instantiated.name = instantiated.name + renderSonu.ToString();
                    instantiated.transform.localScale = new Vector3(UnityEngine.Random.Range(6, 10), UnityEngine.Random.Range(4, 8),
                        4);
                    renderSonu++;
                }
            }
        }
    }

    /// <summary>
    /// Plans the obstacle layout as data, stores it in PlayerPrefs, then builds the map and
    /// obstacles from that stored copy. Spawn points are split into a first half (indices below 16)
    /// and a second half, and each half has a cap on how many obstacles it may hold.
    /// </summary>
    public void CreateSceneObjectsInLocal()
    {
        // The middle obstacle is loaded from Resources and always placed at the origin, including
        // in the Tutorial.
        GameObject instantiatedcirciltrerrainpages = (GameObject) Instantiate(Resources.Load("MiddleObstacle_Local"),new Vector3(0, 0f, 0f),
            Quaternion.Euler(0f, 0f, 0f));

        
        // At most one DE obstacle (0 or 1), two or three normal ones, so 2 to 4 in total.
        int ObstacleDEKey = UnityEngine.Random.Range(0,2);
        int ObstacleKey = UnityEngine.Random.Range(2, 4);
        int carpan = 0;
        int ObjeSayisi = 3;
        int ObjeSayisiPlus = ObstacleDEKey + ObstacleKey;
        ObstacleData[] ObstacleDataContainers = new ObstacleData[12];
        int indexOfObstacleContainerDatas = -1;

        // The total is split between the halves, with the odd one going to the second half. A
        // total of 3, for example, gives 1 to the first half and 2 to the second.
        int randomDivideTwoPoint_TOP = ((ObjeSayisiPlus) / 2);
        int randomDivideTwoPoint_BOT = (ObjeSayisiPlus) - randomDivideTwoPoint_TOP;
        
        int ObstacleObjectDatas_TOP = 0;
        int ObstacleObjectDatas_BOT = 0;
        // Each flag allows one DE placement from the first half's critical path and one from its
        // normal path.
        bool located1 = false;
        bool located2 = false;
        List<Transform> Critical_1 = new List<Transform>();
        List<Transform> Normal_1 = new List<Transform>();
        List<Transform> Critical_2 = new List<Transform>();
        List<Transform> Normal_2 = new List<Transform>();

        // Points are sorted by name into critical and normal lists for each half. A name
        // containing neither word is placed in no list.
        for (int i = 0; i < TotalObstacleSpawnPoint.Length; i++)
        {
            if (i < 16)
            {
                if (TotalObstacleSpawnPoint[i].name.Contains("critical"))
                {
                    Critical_1.Add(TotalObstacleSpawnPoint[i].transform);
                }

                if (TotalObstacleSpawnPoint[i].name.Contains("normal"))
                {
                    Normal_1.Add(TotalObstacleSpawnPoint[i].transform);
                }
            }
            else
            {
                if (TotalObstacleSpawnPoint[i].name.Contains("critical"))
                {
                    Critical_2.Add(TotalObstacleSpawnPoint[i].transform);
                }

                if (TotalObstacleSpawnPoint[i].name.Contains("normal"))
                {
                    Normal_2.Add(TotalObstacleSpawnPoint[i].transform);
                }
            }
        }


        try
        {
            // In the Tutorial nothing is planned, so an empty data array is stored and no
            // obstacles are built.
            if (!SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
            {
                for (int i = 0; i < TotalObstacleSpawnPoint.Length; i++)
                {
                    int ilkrandom = UnityEngine.Random.Range(0, 100);


                    if (i < 16)
                    {
                        // On a critical point, the 80% roll and the shared carpan counter allow at
                        // most three critical triggers across both halves.
                        if (ilkrandom < 80 && TotalObstacleSpawnPoint[i].name.Contains("critical") &&
                            carpan < ObjeSayisi)
                        {
                            carpan += 1;
                            int DeObstacleLocation = UnityEngine.Random.Range(0, Critical_1.Count);
                            int ObstacleLocation = UnityEngine.Random.Range(0, Normal_1.Count);
                            
                           int LocationChooser = UnityEngine.Random.Range(0,2);
                            
                            // The DE obstacle always lands on a random critical position and the
                            // normal obstacle on a random normal position, whichever kind of point
                            // triggered the step.
                            if (ObstacleDEKey > 0 && ObstacleObjectDatas_TOP < randomDivideTwoPoint_TOP && !located1)
                            {
                                located1 = true;
                                ObstacleDEKey--;
                                ObstacleObjectDatas_TOP++;
                                indexOfObstacleContainerDatas++;
                                ObstacleDataContainers[indexOfObstacleContainerDatas] = new ObstacleData
                                {
                                    obstacleName =
                                        "ObstacleDE_Local",
                                    isIndestructibleObstacle = true,
                                    transformPos = Critical_1[DeObstacleLocation].transform.position,
                                    transformScale = new Vector3(UnityEngine.Random.Range(4, 6),
                                        UnityEngine.Random.Range(3, 5),
                                        5)
                                };

                                // The chosen position is removed from its list so later draws
                                // cannot reuse it.
                                Critical_1.Remove(Critical_1[DeObstacleLocation]);
                            }

                            if (ObstacleKey > 0 && ObstacleObjectDatas_TOP < randomDivideTwoPoint_TOP)
                            {
                                ObstacleKey--;
                                ObstacleObjectDatas_TOP++;
                                indexOfObstacleContainerDatas++;
                                ObstacleDataContainers[indexOfObstacleContainerDatas] = new ObstacleData
                                {
                                    obstacleName =
                                        "Obstacle_Local",
                                    isIndestructibleObstacle = false,
                                    transformPos = Normal_1[ObstacleLocation].transform.position,
                                    transformScale = new Vector3(UnityEngine.Random.Range(6, 10),
                                        UnityEngine.Random.Range(4, 8),
                                        5)
                                };

                                Normal_1.Remove(Normal_1[ObstacleLocation]);
                            }
                        }

                        // Normal points trigger without a roll or the carpan cap. They are still
                        // bound by the budgets and the first half's cap.
                        if (TotalObstacleSpawnPoint[i].name.Contains("normal"))
                        {
                            int DeObstacleLocation = UnityEngine.Random.Range(0, Critical_1.Count);
                            int ObstacleLocation = UnityEngine.Random.Range(0, Normal_1.Count);
                            
                           int LocationChooser = UnityEngine.Random.Range(0,2);

                            if (ObstacleDEKey > 0 && ObstacleObjectDatas_TOP < randomDivideTwoPoint_TOP && !located2)
                            {
                                located2 = true;
                                ObstacleDEKey--;
                                ObstacleObjectDatas_TOP++;
                                indexOfObstacleContainerDatas++;
                                ObstacleDataContainers[indexOfObstacleContainerDatas] = new ObstacleData
                                {
                                    obstacleName =
                                        "ObstacleDE_Local",
                                    isIndestructibleObstacle = true,
                                    transformPos = Critical_1[DeObstacleLocation].transform.position,
                                    transformScale = new Vector3(UnityEngine.Random.Range(4, 6),
                                        UnityEngine.Random.Range(3, 5),
                                        5)
                                };

                                Critical_1.Remove(Critical_1[DeObstacleLocation]);
                            }

                            if (ObstacleKey > 0 && ObstacleObjectDatas_TOP < randomDivideTwoPoint_TOP)
                            {
                                ObstacleKey--;
                                ObstacleObjectDatas_TOP++;
                                indexOfObstacleContainerDatas++;
                                ObstacleDataContainers[indexOfObstacleContainerDatas] = new ObstacleData
                                {
                                    obstacleName =
                                        "Obstacle_Local",
                                    isIndestructibleObstacle = false,
                                    transformPos = Normal_1[ObstacleLocation].transform.position,
                                    transformScale = new Vector3(UnityEngine.Random.Range(6, 10),
                                        UnityEngine.Random.Range(4, 8),
                                        5)
                                };

                                Normal_1.Remove(Normal_1[ObstacleLocation]);
                            }
                        }
                    }
                    else
                    {
                        // The second half mirrors the first with its own lists and cap, but
                        // without the located flags.
                        if (ilkrandom < 80 && TotalObstacleSpawnPoint[i].name.Contains("critical") &&
                            carpan < ObjeSayisi)
                        {
                            carpan += 1;
                            int DeObstacleLocation = UnityEngine.Random.Range(0, Critical_2.Count);
                            int ObstacleLocation = UnityEngine.Random.Range(0, Normal_2.Count);
                            
                           int LocationChooser = UnityEngine.Random.Range(0,1);
                            
                            
                            if (ObstacleDEKey > 0 && ObstacleObjectDatas_BOT < randomDivideTwoPoint_BOT)
                            {
                                ObstacleDEKey--;
                                ObstacleObjectDatas_BOT++;
                                indexOfObstacleContainerDatas++;
                                ObstacleDataContainers[indexOfObstacleContainerDatas] = new ObstacleData
                                {
                                    obstacleName =
                                        "ObstacleDE_Local",
                                    isIndestructibleObstacle = true,
                                    transformPos = Critical_2[DeObstacleLocation].transform.position,
                                    transformScale = new Vector3(UnityEngine.Random.Range(4, 6),
                                        UnityEngine.Random.Range(3, 5),
                                        5)
                                };

                                Critical_2.Remove(Critical_2[DeObstacleLocation]);
                            }

                            if (ObstacleKey > 0 && ObstacleObjectDatas_BOT < randomDivideTwoPoint_BOT)
                            {
                                ObstacleKey--;
                                ObstacleObjectDatas_BOT++;
                                indexOfObstacleContainerDatas++;
                                ObstacleDataContainers[indexOfObstacleContainerDatas] = new ObstacleData
                                {
                                    obstacleName =
                                        "Obstacle_Local",
                                    isIndestructibleObstacle = false,
                                    transformPos = Normal_2[ObstacleLocation].transform.position,
                                    transformScale = new Vector3(UnityEngine.Random.Range(6, 10),
                                        UnityEngine.Random.Range(4, 8),
                                        5)
                                };

                                Normal_2.Remove(Normal_2[ObstacleLocation]);
                            }
                        }

                        if (TotalObstacleSpawnPoint[i].name.Contains("normal"))
                        {
                            int DeObstacleLocation = UnityEngine.Random.Range(0, Critical_2.Count);
                            int ObstacleLocation = UnityEngine.Random.Range(0, Normal_2.Count);
                            
                           int LocationChooser = UnityEngine.Random.Range(0,1);

                            if (ObstacleDEKey > 0 && ObstacleObjectDatas_BOT < randomDivideTwoPoint_BOT)
                            {
                                ObstacleDEKey--;
                                ObstacleObjectDatas_BOT++;
                                indexOfObstacleContainerDatas++;
                                ObstacleDataContainers[indexOfObstacleContainerDatas] = new ObstacleData
                                {
                                    obstacleName =
                                        "ObstacleDE_Local",
                                    isIndestructibleObstacle = true,
                                    transformPos = Critical_2[DeObstacleLocation].transform.position,
                                    transformScale = new Vector3(UnityEngine.Random.Range(4, 6),
                                        UnityEngine.Random.Range(3, 5),
                                        5)
                                };

                                Critical_2.Remove(Critical_2[DeObstacleLocation]);
                            }

                            if (ObstacleKey > 0 && ObstacleObjectDatas_BOT < randomDivideTwoPoint_BOT)
                            {
                                ObstacleKey--;
                                ObstacleObjectDatas_BOT++;
                                indexOfObstacleContainerDatas++;
                                ObstacleDataContainers[indexOfObstacleContainerDatas] = new ObstacleData
                                {
                                    obstacleName =
                                        "Obstacle_Local",
                                    isIndestructibleObstacle = false,
                                    transformPos = Normal_2[ObstacleLocation].transform.position,
                                    transformScale = new Vector3(UnityEngine.Random.Range(6, 10),
                                        UnityEngine.Random.Range(4, 8),
                                        5)
                                };

                                Normal_2.Remove(Normal_2[ObstacleLocation]);
                            }
                        }
                    }
                }
            }

            // The twelve-slot array is serialized with JsonHelper. Unused slots stay unset, and
            // CreateObstableMap skips entries with an empty name.
            string array = JsonHelper.ToJson(ObstacleDataContainers);
            PlayerPrefs.SetString("MapObstacleData", array);

            //Rastgele Map Secim
            PlayerPrefs.SetString("MapData", UnityEngine.Random.Range(1, 2).ToString());
            Debug.Log("********MAPDATA:" + PlayerPrefs.GetString("MapData"));

            // Random.Range(1, 2) with ints excludes 2, so MapData is always "1" and the map1
            // resource is loaded.
            CreateMap(PlayerPrefs.GetString("MapData"));

            // Obstacles are rebuilt from the stored string rather than from the local array, so
            // both follow the same path.
            CreateObstableMap(PlayerPrefs.GetString("MapObstacleData"));
        }
        catch (Exception e)
        {
            // Any exception, such as indexing a position list that is empty, is logged, and the
            // whole method runs again from the start. That draws new budgets and instantiates the
            // middle obstacle again.
            Debug.LogError("err object create -> " + e);
            CreateSceneObjectsInLocal();
        }
        
    }

    /// <summary>
    /// Loads the map prefab named "map" plus the index from Resources and parents it under the
    /// scene object named SceneObjects, which must exist.
    /// </summary>
    public void CreateMap(string _mapIndex)
    {
        GameObject SceneObjects = GameObject.Find("SceneObjects");
        mapSelected =(GameObject)Instantiate(Resources.Load("map"+_mapIndex.ToString()));
        mapSelected.transform.SetParent(SceneObjects.transform);   
    }

    /// <summary>
    /// Rebuilds obstacles from a JSON array of ObstacleData, placing each one at its stored
    /// position with its stored scale. An empty string returns early and leaves the existing
    /// obstacles in place.
    /// </summary>
    public void CreateObstableMap(string _obstacleData)
    {
        if (string.IsNullOrEmpty(_obstacleData))
            return;

        ObstacleData[] ObstacleObjectDatas = JsonHelper.FromJson<ObstacleData>(_obstacleData);
        
        // Destroys any earlier instances first, so a rebuild does not stack a second layout on the
        // first.
        for (int i = 0; i < obstacleLists.Length; i++)
         {
            if(obstacleLists[i]!= null)
            {
             Destroy(obstacleLists[i]);
            }
         }

        // Results are stored at the same index as their data, so the data array must not be longer
        // than obstacleLists.
        for (int i = 0; i < ObstacleObjectDatas.Length; i++)
        {
            if (!string.IsNullOrEmpty(ObstacleObjectDatas[i].obstacleName))
            {
                obstacleLists[i] = (GameObject) Instantiate(Resources.Load(ObstacleObjectDatas[i].obstacleName),
                    ObstacleObjectDatas[i].transformPos,
                    Quaternion.Euler(0f, 0f, 0f));
                obstacleLists[i].transform.localScale = ObstacleObjectDatas[i].transformScale;
            }
        }
    }

    /// <summary>
    /// Adds to the cached diamond total only when LoadGameDataforGameFinish(true) has stored one. A
    /// cached "150" plus 20 becomes "170".
    /// </summary>
    public void ADDDIAMOND(int add_diamond_amount)
    {
        string diamond = PlayerPrefs.GetString("_GameManagerTempDIAMOND");
        if (!string.IsNullOrEmpty(diamond))
        {
            int _diamond = int.Parse(diamond);
            _diamond += add_diamond_amount;
            PlayerPrefs.SetString("_GameManagerTempDIAMOND", _diamond.ToString());
        }
    }

    /// <summary>
    /// Adds to the cached gold total in the same way. Before the server value arrives, the call
    /// does nothing.
    /// </summary>
    public void ADDGOLD(int add_gold_amount)
    {
        string gold = PlayerPrefs.GetString("_GameManagerTempGOLD");
        if (!string.IsNullOrEmpty(gold))
        {
            int _gold = int.Parse(gold);
            _gold += add_gold_amount;
            PlayerPrefs.SetString("_GameManagerTempGOLD", _gold.ToString());
        }
    }

    /// <summary>
    /// Fills the loading bar in 50 steps of 2 with a short wait after each step. The text is set
    /// before each increment, so it shows 0 % through 98 % while the bar ends at 100.
    /// </summary>
    IEnumerator gameStarter()
    {
        loadingSlider.value = 0;

        for (int i = 0; i < 50; i++)
        {
            loadingText.text = loadingSlider.value.ToString() + " %";
            loadingSlider.value += 2;
            yield return new WaitForSeconds(0.01f);
        }

        // After the bar fills, the camera aspect is set, the preparation canvas is hidden, and
        // gamestarted opens play.
        CameraSettings.Instance.AspectRatioSettings();

        PREPARYCANVAS.SetActive(false);
        
        gamestarted = true;

        
        // The match timer only runs outside the Tutorial.
        if (!SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
        {
            StartCoroutine(GetComponent<RoomTimerAI>().timertimer());
        }
    }

    /// <summary>
    /// Overwrites the current hero's skill record with the hero name alone. That string has no ';',
    /// so ProcessHeroData finds no skill entries after index 0. The method leaves the scene once
    /// the write succeeds.
    /// </summary>
    public void OpenTutorialForDeleteExampleSkills()
    {
        var oyuncu = new Dictionary<string, string>();
        var oyuncu_SKILLSDATAVALUE = "";

        oyuncu_SKILLSDATAVALUE += PlayerPrefs.GetString("LOCALselectedHero");

        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>()
            {
                {"SKILLSDATA_" + PlayerPrefs.GetString("LOCALselectedHero"), oyuncu_SKILLSDATAVALUE}
            }
        }, result =>
        {
            Debug.Log("Successfully updated SAVESKILLSDATA");
            StartCoroutine(LeaveGame());
        }, error =>
        {
            Debug.Log("Got error setting SAVESKILLSDATA MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
            // Every failed write calls this method again, with no limit.
            OpenTutorialForDeleteExampleSkills();
        });
    }

    /// <summary>
    /// Decides the result once per match. The AI is checked first, so if both sides are at zero
    /// health the user wins. Each branch stops the AI turret's logic, plays victory or death
    /// animations, and starts the matching result coroutine.
    /// </summary>
    public void GameFinished()
    {
        print("GAME FINISHEDE GIRDIK");
        if (gamestarted == true)
        {
            gamestarted = false;
            if (WarManagerAI.Instance.playerAI_Value.currentHealth <= 0)
            {
                // The AI player's script sits on the third child of the object tagged AITurret.
                // Setting game_started to false stops its play.
                GameObject.FindWithTag("AITurret").transform.GetChild(2).GetComponent<AIPlayerManager>()
                    .game_started = false;
                print("Player1 kazandi");
                GameObject.FindWithTag("Player1").GetComponent<AIHeroManager>()
                    .RPCHeroAnimation("Victory", "1", "");
                GameObject.FindWithTag("PlayerAI").GetComponent<AIHeroManager>().RPCHeroAnimation("Death", "1", "");
                // The value set here is replaced in WIN according to BATTLEMODE.
                PlayerPrefs.SetInt("addMyScoreForMyLeague", 20);
                //Kazanma Olayı
                StartCoroutine(WIN());
            }

            else if (WarManagerAI.Instance.playerUser_Value.currentHealth <= 0)
            {
                GameObject.FindWithTag("AITurret").transform.GetChild(2).GetComponent<AIPlayerManager>()
                    .game_started = false;
                print("Player1 kaybetti");

                GameObject.FindWithTag("PlayerAI").GetComponent<AIHeroManager>()
                    .RPCHeroAnimation("Victory", "1", "");
                GameObject.FindWithTag("Player1").GetComponent<AIHeroManager>().RPCHeroAnimation("Death", "1", "");
                //Kaybetme olayı
                StartCoroutine(LOST());
            }
            else
            {
                // When neither side is at zero health the match counts as a draw, and both heroes
                // play the death animation.
                print("BERABERE");
                GameObject.FindWithTag("AITurret").transform.GetChild(2).GetComponent<AIPlayerManager>()
                    .game_started = false;
                //Beraberlik olayı
                GameObject.FindWithTag("PlayerAI").GetComponent<AIHeroManager>().RPCHeroAnimation("Death", "1", "");
                GameObject.FindWithTag("Player1").GetComponent<AIHeroManager>().RPCHeroAnimation("Death", "1", "");
                StartCoroutine(DRAW());
            }
        }
    }

    /// <summary>
    /// With true it fetches the user data and caches PLAYERDATA, GOLD and DIAMOND in temporary
    /// PlayerPrefs keys. With false it starts the draw, win or loss screen once, based on isDraw
    /// and isWinner.
    /// </summary>
    private void LoadGameDataforGameFinish(bool _isStart)
    {
        if (_isStart)
        {
            PlayFabClientAPI.GetUserData(new GetUserDataRequest()
            {
                PlayFabId = PlayerPrefs.GetString("PlayfabID"),
                Keys = null
            }, result =>
            {
                Debug.Log("Got user data:");
                // Each key is cached only if it exists on the server. A missing key leaves that
                // temporary value empty, and the finish screens then skip the matching update.
                if ((result.Data != null) && result.Data.ContainsKey("PLAYERDATA"))
                {
                    Debug.Log("PLAYERDATA: " + result.Data["PLAYERDATA"].Value);
                    PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", result.Data["PLAYERDATA"].Value);
                }

                if ((result.Data != null) && result.Data.ContainsKey("GOLD"))
                {
                    Debug.Log("GOLD: " + result.Data["GOLD"].Value);
                    PlayerPrefs.SetString("_GameManagerTempGOLD", result.Data["GOLD"].Value);
                }

                if ((result.Data != null) && result.Data.ContainsKey("DIAMOND"))
                {
                    Debug.Log("DIAMOND: " + result.Data["DIAMOND"].Value);
                    PlayerPrefs.SetString("_GameManagerTempDIAMOND", result.Data["DIAMOND"].Value);
                }
            }, error =>
            {
                Debug.Log("Got error retrieving user data:");
                Debug.Log(error.GenerateErrorReport());
            });
        }
        else
        {
            // The gameFinish guard makes the result screen start only once, even if several result
            // coroutines reach this point.
            if (gameFinish)
            {
                return;
            }

            gameFinish = true;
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
    /// Marks a draw and clears the win flag, plays the draw sound after a minimal wait, then starts
    /// the draw screen.
    /// </summary>
    IEnumerator DRAW()
    {
        isDraw = true;
        isWinner = false;
        yield return new WaitForSeconds(1f / 10000f);
        
        SoundManager.Instance.PlaySkillSoundIndex(30);

        LoadGameDataforGameFinish(false);
    }

    /// <summary>
    /// Plays the win sound, sets the league points to 20 when BATTLEMODE contains "1" and to 0
    /// otherwise, marks the win, then starts the win screen.
    /// </summary>
    IEnumerator WIN()
    {
        SoundManager.Instance.PlaySkillSoundIndex(31);
        yield return new WaitForSeconds(3f / 1000f);
        Debug.Log("***GameManager -> WIN " + PlayerPrefs.GetString("MainSCORE"));
        int _mainScore = int.Parse(PlayerPrefs.GetString("MainSCORE"));

        if (PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            PlayerPrefs.SetInt("addMyScoreForMyLeague", 20);
        }
        else
        {
            PlayerPrefs.SetInt("addMyScoreForMyLeague", 0);
        }

        isWinner = true;

        LoadGameDataforGameFinish(false);
    }

    /// <summary>
    /// Plays the loss sound and sets the league points the same way as WIN. Both flags stay false,
    /// so the loss screen is chosen.
    /// </summary>
    IEnumerator LOST()
    {
        SoundManager.Instance.PlaySkillSoundIndex(30);
        yield return new WaitForSeconds(3f / 1000f);
        Debug.Log("***GameManager -> LOST " + PlayerPrefs.GetString("MainSCORE"));
        int _mainScore = int.Parse(PlayerPrefs.GetString("MainSCORE"));

        if (PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            PlayerPrefs.SetInt("addMyScoreForMyLeague", 20);
        }
        else
        {
            PlayerPrefs.SetInt("addMyScoreForMyLeague", 0);
        }

        LoadGameDataforGameFinish(false);
    }

    /// <summary>
    /// Shows the draw screen. It adds the loss gold and the loss/draw experience to the cached
    /// values, hides the chest, and in non-battle mode swaps the cup display for its placeholder.
    /// It then saves automatically without leaving the scene.
    /// </summary>
    public IEnumerator DRAWUI()
    {
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) &&
            PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            WatchButtonText.text = LanguageManager.Instance.lp2XText;
        }
        else
        {
            WatchButtonText.text = LanguageManager.Instance.gold2XText;
        }

        LightObject.SetActive(false);
        StatusText.text = LanguageManager.Instance.statusDrawText;
        if (PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            ChestContainer.SetActive(false);
        }
        else
        {
            ChestContainer.SetActive(false);

            KupaObject.SetActive(false);
            SpaceKupaObject.SetActive(true);
        }

        // Gold is updated only when a cached total exists. A cache of 300 with LOSTGOLD 10 becomes
        // 310, and the screen shows 10.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")))
        {
            int _GoldAmount = int.Parse(PlayerPrefs.GetString("_GameManagerTempGOLD"));
            _GoldAmount += LOSTGOLD;
            GoldText.text = LOSTGOLD.ToString();
            PlayerPrefs.SetString("_GameManagerTempGOLD", _GoldAmount.ToString());
        }

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")))
        {
            PlayerValue _playerData =
                JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA"));
            _playerData.numberOfHeroNumber += ExperienceLostAndDrawRate;
            XPText.text = ExperienceLostAndDrawRate.ToString();
            PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", JsonUtility.ToJson(_playerData));
        }


        GAMEFINISCANVAS.SetActive(true);
        SceneUIAnimatorManager.Instance.PlayInAnimator(GAMEFINISCANVAS.transform.GetChild(0).GetComponent<GUIAnimator.GAui>());
        yield return new WaitForSeconds(2f / 100000f);

        // Passing false saves to PlayFab but keeps the temporary keys and stays in the scene.
        SaveGameDataforGameFinish(false);
    }

    /// <summary>
    /// Shows the win screen. It adds win gold, league points and experience, fills the first free
    /// chest slot from the WINCHESTLIST sequence, and saves automatically.
    /// </summary>
    public IEnumerator WINUI()
    {
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) &&
            PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            WatchButtonText.text = LanguageManager.Instance.lp2XText;
        }
        else
        {
            WatchButtonText.text = LanguageManager.Instance.gold2XText;
        }

        LightObject.SetActive(true);
        StatusText.text = LanguageManager.Instance.statusVictoryText;
        // In non-battle mode the cup display is swapped for its placeholder. The chest container's
        // state is not changed in either mode.
        if (!PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            KupaObject.SetActive(false);
            SpaceKupaObject.SetActive(true);
        }

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")))
        {
            int _GoldAmount = int.Parse(PlayerPrefs.GetString("_GameManagerTempGOLD"));
            _GoldAmount += ADDGOLD_var;
            GoldText.text = ADDGOLD_var.ToString();
            PlayerPrefs.SetString("_GameManagerTempGOLD", _GoldAmount.ToString());
        }

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")))
        {
            PlayerValue _playerData =
                JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA"));

            // myLeagueScore is stored as text. A score of "120" plus 20 league points becomes
            // "140".
            int _myScore = int.Parse(_playerData.myLeagueScore);
            _myScore += PlayerPrefs.GetInt("addMyScoreForMyLeague");
            _playerData.myLeagueScore = _myScore.ToString();

            _playerData.numberOfHeroNumber += ExperienceWinningRate;
            XPText.text = ExperienceWinningRate.ToString();
            KupaText.text = PlayerPrefs.GetInt("addMyScoreForMyLeague").ToString();


            bool ChestFlag = false;
            string _elLeri = null;
            int random = UnityEngine.Random.Range(0,100);
            
            int indis = 0;

            Debug.Log("mychest1:" + _playerData.myChest.Length);
            // Only the first slot whose value does not contain "CHEST" receives a chest. ChestFlag
            // stops any later slot from being filled in the same win.
            for (int i = 0; i < _playerData.myChest.Length; i++)
            {
                Debug.Log("mychest2:" + _playerData.myChest[i]);
                if (_playerData.myChest[i].Contains("CHEST") == false && !ChestFlag)
                {
                    ChestFlag = true;
                    Debug.Log("WINCHESTLISTINDEX:" + PlayerPrefs.GetString("WINCHESTLISTINDEX"));
                    // Takes one character of WINCHESTLIST at the current index. With index "5",
                    // the sixth character is used.
                    string _chestName =
                        PlayerPrefs.GetString("WINCHESTLIST").Substring(
                            int.Parse(PlayerPrefs.GetString("WINCHESTLISTINDEX")), 1);
                    // Each letter sets the chest name stored in the slot, its localized label and
                    // its sprite index. A letter outside these six leaves the raw character in the
                    // slot.
                    switch (_chestName)
                    {
                        case "w":
                            _chestName = "WOODCHEST";
                            _elLeri = LanguageManager.Instance.chestWoodText;
                            indis = 5;
                            break;
                        case "s":
                            _chestName = "SILVERCHEST";
                            _elLeri = LanguageManager.Instance.chestSilverText;
                            indis = 4;
                            break;
                        case "g":
                            _chestName = "GOLDCHEST";
                            _elLeri = LanguageManager.Instance.chestGoldText;
                            indis = 1;
                            break;
                        case "j":
                            _chestName = "JADECHEST";
                            _elLeri = LanguageManager.Instance.chestJadeText;
                            indis = 2;
                            break;
                        case "c":
                            _chestName = "CRIMSONCHEST";
                            _elLeri = LanguageManager.Instance.chestCrimsonText;
                            indis = 0;

                            break;
                        case "l":
                            _chestName = "LEGENDARYCHEST";
                            _elLeri = LanguageManager.Instance.chestLegendaryText;
                            indis = 3;

                            break;
                    }

                    _playerData.myChest[i] = _chestName;

                    // The index wraps to 0 once it has reached 33, so positions 0 to 33 of the
                    // list are cycled.
                    if (int.Parse(PlayerPrefs.GetString("WINCHESTLISTINDEX")) >= 33)
                    {
                        Debug.Log("WINCHESTLISTINDEX2:" + PlayerPrefs.GetString("WINCHESTLISTINDEX"));
                        PlayerPrefs.SetString("WINCHESTLISTINDEX", "0");
                    }
                    else
                    {
                        PlayerPrefs.SetString("WINCHESTLISTINDEX",
                            (int.Parse(PlayerPrefs.GetString("WINCHESTLISTINDEX")) + 1).ToString());
                    }
                }
            }

            Debug.Log("mychest4:" + _playerData);
                // With no free slot, the label shows only the generic chest text and the sprite
                // falls back to index 0.
                ChestText.text = _elLeri + LanguageManager.Instance.chestText;
                ChestGameObject.GetComponent<Image>().sprite = ChestSprites[indis];
            // Here the finish canvas opens only when cached player data exists, unlike the draw
            // and loss screens.
            GAMEFINISCANVAS.SetActive(true);
            SceneUIAnimatorManager.Instance.PlayInAnimator(GAMEFINISCANVAS.transform.GetChild(0).GetComponent<GUIAnimator.GAui>());
            PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", JsonUtility.ToJson(_playerData));
            Debug.Log("*****SAVE PLAYER:" + JsonUtility.ToJson(_playerData));
        }

        yield return new WaitForSeconds(2f / 100000f);
        SaveGameDataforGameFinish(false);
    }

    /// <summary>
    /// Shows the loss screen. It adds the loss gold and experience, subtracts the league points
    /// without going below zero, hides the chest, and saves automatically.
    /// </summary>
    public IEnumerator LOSTUI()
    {
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) &&
            PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            WatchButtonText.text = LanguageManager.Instance.lp2XText;
        }
        else
        {
            WatchButtonText.text = LanguageManager.Instance.gold2XText;
        }

        LightObject.SetActive(false);
        StatusText.text = LanguageManager.Instance.statusDefeatText;
        if (PlayerPrefs.GetString("BATTLEMODE").Contains("1"))
        {
            
            ChestContainer.SetActive(false);
        }
        else
        {
            ChestContainer.SetActive(false);

            KupaObject.SetActive(false);
            SpaceKupaObject.SetActive(true);
        }


        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")))
        {
            int _GoldAmount = int.Parse(PlayerPrefs.GetString("_GameManagerTempGOLD"));
            _GoldAmount += LOSTGOLD;
            GoldText.text = LOSTGOLD.ToString();
            PlayerPrefs.SetString("_GameManagerTempGOLD", _GoldAmount.ToString());
        }

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")))
        {
            Debug.Log("LIGGGGGGGGGGGGGGGGGGGGGGGGGGGG");
            PlayerValue _playerData =
                JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA"));

            int _myScore = int.Parse(_playerData.myLeagueScore);

            Debug.Log("LIGGGGGGGGGGGGGGGGGGGGGGGGGGGG ----->_myScore:" + _myScore);
            _myScore -= PlayerPrefs.GetInt("addMyScoreForMyLeague");
            // A score of 15 minus 20 league points gives -5, which is stored as "0".
            if (_myScore <= 0)
            {
                _playerData.myLeagueScore = "0";
            }
            else
            {
                _playerData.myLeagueScore = _myScore.ToString();
            }

            Debug.Log("LIGGGGGGGGGGGGGGGGGGGGGGGGGGGG ----->_myScore:" + _myScore);

            _playerData.numberOfHeroNumber += ExperienceLostAndDrawRate;
            XPText.text = ExperienceLostAndDrawRate.ToString();
            PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", JsonUtility.ToJson(_playerData));
        }

        // The chest label shows "-" and its image is disabled, so no chest appears on a loss.
        ChestText.text = "-";
        ChestGameObject.GetComponent<Image>().enabled = false;

        GAMEFINISCANVAS.SetActive(true);
        SceneUIAnimatorManager.Instance.PlayInAnimator(GAMEFINISCANVAS.transform.GetChild(0).GetComponent<GUIAnimator.GAui>());
        yield return new WaitForSeconds(2f / 100000f);
        SaveGameDataforGameFinish(false);
    }

    /// <summary>
    /// Sends the cached league score to PlayFabPlayerStats and the cached PLAYERDATA, GOLD and
    /// DIAMOND to PlayFab user data. With true it also shows an ad outside the Tutorial, covers the
    /// screen, and on success deletes the temporary keys and leaves the scene.
    /// </summary>
    public void SaveGameDataforGameFinish(bool _isClick)
    {
        if (_isClick)
        {
            if (!SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
            {
                ShowAdvertisement();
            }
            
            PREPARYCANVAS.SetActive(true);
            loadingText.text = LanguageManager.Instance.synchronizingDataText;

        }

        // The league score is parsed from the cached PLAYERDATA, so that key must hold valid JSON
        // with a numeric score by this point.
        PlayFabPlayerStats.Instance.SaveStats(
            int.Parse(JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")).myLeagueScore));

        // PLAYERDATA is always sent. Gold and diamonds are added only when cached, so an empty
        // cache does not overwrite the server values with blanks.
        var saveData = new Dictionary<string, string>()
        {
            {"PLAYERDATA", PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")}
        };
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")))
        {
            saveData["GOLD"] = PlayerPrefs.GetString("_GameManagerTempGOLD");
        }
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempDIAMOND")))
        {
            saveData["DIAMOND"] = PlayerPrefs.GetString("_GameManagerTempDIAMOND");
        }

        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
            {
                Data = saveData
            }, result =>
            {
                
                // The automatic save passes false and keeps the temporary keys, so a later save
                // with true sends the same values again.
                if (_isClick)
                {
                    Debug.Log("Successfully updated user data");
                    PlayerPrefs.DeleteKey("_GameManagerTempPLAYERDATA");
                    PlayerPrefs.DeleteKey("_GameManagerTempGOLD");
                    PlayerPrefs.DeleteKey("_GameManagerTempDIAMOND");
                    PlayerPrefs.DeleteKey("addMyScoreForMyLeague");

                    if (SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
                    {
                        StartCoroutine(LeaveGame());
                    }
                    else
                    {
                        StartCoroutine(LeaveGame());
                    }
                }

            },
            error =>
            {
                Debug.Log("Got error setting user data MENU MANAGER");
                Debug.Log(error.GenerateErrorReport());
                // After a failed save started by the player, the covering canvas is hidden so the
                // finish screen can be used again.
                if (_isClick)
                {
                    PREPARYCANVAS.SetActive(false);
                }
            }
        );
    }

    /// <summary>
    /// Loads build scene 0 unless the main menu scene is already active, in which case nothing
    /// happens.
    /// </summary>
    private IEnumerator LeaveGame()
    {
        if (SceneManager.GetActiveScene().name != "MainMenu-Landscape-Responsive")
        {
            SceneManager.LoadSceneAsync(0);
            yield return new WaitForSeconds(1f / 10000f);
        }
    }

    /// <summary>
    /// Asks the ads script to show a rewarded video, passing true.
    /// </summary>
    public void GameEndRewardedVideo()
    {
        googleMobileAdsScript.ShowRewardBasedVideo(true);
    }


    /// <summary>
    /// When ShowAds lacks "1", no ad is shown this time and the flag is set to "1", so the next
    /// call shows the interstitial.
    /// </summary>
    public void ShowAdvertisement()
    {
        if ((PlayerPrefs.GetString("ShowAds").Contains("1")))
        {
            googleMobileAdsScript.ShowInterstitial();
        }
        else
        {
            PlayerPrefs.SetString("ShowAds", "1");
        }
    }
}
