/*
 * Runs the main menu scene: it restores the chosen hero and cannon from PlayerPrefs, watches
 * internet reachability every frame, and once the authenticator has a PlayFab ID it loads the
 * player's user data a single time through LOADGAMEDATA. That load fills SERVERDATA, PLAYERDATA,
 * GOLD, DIAMOND and HEROSDATA, creating and saving a default record for each missing key, and then
 * ShowGUI and HerosShowGUI draw level, currency, chest slots, boosters and hero stats from the
 * cached JSON. SAVEGAMEDATA, SAVEHEROSDATA, SaveDiamond and DIAMONDADDINPURCHASER each write to
 * PlayFab user data and call LOADGAMEDATA again on success, so the UI is rebuilt from the server
 * copy after every change. Hero browsing places copies of availableAvatars prefabs under three
 * spawn points and keeps the selected index in PlayerPrefs. Scene changes and app pause or quit
 * clear the ready flags and league keys, so the next load starts its initialisation again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using PlayFab;
using PlayFab.ClientModels;
using GUIAnimator;

/// <summary>
/// Scene component reached through the static Instance; the class also uses MenuManager.Instance on
/// itself inside LOADGAMEDATA and PlayerStatsReset.
/// </summary>
public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at whichever MenuManager woke last; a second copy in the
    /// scene would replace the first.
    /// </summary>
    public static MenuManager Instance;
    #region Define Objects

    public TabMenuSystem tabMenuSystem;

    /// <summary>
    /// Parent of the hero being browsed: changeAvatar and GetCopyHeroFotItem destroy its children
    /// and put one new instance here, and SelectHeroButtonAnim reads its first child, so it needs a
    /// child whenever a selection is confirmed.
    /// </summary>
    public GameObject playerAvatarSpawnPoint;//POSITION STAT POINT BUTTON +-
    /// <summary>
    /// SelectedAvatar rebuilds this point with a copy of the current hero, and that copy is stored
    /// in heroAnimatorInSelectedPoint for the idle animation.
    /// </summary>
    public GameObject playerSelectedSpawnPoint;
    public GameObject ItemsCannonAvatarSpawnPoint;//POSITION ITEM TRANSFORM
    /// <summary>
    /// Gets a third copy of the hero in SelectedAvatar; LOADGAMEDATA treats an empty child list
    /// here as a sign that InitEverything has to run again.
    /// </summary>
    public GameObject ItemsPlayerAvatarSpawnPoint;//POSITION ITEM TRANSFORM    
    public GameObject[] ItemsUISet;


    public int gamePublishAtWeek = 44;

    [Header("CANVAS lar")]

    public GameObject SettingsCanvas;
    public GameObject SkillInfoCanvas;
    public GameObject ServerConnectionERROR;

    /// <summary>
    /// True while the device is offline. Update shows the error popup only on the change from false
    /// to true, and it reloads the active scene only on the change back to false.
    /// </summary>
    private bool InternetCheckFlag;
    /// <summary>
    /// Makes sure Update starts LOADGAMEDATA once per connection; the offline branch resets it so
    /// that the load runs again after reconnecting.
    /// </summary>
    private bool isLoadedData;
    private bool isCheckedMyLeague;

    /// <summary>
    /// availableAvatars must be in the same order as HEROSDATA (Turtle, Penguin, Monkey, Ostrich),
    /// because one selectedPlayerAvatarIndex indexes both arrays and the hero description switch.
    /// </summary>
    [Header("Menude Gözükecek Hero Listesi")]
    public GameObject[] availableAvatars;

    [Header("Menude Gözükecek Cannon Listesi")]
    public GameObject[] availableCannon;

    [Header("Chest Prefablari -> 0: FREECHEST | 1: WOODCHEST | 2: SILVERCHEST | 3: GOLDCHEST | 4: BOS BIR NESNE PREFABI")]
    public GameObject[] ChestPrefabs;

    /// <summary>
    /// Each child of ChestContent is one chest slot, one per myChest entry, with a Button, an
    /// Image, a RewardSystem and at least three children that ShowGUI switches on and off.
    /// </summary>
    [Header("Oyun Sonu Kazanilan Chestlerin Gosterilecegi Alan")]
    public GameObject ChestContent;

    /// <summary>
    /// JSON text of a PlayerValue for each hero. LOADGAMEDATA fixes the slots as 0 Turtle, 1
    /// Penguin, 2 Monkey, 3 Ostrich, and HerosShowGUI, PlayerStatsValue and PlayerStatsReset parse
    /// the slot at selectedPlayerAvatarIndex.
    /// </summary>
    public string[] HEROSDATA = new string[4];
    /// <summary>
    /// The whole key/value set from the last successful GetUserData. It is replaced, not merged,
    /// each time the result has data, and it stays empty until the first load finishes.
    /// </summary>
    public Dictionary<string, UserDataRecord> SERVERDATA = new Dictionary<string, UserDataRecord>();

    string selectedHero;
    public string selectedCannon;
    /// <summary>
    /// JSON of the account-wide PlayerValue (level, chests, boosters). ShowGUI, PlayerStatsValue,
    /// MarketBuyChest and SaveDiamond each parse a fresh copy, so edits count only once they are
    /// saved and reloaded.
    /// </summary>
    public string PLAYERDATA;
    /// <summary>
    /// Index into availableAvatars and HEROSDATA. changeAvatar wraps it around, and SelectedAvatar
    /// stores it in PlayerPrefs so that it survives a restart.
    /// </summary>
    int selectedPlayerAvatarIndex;
    int selectedCannonAvatarIndex;
    string defaultHero = "Turtle";
    string defaulCannon = "Cannon2";
    /// <summary>
    /// The last hero instance created under playerAvatarSpawnPoint; RepeatHeroAnimAfk triggers idle
    /// animations on it and on heroAnimatorInSelectedPoint.
    /// </summary>
    public GameObject heroAnimatorInAvatarPoint;
    public GameObject heroAnimatorInSelectedPoint;

    [Header("LOAD AND SAVE İÇİN GEREKEN OBJE")]
    public PlayFabAuthenticator playFabAuthenticator;
    /// <summary>
    /// Local copies of the currencies. Spending or adding changes them first, and then SAVEGAMEDATA
    /// or a direct UpdateUserData pushes the new value to the server.
    /// </summary>
    public int GOLD, DIAMOND;
    int weekNumber;
    /// <summary>
    /// Set to true only at the end of the second LOADINGSCREEN phase, and cleared by
    /// DeleteKeyForReloadScene before any scene load.
    /// </summary>
    public bool READYCHESTFLAG;
    //kazanilan maclardan sirayla verilecek sandiklar (w wood, s silver, g gold, j jade, c crimson, l legendary)
    const string WINCHESTLIST = "wswwsgwswwjswswwsgwswcwswwgswjswlw";

    //GUI
    [Header("TAP GUI")]
    public Text LevelText;
    public Text numberOfHeroNumberText;
    public Text requiredNumberOfHeroText;
    public Text GOLDText;
    public Text DIAMONDText;

    [Header("HEROS GUI")]
    public Text heroHealth;
    public Text damageHealth;
    public Text ammoHealth;
    public Text statTotal;
    public Text statHealth;
    public Text statDamage;
    public Text statAmmo;
    public GameObject SelectCharacterButtonGameobject;
    public Text HeroDescText;

    [Header("CHEST GUI")]
    public Sprite[] ChestSprites;
    [Header("Chests Popup Objects")]
    public GameObject[] chestPopups;
    [Header("Bos Chest Sprite i")]
    public Sprite unCheckChestSprite;

    [Header("BOOSTER GUI")]
    public GameObject MyBoosterContent;
    /// <summary>
    /// Index 0 is the Gold2x card prefab and index 1 the Time2x card prefab; each must carry a
    /// BoosterManager with a count text.
    /// </summary>
    public GameObject[] MyBoosterPrefabs;
    /// <summary>
    /// Index 0 shows the Gold2x booster and index 1 the Time2x booster; only their alpha changes, 1
    /// when active and 0.42 when not.
    /// </summary>
    public GameObject[] activeBoosterContent;
    public GameObject Booster1Container;
    public Text Booster1TimeText;
    public GameObject Booster2Container;
    public Text Booster2TimeText;
    public Sprite[] boosterSprite;

    [Header("SelectHeroButton icin Kontrol Eklenecek")]
    public Button SelectHeroButton;
    [Header("NextHeroButton icin Kontrol Eklenecek")]
    public Button NextHeroButton;
    [Header("NextHeroButton icin Kontrol Eklenecek")]
    public Button PrevHeroButton;

    [Header("LOADING")]
    public GameObject SplashAndLoadingCanvas;
    /// <summary>
    /// Both loading coroutines and the scene-load loops write values from 0 to 100 here and mirror
    /// them in loadingText as a percent.
    /// </summary>
    public Slider loadingSlider;
    public Text loadingText;

    [Header("ToBattle Loading")]
    public GameObject ToBattleLoadingCanvas;

    [Header("Update NAME")]
    public GameObject ChangeNameCanvas;
    public InputField ChangeNameInputField;

    [Header("MARKET TAB ----- Booster Popup CANVAS Object -> MARKET CHEST POPUP ICIN")]
    public GameObject boosterPopupCanvas;
    [Header("Booster Popup PREFAB Object -> MARKET CHEST POPUP PREFAB ICIN")]
    public GameObject chestPopupPrefab;
    [Header("Card Upgrade Popup PREFAB Object -> Card tabindaki Upgrade POPUP PREFAB ICIN")]
    public GameObject cardUpgradePopupPrefab;
    [Header("Menu Odullu Video Popup PREFAB Object")]
    public GameObject RewardCoinPopupPrefab;
    #endregion

    #region ForAwake
    /// <summary>
    /// Runs before Start: it publishes Instance, hides the secondary canvases and restores the
    /// saved selection. Avatars are not created here; InitEverything does that after the data load.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        Application.targetFrameRate = 120;

        SettingsCanvas.SetActive(false);
        SkillInfoCanvas.SetActive(false);
        ChangeNameCanvas.SetActive(false);
        ToBattleLoadingCanvas.SetActive(false);

        ErrorPopUp(false);

        // timeScale and fixedDeltaTime are global and keep their values across scene loads, so the
        // menu resets them to normal speed and the default 50 Hz physics step.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F;

        // PlayerPrefs.GetString returns an empty string for a missing key, so a first launch falls
        // back to defaultHero and defaulCannon.
        selectedHero = !string.IsNullOrEmpty(PlayerPrefs.GetString("selectedHero")) ? PlayerPrefs.GetString("selectedHero") : this.defaultHero;
        selectedCannon = !string.IsNullOrEmpty(PlayerPrefs.GetString("selectedCannon")) ? PlayerPrefs.GetString("selectedCannon") : this.defaulCannon;
        // GetInt returns 0 for a missing key, so the >= 0 test only replaces a stored negative;
        // both cases give index 0.
        selectedPlayerAvatarIndex = PlayerPrefs.GetInt("selectedPlayerAvatarIndex") >= 0 ? PlayerPrefs.GetInt("selectedPlayerAvatarIndex") : 0;
        selectedCannonAvatarIndex = PlayerPrefs.GetInt("selectedCannonAvatarIndex") >= 0 ? PlayerPrefs.GetInt("selectedCannonAvatarIndex") : 0;

        // Seeds the battle hero on first launch from the restored index, which must lie inside
        // availableAvatars or the lookup throws.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("selectedHeroForBattle")))
        {
            PlayerPrefs.SetString("selectedHeroForBattle", availableAvatars[selectedPlayerAvatarIndex].name);
        }

        // Each audio or message setting defaults to "1" only when it is absent, so a choice the
        // player already made is never overwritten here.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("SoundSetting")))
        {
            PlayerPrefs.SetString("SoundSetting", "1");
        }

        if (string.IsNullOrEmpty(PlayerPrefs.GetString("MusicSetting")))
        {
            PlayerPrefs.SetString("MusicSetting", "1");
        }

        if (string.IsNullOrEmpty(PlayerPrefs.GetString("MessageSetting")))
        {
            PlayerPrefs.SetString("MessageSetting", "1");
        }

        
    }


    /// <summary>
    /// Syncs the sound system and allows only landscape autorotation once the scene's Awake calls
    /// are done.
    /// </summary>
    private void Start()
    {
        SoundManager.Instance.CheckSoundSystem();
        CheckScreenOrientationForLandscape();
    }

    /// <summary>
    /// Empty input sends nothing. On success the name canvas closes, the name is cached under
    /// "DisplayName" and the scene at build index 3 loads. On failure the canvas stays open with
    /// the error title, so the player can edit and try again.
    /// </summary>
    public void UpdateDisplayName()
    {
        if (!string.IsNullOrEmpty(ChangeNameInputField.text))
        {
            var request = new UpdateUserTitleDisplayNameRequest
            {
                DisplayName = ChangeNameInputField.text,
            };

            PlayFabClientAPI.UpdateUserTitleDisplayName(request, (result) =>
            {
                ChangeNameCanvas.SetActive(false);
                Debug.Log("The player's display name is now: " + result.DisplayName);
                PlayerPrefs.SetString("DisplayName", result.DisplayName);
                StartCoroutine(OpenTutorialScene());
            },
            (error) =>
            {
                Debug.LogError(error.GenerateErrorReport());
                ChangeNameCanvas.SetActive(true);

                LanguageManager.Instance.titleChangeNameText.text = LanguageManager.Instance.titleChangeNameERRORText;

            }
            );
        }
    }

    /// <summary>
    /// Lets the failure handler rerun OpenTutorialForSaveExampleSkills at most once for the life of
    /// this object, since it is never set back to false.
    /// </summary>
    bool isRetryingExampleSkills;

    /// <summary>
    /// Sends one UpdateUserData per hero with two keys, SKILLSDATA_&lt;name&gt; and
    /// ITEMSDATA_&lt;name&gt;. For a prefab named "Turtle" the values are "Turtle;[0, OrtakHeal]"
    /// and "Turtle;[0, Cannon1]". GetHeroItemDataSet splits on ';' and PlayerStatsReset strips the
    /// "[0, " and "]" parts, so those readers depend on this layout.
    /// </summary>
    public void OpenTutorialForSaveExampleSkills()
    {
        for (int i = 0; i < availableAvatars.Length; i++)
        {
            Dictionary<string, string> SkillsData = new Dictionary<string, string>();
            Dictionary<string, string> ItemSData = new Dictionary<string, string>();

            // Adding a string to a null string in C# yields that string, so after the next line
            // the value is just the avatar name.
            string SkillsDataString = null;
            SkillsDataString += availableAvatars[i].name;
            SkillsData.Add("0", "OrtakHeal");
            foreach (var _data in SkillsData)
            {
                // KeyValuePair<string,string>.ToString gives "[key, value]", which produces the
                // bracketed pair after the ';'.
                SkillsDataString = SkillsDataString + ";" + _data.ToString();
            }

            string ItemsDataString = null;
            ItemsDataString += availableAvatars[i].name;
            ItemSData.Add("0", "Cannon1");

            foreach (var _data in ItemSData)
            {
                ItemsDataString = ItemsDataString + ";" + _data.ToString();
            }


            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
            {
                Data = new Dictionary<string, string>
            {
            {"SKILLSDATA_"+availableAvatars[i].name, SkillsDataString},
            {"ITEMSDATA_"+availableAvatars[i].name, ItemsDataString}
            }
            },
            result => Debug.Log("Successfully updated SAVESKILLSDATA"),
            error =>
            {
                Debug.Log("Got error setting SAVESKILLSDATA MENU MANAGER");
                Debug.Log(error.GenerateErrorReport());
                // The flag is shared by every hero in the loop, so the first failure reruns the
                // whole loop and resends every hero's data; any later failure is only logged.
                if (!isRetryingExampleSkills)
                {
                    isRetryingExampleSkills = true;
                    OpenTutorialForSaveExampleSkills();
                }
            });

        }
    }

    /// <summary>
    /// Switches the tab menu to entry 1, shows the splash canvas, clears the ready flags so the
    /// next menu load starts fresh, and then loads the scene at build index 3 asynchronously while
    /// updating the progress bar each frame.
    /// </summary>
    public IEnumerator OpenTutorialScene()
    {
        tabMenuSystem.ChangeSkillFromButton(1);

        SplashAndLoadingCanvas.SetActive(true);

        DeleteKeyForReloadScene();
        AsyncOperation operation = SceneManager.LoadSceneAsync(3);
        loadingSlider.value = 0;
        while (!operation.isDone)
        {
            // AsyncOperation.progress stops at 0.9 until the scene activates, so dividing by 0.9
            // maps loading onto 0 to 1. For example, 0.45 becomes 0.5, which sets the slider to 50
            // and the text to "50 %".
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            Debug.Log(progress);
            loadingSlider.value = progress * 100;
            loadingText.text = ((int)(progress * 100)).ToString() + " %";
            yield return null;
        }
    }
    #endregion

    #region ForUpDate

    float deltaTime = 0.0f;
    private void Update()
    {
        // An exponential moving average of the unscaled frame time: each frame moves it 10% toward
        // the new sample. Starting at 0.02 s, a 0.03 s frame gives 0.02 + 0.001 = 0.021 s.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;


        // While offline, every frame keeps the splash canvas up with the slider at 0 and clears
        // isLoadedData, so the data is fetched again once the connection returns.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (!InternetCheckFlag)
            {
                // Only the first offline frame builds a popup, because the flag is set right
                // after; without it a new error popup would be created every frame.
                ErrorPopUp(true);
            }
            InternetCheckFlag = true;
            isLoadedData = false;
            SplashAndLoadingCanvas.SetActive(true);
            loadingSlider.value = 0;
        }
        else
        {
            if (InternetCheckFlag)
            {
                InternetCheckFlag = false;
                ErrorPopUp(false);
                // Coming back online reloads the whole active scene once, and the ready flags are
                // cleared so that the reloaded menu runs its first-load initialisation.
                SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
                DeleteKeyForReloadScene();
            }

            ErrorPopUp(false);
            // Waits until the authenticator has a PlayFab ID. isLoadedData is set before the
            // calls, so the load starts only once even though Update runs every frame.
            if (playFabAuthenticator.isHavePlayfabID && !isLoadedData)
            {
                isLoadedData = true;
                // The first half of the fake progress bar (0 to 50) plays while the request is in
                // flight; the success callback of LOADGAMEDATA plays the second half.
                StartCoroutine(LOADINGSCREEN(true));
                DeleteKeyForReloadScene();
                LOADGAMEDATA();
                // The chest list and its index are seeded only when missing, so progress through
                // the list survives restarts, while WEEKNUMBER and MATCHMYLEAGUE are overwritten
                // on every load.
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("WINCHESTLIST"))) PlayerPrefs.SetString("WINCHESTLIST", WINCHESTLIST);
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("WINCHESTLISTINDEX"))) PlayerPrefs.SetString("WINCHESTLISTINDEX", "0");
                PlayerPrefs.SetString("WEEKNUMBER", "99");
                PlayerPrefs.SetString("MATCHMYLEAGUE", "1");
                PlayFabPlayerStats.Instance.GetStats(0);
            }
        }
    }

    /// <summary>
    /// Fakes loading progress in two halves of 50 steps, each step adding 1 every 0.06 s (about 3 s
    /// per half). The true phase starts from 0; the false phase keeps adding to the current value
    /// and then sets READYCHESTFLAG and hides the splash. Both add to the same slider, so the order
    /// they run in decides the number shown.
    /// </summary>
    public IEnumerator LOADINGSCREEN(bool _isStart)
    {
        if (_isStart)
        {
            SplashAndLoadingCanvas.SetActive(true);
            loadingSlider.value = 0;

            for (int i = 0; i < 50; i++)
            {
                loadingSlider.value += 1;
                loadingText.text = loadingSlider.value.ToString() + " %";
                yield return new WaitForSeconds(0.06f);
            }
        }
        else
        {
            for (int i = 50; i < 100; i++)
            {
                loadingSlider.value += 1;
                loadingText.text = loadingSlider.value.ToString() + " %";
                yield return new WaitForSeconds(0.06f);
            }
            READYCHESTFLAG = true;
            SplashAndLoadingCanvas.SetActive(false);
        }
    }

    #endregion

    #region ForDATA.CS
    /// <summary>
    /// Fetches every key (Keys null) for the cached PlayFab ID. Each expected key is either read
    /// into its field or created with defaults and saved, and every save calls LOADGAMEDATA again
    /// on success. A new account therefore goes through several save-and-reload rounds until
    /// PLAYERDATA, GOLD, DIAMOND and all four hero keys exist. On failure the error popup offers a
    /// retry that calls this method again.
    /// </summary>
    public void LOADGAMEDATA()
    {
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = playFabAuthenticator._playFabPlayerIdCache,
            Keys = null
        }, result =>
        {
            Debug.Log("Got user data:");
            ErrorPopUp(false);

            // When the result has no data the previous SERVERDATA is kept, but every key below is
            // then treated as missing and recreated.
            if (result.Data != null)
            {
                SERVERDATA = result.Data;
            }

            if (result.Data == null || !result.Data.ContainsKey("PLAYERDATA"))
            {
                // Only the save is started here; PLAYERDATA keeps its old value until the reload
                // triggered by that save runs.
                CreatePlayerData();
            }
            else
            {
                PLAYERDATA = result.Data["PLAYERDATA"].Value;
                PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", result.Data["PLAYERDATA"].Value);
            }

            if (result.Data == null || !result.Data.ContainsKey("GOLD"))
            {
                // Writes the current GOLD and DIAMOND, which are 0 on a fresh instance unless set
                // in the Inspector. When both keys are missing, two saves and two reloads follow.
                SAVEGAMEDATA();
            }
            else
            {
                // int.Parse throws on a stored value that is not a number, which would stop the
                // rest of this callback.
                GOLD = int.Parse(result.Data["GOLD"].Value);
                PlayerPrefs.SetString("_GameManagerTempGOLD", result.Data["GOLD"].Value);
            }

            if (result.Data == null || !result.Data.ContainsKey("DIAMOND"))
            {
                SAVEGAMEDATA();
            }
            else
            {
                DIAMOND = int.Parse(result.Data["DIAMOND"].Value);
                PlayerPrefs.SetString("_GameManagerTempDIAMOND", result.Data["DIAMOND"].Value);
            }

            if (result.Data == null || !result.Data.ContainsKey("hero_Turtle"))
            {
                SAVEHEROSDATA("hero_Turtle", CreateHeroData());
            }
            else
            {
                string _tempName = "hero_Turtle";

                HEROSDATA[0] = result.Data["hero_Turtle"].Value;

                // Skill data is requested only for the hero whose key appears in the locally
                // stored selection; Contains is used, so any stored string that includes this key
                // matches.
                if (PlayerPrefs.GetString("LOCALselectedHero").Contains(_tempName))
                {
                    SelectCharacterSkills.Instance.GetSkillsData(_tempName);
                }
            }

            if (result.Data == null || !result.Data.ContainsKey("hero_Penguin"))
            {
                SAVEHEROSDATA("hero_Penguin", CreateHeroData());
            }
            else
            {
                string _tempName = "hero_Penguin";

                HEROSDATA[1] = result.Data["hero_Penguin"].Value;

                if (PlayerPrefs.GetString("LOCALselectedHero").Contains(_tempName))
                {
                    SelectCharacterSkills.Instance.GetSkillsData(_tempName);
                }
            }

            if (result.Data == null || !result.Data.ContainsKey("hero_Monkey"))
            {
                SAVEHEROSDATA("hero_Monkey", CreateHeroData());
            }
            else
            {
                string _tempName = "hero_Monkey";

                HEROSDATA[2] = result.Data["hero_Monkey"].Value;

                if (PlayerPrefs.GetString("LOCALselectedHero").Contains(_tempName))
                {
                    SelectCharacterSkills.Instance.GetSkillsData(_tempName);
                }
            }

            if (result.Data == null || !result.Data.ContainsKey("hero_Ostrich"))
            {
                SAVEHEROSDATA("hero_Ostrich", CreateHeroData());
            }
            else
            {
                string _tempName = "hero_Ostrich";

                HEROSDATA[3] = result.Data["hero_Ostrich"].Value;

                if (PlayerPrefs.GetString("LOCALselectedHero").Contains(_tempName))
                {
                    SelectCharacterSkills.Instance.GetSkillsData(_tempName);
                }
            }

            // ShowGUI may level the player up and save, which starts yet another reload.
            ShowGUI();

            // READYSKILLFLAG is deleted by scene reloads, pause and quit, so an empty value means
            // this is the first load in this scene and InitEverything rebuilds the avatars. On
            // later loads that only happens if the items spawn point has lost its hero.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("READYSKILLFLAG")))
            {
                StartCoroutine(InitEverything());
            }
            else
            {
                if (MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.childCount <= 0)
                {
                    StartCoroutine(InitEverything());
                }

                HerosShowGUI();
            }

            // Marks initialisation as done so that reloads after saves skip InitEverything. The
            // second loading phase starts on every successful load, so READYCHESTFLAG is set again
            // each time.
            PlayerPrefs.SetString("READYSKILLFLAG", "1");
            StartCoroutine(LOADINGSCREEN(false));

        },
        error =>
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!Got error retrieving user data:");
            Debug.Log(error.GenerateErrorReport());
            ErrorPopUp(true);
        });
    }

    /// <summary>
    /// Writes only the GOLD and DIAMOND keys, and other user data keys are left as they are.
    /// Success reloads everything, and failure shows the retry popup.
    /// </summary>
    public void SAVEGAMEDATA()
    {
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>
            {
            {"GOLD", GOLD.ToString()},
            {"DIAMOND", DIAMOND.ToString()}
            }
        },
        result =>
        {
            ErrorPopUp(false);
            LOADGAMEDATA();
        },
        error =>
        {
            Debug.Log("Got error setting user data MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
            ErrorPopUp(true);
        });
    }

    /// <summary>
    /// Stores any PlayerValue as JSON under the given key; the same path saves hero records and the
    /// "PLAYERDATA" account record. Each call reloads all data on success, so N saves in a row
    /// cause N reloads.
    /// </summary>
    public void SAVEHEROSDATA(string _heroName, PlayerValue playerValue)
    {
        string _playerValues = JsonUtility.ToJson(playerValue);

        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>
            {
            {_heroName, _playerValues}
            }
        },
        result =>
        {
            Debug.Log("Successfully updated SAVEHEROSDATA");
            ErrorPopUp(false);
            LOADGAMEDATA();
        },
        error =>
        {
            Debug.Log("Got error setting SAVEHEROSDATA MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
            ErrorPopUp(true);
        });
    }

    /// <summary>
    /// Builds the starting account record (level 1 of 10, no progress, one stat point, four empty
    /// chest slots, 100 booster slots) and saves it under "PLAYERDATA". It then sends a league
    /// score of 0 through PlayFabPlayerStats.
    /// </summary>
    public void CreatePlayerData()
    {
        PlayerValue tempPlayer = new PlayerValue();
        tempPlayer.currentLevel = 1;
        tempPlayer.maxLevel = 10;

        // Entry k is the count needed to go from level k+1 to level k+2, and CheckPlayerLevel
        // reads entry currentLevel - 1. Level 1 needs 50 and level 9 needs 1500. The loop runs i
        // from 0 to 8, so every case is hit and the default branch is not reached.
        tempPlayer.requiredNumberOfHero = new int[tempPlayer.maxLevel - 1];
        for (int i = 0; i < tempPlayer.maxLevel - 1; i++)
        {
            switch (i)
            {
                case 0: tempPlayer.requiredNumberOfHero[i] = 50;
                    break;
                case 1: tempPlayer.requiredNumberOfHero[i] = 100;
                    break;
                case 2: tempPlayer.requiredNumberOfHero[i] = 150;
                    break;
                case 3: tempPlayer.requiredNumberOfHero[i] = 250;
                    break;
                case 4: tempPlayer.requiredNumberOfHero[i] = 350;
                    break;
                case 5: tempPlayer.requiredNumberOfHero[i] = 500;
                    break;
                case 6: tempPlayer.requiredNumberOfHero[i] = 750;
                    break;
                case 7: tempPlayer.requiredNumberOfHero[i] = 1000;
                    break;
                case 8: tempPlayer.requiredNumberOfHero[i] = 1500;
                    break;
                default:
                    {
                        Debug.Log("******CreatePlayerData. MAX LEVEL ASILDI !!!");
                        break;
                    }
            }
        }
        tempPlayer.numberOfHeroNumber = 0;
        tempPlayer.statTotalValue = 1;

        // Copies the group ID from PlayerPrefs "MYGROUPID", which is an empty string if it was
        // never set.
        tempPlayer.myGrupId = PlayerPrefs.GetString("MYGROUPID");
        tempPlayer.myLeagueScore = "0";

        tempPlayer.myChest = new string[4];
        tempPlayer.myBooster = new string[100];

        SAVEHEROSDATA("PLAYERDATA", tempPlayer);
        PlayFabPlayerStats.Instance.SaveStats(int.Parse(tempPlayer.myLeagueScore));
    }

    /// <summary>
    /// Returns, without saving, the default hero record: 100 health, 150 ammo, bullet damage 5, one
    /// unspent stat point, no allocated stats and the same level thresholds as the account. The
    /// caller passes it to SAVEHEROSDATA.
    /// </summary>
    PlayerValue CreateHeroData()
    {
        PlayerValue tempHero = new PlayerValue();

        tempHero.playerHealth = 100;
        tempHero.currentHealth = tempHero.playerHealth;
        tempHero.currentLevel = 1;
        tempHero.maxLevel = 10;

        tempHero.requiredNumberOfHero = new int[tempHero.maxLevel - 1];
        for (int i = 0; i < tempHero.maxLevel - 1; i++)
        {
            switch (i)
            {
                case 0: tempHero.requiredNumberOfHero[i] = 50;
                    break;
                case 1: tempHero.requiredNumberOfHero[i] = 100;
                    break;
                case 2: tempHero.requiredNumberOfHero[i] = 150;
                    break;
                case 3: tempHero.requiredNumberOfHero[i] = 250;
                    break;
                case 4: tempHero.requiredNumberOfHero[i] = 350;
                    break;
                case 5: tempHero.requiredNumberOfHero[i] = 500;
                    break;
                case 6: tempHero.requiredNumberOfHero[i] = 750;
                    break;
                case 7: tempHero.requiredNumberOfHero[i] = 1000;
                    break;
                case 8: tempHero.requiredNumberOfHero[i] = 1500;
                    break;
                default:
                    {
                        Debug.Log("******CreateHeroData. MAX LEVEL ASILDI !!!");
                        break;
                    }
            }
        }
        tempHero.numberOfHeroNumber = 0;
        tempHero.statTotalValue = 1;
        tempHero.statHealth = 0;
        tempHero.statDamage = 0;
        tempHero.statAmmo = 0;
        tempHero.ammo = 150;

        tempHero.damageable = true;
        tempHero.abletoAttack = true;
        tempHero.abletoSkill = true;
        tempHero.UIVisible = true;
        tempHero.reflectionRate = 0;
        tempHero.isDead = false;

        tempHero.reversedMove = false;
        tempHero.stunned = false;
        tempHero.CannonFreeze = false;
        tempHero.UnstoppableBullet = false;
        tempHero.HealtyEggSkill = false;
        tempHero.HealtyEggSkillPercentiles = 0;
        tempHero.default_bullet_damage = 5;
        tempHero.AvatarMode = false;
        tempHero.TotemMode = false;
        tempHero.ItemSetFull = false;
        tempHero.specialOpsActive = false;
        return tempHero;
    }
    #endregion

    #region ForAvatar

    /// <summary>
    /// Waits a second, calls changeAvatar(0) to rebuild the avatars at the current index without
    /// moving it, waits another second, and then schedules the idle animation 40 s later and every
    /// 50 s after that.
    /// </summary>
    IEnumerator InitEverything()
    {
        yield return new WaitForSeconds(1.0f);
        changeAvatar(0);
        yield return new WaitForSeconds(1.0f);

        InvokeRepeating("RepeatHeroAnimAfk", 40.0f, 50.0f);
    }

    /// <summary>
    /// Waits 10 seconds and then reloads all user data.
    /// </summary>
    IEnumerator CheckEverthing()
    {
        yield return new WaitForSeconds(10.0f);
        LOADGAMEDATA();
    }

    /// <summary>
    /// Waits for TimeManager's time fetch, then normalises the league score and sets the
    /// matchmaking bracket. If WEEKNUMBER is stored and either the day text contains "Monday" or
    /// WEEKNUMBER is not "0", the score is pushed back to the floor of its current league. Update
    /// writes "99", so that test passes whenever it has run. MainSCORE must hold an integer,
    /// because SetLeague parses it.
    /// </summary>
    IEnumerator CheckAndSetMyLeague()
    {
        yield return StartCoroutine(TimeManager.sharedInstance.getTime());
        var day = TimeManager.sharedInstance.DayInYear(System.DateTime.Now);
        string _tempMainScore = PlayerPrefs.GetString("MainSCORE");

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WEEKNUMBER")))
        {
            if (day.Contains("Monday") ||
                int.Parse(PlayerPrefs.GetString("WEEKNUMBER")) != 0)
            {
                // Each league resets to the lowest score of its band in SetLeague. For example,
                // MainSCORE "530" falls in Silver2 (451 to 600), so 451 is saved. Master and
                // Legendary use 3001 and 3002, which lie above 3000, so SetLeague resolves them
                // through TOP110.
                switch (SetLeague(PlayerPrefs.GetString("MainSCORE")))
                {
                    case MyLig.Bronz3:
                        {
                            _tempMainScore = "0";
                            break;
                        }
                    case MyLig.Bronz2:
                        {
                            _tempMainScore = "101";
                            break;
                        }
                    case MyLig.Bronz1:
                        {
                            _tempMainScore = "201";
                            break;
                        }
                    case MyLig.Silver3:
                        {
                            _tempMainScore = "301";
                            break;
                        }
                    case MyLig.Silver2:
                        {
                            _tempMainScore = "451";
                            break;
                        }
                    case MyLig.Silver1:
                        {
                            _tempMainScore = "601";
                            break;
                        }
                    case MyLig.Gold3:
                        {
                            _tempMainScore = "751";
                            break;
                        }
                    case MyLig.Gold2:
                        {
                            _tempMainScore = "951";
                            break;
                        }
                    case MyLig.Gold1:
                        {
                            _tempMainScore = "1151";
                            break;
                        }
                    case MyLig.Platinum3:
                        {
                            _tempMainScore = "1351";
                            break;
                        }
                    case MyLig.Platinum2:
                        {
                            _tempMainScore = "1601";
                            break;
                        }
                    case MyLig.Platinum1:
                        {
                            _tempMainScore = "1851";
                            break;
                        }
                    case MyLig.Diamond3:
                        {
                            _tempMainScore = "2101";
                            break;
                        }
                    case MyLig.Diamond2:
                        {
                            _tempMainScore = "2401";
                            break;
                        }
                    case MyLig.Diamond1:
                        {
                            _tempMainScore = "2701";
                            break;
                        }
                    case MyLig.Master:
                        {
                            _tempMainScore = "3001";
                            break;
                        }
                    case MyLig.Legendary:
                        {
                            _tempMainScore = "3002";
                            break;
                        }
                }

                PlayFabPlayerStats.Instance.SaveStats(int.Parse(_tempMainScore));
            }
        }

        // Groups leagues into brackets "1" to "7": the three tiers of each metal share one
        // bracket, and Master and Legendary each get their own.
        switch (SetLeague(PlayerPrefs.GetString("MainSCORE")))
        {
            case MyLig.Bronz3:
            case MyLig.Bronz2:
            case MyLig.Bronz1:
                {
                    PlayerPrefs.SetString("MATCHMYLEAGUE", "1");
                    break;
                }
            case MyLig.Silver3:
            case MyLig.Silver2:
            case MyLig.Silver1:
                {
                    PlayerPrefs.SetString("MATCHMYLEAGUE", "2");
                    break;
                }
            case MyLig.Gold3:
            case MyLig.Gold2:
            case MyLig.Gold1:
                {
                    PlayerPrefs.SetString("MATCHMYLEAGUE", "3");
                    break;
                }
            case MyLig.Platinum3:
            case MyLig.Platinum2:
            case MyLig.Platinum1:
                {
                    PlayerPrefs.SetString("MATCHMYLEAGUE", "4");
                    break;
                }
            case MyLig.Diamond3:
            case MyLig.Diamond2:
            case MyLig.Diamond1:
                {
                    PlayerPrefs.SetString("MATCHMYLEAGUE", "5");
                    break;
                }
            case MyLig.Master:
                {
                    PlayerPrefs.SetString("MATCHMYLEAGUE", "6");
                    break;
                }
            case MyLig.Legendary:
                {
                    PlayerPrefs.SetString("MATCHMYLEAGUE", "7");
                    break;
                }
        }
    }

    /// <summary>
    /// Upper bounds are inclusive: 100 is Bronz3, 101 is Bronz2 and 3000 is Diamond1. Scores above
    /// 3000, and negative scores (which fail every band), fall to TOP110. A value of -1 gives
    /// Diamond1, 1 gives Master and 2 gives Legendary; any other value, or an empty one, deletes
    /// the key and returns Diamond1. A non-numeric _LeagueScore or TOP110 makes int.Parse throw.
    /// </summary>
    public MyLig SetLeague(string _LeagueScore)//MyLig degeri dönderilir.
    {
        int _tempScore = int.Parse(_LeagueScore);

        if (_tempScore >= 0 && _tempScore <= 100) { return MyLig.Bronz3; }
        else if (_tempScore > 100 && _tempScore <= 200) { return MyLig.Bronz2; }
        else if (_tempScore > 200 && _tempScore <= 300) { return MyLig.Bronz1; }
        else if (_tempScore > 300 && _tempScore <= 450) { return MyLig.Silver3; }
        else if (_tempScore > 450 && _tempScore <= 600) { return MyLig.Silver2; }
        else if (_tempScore > 600 && _tempScore <= 750) { return MyLig.Silver1; }
        else if (_tempScore > 750 && _tempScore <= 950) { return MyLig.Gold3; }
        else if (_tempScore > 950 && _tempScore <= 1150) { return MyLig.Gold2; }
        else if (_tempScore > 1150 && _tempScore <= 1350) { return MyLig.Gold1; }
        else if (_tempScore > 1350 && _tempScore <= 1600) { return MyLig.Platinum3; }
        else if (_tempScore > 1600 && _tempScore <= 1850) { return MyLig.Platinum2; }
        else if (_tempScore > 1850 && _tempScore <= 2100) { return MyLig.Platinum1; }
        else if (_tempScore > 2100 && _tempScore <= 2400) { return MyLig.Diamond3; }
        else if (_tempScore > 2400 && _tempScore <= 2700) { return MyLig.Diamond2; }
        else if (_tempScore > 2700 && _tempScore <= 3000) { return MyLig.Diamond1; }
        else
        {
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString("TOP110")))
            {
                if (int.Parse(PlayerPrefs.GetString("TOP110")) == -1)
                {
                    return MyLig.Diamond1;
                }
                if (int.Parse(PlayerPrefs.GetString("TOP110")) == 1)
                {
                    return MyLig.Master;
                }
                if (int.Parse(PlayerPrefs.GetString("TOP110")) == 2)
                {
                    return MyLig.Legendary;
                }
            }

            PlayerPrefs.DeleteKey("TOP110");
            return MyLig.Diamond1;
        }

    }

    /// <summary>
    /// Setting Portrait first turns the screen right away; AutoRotation then lets it flip only
    /// between the two portrait orientations that are enabled.
    /// </summary>
    void CheckScreenOrientationForPortrait()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    /// <summary>
    /// Unlike the portrait version, no fixed orientation is set first, so the device turns to
    /// whichever landscape side is enabled.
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
    /// Steps the browsed hero by _temp and wraps around. With 4 avatars, 3 + 1 gives 4, which
    /// becomes 0, and 0 - 1 gives -1, which becomes 3. Only steps of -1, 0 or +1 are wrapped
    /// correctly; a larger step can go past the array. It then creates the new hero, refreshes the
    /// other two spawn points without confirming a selection, and redraws the stats.
    /// </summary>
    public void changeAvatar(int _temp)
    {
        foreach (Transform _child in playerAvatarSpawnPoint.transform)
        {
            // Destroy takes effect at the end of the frame, so the old children still exist while
            // the new hero is being created.
            Destroy(_child.transform.gameObject);
        }
        SelectCharacterItems.Instance.ResetSelectedItemaSetUI();
        selectedPlayerAvatarIndex += _temp;
        if (selectedPlayerAvatarIndex == availableAvatars.Length) selectedPlayerAvatarIndex = 0;
        if (selectedPlayerAvatarIndex < 0) selectedPlayerAvatarIndex = availableAvatars.Length - 1;

        heroAnimatorInAvatarPoint = Instantiate(availableAvatars[selectedPlayerAvatarIndex], playerAvatarSpawnPoint.transform, false);
        SelectedAvatar(false);
        HerosShowGUI();
    }

    /// <summary>
    /// Rebuilds the hero copies at the selected and items spawn points. When _selected is true it
    /// also confirms the choice: it resets the item-set UI, reloads data and stores the hero as the
    /// battle hero. It then stores the index and name and loads that hero's item set.
    /// </summary>
    public void SelectedAvatar(bool _selected)
    {
        foreach (Transform _child in playerSelectedSpawnPoint.transform)
        {
            Destroy(_child.transform.gameObject);
        }
        heroAnimatorInSelectedPoint = Instantiate(availableAvatars[selectedPlayerAvatarIndex], playerSelectedSpawnPoint.transform, false);

        foreach (Transform _child in ItemsPlayerAvatarSpawnPoint.transform)
        {
            Destroy(_child.transform.gameObject);
        }
        Instantiate(availableAvatars[selectedPlayerAvatarIndex], ItemsPlayerAvatarSpawnPoint.transform, false);

        if (_selected)
        {
            SelectCharacterItems.Instance.ResetSelectedItemaSetUI();
            LOADGAMEDATA();
            PlayerPrefs.SetString("selectedHeroForBattle", availableAvatars[selectedPlayerAvatarIndex].name);
        }

        // The select button turns green when the stored battle hero name contains the current
        // avatar's name, and white otherwise.
        if (PlayerPrefs.GetString("selectedHeroForBattle").Contains(availableAvatars[selectedPlayerAvatarIndex].name))
        {
            SelectCharacterButtonGameobject.GetComponent<Image>().color = Color.green;
        }
        else
        {
            SelectCharacterButtonGameobject.GetComponent<Image>().color = Color.white;
        }

        StartCoroutine(SelectHeroButtonAnim(_selected));

        PlayerPrefs.SetInt("selectedPlayerAvatarIndex", selectedPlayerAvatarIndex);
        PlayerPrefs.SetString("selectedHero", availableAvatars[selectedPlayerAvatarIndex].name);
        // Writes the PlayerPrefs changes to disk now rather than leaving them until the
        // application exits.
        PlayerPrefs.Save();

        GetHeroItemDataSet(PlayerPrefs.GetString("selectedHero"), _selected);
    }

    /// <summary>
    /// Looks up ITEMSDATA_&lt;hero&gt; in the cached server data and passes its ';'-separated parts
    /// to SelectCharacterItems; for example, "Turtle;[0, Cannon1]" becomes ["Turtle", "[0,
    /// Cannon1]"]. A missing key, including before the first load, does nothing.
    /// </summary>
    public void GetHeroItemDataSet(string _heroName, bool _selected)
    {
        UserDataRecord _tempResult;

        var _tempSkillsData = SERVERDATA.TryGetValue("ITEMSDATA_" + _heroName, out _tempResult) ? SERVERDATA["ITEMSDATA_" + _heroName].Value.Split(new char[] { ';' }) : null;

        if (_tempSkillsData != null)
        {
            SelectCharacterItems.Instance.CreateItemDataFromMenuManager(SERVERDATA["ITEMSDATA_" + _heroName].Value.Split(new char[] { ';' }), _selected);
        }
    }

    /// <summary>
    /// When a selection is confirmed, plays the "Selection" trigger on the browsed hero, moves the
    /// tab menu by name match (Turtle 1, Penguin 2, Ostrich 3, Monkey 4, otherwise 1) and locks the
    /// select, next and previous buttons. Note that this tab order differs from the HEROSDATA
    /// order. The buttons are re-enabled after one second in both branches.
    /// </summary>
    IEnumerator SelectHeroButtonAnim(bool _selected)
    {
        if (_selected)
        {
            // GetChild(0) throws if playerAvatarSpawnPoint has no child at this moment.
            Animator _temp = playerAvatarSpawnPoint.transform.GetChild(0).gameObject.GetComponent<Animator>();
            HeroAnimation("Selection", _temp);

            int _tempChangeerer = 1;
            if (playerAvatarSpawnPoint.transform.GetChild(0).gameObject.name.Contains("Turtle"))
            {
                _tempChangeerer = 1;
            }
            else if (playerAvatarSpawnPoint.transform.GetChild(0).gameObject.name.Contains("Penguin"))
            {
                _tempChangeerer = 2;
            }
            else if (playerAvatarSpawnPoint.transform.GetChild(0).gameObject.name.Contains("Ostrich"))
            {
                _tempChangeerer = 3;
            }
            else if (playerAvatarSpawnPoint.transform.GetChild(0).gameObject.name.Contains("Monkey"))
            {
                _tempChangeerer = 4;
            }

            tabMenuSystem.ChangeSkillFromButton(_tempChangeerer);

            SelectHeroButton.GetComponent<Button>().interactable = false;
            NextHeroButton.GetComponent<Button>().interactable = false;
            PrevHeroButton.GetComponent<Button>().interactable = false;
        }

        yield return new WaitForSeconds(1.0f);
        SelectHeroButton.GetComponent<Button>().interactable = true;
        NextHeroButton.GetComponent<Button>().interactable = true;
        PrevHeroButton.GetComponent<Button>().interactable = true;

    }

    public void HeroAnimation(string _animation, Animator hero)
    {
        // Skips a null trigger name, and a missing or destroyed Animator, which Unity's bool
        // conversion of an object treats as false.
        if (_animation != null)
        {
            if (hero)
            {
                hero.SetTrigger(_animation);
            }
        }
    }

    /// <summary>
    /// Builds the idle trigger name. Monkey and Penguin use plain "SelectionScreenAfk"; other
    /// heroes get a suffix 1 or 2, because Random.Range with ints excludes the maximum. The same
    /// trigger fires on both displayed copies so they stay in step.
    /// </summary>
    void RepeatHeroAnimAfk()
    {
        string _test = "SelectionScreenAfk";
        if (!heroAnimatorInAvatarPoint.name.Contains("Monkey") && !heroAnimatorInAvatarPoint.name.Contains("Penguin"))
        {
            int _randomNO = UnityEngine.Random.Range(1, 3);
            _test += _randomNO.ToString();
        }

        Animator _temp = heroAnimatorInAvatarPoint.GetComponent<Animator>();
        HeroAnimation(_test, _temp);

        Animator _temp2 = heroAnimatorInSelectedPoint.GetComponent<Animator>();
        HeroAnimation(_test, _temp2);
    }

    /// <summary>
    /// Swaps the browsed hero for a copy taken from the scene object named "COPYHEROITEMSET".
    /// GameObject.Find only finds active objects and returns null otherwise, which would fail in
    /// the loop. Every child whose name contains the current avatar name is instantiated, and the
    /// last one becomes heroAnimatorInAvatarPoint.
    /// </summary>
    public void GetCopyHeroFotItem()
    {
        GameObject tempItemContainer = GameObject.Find("COPYHEROITEMSET");

        foreach (Transform _child in playerAvatarSpawnPoint.transform)
        {
            Destroy(_child.transform.gameObject);
        }

        foreach (Transform child in tempItemContainer.transform)
        {
            if (child.gameObject.name.Contains(availableAvatars[selectedPlayerAvatarIndex].name))
            {
                Debug.Log("********************************************************************22222222");
                heroAnimatorInAvatarPoint = Instantiate(child.gameObject, playerAvatarSpawnPoint.transform, false);
            }
        }
    }

    /// <summary>
    /// Parses the selected hero's JSON and shows its derived stats: health is playerHealth plus 5
    /// per health point, damage is base damage plus half a unit per damage point, and ammo is base
    /// ammo plus 5 per ammo point. With the defaults and 2, 3 and 1 points this gives 110, 6.5 and
    /// 155. The three item bonuses are fixed at 0 here.
    /// </summary>
    public void HerosShowGUI()
    {
        PlayerValue _tempHero = JsonUtility.FromJson<PlayerValue>(HEROSDATA[selectedPlayerAvatarIndex]);

        if (_tempHero == null) return;


        float tempItemHealthStat = 0;
        float tempItemDamageStat = 0;
        int tempItemAmmoStat = 0;

        heroHealth.text = ((int)_tempHero.playerHealth + ((_tempHero.statHealth * 5) + tempItemHealthStat)).ToString();
        damageHealth.text = (_tempHero.default_bullet_damage + (_tempHero.statDamage / 2f) + tempItemDamageStat).ToString();
        ammoHealth.text = (_tempHero.ammo + (_tempHero.statAmmo * 5) + tempItemAmmoStat).ToString();

        statTotal.text = LanguageManager.Instance.AvaibleStatsText + _tempHero.statTotalValue.ToString();
        statHealth.text = _tempHero.statHealth.ToString();
        statDamage.text = _tempHero.statDamage.ToString();
        statAmmo.text = _tempHero.statAmmo.ToString();

        // Description cases 0 to 3 follow the HEROSDATA order; any other index leaves the previous
        // text on screen.
        switch (selectedPlayerAvatarIndex)
        {
            case 0:
                {
                    HeroDescText.text = LanguageManager.Instance.turtleDescHeroTabText;
                    break;
                }
            case 1:
                {
                    HeroDescText.text = LanguageManager.Instance.penguinDescHeroTabText;
                    break;
                }
            case 2:
                {
                    HeroDescText.text = LanguageManager.Instance.monkeyDescHeroTabText;
                    break;
                }
            case 3:
                {
                    HeroDescText.text = LanguageManager.Instance.ostrichDescHeroTabText;
                    break;
                }
        }


    }

    /// <summary>
    /// Redraws the account view from the cached PLAYERDATA: it checks for a level-up, shows level,
    /// progress, currencies and each chest slot, and then rebuilds the booster list. The level-up
    /// check changes _tempPlayer in place, so the texts below already show the new level.
    /// </summary>
    private void ShowGUI()
    {
        PlayerValue _tempPlayer = JsonUtility.FromJson<PlayerValue>(PLAYERDATA);

        if (_tempPlayer == null) return;

        CheckPlayerLevel(_tempPlayer);
        LevelText.text = _tempPlayer.currentLevel.ToString();
        numberOfHeroNumberText.text = _tempPlayer.numberOfHeroNumber.ToString();
        // Min clamps the lookup at the last threshold. Level 3 reads entry 2 (150), while level 10
        // with 9 entries reads entry 8 (1500) instead of going past the array.
        requiredNumberOfHeroText.text = _tempPlayer.requiredNumberOfHero[Mathf.Min(_tempPlayer.currentLevel, _tempPlayer.requiredNumberOfHero.Length) - 1].ToString();
        GOLDText.text = GOLD.ToString();
        DIAMONDText.text = DIAMOND.ToString();

        // First pass: every slot is reset to an enabled, clickable state with the empty sprite, so
        // a slot that held a chest last time does not keep its old look.
        for (int i = 0; i < _tempPlayer.myChest.Length; i++)
        {
            ChestContent.transform.GetChild(i).GetComponent<Button>().enabled = true;
            ChestContent.transform.GetChild(i).GetComponent<Button>().interactable = true;
            ChestContent.transform.GetChild(i).GetComponent<Image>().sprite = unCheckChestSprite;
            ChestContent.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            ChestContent.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(true);
            ChestContent.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(true);
        }

        // Second pass: the chest name decides each slot by substring, checked in the order FREE,
        // WOOD, SILVER, GOLD, JADE, CRIMSON, LEGENDARY. Any other value turns the slot off.
        // saveThisName joins name and slot index, for example "GOLDCHEST2".
        for (int i = 0; i < _tempPlayer.myChest.Length; i++)
        {//0: FREECHEST | 1: WOODCHEST | 2: SILVERCHEST | 3: GOLDCHEST
            ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().saveThisName = _tempPlayer.myChest[i] + i.ToString();
            // Free chests keep a fixed 20-diamond fee and a 2 h timer whether or not the Time2x
            // booster is set.
            if (_tempPlayer.myChest[i].Contains("FREE"))
            {
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().DefaultChest = ChestType.WoodChest;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().FEEWITHDIAMOND = 20;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().hours = 2;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().minutes = 0;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().seconds = 0;
                foreach (Transform child in ChestContent.transform.GetChild(i).GetComponentsInChildren<Transform>())
                {
                    // GetComponentsInChildren<Transform>() includes the slot itself but skips
                    // inactive objects by default, so only active backgrounds get the chest
                    // sprite. When the popup background is found, the slot's popup is hidden.
                    if (child.gameObject.name.Contains("ChestBG") || child.gameObject.name.Contains("BGChestPopup"))
                    {
                        child.GetComponent<Image>().sprite = ChestSprites[5];
                        if (child.gameObject.name.Contains("BGChestPopup"))
                        {
                            ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().chestPopup.SetActive(false);
                        }
                    }
                }
            }
            else if (_tempPlayer.myChest[i].Contains("WOOD"))
            {
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().DefaultChest = ChestType.WoodChest;
                // A non-empty Time2x pref halves both fee and timer and flags the time booster:
                // wood goes from 20 diamonds and 2 h to 10 diamonds and 1 h.
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().FEEWITHDIAMOND =string.IsNullOrEmpty( PlayerPrefs.GetString("Time2x")) ? 20 : 10;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().isActivedTimeBooster = !string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? true : false;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().hours = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 2 : 1;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().minutes = 0;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().seconds = 0;
                foreach (Transform child in ChestContent.transform.GetChild(i).GetComponentsInChildren<Transform>())
                {
                    if (child.gameObject.name.Contains("ChestBG") || child.gameObject.name.Contains("BGChestPopup"))
                    {
                        child.GetComponent<Image>().sprite = ChestSprites[5];
                        if (child.gameObject.name.Contains("BGChestPopup"))
                        {
                            ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().chestPopup.SetActive(false);
                        }
                    }
                }
            }
            else if (_tempPlayer.myChest[i].Contains("SILVER"))
            {
                // Silver: 40 or 20 diamonds, 4 h or 2 h, sprite 4.
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().DefaultChest = ChestType.SilverChest;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().FEEWITHDIAMOND = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 40 : 20;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().isActivedTimeBooster = !string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? true : false;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().hours = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 4 : 2;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().minutes = 0;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().seconds = 0;
                foreach (Transform child in ChestContent.transform.GetChild(i).GetComponentsInChildren<Transform>())
                {
                    if (child.gameObject.name.Contains("ChestBG") || child.gameObject.name.Contains("BGChestPopup"))
                    {
                        child.GetComponent<Image>().sprite = ChestSprites[4];
                        if (child.gameObject.name.Contains("BGChestPopup"))
                        {
                            ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().chestPopup.SetActive(false);
                        }
                    }
                }
            }
            else if (_tempPlayer.myChest[i].Contains("GOLD"))
            {
                // Gold: 80 or 40 diamonds, 8 h or 4 h, sprite 1, the same sprite MarketBuyChest
                // uses for a gold purchase.
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().DefaultChest = ChestType.GoldChest;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().FEEWITHDIAMOND = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 80 : 40;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().isActivedTimeBooster = !string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? true : false;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().hours = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 8 : 4;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().minutes = 0;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().seconds = 0;
                foreach (Transform child in ChestContent.transform.GetChild(i).GetComponentsInChildren<Transform>())
                {
                    if (child.gameObject.name.Contains("ChestBG") || child.gameObject.name.Contains("BGChestPopup"))
                    {
                        child.GetComponent<Image>().sprite = ChestSprites[1];
                        if (child.gameObject.name.Contains("BGChestPopup"))
                        {
                            ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().chestPopup.SetActive(false);
                        }
                    }
                }
            }
            else if (_tempPlayer.myChest[i].Contains("JADE"))
            {
                // Jade: 120 or 60 diamonds, 12 h or 6 h, sprite 2.
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().DefaultChest = ChestType.JadeChest;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().FEEWITHDIAMOND = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 120 :60;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().isActivedTimeBooster = !string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? true : false;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().hours = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 12 : 6;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().minutes = 0;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().seconds = 0;
                foreach (Transform child in ChestContent.transform.GetChild(i).GetComponentsInChildren<Transform>())
                {
                    if (child.gameObject.name.Contains("ChestBG") || child.gameObject.name.Contains("BGChestPopup"))
                    {
                        child.GetComponent<Image>().sprite = ChestSprites[2];
                        if (child.gameObject.name.Contains("BGChestPopup"))
                        {
                            ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().chestPopup.SetActive(false);
                        }
                    }
                }
            }
            else if (_tempPlayer.myChest[i].Contains("CRIMSON"))
            {
                // Crimson: 160 or 80 diamonds, 16 h or 8 h, sprite 0.
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().DefaultChest = ChestType.CrimsonChest;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().FEEWITHDIAMOND = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 160 : 80;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().isActivedTimeBooster = !string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? true : false;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().hours = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 16 : 8;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().minutes = 0;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().seconds = 0;
                foreach (Transform child in ChestContent.transform.GetChild(i).GetComponentsInChildren<Transform>())
                {
                    if (child.gameObject.name.Contains("ChestBG") || child.gameObject.name.Contains("BGChestPopup"))
                    {
                        child.GetComponent<Image>().sprite = ChestSprites[0];
                        if (child.gameObject.name.Contains("BGChestPopup"))
                        {
                            ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().chestPopup.SetActive(false);
                        }
                    }
                }
            }
            else if (_tempPlayer.myChest[i].Contains("LEGENDARY"))
            {
                // Legendary: 240 or 120 diamonds. The timer is 23 h 59 min (1439 min) normally and
                // 11 h 29 min (689 min) with Time2x, set as separate hour and minute literals.
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().DefaultChest = ChestType.LegendaryChest;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().FEEWITHDIAMOND = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 240 : 120;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().isActivedTimeBooster = !string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? true : false;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().hours = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 23 : 11;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().minutes = string.IsNullOrEmpty(PlayerPrefs.GetString("Time2x")) ? 59 : 29;
                ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().seconds = 0;
                foreach (Transform child in ChestContent.transform.GetChild(i).GetComponentsInChildren<Transform>())
                {
                    if (child.gameObject.name.Contains("ChestBG") || child.gameObject.name.Contains("BGChestPopup"))
                    {
                        child.GetComponent<Image>().sprite = ChestSprites[3];
                        if (child.gameObject.name.Contains("BGChestPopup"))
                        {
                            ChestContent.transform.GetChild(i).GetComponent<RewardSystem>().chestPopup.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                ChestContent.transform.GetChild(i).GetComponent<Button>().enabled = false;
                ChestContent.transform.GetChild(i).GetComponent<Button>().interactable = false;
                ChestContent.transform.GetChild(i).GetComponent<Image>().sprite = unCheckChestSprite;
                ChestContent.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
                ChestContent.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(false);
                ChestContent.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(false);
            }
        }

        //Booster Create
        foreach (Transform child in MyBoosterContent.transform)
        {
            // The booster list is rebuilt from scratch each time, so old cards are destroyed and
            // the count prefs are deleted before counting again.
            Destroy(child.gameObject);
        }
        GameObject Gold2xBooster = null;
        GameObject Time2xBooster = null;

        PlayerPrefs.DeleteKey("Gold2xCount");
        PlayerPrefs.DeleteKey("Time2xCount");
        // One card is created for the first Gold2x and the first Time2x entry, and later matches
        // only raise the count held in PlayerPrefs. For example, ["Gold2x","Time2x","Gold2x", ...]
        // shows Gold2x ×2 and Time2x ×1. Every entry must be non-null, because Contains is called
        // on it.
        for (int i = 0; i < _tempPlayer.myBooster.Length; i++)
        {
            if (_tempPlayer.myBooster[i].Contains("Gold2x"))
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("Gold2xCount")))
                {
                    Gold2xBooster = Instantiate(MyBoosterPrefabs[0], MyBoosterContent.transform, false);
                    Gold2xBooster.GetComponent<BoosterManager>().SHOPINMARKET = false;
                    PlayerPrefs.SetString("Gold2xCount", "1");
                    Gold2xBooster.GetComponent<BoosterManager>().boosterCountText.text = PlayerPrefs.GetString("Gold2xCount");
                }
                else
                {
                    PlayerPrefs.SetString("Gold2xCount", (int.Parse(PlayerPrefs.GetString("Gold2xCount")) + 1).ToString());
                    Gold2xBooster.GetComponent<BoosterManager>().boosterCountText.text = PlayerPrefs.GetString("Gold2xCount");
                }
            }
            else if (_tempPlayer.myBooster[i].Contains("Time2x"))
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("Time2xCount")))
                {
                    Time2xBooster = Instantiate(MyBoosterPrefabs[1], MyBoosterContent.transform, false);
                    Time2xBooster.GetComponent<BoosterManager>().SHOPINMARKET = false;
                    PlayerPrefs.SetString("Time2xCount", "1");
                    Time2xBooster.GetComponent<BoosterManager>().boosterCountText.text = PlayerPrefs.GetString("Time2xCount");
                }
                else
                {
                    PlayerPrefs.SetString("Time2xCount", (int.Parse(PlayerPrefs.GetString("Time2xCount")) + 1).ToString());
                    Time2xBooster.GetComponent<BoosterManager>().boosterCountText.text = PlayerPrefs.GetString("Time2xCount");
                }
            }
            else
            {
                // Any entry that matches neither name dims both active-booster indicators to alpha
                // 0.42; one such entry is enough.
                Color tempColorB12 = activeBoosterContent[0].GetComponent<Image>().color;
                tempColorB12.a = 0.42f;
                activeBoosterContent[0].GetComponent<Image>().color = tempColorB12;

                Color tempColorT12 = activeBoosterContent[1].GetComponent<Image>().color;
                tempColorT12.a = 0.42f;
                activeBoosterContent[1].GetComponent<Image>().color = tempColorT12;
            }
        }

    }

    /// <summary>
    /// Color is a struct, so it is copied, its alpha changed and then assigned back; writing to the
    /// copy alone would not change the image. Index 0 is Gold2x and index 1 is Time2x, and any
    /// other name is ignored.
    /// </summary>
    public void BoosterActiveShow(string _tempActiveBooster, bool _isDelete)
    {
        if (_tempActiveBooster.Contains("Gold2x"))
        {
            if (_isDelete)
            {
                Color tempColorB12 = activeBoosterContent[0].GetComponent<Image>().color;
                tempColorB12.a = 0.42f;
                activeBoosterContent[0].GetComponent<Image>().color = tempColorB12;
            }
            else
            {
                Color tempColorB12 = activeBoosterContent[0].GetComponent<Image>().color;
                tempColorB12.a = 1f;
                activeBoosterContent[0].GetComponent<Image>().color = tempColorB12;
            }
        }
        else if (_tempActiveBooster.Contains("Time2x"))
        {
            if (_isDelete)
            {
                Color tempColorT12 = activeBoosterContent[1].GetComponent<Image>().color;
                tempColorT12.a = 0.42f;
                activeBoosterContent[1].GetComponent<Image>().color = tempColorT12;
            }
            else
            {
                Color tempColorT12 = activeBoosterContent[1].GetComponent<Image>().color;
                tempColorT12.a = 1f;
                activeBoosterContent[1].GetComponent<Image>().color = tempColorT12;
            }
        }
    }

    /// <summary>
    /// Raises the level by at most one per call, since it uses if and not a loop. The first check
    /// stops at the top level: at level 10, index 9 is not below the length of 9. Example: level 1
    /// with 70 against a threshold of 50 leaves 20 and gives level 2.
    /// </summary>
    public void CheckPlayerLevel(PlayerValue _player)
    {
        bool _flag = false;
        if (_player.currentLevel - 1 < _player.requiredNumberOfHero.Length && _player.numberOfHeroNumber >= _player.requiredNumberOfHero[_player.currentLevel - 1])
        {
            _flag = true;

            _player.numberOfHeroNumber -= _player.requiredNumberOfHero[_player.currentLevel - 1];
            if (_player.numberOfHeroNumber < 0) _player.numberOfHeroNumber *= (-1);
            _player.currentLevel = _player.currentLevel + 1;

            // Every hero gets one more unspent stat point and is saved under its availableAvatars
            // name. HEROSDATA has 4 slots, so availableAvatars needs at least 4 entries. With the
            // PLAYERDATA save below, one level-up starts five reloads.
            for (int i = 0; i < HEROSDATA.Length; i++)
            {
                PlayerValue _heroValue = JsonUtility.FromJson<PlayerValue>(HEROSDATA[i]);
                _heroValue.statTotalValue = _heroValue.statTotalValue + 1;
                SAVEHEROSDATA(availableAvatars[i].name, _heroValue);//Level Atlama Uyarisi. Tum Heroslari stat sayisi + 1
                                                                    //Main Level arttirildi. Tum herolar +1 statTotalValue sahip oldu
            }

            _player.statTotalValue = _player.statTotalValue + 1;

            // The level-up texts are written onto the shared prefab before it is instantiated, so
            // the new popup copies them.
            chestPopupPrefab.GetComponent<BoosterPopupMainContainer>().BoosterNameTect.text = LanguageManager.Instance.levelUpText;
            chestPopupPrefab.GetComponent<BoosterPopupMainContainer>().MessageCongText.text = LanguageManager.Instance.congratulationsText;
            chestPopupPrefab.GetComponent<BoosterPopupMainContainer>().MessageCommentText.text = LanguageManager.Instance.congratulationsCommentText + " " + _player.currentLevel;

            chestPopupPrefab.GetComponent<BoosterPopupMainContainer>().CongBoosterContentButtonText.text = LanguageManager.Instance.buttonChangeNameText.text;

            GameObject tempBoosterPopup = Instantiate(chestPopupPrefab, boosterPopupCanvas.transform, false);

            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().MessageSpriteContent.SetActive(false);
            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().MessageTextContent.SetActive(true);
            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().BuyBoosterContainerButton.SetActive(false);
            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().CongBoosterContainerButton.SetActive(true);


            // Both the close button and the buy button only remove the popups, because here the
            // popup is just a notice.
            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().CloseButton.onClick.AddListener(() => DestroyChestPopup());
            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.onClick.AddListener(() => DestroyChestPopup());

            SceneUIAnimatorManager.Instance.PlayInAnimator(tempBoosterPopup.GetComponent<GAui>());

        }

        // Saves the levelled-up account record and lets SelectCharacterItems recompute the
        // item-set stat points.
        if (_flag)
        {
            SAVEHEROSDATA("PLAYERDATA", _player);
            StartCoroutine(SelectCharacterItems.Instance.AddAndRemoveStatPointForItemSet(false));
        }
    }

    /// <summary>
    /// Spends one unspent point on the stat whose name appears in _changeValueName. The hero needs
    /// a point left and the stat must be below 10, which caps each stat at 10. Example: total 2 and
    /// health 9 leads to total 1 and health 10, and the next Health request is refused. The hero
    /// and account totals both drop by one, and both records are saved, each followed by a reload.
    /// </summary>
    public void PlayerStatsValue(string _changeValueName)
    {
        bool _flag = false;
        PlayerValue _heroValue = JsonUtility.FromJson<PlayerValue>(HEROSDATA[selectedPlayerAvatarIndex]);
        PlayerValue _playerValue = JsonUtility.FromJson<PlayerValue>(PLAYERDATA);

        if (_changeValueName.Contains("Health"))
        {
            if (_heroValue.statTotalValue > 0 && _heroValue.statHealth < 10)
            {
                //SOUND MANAGER BAS
                SoundManager.Instance.PlaySkillSoundIndex(2);

                _flag = true;
                _playerValue.statTotalValue -= 1;
                _heroValue.statTotalValue -= 1;
                _heroValue.statHealth += 1;

            }
            else
            {
                Debug.Log("*****YETERLI STAT DEGERI YOK1");
            }
        }
        else if (_changeValueName.Contains("Damage"))
        {

            if (_heroValue.statTotalValue > 0 && _heroValue.statDamage < 10)
            {
                SoundManager.Instance.PlaySkillSoundIndex(2);
                _flag = true;
                _playerValue.statTotalValue -= 1;
                _heroValue.statTotalValue -= 1;
                _heroValue.statDamage += 1;
            }
            else
            {
                Debug.Log("*****YETERLI STAT DEGERI YOK2");
            }
        }
        else if (_changeValueName.Contains("Ammo"))
        {
            if (_heroValue.statTotalValue > 0 && _heroValue.statAmmo < 10)
            {
                SoundManager.Instance.PlaySkillSoundIndex(2);
                _flag = true;
                _playerValue.statTotalValue -= 1;
                _heroValue.statTotalValue -= 1;
                _heroValue.statAmmo += 1;
            }
            else
            {
                Debug.Log("*****YETERLI STAT DEGERI YOK3");
            }
        }

        if (_flag)
        {
            SAVEHEROSDATA(availableAvatars[selectedPlayerAvatarIndex].name, _heroValue);
            SAVEHEROSDATA("PLAYERDATA", _playerValue);
        }
    }

    /// <summary>
    /// Refunds the selected hero's stat points for _buyWithGold gold. The server's GOLD value is
    /// read again for the affordability check, and the reset happens only if some stat is non-zero.
    /// Restored points are the account level plus the item-set level, for example level 4 plus item
    /// level 2 gives 6. The charge is taken from the local GOLD and then saved.
    /// </summary>
    public void PlayerStatsReset(int _buyWithGold)
    {
        int _tempGold = 0;
        string[] itemsData = null;
        PlayerValue _heroValue = JsonUtility.FromJson<PlayerValue>(HEROSDATA[selectedPlayerAvatarIndex]);
        PlayerValue _playerValue = JsonUtility.FromJson<PlayerValue>(PLAYERDATA);

        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = PlayerPrefs.GetString("PlayfabID"),
            Keys = null
        }, result =>
        {
            Debug.Log("Got user data PhotonOnJoinedInstantiate:");
            if (result.Data != null && result.Data.ContainsKey("GOLD"))
            {
                Debug.Log("GOLD: " + result.Data["GOLD"].Value);
                _tempGold = int.Parse(result.Data["GOLD"].Value);

                if (_heroValue.statHealth != 0 ||
                _heroValue.statDamage != 0 ||
                _heroValue.statAmmo != 0)
                {
                    if (_tempGold - _buyWithGold >= 0)
                    {
                        UserDataRecord _tempResult;
                        int _tempItemSetLevel = 0;
                        if (SERVERDATA.TryGetValue("ITEMSDATA_" + availableAvatars[selectedPlayerAvatarIndex].name, out _tempResult))
                        {
                            itemsData = SERVERDATA["ITEMSDATA_" + availableAvatars[selectedPlayerAvatarIndex].name].Value.Split(new char[] { ';' });
                        }

                        try
                        {
                            // Each entry after the hero name is cut to its item key: "[0,
                            // Cannon1]" becomes "Cannon1]" after the first space and then
                            // "Cannon1" after trimming ']'. That item's JSON LEVEL is then read
                            // from SERVERDATA, and only the last entry's level is kept.
                            for (int i = 1; i < itemsData.Length; i++)
                            {
                                itemsData[i] = itemsData[i].Substring(itemsData[i].IndexOf(" ") + 1).TrimEnd(']');
                                Debug.Log("STAT ITEM NAME:" + MenuManager.Instance.SERVERDATA[itemsData[i]].Value);
                                _tempItemSetLevel = JsonUtility.FromJson<ItemValue>(MenuManager.Instance.SERVERDATA[itemsData[i]].Value.ToString()).LEVEL;
                            }
                        }
                        catch (Exception _err)
                        {
                            // A missing ITEMSDATA key (itemsData stays null), a missing item key
                            // or bad JSON all end here and return before any gold is taken.
                            Debug.Log("STAT RESETLENMESI BASARISIZ OLDU->" + _err);
                            return;
                        }


                        GOLD -= _buyWithGold;
                        Debug.Log("*****STAT ICIN YETERLI ALTIN VAR");

                        _heroValue.statTotalValue = _playerValue.currentLevel + _tempItemSetLevel;
                        _heroValue.statHealth = 0;
                        _heroValue.statDamage = 0;
                        _heroValue.statAmmo = 0;


                        SAVEHEROSDATA(availableAvatars[selectedPlayerAvatarIndex].name, _heroValue);
                        SAVEGAMEDATA();
                    }
                    else
                    {
                        Debug.Log("*****STAT ICIN YETERLI ALTIN YOK");
                    }
                }
                else
                {
                    Debug.Log("*****STAT lari resetli");
                }
            }
        }, error =>
        {
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    /// <summary>
    /// Parameterless-friendly wrapper so that a UI button can start the battle load coroutine with
    /// one bool.
    /// </summary>
    public void LoadScene(bool _isNormal)
    {
        StartCoroutine(STARTGAME(_isNormal));
    }

    /// <summary>
    /// Records the mode ("0" for normal, "1" otherwise), plays a sound, waits a second so the sound
    /// can play, shows the battle loading canvas, clears the ready flags and loads the scene at
    /// build index 1. Progress is mapped the same way as in OpenTutorialScene.
    /// </summary>
    IEnumerator STARTGAME(bool _isNormal)
    {
        if (_isNormal)
        {
            PlayerPrefs.SetString("BATTLEMODE", "0");

        }
        else
        {
            PlayerPrefs.SetString("BATTLEMODE", "1");
        }
        Debug.Log("***************************battle:" + PlayerPrefs.GetString("BATTLEMODE"));

        SoundManager.Instance.PlaySkillSoundIndex(8);

        yield return new WaitForSeconds(1.0f);

        ToBattleLoadingCanvas.SetActive(true);

        DeleteKeyForReloadScene();
        AsyncOperation operation = SceneManager.LoadSceneAsync(1);
        loadingSlider.value = 0;
        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            Debug.Log(progress);
            loadingSlider.value = progress * 100;
            loadingText.text = ((int)(progress * 100)).ToString() + " %";
            yield return null;
        }
    }

    /// <summary>
    /// Clears the chest-ready flag in memory and in PlayerPrefs, and clears READYSKILLFLAG so that
    /// the next LOADGAMEDATA runs InitEverything again.
    /// </summary>
    public void DeleteKeyForReloadScene()
    {
        READYCHESTFLAG = false;
        PlayerPrefs.DeleteKey("READYCHESTFLAG");

        PlayerPrefs.DeleteKey("READYSKILLFLAG");
    }
    #endregion

    #region ForApplicationQuit
    /// <summary>
    /// Drops the session keys so that the next launch recomputes league, bracket and week state and
    /// runs first-load initialisation again.
    /// </summary>
    void OnApplicationQuit()
    {
        PlayerPrefs.DeleteKey("READYCHESTFLAG");

        PlayerPrefs.DeleteKey("READYSKILLFLAG");
        PlayerPrefs.DeleteKey("MainSCORE");
        PlayerPrefs.DeleteKey("TOP110");
        PlayerPrefs.DeleteKey("MATCHMYLEAGUE");
        PlayerPrefs.DeleteKey("WEEKNUMBER");
    }

    /// <summary>
    /// Unity calls this both when the app goes to the background and when it comes back; pause is
    /// not checked, so the same keys are cleared in both cases.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        PlayerPrefs.DeleteKey("READYCHESTFLAG");

        PlayerPrefs.DeleteKey("READYSKILLFLAG");
        PlayerPrefs.DeleteKey("MainSCORE");
        PlayerPrefs.DeleteKey("TOP110");
        PlayerPrefs.DeleteKey("MATCHMYLEAGUE");
        PlayerPrefs.DeleteKey("WEEKNUMBER");
    }


    #endregion

    /// <summary>
    /// A false argument does nothing. A true argument first removes every existing popup, writes
    /// localised texts onto the prefab, creates a copy whose retry button calls LOADGAMEDATA, and
    /// animates it in.
    /// </summary>
    void ErrorPopUp(bool failed)
    {
        if (failed)
        {
            DestroyChestPopup();

            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().titleText.text = LanguageManager.Instance.titleErrorText;
            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().errorMessageText.text = LanguageManager.Instance.messageErrorText;
            ServerConnectionERROR.GetComponent<ErrorPopUpCanvasContainer>().retryText.text = LanguageManager.Instance.buttonErrorText;

            GameObject _tempObj = Instantiate(ServerConnectionERROR, boosterPopupCanvas.transform, false);
            _tempObj.GetComponent<ErrorPopUpCanvasContainer>().retryButton.onClick.AddListener(() => LOADGAMEDATA());

            SceneUIAnimatorManager.Instance.PlayInAnimator(_tempObj.GetComponent<GAui>());
        }
    }

    /// <summary>
    /// Opening activates the canvas before animating it in. Closing plays a sound, starts the out
    /// animation and then deactivates the canvas in the same call.
    /// </summary>
    public void SettingsPopUp(bool open)
    {
        if (!open)
        {
            SoundManager.Instance.PlaySkillSoundIndex(9);
        }

        if (open)
        {
            SettingsCanvas.SetActive(open);
            SceneUIAnimatorManager.Instance.PlayInAnimator(SettingsCanvas.transform.GetChild(0).GetComponent<GAui>());
        }
        else
        {
            SceneUIAnimatorManager.Instance.PlayOutAnimator(SettingsCanvas.transform.GetChild(0).GetComponent<GAui>());
            SettingsCanvas.SetActive(open);
        }
    }

    /// <summary>
    /// Unlike SettingsPopUp, the canvas is switched on or off first, and only opening plays an
    /// animation.
    /// </summary>
    public void SkillInfoCanvasPopUp(bool open)
    {
        if (!open)
        {
            SoundManager.Instance.PlaySkillSoundIndex(9);
        }

        SkillInfoCanvas.SetActive(open);

        if (open)
        {
            SceneUIAnimatorManager.Instance.PlayInAnimator(SkillInfoCanvas.transform.GetChild(0).GetComponent<GAui>());
        }
    }

    /// <summary>
    /// _popupIndex must be a valid index into chestPopups.
    /// </summary>
    public void ChestPopupClose(int _popupIndex)
    {
        chestPopups[_popupIndex].SetActive(false);
    }

    /// <summary>
    /// Shows a chest purchase popup. The buy text shows the price when a slot is free, and the
    /// no-slot text otherwise. Buying is wired only when the diamonds cover the price and a slot is
    /// free; for example, 80 diamonds against 100 gives -20, so the button is disabled and dimmed
    /// to alpha 0.42. _chestSpriteIndex must be a valid ChestSprites index.
    /// </summary>
    public void BuyChestPopupCreate(int _chestPrice,
        string _chestName,
        int _chestSpriteIndex,
        bool _isSlotEmpty)
    {
        chestPopupPrefab.GetComponent<BoosterPopupMainContainer>().BoosterNameTect.text = _chestName + " " + LanguageManager.Instance.chestText;
        chestPopupPrefab.GetComponent<BoosterPopupMainContainer>().BoosterBG.sprite = ChestSprites[_chestSpriteIndex];
        chestPopupPrefab.GetComponent<BoosterPopupMainContainer>().BuyText.text = _isSlotEmpty ? LanguageManager.Instance.BuyBoosterPopupText + " " + _chestPrice : LanguageManager.Instance.NoSlotBoosterPopupText;

        GameObject tempBoosterPopup = Instantiate(chestPopupPrefab, boosterPopupCanvas.transform, false);

        tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().MessageSpriteContent.SetActive(true);
        tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().MessageTextContent.SetActive(false);
        tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().BuyBoosterContainerButton.SetActive(true);
        tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().CongBoosterContainerButton.SetActive(false);

        tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().CloseButton.onClick.AddListener(() => DestroyChestPopup());
        if (DIAMOND - _chestPrice >= 0 && _isSlotEmpty)
        {
            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.onClick.AddListener(() =>
            SaveDiamond(_chestPrice));
        }
        else
        {
            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.interactable = false;
            Color tempColor = tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.gameObject.GetComponent<Image>().color;
            tempColor.a = 0.42f;
            tempBoosterPopup.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.gameObject.GetComponent<Image>().color = tempColor;
        }


        SceneUIAnimatorManager.Instance.PlayInAnimator(tempBoosterPopup.GetComponent<GAui>());

    }

    /// <summary>
    /// Clears every popup under boosterPopupCanvas, whatever its kind. Destroy runs at the end of
    /// the frame, and any exception is only logged.
    /// </summary>
    public void DestroyChestPopup()
    {
        try
        {
            foreach (Transform child in boosterPopupCanvas.transform)
            {
                Destroy(child.gameObject);
            }
        }
        catch (Exception er)
        {
            Debug.Log("DestroyChestPopup ERRRRRR-> " + er);
        }
    }

    /// <summary>
    /// Maps a price to a chest: 100 is gold (sprite 1), 250 jade (2), 500 crimson (0) and 1000
    /// legendary (3). The LOADGAMEDATA call is asynchronous, so the slot check below uses the
    /// PLAYERDATA already cached. A slot counts as free when its name does not contain "CHEST"; for
    /// example, ["WOODCHEST","","SILVERCHEST","GOLDCHEST"] has a free slot.
    /// </summary>
    public void MarketBuyChest(int _diamond)
    {
        LOADGAMEDATA();
        string _tempChestName = null;
        int _tempChestSpriteIndex = -1;
        if (_diamond == 100)
        {
            _tempChestName = LanguageManager.Instance.chestGoldText;
            _tempChestSpriteIndex = 1;
        }
        else if (_diamond == 250)
        {
            _tempChestName = LanguageManager.Instance.chestJadeText;
            _tempChestSpriteIndex = 2;
        }
        else if (_diamond == 500)
        {
            _tempChestName = LanguageManager.Instance.chestCrimsonText;
            _tempChestSpriteIndex = 0;
        }
        else if (_diamond == 1000)
        {
            _tempChestName = LanguageManager.Instance.chestLegendaryText;
            _tempChestSpriteIndex = 3;
        }


        PlayerValue _heroPlayer = JsonUtility.FromJson<PlayerValue>(PLAYERDATA);
        bool _tempFlag = false;
        for (int i = 0; i < _heroPlayer.myChest.Length; i++)
        {

            if (!_heroPlayer.myChest[i].Contains("CHEST") && !_tempFlag)
            {
                _tempFlag = true;
            }
        }

        BuyChestPopupCreate(_diamond, _tempChestName, _tempChestSpriteIndex, _tempFlag);
    }

    /// <summary>
    /// Puts the bought chest into the first free slot, closes the popups, deducts the diamonds and
    /// raises the HomeNotification counter. It then saves PLAYERDATA and DIAMOND in one request.
    /// ShowGUI still reads the old cached PLAYERDATA, so the new chest shows up after the reload in
    /// the success callback. If the save fails it is only logged, and the local DIAMOND stays
    /// reduced.
    /// </summary>
    void SaveDiamond(int _paidDiamond)
    {
        bool _tempFlag = false;
        PlayerValue _heroPlayer = JsonUtility.FromJson<PlayerValue>(PLAYERDATA);
        for (int i = 0; i < _heroPlayer.myChest.Length; i++)
        {

            if (!_heroPlayer.myChest[i].Contains("CHEST") && !_tempFlag)
            {
                _tempFlag = true;

                if (_paidDiamond == 100)
                {
                    _heroPlayer.myChest[i] = "GOLDCHEST";
                }
                else if (_paidDiamond == 250)
                {
                    _heroPlayer.myChest[i] = "JADECHEST";
                }
                else if (_paidDiamond == 500)
                {
                    _heroPlayer.myChest[i] = "CRIMSONCHEST";
                }
                else if (_paidDiamond == 1000)
                {
                    _heroPlayer.myChest[i] = "LEGENDARYCHEST";
                }

            }
        }

        if (!_tempFlag)
        {
            Debug.Log("!!!!!!!!!!CHEST YERI KALMADI. SATIN ALINAMAZ");
            return;
        }

        DestroyChestPopup();
        DIAMOND -= _paidDiamond;
        ShowGUI();
        PlayerPrefs.SetInt("HomeNotification", PlayerPrefs.GetInt("HomeNotification") + 1);

        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>
            {
            {"PLAYERDATA", JsonUtility.ToJson(_heroPlayer)},
            {"DIAMOND", DIAMOND.ToString()}
            }
        },
        result =>
        {
            Debug.Log("Successfully SaveDiamond user data");
            LOADGAMEDATA();
        },
        error =>
        {
            Debug.Log("Got error setting user data MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    /// <summary>
    /// Credits diamonds for one of four store product identifiers: 100, 500, 1000 or 2500. Any
    /// other identifier adds nothing, but the UI is still redrawn and DIAMOND is still saved and
    /// reloaded.
    /// </summary>
    public void DIAMONDADDINPURCHASER(string _productName)
    {
        switch (_productName)
        {
            case "com.dramelin.madgangcannonfight.diamond100":
                {
                    DIAMOND += 100;
                    break;
                }
            case "com.dramelin.madgangcannonfight.diamond500":
                {
                    DIAMOND += 500;
                    break;
                }
            case "com.dramelin.madgangcannonfight.diamond1000":
                {
                    DIAMOND += 1000;
                    break;
                }
            case "com.dramelin.madgangcannonfight.diamond2500":
                {
                    DIAMOND += 2500;
                    break;
                }
        }

        ShowGUI();

        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>
            {
            {"DIAMOND", DIAMOND.ToString()}
            }
        },
        result =>
        {
            Debug.Log("Successfully SaveDiamond user data");
            LOADGAMEDATA();
        },
        error =>
        {
            Debug.Log("Got error setting user data MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    /// <summary>
    /// Opens only when no other popup is present, so at most one popup is shown at a time. The
    /// texts are localised on the prefab before Instantiate. The watch button asks the
    /// GoogleMobileAdsScript component on this same GameObject for a rewarded video.
    /// </summary>
    public void RewardPopupOpen()
    {
        if (this.boosterPopupCanvas.transform.childCount > 0) return;

        this.RewardCoinPopupPrefab.GetComponent<RewardCoinPopupContainer>().WatchText.text = LanguageManager.Instance.watchText;
        this.RewardCoinPopupPrefab.GetComponent<RewardCoinPopupContainer>().FreeGoldText.text = LanguageManager.Instance.freeGoldText;
        this.RewardCoinPopupPrefab.GetComponent<RewardCoinPopupContainer>().YouWillRecieveText.text = LanguageManager.Instance.youWillReieveText;
        this.RewardCoinPopupPrefab.GetComponent<RewardCoinPopupContainer>().WatchButtonText.text = LanguageManager.Instance.watchButtonHomeText;

        GameObject _tempObj = Instantiate(RewardCoinPopupPrefab, this.boosterPopupCanvas.transform, false);

        _tempObj.GetComponent<RewardCoinPopupContainer>().CloseButton.onClick.AddListener(() => DestroyChestPopup());
        _tempObj.GetComponent<RewardCoinPopupContainer>().WatchButton.onClick.AddListener(() => this.GetComponent<GoogleMobileAdsScript>().RequestRewardBasedVideo(true));

        SceneUIAnimatorManager.Instance.PlayInAnimator(_tempObj.GetComponent<GAui>());
    }

    /// <summary>
    /// Parameterless entry point for a button that starts the first half (0 to 50) of the fake
    /// loading bar.
    /// </summary>
    public void LOADINGSCREENONBUTTON()
    {
       StartCoroutine(LOADINGSCREEN(true));
    }
}
