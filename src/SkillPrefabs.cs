/*
 * Drives one skill card in the menu. Each card keeps its level, card count, upgrade price and
 * skill stats, stores them in PlayFab user data as JSON under the card's name, and fills a shared
 * detail panel when clicked. Awake looks up the shared panel objects by name, and Update starts a
 * single LOADSKILLDATA once a PlayFab ID exists and the ready flag is set. A load copies the
 * stored values into the fields, or, if the key is missing, saves the current values and reads
 * them back. Clicking the card points the shared select, upgrade and info buttons at this card.
 * The upgrade popup calls UpgradeSkill, which checks gold on the server, saves the reduced gold
 * and reloads with SaveToServer true so CheckLevelSystem raises the level before the record is
 * saved again.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;
using GUIAnimator;

/// <summary>
/// One instance sits on each card object, and all instances share the same detail panel and popup
/// objects, so whichever card was clicked last owns the shared buttons' listeners.
/// </summary>
public class SkillPrefabs : MonoBehaviour
{
    /************ TAGS UI DA BIR SEYLER SECILINCE KART DETAYLARI GOSTERILMESI ICIN **************/

    string characterSkillsTag = "SkillTabScroll";
    /// <summary>
    /// These strings are object names passed to GameObject.Find in Awake, not Unity tags. Renaming
    /// a panel object in the scene silently leaves the matching field null.
    /// </summary>
    string selectedCardImageTag = "SelectedCardImage";

    /// <summary>
    /// Names of the text, bar and info objects in the shared detail panel that SelectedThisCard
    /// writes into for whichever card was clicked.
    /// </summary>
    string SkillDescriptionTextTag = "SkillDescriptionText";
    string SkillBuyTextTag = "SkillBuyText";
    string SkillBarImageTag = "SkillBarImage";
    string SkillBarTextTag = "SkillBarText";
    string SkillCardNameTextTag = "CardNameText";
    string SkillCardInfoButtonTag = "CardInfoButton";
    string SkillCardLevelTag = "CardLevelText";

    /// <summary>
    /// Names of the shared select and upgrade buttons. SelectedThisCard clears and rebinds their
    /// listeners each time a card is clicked.
    /// </summary>
    string SelectSkillCardButtonTag = "SelectSkillCardButton";
    string UpgradeSkillCardButtonTag = "UpgradeSkillCardButton";

    /// <summary>
    /// Component on the skill scroll object. The select button calls its SetThisSkill with this
    /// card's object.
    /// </summary>
    private SelectCharacterSkills selectCharacterSkills;
    /// <summary>
    /// Panel image that receives this card's sprite when the card is selected.
    /// </summary>
    private GameObject selectedCardImage;

    /// <summary>
    /// References resolved once in Awake and reused on every click. Any of them is null if its
    /// object was not found, and SelectedThisCard then throws on first use.
    /// </summary>
    private GameObject SkillDescriptionText;
    private GameObject SkillBuyText;
    private GameObject SkillBarImage;
    private GameObject SkillBarText;
    private GameObject SkillCardNameText;
    private GameObject SkillCardInfoButton;
    private GameObject SkillCardLevelText;

    /// <summary>
    /// The shared select and upgrade buttons. CheckSkillForUI also reads the select button's first
    /// child as its label Text.
    /// </summary>
    private GameObject SelectSkillCardButton;
    private GameObject UpgradeSkillCardButton;
    /// <summary>
    /// Latch for Update: set to true after the first automatic LOADSKILLDATA so the load runs once
    /// per card rather than every frame.
    /// </summary>
    [HideInInspector] public bool isSaveThisSkill=false;
    /************ FOR ESSENTIAL **************/

    [Header("0: Ortak | 1: Hero 1 | 2: Hero 2 | 3: Hero 3 | 4: Hero 4")]
    [Header("Bu özellik GUI de Filtreleme için Kullanılıyor")]
    public bool[] skillKategory;
    /// <summary>
    /// Starts true and is cleared only by LOADSKILLDATA once the stored data shows the card is
    /// owned. CheckSkillForUI dims the select button while it stays true.
    /// </summary>
    public bool isLocked = true;
    /// <summary>
    /// Copied to and from the stored record as IsActive. Nothing else in this class reads it.
    /// </summary>
    public bool IsActive;
    /// <summary>
    /// English description. ReturnSkilDesForUI returns it directly when the language is English,
    /// and LOADSKILLDATA overwrites it from the server.
    /// </summary>
    public string SkillDescription;
    /// <summary>
    /// English info text shown by ReturnSkilInfoDesForUI. Neither LOADSKILLDATA nor SAVESKILLDATA
    /// touches it, so it always keeps the inspector value.
    /// </summary>
    public string SkillInfoDescription;
    /// <summary>
    /// Gold price of the next upgrade. CheckLevelSystem resets it from the new level, and
    /// UpgradeSkill subtracts it from the player's gold.
    /// </summary>
    public int SkillBuy;
    /// <summary>
    /// Doubles as the PlayFab user-data key for this card's JSON record and as the key for the
    /// name, description and stat-branch lookups.
    /// </summary>
    public string SkillName;
    /// <summary>
    /// Expected values are "common", "rare", "veryrare" or "legendary". SAVESKILLDATA picks the
    /// smaller legendary threshold table when it contains "legendary", and it must not be null
    /// there.
    /// </summary>
    public string rarity;
    public Sprite sprite;
    [Header("BASLANGIC ICIN LEVEL I 1 OLARAK AYARLA")]
    public int LEVEL;
    /// <summary>
    /// Level cap. While LEVEL is below it, LOADSKILLDATA uses requiredNumberOfCards[LEVEL-1] as the
    /// next threshold, and SAVESKILLDATA sizes that array as maxLevel-1.
    /// </summary>
    public int maxLevel;
    /// <summary>
    /// Cards needed to reach the next level, taken from the stored threshold table. At 0 the
    /// progress bars are left untouched to avoid dividing by zero.
    /// </summary>
    public int requiredNumberOfCardsValue;
    /// <summary>
    /// Cards owned toward the next level. CheckLevelSystem subtracts the threshold on level-up, so
    /// any surplus carries over.
    /// </summary>
    public int numberOfCardsNumber;
    /// <summary>
    /// Skill stats that are copied to and from the stored record. CheckLevelSystem raises or lowers
    /// one of them per level, depending on SkillName.
    /// </summary>
    public float coolDown;
    public float lifeTime;
    public int ammoChange;
    public float healAmount;
    public float healFrequency;
    public float effectDuration;
    public float damageAmount;
    public float damageFrequency;
    public float proLongAmmount;
    public float critRate;
    public int multi_adeti;
    /************ FOR ESSENTIAL **************/

    private PlayFabAuthenticator playFabAuthenticator;
    /// <summary>
    /// Upper bound for both retry counters. The delays before the five retries are 2, 4, 8, 16 and
    /// 32 seconds.
    /// </summary>
    internal const int maxRetryCount = 5;
    /// <summary>
    /// Separate counters so a failing load and a failing save each get their own five retries. Each
    /// counter resets to 0 after a success.
    /// </summary>
    private int loadRetryCount = 0;
    private int saveRetryCount = 0;

    /// <summary>
    /// Exponential backoff helper. It waits 2^attempt seconds of scaled game time, so attempt 3
    /// waits 8 seconds, then invokes the retry action. It must be started with StartCoroutine on an
    /// active object.
    /// </summary>
    internal static IEnumerator RetryAfterDelay(Action retry, int attempt)
    {
        yield return new WaitForSeconds(Mathf.Pow(2f, attempt));
        retry();
    }

    /// <summary>
    /// Resolves every shared UI reference by object name before any Start or click runs, because
    /// SelectedThisCard assumes they are already set.
    /// </summary>
    private void Awake()
    {
        // The authenticator must exist in the scene under this exact name. Otherwise GetComponent
        // is called on null and Awake throws before any UI lookup.
        playFabAuthenticator = GameObject.Find("PlayFabAuthenticator").GetComponent<PlayFabAuthenticator>();

        /************ FOR UI ASSIGN ANAN TAGS **************/
        if(GameObject.Find(characterSkillsTag) != null){
            selectCharacterSkills = GameObject.Find(characterSkillsTag).GetComponent<SelectCharacterSkills>();
        }else{
            selectCharacterSkills = null;
        }
        if(GameObject.Find(selectedCardImageTag) != null){
            selectedCardImage = GameObject.Find(selectedCardImageTag);
        }else{
            selectedCardImage = null;
        }

        if(GameObject.Find(SkillDescriptionTextTag) != null){
            SkillDescriptionText = GameObject.Find(SkillDescriptionTextTag);
        }else{
            SkillDescriptionText = null;
        }


        if(GameObject.Find(SkillBuyTextTag) != null){
            SkillBuyText = GameObject.Find(SkillBuyTextTag);
        }else{
            SkillBuyText = null;
        }

        if(GameObject.Find(SkillBarImageTag) != null){
            SkillBarImage = GameObject.Find(SkillBarImageTag);
        }else{
            SkillBarImage = null;
        }

        if(GameObject.Find(SkillBarTextTag) != null){
            SkillBarText = GameObject.Find(SkillBarTextTag);
        }else{
            SkillBarText = null;
        }
        if(GameObject.Find(SkillCardNameTextTag) != null){
            SkillCardNameText = GameObject.Find(SkillCardNameTextTag);
        }else{
            SkillCardNameText = null;
        }
        if(GameObject.Find (SkillCardLevelTag) != null){
            SkillCardLevelText = GameObject.Find (SkillCardLevelTag);
        }else{
            SkillCardLevelText = null;
        }


        if(GameObject.Find(SelectSkillCardButtonTag) != null){
            SelectSkillCardButton = GameObject.Find(SelectSkillCardButtonTag);
        }else{
            SelectSkillCardButton = null; 
        }

        if(GameObject.Find(UpgradeSkillCardButtonTag) != null){
            UpgradeSkillCardButton = GameObject.Find(UpgradeSkillCardButtonTag);
        }else{
            UpgradeSkillCardButton = null; 
        }
        if(GameObject.Find(SkillCardInfoButtonTag) != null){
            SkillCardInfoButton = GameObject.Find(SkillCardInfoButtonTag);
        }else{
            SkillCardInfoButton = null; 
        }


        /************ FOR UI ASSIGN ANAN TAGS **************/


        this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds the click handler in Start instead of Awake, so the card's Button already exists. The
    /// handler always passes true so a manual click plays the select sound.
    /// </summary>
    void Start()
    {
        this.gameObject.GetComponent<Button>().onClick.AddListener(() => {
            SelectedThisCard(true);
        });
    }

    /************ FOR UI LEVEL SYSTEM **************/
    private void SelectedThisCard(bool _soundActive) // UI DA TIKLANDI
    {
        // LOADSKILLDATA calls this method with false so refreshing after a server load is silent,
        // and only a user click plays sound 0.
        if (_soundActive) {
            SoundManager.Instance.PlaySkillSoundIndex (0);
        }
        // Refreshes the select button's alpha and its Select or Unselect label before the buttons
        // are rebound.
        CheckSkillForUI();
        //================ Burasi UI daki butonlara eventleri ekliyor ===============

        Button selectedSkillButton = SelectSkillCardButton.GetComponent<Button>();
        // The buttons are shared by every card, so the old listeners are removed first. Without
        // this, one press would act on every card clicked before.
        selectedSkillButton.onClick.RemoveAllListeners();
        if(selectedSkillButton != null){
            // Binds the select button to this card's object. The false argument is passed as is to
            // SetThisSkill.
            selectedSkillButton.onClick.AddListener(delegate { selectCharacterSkills.SetThisSkill(this.gameObject, false); });
        }else{
            Debug.Log("********this.SelectedThisCard: " + selectedSkillButton);
        }

        // The upgrade button does not upgrade directly. It opens the confirmation popup, whose own
        // button calls UpgradeSkill.
        Button upgradeSkillButton = UpgradeSkillCardButton.GetComponent<Button>();
        upgradeSkillButton.onClick.RemoveAllListeners();
        upgradeSkillButton.onClick.AddListener(() => {
            CreatePopupForSkillCard();
        });

        Button skillInfoButton = SkillCardInfoButton.GetComponent<Button>();
        skillInfoButton.onClick.RemoveAllListeners();
        skillInfoButton.onClick.AddListener(() => {
            SkillCardInfoUI();
        });
        //================ Buraları ekliyor ===============


        //================ Buraları UI tarafında kullanmak için isim çekiyor hedef kart image renk ve isim  ===============
        selectedCardImage.GetComponent<Image>().sprite = this.gameObject.GetComponent<Image>().sprite;
        SkillDescriptionText.GetComponent<Text>().text = ReturnSkilDesForUI(SkillName);
        SkillCardNameText.GetComponent<Text>().text = ReturnSkillNameForUI(SkillName); // EXP FOR UI 
        // The level label always shows the number, even at max level. Only the price and bar text
        // switch to the MAX form below.
        SkillCardLevelText.GetComponent<Text>().text = LanguageManager.Instance.levelText + " " + LEVEL;
        // Below max level the price shows as "+ 400" and the bar text as owned/needed, for example
        // "7/10". At max level the price is blanked and the bar shows the localized MAX text.
        if(LEVEL != maxLevel){ // NOT MAX LEVEL
            SkillBuyText.GetComponent<Text>().text = "+ " + SkillBuy;
            SkillBarText.GetComponent<Text>().text = numberOfCardsNumber + "/" + requiredNumberOfCardsValue;
        }else{ // MAX LEVEL
            SkillBuyText.GetComponent<Text>().text = "";
            SkillBarText.GetComponent<Text>().text = LanguageManager.Instance.MAXText ;

        }
        // Skipped when no threshold is known, so the bar keeps its previous fill. With 7 owned and
        // 10 needed the fill is 0.7, and more cards than needed give a value above 1.
        if (requiredNumberOfCardsValue != 0) {
            float deger = (float)numberOfCardsNumber / (float)requiredNumberOfCardsValue;
            SkillBarImage.GetComponent<Image> ().fillAmount = deger;
        }
        //================ Buraları UI tarafında kullanmak için isim çekiyor hedef kart image renk ve isim  ===============
    }

    /// <summary>
    /// Fetches the player's data again instead of trusting the cached gold, then rechecks gold,
    /// card count and level before charging.
    /// </summary>
    private void UpgradeSkill() // UPGRADE BUTONUNA TIKLANDI ama popa basıyorum
    {
        int _tempGold=0;
        // Uses the PlayFab ID saved in PlayerPrefs. LOADSKILLDATA uses the authenticator's cached
        // ID instead.
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = PlayerPrefs.GetString ("PlayfabID"),
            Keys = null
        }, result => {
            Debug.Log("Got user data PhotonOnJoinedInstantiate:");
            // With no GOLD key the upgrade does nothing and logs nothing.
            if ((result.Data != null) && result.Data.ContainsKey("GOLD"))
            {
                Debug.Log("GOLD: " + result.Data["GOLD"].Value);
                // Int32.Parse throws inside the callback if the stored GOLD value is not an
                // integer, which aborts the upgrade.
                _tempGold = Int32.Parse(result.Data["GOLD"].Value); // TEMP GOLD
                // All three conditions must hold. For example, 500 gold with SkillBuy 400 passes
                // and leaves 100, while exactly enough gold leaves 0 and also passes.
                if(_tempGold - SkillBuy>=0 && numberOfCardsNumber >= requiredNumberOfCardsValue && LEVEL < maxLevel){ // YETERLI ALTIN VAR  KART SAYISI YETERLI
                    _tempGold -= SkillBuy;
                    // The gold save and the skill reload below run as separate requests with no
                    // ordering between them, and neither waits for the other.
                    SaveCoin(_tempGold); // ALTIN YETERLIYSE ALTINI SAVLE
                    Debug.Log("*****SKILL UPGRADE ICIN YETERLI ALTIN VAR");
                    // With SaveToServer true, the reload applies CheckLevelSystem to fresh server
                    // values and then saves them, so the level-up is computed from stored data and
                    // not stale fields.
                    LOADSKILLDATA(SkillName, true);// LEVEL EXP SAVE AYNI ANDA HERHANGI BIR UI OLMADAN YAPILMICAK
                    // The popup closes as soon as the requests are sent, before either of them
                    // completes.
                    MenuManager.Instance.DestroyChestPopup();   // UI DESTROY
                }else{
                    Debug.Log("*****SKILL UPGRADE ICIN YETERLI ALTIN YOK");
                }

            }
        }, (error) => {
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.GenerateErrorReport());
        });
    }
    /// <summary>
    /// Opens the info canvas first, because GameObject.Find only returns active objects and the
    /// lookups below depend on it being shown.
    /// </summary>
    private void SkillCardInfoUI(){ 
        MenuManager.Instance.SkillInfoCanvasPopUp(true);
        GameObject cardName = GameObject.Find ("CardNameTextSkillInfoCanvas");
        GameObject cardBG = GameObject.Find ("CardBGSkillInfoCanvas");
        GameObject cardDescription = GameObject.Find ("CardDescriptionTextSkillInfoCanvas");
        GameObject goldPrice = GameObject.Find ("GoldPriceTextSkillInfoCanvas");
        GameObject cooldown = GameObject.Find ("CooldownTextSkillInfoCanvas");
        GameObject rarityUI = GameObject.Find ("RarityTextSkillInfoCanvas");
        GameObject upgrage = GameObject.Find ("UpgrageTextSkillInfoCanvas");

       cardBG.GetComponent<Image>().sprite = this.gameObject.GetComponent<Image>().sprite;
       cardName.GetComponent<Text>().text = ReturnSkillNameForUI(SkillName);
       cardDescription.GetComponent<Text>().text = ReturnSkilInfoDesForUI(SkillName);
       goldPrice.GetComponent<Text>().text = "+ "+SkillBuy;
       cooldown.GetComponent<Text>().text = coolDown.ToString();
        // An unknown rarity matches no case and leaves the rarity text unchanged.
        switch(rarity){
            case "common":
            rarityUI.GetComponent<Text> ().text=LanguageManager.Instance.rarityCommonText;
            break;
            case "rare":
            rarityUI.GetComponent<Text> ().text=LanguageManager.Instance.rarityRareText;
            break;
            case "veryrare":
            rarityUI.GetComponent<Text> ().text=LanguageManager.Instance.rarityVeryrareText;
            break;
            case "legendary":
            rarityUI.GetComponent<Text> ().text=LanguageManager.Instance.rarityLegendaryText;
            break;
        }
        // Contains checks run in order and the first match wins. These branches mostly mirror the
        // stat changes in CheckLevelSystem to preview the next level's gain.
        if (SkillName.Contains ("TurtleTotem") || SkillName.Contains ("KusYumyBomb") || SkillName.Contains ("OrtakBlock") || SkillName.Contains ("SureUzatici") || SkillName.Contains ("OrtakFreeze") || SkillName.Contains ("OrtakStun")) {
            upgrage.GetComponent<Text> ().text = "+1 "+LanguageManager.Instance.effectDurationText;
        } else if (SkillName.Contains ("TurtleSpiritShield") || SkillName.Contains ("TurtleSpiritShield")) {
            upgrage.GetComponent<Text> ().text = "+1 "+LanguageManager.Instance.damageAmountText;
        } else if (SkillName.Contains ("OrtakCriticalHit") || SkillName.Contains ("OrtakHeal")) {
            upgrage.GetComponent<Text> ().text = "+1 "+LanguageManager.Instance.healAmountText;
        } else if (SkillName.Contains ("OrtakExtraAmmo")) {
            upgrage.GetComponent<Text> ().text = "+1 "+LanguageManager.Instance.ammoChangeText;
        } else if (SkillName.Contains ("KusHealtyEgg")) {
            upgrage.GetComponent<Text> ().text = "+3 "+LanguageManager.Instance.healAmountText;
        } else if (SkillName.Contains ("KusBouncingEgg")) {
        } else if (SkillName.Contains ("PenguenSnipe")) {
            // Levels above 9 show the max text, 7 to 9 the level-10 text, 4 to 6 the level-7 text,
            // and 3 or below the level-4 text.
            if (LEVEL > 9) {
                upgrage.GetComponent<Text> ().text = LanguageManager.Instance.penguenSnipeMaxText;
            } else if (LEVEL <= 9 && LEVEL >6) {
                upgrage.GetComponent<Text> ().text = LanguageManager.Instance.penguenSnipe10LevelText;
            } else if (LEVEL <= 6 && LEVEL >3) {
                upgrage.GetComponent<Text> ().text = LanguageManager.Instance.penguenSnipe7LevelText;
            } else {
                upgrage.GetComponent<Text> ().text = LanguageManager.Instance.penguenSnipe4LevelText;
            }
        } else if (SkillName.Contains ("MonkeyThief")) {
            // Scales with the current level. At LEVEL 3 the label reads "+ %15" followed by the
            // localized heal label.
            upgrage.GetComponent<Text> ().text = "+ %"+(LEVEL*5)+" "+LanguageManager.Instance.healAmountText;
        } else {
            // Any name not matched above falls to this branch and shows a one-second cooldown cut,
            // matching the coolDown decrement in CheckLevelSystem.
            upgrage.GetComponent<Text> ().text = "-1 "+LanguageManager.Instance.cooldownText;
        }
    }

    /// <summary>
    /// Polls every frame until both conditions hold, then loads once. Cards enabled later still
    /// load when their own Update first runs.
    /// </summary>
    void Update()
    {
        if (playFabAuthenticator.isHavePlayfabID == true) {
            // READYSKILLFLAG only needs to be non-empty; its value is not read. The latch below
            // stops the load from repeating while the flag stays set.
            if (!String.IsNullOrEmpty (PlayerPrefs.GetString ("READYSKILLFLAG")) && isSaveThisSkill == false) {
                LOADSKILLDATA (this.SkillName, false); // OVERRIDE EDIJYORUM
                isSaveThisSkill = true;
            }
        }
    }
    /************ FOR UI LEVEL SYSTEM **************/

    /************ FOR PLAYFAB  **************/

    public void LOADSKILLDATA(string _cardName, bool SaveToServer){ // KARTIN SOFT DATASINI OVERRIDE EDER ($$$$ CHEATLAMAYA ACIK NOT $$$$$)
        // Uses the authenticator's cached PlayFab ID, so it must not run before Update sees
        // isHavePlayfabID.
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = playFabAuthenticator._playFabPlayerIdCache,
            Keys = null
        }, result => {
            // Any success ends the retry chain for loads, so a later failure starts again from one
            // retry.
            loadRetryCount = 0;
            // A first-time card has no stored key. Saving the inspector values creates one, and
            // that save's success handler calls this method again, which then takes the else
            // branch.
            if (result.Data == null || !result.Data.ContainsKey(_cardName)) {
                Debug.Log (_cardName+" YOK");
                SAVESKILLDATA();
            } else {
                // The stored value is JSON written by SAVESKILLDATA. Fields absent from the JSON
                // come back as defaults from JsonUtility.
                SkillValue skill = JsonUtility.FromJson<SkillValue>(((string)result.Data[_cardName].Value).ToString());
                IsActive = skill.IsActive;
                SkillDescription = skill.SkillDescription;
                SkillBuy = skill.SkillBuy;  // sync
                SkillName = skill.SkillName;
                rarity = skill.rarity;
                LEVEL = skill.LEVEL; // sync

                maxLevel = skill.maxLevel;
                // At max level there is no next threshold, so both the needed and owned counts
                // keep their previous values. Below max, LEVEL 1 on a common card takes index 0,
                // which is 10 cards.
                if(LEVEL != maxLevel){ // SET EXP FOR UI **
                    requiredNumberOfCardsValue = skill.requiredNumberOfCards[skill.LEVEL-1];
                    numberOfCardsNumber = skill.numberOfCardsNumber; // syncc
                }
                coolDown = skill.coolDown;
                lifeTime = skill.lifeTime;
                ammoChange =skill.ammoChange;
                healAmount = skill.healAmount;
                healFrequency = skill.healFrequency;
                effectDuration = skill.effectDuration;
                damageAmount = skill.damageAmount;
                damageFrequency = skill.damageFrequency;
                proLongAmmount = skill.proLongAmmount;
                critRate = skill.critRate;
                multi_adeti = skill.multi_adeti; // kart cephane icin kullanılıyor

                // Shows the upgrade badge, child 1, only when enough cards are owned and the cap
                // is not reached. The same rule gates UpgradeSkill and the popup's button alpha.
                if(numberOfCardsNumber >= requiredNumberOfCardsValue && LEVEL<maxLevel){
                    if(this.gameObject != null){
                        this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                    }
                }else{
                    if(this.gameObject != null){
                        this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    }
                }
                // The card counts as owned once it has levelled, holds any cards, or its name
                // contains the PlayerPrefs value RANDOMSELECTEDSKILL. Child 3 is hidden when owned
                // and shown otherwise.
                if(LEVEL > 1 || numberOfCardsNumber>0 || SkillName.Contains(PlayerPrefs.GetString ("RANDOMSELECTEDSKILL") )){
                    isLocked = false;
                    this.transform.GetChild(3).gameObject.SetActive(false);
                }else{
                    this.transform.GetChild(3).gameObject.SetActive(true);
                }

                // Runs only on the upgrade path. CheckLevelSystem changes the fields, and
                // SAVESKILLDATA stores them and triggers another plain reload.
                if(SaveToServer){
                    CheckLevelSystem();
                    SAVESKILLDATA();
                }
            // Refreshes the shared detail panel silently after each successful load of an existing
            // record. The shared buttons are rebound to this card each time.
            SelectedThisCard(false);
            }
        }, (error) => {
            // Retries are scheduled only while the card object is active, since StartCoroutine
            // needs an active object. A failure on a hidden card is dropped without logging.
            if(this.gameObject.activeSelf){
                Debug.Log("Got error skill: "+this.gameObject.name);
                Debug.Log(error.GenerateErrorReport());
                if(loadRetryCount < maxRetryCount){
                    loadRetryCount++;
                    // The retry always reloads with SaveToServer false, so a failed upgrade load
                    // is retried as a plain read and does not level up or save.
                    StartCoroutine(RetryAfterDelay(() => LOADSKILLDATA (this.SkillName, false), loadRetryCount));
                }
            }
        });


    }

    /// <summary>
    /// Builds a SkillValue from the current fields, regenerates the per-level card thresholds from
    /// rarity, and writes the JSON under SkillName. A successful write reloads the record so the
    /// fields reflect what the server now stores.
    /// </summary>
    public void SAVESKILLDATA(){ // KARTIN  SOFT DATASINI KLASORE GORE KAYDEDER
        SkillValue skill = new SkillValue();
        skill.IsActive = IsActive;
        skill.SkillDescription = SkillDescription;
        skill.SkillBuy = SkillBuy;
        skill.SkillName = SkillName;
        skill.rarity = rarity;
        skill.LEVEL = LEVEL;
        skill.maxLevel = maxLevel;
        // maxLevel must be at least 1. A value of 1 gives an empty table, and 0 or less makes the
        // array size negative and throws.
        skill.requiredNumberOfCards = new int[(skill.maxLevel-1)]; // MAX LEVEL 10 ise requiredNumberOfCards 9 tane olmalı. 10. level lannan şarta gerek kalmıyor
        for (int i = 0; i < (skill.maxLevel-1); i++) {
            // Legendary cards need far fewer cards per level. Levels 1 through 9 need 5, 10, 20,
            // 40, 70, 110, 160, 220 and 300.
            if(rarity.Contains("legendary")){
                switch(i){ 
                    case 0:
                     skill.requiredNumberOfCards[i] = 5;
                     break;
                    case 1:
                     skill.requiredNumberOfCards[i] = 10;
                     break;
                    case 2:
                     skill.requiredNumberOfCards[i] = 20;
                     break;
                    case 3:
                     skill.requiredNumberOfCards[i] = 40;
                     break;
                    case 4:
                     skill.requiredNumberOfCards[i] = 70;
                     break;
                    case 5:
                     skill.requiredNumberOfCards[i] = 110;
                     break;
                    case 6:
                     skill.requiredNumberOfCards[i] = 160;
                     break;
                    case 7:
                     skill.requiredNumberOfCards[i] = 220;
                     break;
                    case 8:
                     skill.requiredNumberOfCards[i] = 300;
                     break;
                    
                    // Any index past 8, meaning maxLevel above 10, is logged and left at 0. A zero
                    // threshold makes the next level-up need no cards.
                    default:
                    Debug.Log ("******SkillPrefabs LEGANDARY. MAX LEVEL ASILDI !!!");
                    break;
                }
            }else{
                // Rarities other than legendary share this table. Levels 1 through 9 need 10, 50,
                // 100, 200, 350, 550, 800, 1100 and 1500 cards.
                switch(i){ 
                    case 0:
                     skill.requiredNumberOfCards[i] = 10;
                     break;
                    case 1:
                     skill.requiredNumberOfCards[i] = 50;
                     break;
                    case 2:
                     skill.requiredNumberOfCards[i] = 100;
                     break;
                    case 3:
                     skill.requiredNumberOfCards[i] = 200;
                     break;
                    case 4:
                     skill.requiredNumberOfCards[i] = 350;
                     break;
                    case 5:
                     skill.requiredNumberOfCards[i] = 550;
                     break;
                    case 6:
                     skill.requiredNumberOfCards[i] = 800;
                     break;
                    case 7:
                     skill.requiredNumberOfCards[i] = 1100;
                     break;
                    case 8:
                     skill.requiredNumberOfCards[i] = 1500; // en kolay: 1500 tane
                     break;

                    default:
                    Debug.Log ("******SkillPrefabs. MAX LEVEL ASILDI !!!");
                    break;
                }
            }
        }
        skill.numberOfCardsNumber = numberOfCardsNumber;
        skill.coolDown = coolDown;
        skill.lifeTime = lifeTime;
        skill.ammoChange = ammoChange;
        skill.healAmount = healAmount;
        skill.healFrequency = healFrequency;
        skill.effectDuration = effectDuration;
        skill.damageAmount = damageAmount;
        skill.damageFrequency = damageFrequency;
        skill.proLongAmmount = proLongAmmount;
        skill.critRate = critRate;
        skill.multi_adeti = multi_adeti;

        // An empty name would give no usable key, so the save is skipped entirely, with no
        // callback, reload or retry.
        if (!String.IsNullOrEmpty (SkillName)) {
            PlayFabClientAPI.UpdateUserData (new UpdateUserDataRequest () {
                Data = new Dictionary< string, string > () {
                    {SkillName, JsonUtility.ToJson(skill)} // SkillName diye kaydediyor
                }
            }, result => {
                // Resets the save retries, then reads back with SaveToServer false. This ends the
                // save-and-load cycle without another level-up.
                saveRetryCount = 0;
                LOADSKILLDATA (this.SkillName, false); // TEKRAR ALIYORUM ÇÜNKÜ CANLI UPDATE PARAMETRELERI GORECEM
                Debug.Log ("Successfully updated SKILL -> "+SkillName);
            }, (error) => {
                if(this.gameObject.activeSelf){
                    Debug.Log ("Got error setting user data "+SkillName);
                    Debug.Log (error.GenerateErrorReport ());
                    // Retries with the same 2-to-32-second backoff as loads. Each retry rebuilds
                    // the record from the fields at that moment, so later field changes are
                    // included.
                    if(saveRetryCount < maxRetryCount){
                        saveRetryCount++;
                        StartCoroutine(RetryAfterDelay(() => SAVESKILLDATA (), saveRetryCount));
                    }
                }
            });
        }
    }

    /************ FOR PLAYFAB  **************/
 

 


    /************ FOR UI **************/

    public void CheckSkillForUI(){
        // Resets the label to Select first. The loop below switches it to Unselect only if this
        // card is already in a selected slot.
        SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.SelectText;
        // Alpha 0.5 dims both the button image and its label for a locked card. The button stays
        // clickable, since only its colour changes.
        if(isLocked){
            Color color2 = SelectSkillCardButton.GetComponent<Image>().color;
            color2.a = 0.5f;  // ALFAYI YARIYA INDIRIYOR 
            SelectSkillCardButton.GetComponent<Image>().color=color2;
            Color color3 = SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().color;
            color3.a = 0.5f;  // ALFAYI YARIYA INDIRIYOR 
            SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().color=color3;
        }else{
            Color color2 = SelectSkillCardButton.GetComponent<Image>().color;
            color2.a = 1f;  // ALTINI 255 YAPIYOR 
            SelectSkillCardButton.GetComponent<Image>().color=color2;
            Color color3 = SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().color;
            color3.a = 1f;  // ALTINI 255 YAPIYOR 
            SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().color=color3;
        }
        // skillAdd slots are compared by object name. Empty slots are skipped, and several matches
        // just set the same label again.
        for (int i = 0; i < SelectCharacterSkills.Instance.skillAdd.Length; i++) {
            if (SelectCharacterSkills.Instance.skillAdd [i] != null) {
                // Instantiated cards end in "(Clone)", which is 7 characters, so they are stripped
                // before matching. For example, "OrtakHeal(Clone)" becomes "OrtakHeal".
                if (gameObject.name.Contains ("Clone")) {
                    if (SelectCharacterSkills.Instance.skillAdd [i].gameObject.name.Contains (gameObject.gameObject.name.Substring (0, gameObject.gameObject.name.Length - 7))) {
                        SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.UnSelectText;
                    }
                } else {
                    // Uses Contains, not equality, so a slot whose name includes this card's name
                    // also counts as selected.
                    if(SelectCharacterSkills.Instance.skillAdd[i].gameObject.name.Contains(gameObject.gameObject.name)){
                        SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.UnSelectText;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Performs at most one level-up per call, even when the surplus would cover several
    /// thresholds. It only changes fields; the caller is responsible for saving.
    /// </summary>
    public void CheckLevelSystem() // KARTIN LEVEL1 KONTROL EDIP SONRAKI LEVEL IN DEGERLERINI ATAR (UPGRADE ISLEMI) -> SEVIYE ARTINCA DEGERLERI ATAR
    {
        // The threshold used here is the one last loaded for the current level. For example, a
        // common card at LEVEL 1 with 12 cards and threshold 10 reaches LEVEL 2 with 2 cards left.
        if (numberOfCardsNumber >= requiredNumberOfCardsValue) { // LEVEL ATLADI OVERFLOW ICIN SON KOY
            SoundManager.Instance.PlaySkillSoundIndex (5);
            LEVEL++;
            numberOfCardsNumber -= requiredNumberOfCardsValue;
            // Flips a negative remainder to positive, which only happens if the threshold itself
            // is negative.
            if(numberOfCardsNumber<0){
                numberOfCardsNumber*=-1;
            }
            // The first name match picks the stat to improve: effect duration, damage, heal or
            // ammo go up by 1, or heal goes up by 5 for KusHealtyEgg.
            if (SkillName.Contains ("TurtleTotem") || SkillName.Contains ("KusYumyBomb") || SkillName.Contains ("OrtakBlock") || SkillName.Contains ("SureUzatici") || SkillName.Contains ("OrtakFreeze") || SkillName.Contains ("OrtakStun")) {
                effectDuration++;
            } else if (SkillName.Contains ("TurtleSpiritShield") || SkillName.Contains ("TurtleSpiritShield")) {
                damageAmount++;
            } else if (SkillName.Contains ("OrtakCriticalHit") || SkillName.Contains ("OrtakHeal")) {
                healAmount++;
            } else if (SkillName.Contains ("OrtakExtraAmmo")) {
                ammoChange++;
            } else if (SkillName.Contains ("KusHealtyEgg")) {
                healAmount+=5;
            } else if (SkillName.Contains ("KusBouncingEgg")) {
            } else if (SkillName.Contains ("PenguenSnipe") || SkillName.Contains ("MonkeyThief")) {

            } else {
                // Any other skill loses one second of cooldown per level, with no lower bound
                // here.
                coolDown--;
            }

            // Sets the price of the next upgrade from the new level, rising from 150 to 60000. A
            // level outside 1 to 9 keeps the previous price.
            if (LEVEL == 1) {
                SkillBuy = 150;
            } else if (LEVEL == 2) {
                SkillBuy = 400;
            } else if (LEVEL == 3) {
                SkillBuy = 1000;
            } else if (LEVEL == 4) {
                SkillBuy = 2000;
            } else if (LEVEL == 5) {
                SkillBuy = 4000;
            } else if (LEVEL == 6) {
                SkillBuy = 8000;
            } else if (LEVEL == 7) {
                SkillBuy = 15000;
            } else if (LEVEL == 8) {
                SkillBuy = 30000;
            }else if(LEVEL == 9){
				SkillBuy = 60000;
            }
        }
    }

    /// <summary>
    /// Overwrites the GOLD key with the already-reduced amount. A failure is only logged, with no
    /// retry, while the skill upgrade request may still succeed.
    /// </summary>
    private void SaveCoin(int _gold){ // ekstra altını kaydeder
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>()
            {
                {"GOLD", _gold.ToString()}

            }
        }, result => {
            Debug.Log("Successfully ITEM COIN user data");
            // Reloads the menu's game data so the displayed gold matches the value just stored.
            MenuManager.Instance.LOADGAMEDATA(); // ALTIN GORUNSUN LADIK

        }, (error) => {
            Debug.Log("Got error setting user data MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    /// <summary>
    /// Maps internal skill names to display names for the stored language. A language value
    /// containing "tr" is checked before "en", and any other value returns a fixed notice instead
    /// of a name.
    /// </summary>
    public string ReturnSkillNameForUI(string _skillName) // ING UI DA GÖSTERMEK IÇIN
    {
        if (PlayerPrefs.GetString("language").Contains("tr")){
            // Matching is exact and case-sensitive. A name not listed returns the not-found text
            // rather than null.
            switch (_skillName) {
                //TURTLE
            case "TurtleMeditasyon":
                return "Meditasyon";
            case "TurtleLittleTurtle":
                return "Yavru Kaplumbağa";
            case "TurtleGeriTepme":
                return "Kutsal Koruma";
            case "TurtleAvatarMode":
                return "Avatar Modu";
            case "TurtleTotem":
                return "Totem";
            case "TurtleAnchientWisdom":
                return "Kadim Bilgelik";
            case "TurtleSpiritShield":
                return "Ruh Kalkanı";
                //PENGUEN
            case "PenguenKokmusBalik":
                return "Kokmuş Balık";
            case "PenguenKopekbaligi":
                return "Beyaz Köpekbalığı";
            case "PenguenSpecialOps":
                return "Bordo Bereli";
            case "PenguenSnipe":
                return "Keskin Nişancı";
            case "PenguenDeathShot":
                return "Ölümcül Balık";
            case "PenguenMissileBomb":
                return "Güdümlü Balık";
            case "PenguenFrozenFish":
                return "Donmuş Balık";
                //OSTRICH
            case "KusCiftYumurta":
                return "Çift Sarılı";
            case "KusYumurtlama":
                return "Yumurtlama";
            case "KusKendiniTopaKoy":
                return "Şapşal Bomba";
            case "KusYumyBomb":
                return "Leziz Bomba";
            case "KusHealtyEgg":
                return "Rafadan Yumurta";
            case "KusShotForShot":
                return "Bombardıman ";
            case "KusBouncingEgg":
                return "Sıçrayan Yumurta";
                //ORTAK
            case "OrtakBlock":
                return "Blok";
            case "OrtakExtraAmmo":
                return "Cephane";
            case "OrtakStun":
                return "Sersemlet";
            case "OrtakSureUzatici":
                return "Tick Tock";
            case "OrtakDoubleShot":
                return "Çifte Bomba";
            case "OrtakCriticalHit":
                return "Kritik Hasar";
            case "OrtakHeal":
                return "İyileştirme";
            case "OrtakBlind":
                return "Bulanık";
            case "OrtakFreeze":
                return "Buz";
            case "OrtakUnstoppable":
                return "Durdurulamaz";
            case "OrtakShield":
                return "Kalkan";
                //MONKEY
            case "MonkeyPoisonBomb":
                return "Zehirli Muz";
            case "MonkeyBadGambe":
                return "Kumarbaz";
            case "MonkeyGotcha":
                return "Arsız";
            case "MonkeyCheatingDeath":
                return "Rüşvetçi";
            case "MonkeyCheapShot":
                return "Hileli Muz";
            case "MonkeyThief":
                return "Hırsız";
            case "MonkeyTrippleShot":
                return "Üçlü Muz";
            default:
                return "KART ISMI BULUNAMADI";
            }
            
        }else if (PlayerPrefs.GetString("language").Contains("en")){
            switch(_skillName){
                //TURTLE
            case "TurtleMeditasyon":
                return "Meditation";
            case "TurtleLittleTurtle":
                return "Baby Turtle";
            case "TurtleGeriTepme":
                return "Divine Protection";
            case "TurtleAvatarMode":
                return "Avatar Mode";
            case "TurtleTotem":
                return "Turtle Totem";
            case "TurtleAnchientWisdom":
                return "Ancient Wisdom";
            case "TurtleSpiritShield":
                return "Spirit Shield";
                //PENGUEN
            case "PenguenKokmusBalik":
                return "Stinky Fish";
            case "PenguenKopekbaligi":
                return "Great White";
            case "PenguenSpecialOps":
                return "Special Ops";
            case "PenguenSnipe":
                return "Sniper";
            case "PenguenDeathShot":
                return "Deadly Fish";
            case "PenguenMissileBomb":
                return "Missile Bomb";
            case "PenguenFrozenFish":
                return "Frozen Fish";
                //OSTRICH
            case "KusCiftYumurta":
                return "Double Egg";
            case "KusYumurtlama":
                return "Laying Eggs";
            case "KusKendiniTopaKoy":
                return "Idiotic Shot";
            case "KusYumyBomb":
                return "Yummy Bomb";
            case "KusHealtyEgg":
                return "Healty Egg";
            case "KusShotForShot":
                return "Shot for Shot";
            case "KusBouncingEgg":
                return "Bouncing Egg";
                //ORTAK
            case "OrtakBlock":
                return "Block";
            case "OrtakExtraAmmo":
                return "Ammo";
            case "OrtakStun":
                return "Stun";
            case "OrtakSureUzatici":
                return "Tick Tock";
            case "OrtakDoubleShot":
                return "Double Shot";
            case "OrtakCriticalHit":
                return "Critical Hit";
            case "OrtakHeal":
                return "Heal";
            case "OrtakBlind":
                return "Fog";
            case "OrtakFreeze":
                return "Freeze";
            case "OrtakUnstoppable":
                return "Unstoppable";
            case "OrtakShield":
                return "Shield";
                //MONKEY
            case "MonkeyPoisonBomb":
                return "Poison Bomb";
            case "MonkeyBadGambe":
                return "Gambler";
            case "MonkeyGotcha":
                return "Gotcha";
            case "MonkeyCheatingDeath":
                return "Not Today";
            case "MonkeyCheapShot":
                return "Trick Shot";
            case "MonkeyThief":
                return "Thief ";
            case "MonkeyTrippleShot":
                return "Triple Shot";
            default:
                return "NO FOUND KART NAME";
            }
        }else {
            return "LANGUAGE NOT SELECTED";
        }
    }
    /// <summary>
    /// Gives the short description. Turkish text comes from the table below, while English returns
    /// the SkillDescription field loaded from the server.
    /// </summary>
    private string ReturnSkilDesForUI(string _skillName) // ING UI DA GÖSTERMEK IÇIN
    {
        if (PlayerPrefs.GetString("language").Contains("tr")){
            switch(_skillName){
                //TURTLE
            case "TurtleMeditasyon":
                return "Kaplumbağa iç huzurunu bulmak için inzivaya çekilerek manevi bir kalkan oluşturur ve canının bir kısmını yeniler.";
            case "TurtleLittleTurtle":
                return "Yavru kaplumbağalar manevi bir kalkan ile düşmanın yetenek vuruşlarını kullanmalarını engellerler";
            case "TurtleGeriTepme":
                return "Kaplumbağa ilahi bir kapı açarak gelen hasarı düşmanına yansıtır";
            case "TurtleAvatarMode":
                return "Kaplumbağa göklerden gelen ilahi bir güçle saldırı gücünü artırır.";
            case "TurtleTotem":
                return "Kaplumbağa kutsal bir totem çağırarak gücüne güç katar.";
            case "TurtleAnchientWisdom":
                return "Kaplumbağa bin yıllık ilmi ile savaş alanında uygulanan bir yeteneği öğrenip kullanabilir";
            case "TurtleSpiritShield":
                return "Kaplumbağa ruhani bir kalkan ile korunarak gelen hasarı savuşturmaya çalışır";
                //PENGUEN
            case "PenguenKokmusBalik":
                return "Penguen Kokmuş Balık bombası ile düşmanın topunu bozar";
            case "PenguenKopekbaligi":
                return "Penguen Beyaz Köpekbalığını çağırıp düşmanın cephanesini sabote eder";
            case "PenguenSpecialOps":
                return "Penguen askeri dehasıyla düşmanın iki yetenek vuruşunu etkisiz kılar";
            case "PenguenSnipe":
                return "Penguen sinyal bozucu kullanarak düşmanının seçtiği bir yeteneğini etkisiz hale getirir";
            case "PenguenDeathShot":
                return "Penguen Ölümcül Balığını devreye sokarak durdurulamaz bir atış yapar";
            case "PenguenMissileBomb":
                return "Penguen müthiş nişan alma yeteneği tam isabetli bir atış yapar.";
            case "PenguenFrozenFish":
                return "Penguen Donmuş Balık bombası ile düşmanını sersemletir";
                //OSTRICH
            case "KusCiftYumurta":
                return "Devekuşu topa havada parçalanan çift sarılı bir yumurta koyup düşmanını bombardımana tutar";
            case "KusYumurtlama":
                return "Devekuşu sıkıntıdan yumurtlayarak cephanesini artırır";
            case "KusKendiniTopaKoy":
                return "Devekuşu müthiş zekasıyla topa bomba yerine kendisini koyup fırlatarak ortalığı darma duman eder";
            case "KusYumyBomb":
                return "Devekuşu gelen bombayı afiyetler yer, yarasın !";
            case "KusHealtyEgg":
                return "Devekuşu attığı rafadan yumurtalarla kendi canına can katar";
            case "KusShotForShot":
                return "Devekuşu son yaptığı atışı unuttuğu için bir kez daha tekrarlar";
            case "KusBouncingEgg":
                return "Devekuşu seke seke giden bir yumurta ile ortalığı karıştırır";
                //ORTAK
            case "OrtakBlock":
                return "10 saniye boyunca gelen hasarlardan korur";
            case "OrtakExtraAmmo":
                return "Toplam cephanesinin %15i kadar eklenir "; 
            case "OrtakStun":
                return "Düşmanı 10 saniye boyunca sersemletir";
            case "OrtakSureUzatici":
                return "Oyunun süresi 15 saniye azalır veya artırılır";
            case "OrtakDoubleShot":
                return "Havada ikiye parçalanan 3x gücünde bir bomba atılır";
            case "OrtakCriticalHit":
                return "Düşmana verilen hasarlar %10 artar";
            case "OrtakHeal":
                return "Toplam canının %10u kadar bir kısmı iyileşir";
            case "OrtakBlind":
                return "Düşmanın ibresini 10 saniye görünmez kılar";
            case "OrtakFreeze":
                return "Düşmanın ibresi 15 saniye boyunca yavaşlar";
            case "OrtakUnstoppable":
                return "Basıldıktan sonra yapılan beş atış kırılmaz bariyerlerin içinden geçebilir";
            case "OrtakShield":
                return "Düşmanın efsanevi hariç diğer yeteneklerinden 15 saniye boyunca korur";
                //MONKEY
            case "MonkeyPoisonBomb":
                return "Maymun İçlerine zehir doldurduğu muzlarıyla düşmanlarını zehirler.";
            case "MonkeyBadGambe":
                return "Maymun zarlarını atarak bir kumar oynar eğer altıdan fazla atarsa rakibinin cephanesinin bir kısmını çalar";
            case "MonkeyGotcha":
                return "Maymun düşmanını kandırarak aldığı hasarı ona yansıtır";
            case "MonkeyCheatingDeath":
                return "Ölümle bile pazarlık yapan maymun son bir şans daha kazanır";
            case "MonkeyCheapShot":
                return "Maymun hile yaparak son yaptığı vuruşun aynısı tekrarlar";
            case "MonkeyThief":
                return "Maymun sinsice düşmanının bir yeteneğini çalar ve kullanmasını engeller";
            case "MonkeyTrippleShot":
                return "Maymun biz muzun içine üç tane saklayarak rakibine fırlatır. Havada parçalanan muzlar ortalığı savaş alanına çevirir.";
            default:
                return "KART ISMI BULUNAMADI";
                
            }
            
        }else if (PlayerPrefs.GetString("language").Contains("en")){
            // Returns the field as is, so the English text is whatever LOADSKILLDATA last stored
            // in it, or the inspector value before any load.
            return this.SkillDescription; // SKILL DESCPRTIONU ING OLARAK SAVELIYORUZ
        }else {
            return "LANGUAGE NOT SELECTED";
        }
    }

    /// <summary>
    /// Gives the longer info text for the info canvas. It uses the same language rules as
    /// ReturnSkilDesForUI, but the English text comes from SkillInfoDescription.
    /// </summary>
    private string ReturnSkilInfoDesForUI(string _skillName)
    {
        if (PlayerPrefs.GetString("language").Contains("tr")){
            switch(_skillName){
                //TURTLE
            case "TurtleMeditasyon":
                return "5 saniye boyunca gelen hasarlardan korur ve kaplumbağanın canını %25 oranında yeniler";
            case "TurtleLittleTurtle":
                return "Düşmanın yetenek vuruşları 20 saniye boyunca kullanılamaz olur";
            case "TurtleGeriTepme":
                return "10 saniye boyunca düşmanın saldırılarından korur ve gelen hasarı düşmana yansıtır.";
            case "TurtleAvatarMode":
                return "20 saniye boyunca kaplumbağanın hasarı iki katına çıkar";
            case "TurtleTotem":
                return "30 saniye boyunca Kaplumbağanın hasarı %10 artar";
            case "TurtleAnchientWisdom":
                return "Son kullanılan yeteneği kopyalar. Efsanevi yeteneklerde kullanılamaz";
            case "TurtleSpiritShield":
                return "Gelen bombaların hasarınden %10 şansla korur.";
                //PENGUEN
            case "PenguenKokmusBalik":
                return "10 saniye boyunca düşmanın ibresi bozulur ve ters yönde hareket eder";
            case "PenguenKopekbaligi":
                return "Düşmanın kalan cephanesini %30 azaltır.";
            case "PenguenSpecialOps":
                return "Aktif edildiğinde düşmanın iki yetenek vuruşundan korur";
            case "PenguenSnipe":
                return "Düşmanın seçilen bir yeteneği bekleme süresi kadar susturulur. 3. seviye de sıradanları, 6. seviyede enderleri, 9. seviyede destansıları, Son seviyede ise efsanevi yetenekleri susturabilir.";
            case "PenguenDeathShot":
                return "5x gücündeki bomba her bariyerden geçer fakat geçerken 1x gücünü kaybeder eğer orta bariyerden geçerse 3x kaybeder";
            case "PenguenMissileBomb":
                return "Düşmana 3x güçünde tam isabetli bir atış yapar";
            case "PenguenFrozenFish":
                return "Düşman 10 saniye boyunca sersemler";
                //OSTRICH
            case "KusCiftYumurta":
                return "6x gücündeki bomba havada parçalanırsa 3x gücünde iki bombaya ayrılır";
            case "KusYumurtlama":
                return "Devekuşunun Cephanesi %25 artar";
            case "KusKendiniTopaKoy":
                return "Devekuşu 10x gücünde bir bomba olarak kendini fırlatır ama düşmanı vuramazsa kendisi 2x hasar alır";
            case "KusYumyBomb":
                return "10 saniye içinde isabet eden bir bombayı yiyen devekuşu kendi canını bombanın hasarı kadar yeniler";
            case "KusHealtyEgg":
                return "Düşmana verilen hasarın %20u iyileştirme olarak devekuşuna yansır";
            case "KusShotForShot":
                return "Bu yetenek kullanıldıktan sonra yapılan sıradan bir atış aynı şekilde tekrarlanır ve cephaneden düşülmez";
            case "KusBouncingEgg":
                return "Atılan bomba düşmana çarpana kadar iki kez seker";
                //ORTAK
            case "OrtakBlock":
                return "10 saniye boyunca gelen hasarlardan korur";
            case "OrtakExtraAmmo":
                return "Toplam cephanesinin %15i kadar eklenir "; 
            case "OrtakStun":
                return "Düşmanı 5 saniye boyunca sersemletir";
            case "OrtakSureUzatici":
                return "Oyunun süresi 15 saniye azalır veya artırılır";
            case "OrtakDoubleShot":
                return "Havada ikiye parçalanan 3x gücünde bir bomba atılır";
            case "OrtakCriticalHit":
                return "Düşmana verilen hasarlar %10 artar";
            case "OrtakHeal":
                return "Toplam canının %10u kadar bir kısmı iyileşir";
            case "OrtakBlind":
                return "Düşmanın ibresini 10 saniye görünmez kılar";
            case "OrtakFreeze":
                return "Düşmanın ibresi 15 saniye boyunca yavaşlar";
            case "OrtakUnstoppable":
                return "Basıldıktan sonra yapılan beş atış kırılmaz bariyerlerin içinden geçebilir";
            case "OrtakShield":
                return "Düşmanın efsanevi hariç diğer yeteneklerinden 15 saniye boyunca korur";
                //MONKEY
            case "MonkeyPoisonBomb":
                return "Atılan bomba koruma yetenekleri ile durdurulamaz ve düştüğü alanı 10 saniye boyunca zehirler";
            case "MonkeyBadGambe":
                return "Eğer zar altıdan büyükse düşmanın cephanesinin %30unu çalar";
            case "MonkeyGotcha":
                return "10 saniye içinde alınan bir hasar düşmanın canından düşülür ve maymun hasar görmez";
            case "MonkeyCheatingDeath":
                return "Eğer maymun öldürülürse 1 canla yaşamaya devam eder";
            case "MonkeyCheapShot":
                return "Maymun son vuruşunu birebir tekrar eder ve yapılan atış maymunun cephanesinden düşülmez";
            case "MonkeyThief":
                return "Düşmanın seçilen bir yeteneğini çalar ve bekleme süresinin yarısı kadar beklemeye sokar";
            case "MonkeyTrippleShot":
                return "3x gücündeki bomba tıklanarak 3 parçaya bölünür. Her parça 3x gücünde bir bombaya dönüşür";
            default:
                return "KART ISMI BULUNAMADI";
                
            }
            
        }else if (PlayerPrefs.GetString("language").Contains("en")){
            return SkillInfoDescription;
        }else {
            return "LANGUAGE NOT SELECTED";
        }      
    }


    /// <summary>
    /// Fills in the upgrade popup and shows it. Texts are written on MenuManager's prefab before
    /// Instantiate so the new copy carries them.
    /// </summary>
    public void CreatePopupForSkillCard(){
        // Removes any open popup first, so repeated presses do not stack popups.
        MenuManager.Instance.DestroyChestPopup ();
        // Turkish puts the level number before the upgrade label, as in "3. label name". Other
        // languages put it after, as in "label 3 name".
        if(PlayerPrefs.GetString("language").Contains("tr")){
            MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().TitleText.text = LEVEL + ". "+LanguageManager.Instance.levelCardUpgradeText + " " +ReturnSkillNameForUI(SkillName); 
        }else{
            MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().TitleText.text = LanguageManager.Instance.levelCardUpgradeText + " " + LEVEL + " " +ReturnSkillNameForUI(SkillName); 
        }
        MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().CardBGImage.sprite = this.gameObject.GetComponent<Image>().sprite;


        // Same zero guard as the panel bar. With 0 needed, the prefab bar keeps the fill from the
        // last card that set it.
        if (requiredNumberOfCardsValue != 0) {
            float deger = (float)numberOfCardsNumber / (float)requiredNumberOfCardsValue;
            MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().BarInBG.GetComponent<Image> ().fillAmount = deger;
        }
        // Below max, BarText shows owned/needed and MaxText is set to a single space. At max, both
        // show the localized MAX text.
        if(LEVEL != maxLevel){
            MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().BarText.text = numberOfCardsNumber + "/" + requiredNumberOfCardsValue;
            MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().MaxText.text = " ";
        }else{
            MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().BarText.text = LanguageManager.Instance.MAXText;
            MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().MaxText.text = LanguageManager.Instance.MAXText;
        }

        MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().DescriptionText.text = LanguageManager.Instance.descriptionSkillCardUpgradeText;
        MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().BuyText.text = SkillBuy + "";
        MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().UpgradeText.text = LanguageManager.Instance.upgradeCardUpgradeText;

        // worldPositionStays false keeps the prefab's local layout under the popup canvas.
        GameObject instantiatedPopup = Instantiate (MenuManager.Instance.cardUpgradePopupPrefab, MenuManager.Instance.boosterPopupCanvas.transform, false);
        instantiatedPopup.GetComponent<CardPopupMainContainer> ().CloseButton.onClick.AddListener(()=>{
            MenuManager.Instance.DestroyChestPopup ();
        });
        // Each popup is a fresh instance, so adding listeners here does not pile up on earlier
        // popups.
        instantiatedPopup.GetComponent<CardPopupMainContainer> ().UpgradeButton.onClick.AddListener(()=>{
            UpgradeSkill();
        });
        // Uses the menu's cached GOLD only to choose the button alpha. The button stays clickable,
        // and UpgradeSkill rechecks gold against the server.
        if (MenuManager.Instance.GOLD - SkillBuy >= 0 && numberOfCardsNumber >= requiredNumberOfCardsValue && LEVEL < maxLevel) {
            Color color21 = instantiatedPopup.GetComponent<CardPopupMainContainer>().UpgradeButton.GetComponent<Image> ().color;
            color21.a = 1f;  // <255 olunca rengi bozuyo 
            instantiatedPopup.GetComponent<CardPopupMainContainer>().UpgradeButton.GetComponent<Image> ().color = color21;
            Color color31 = instantiatedPopup.GetComponent<CardPopupMainContainer>().UpgradeButton.transform.GetChild(0).GetComponent<Text> ().color;
            color31.a = 1f;  // <255 olunca rengi bozuyo 
            instantiatedPopup.GetComponent<CardPopupMainContainer>().UpgradeButton.transform.GetChild(0).GetComponent<Text> ().color = color31;
        } else {
            Color color21 = instantiatedPopup.GetComponent<CardPopupMainContainer>().UpgradeButton.GetComponent<Image> ().color;
            color21.a = 0.5f; //<255 olunca rengi bozuyor  
            instantiatedPopup.GetComponent<CardPopupMainContainer>().UpgradeButton.GetComponent<Image> ().color = color21;
            Color color31 = instantiatedPopup.GetComponent<CardPopupMainContainer>().UpgradeButton.transform.GetChild(0).GetComponent<Text> ().color;
            color31.a = 0.5f; //<255 olunca rengi bozuyor
            instantiatedPopup.GetComponent<CardPopupMainContainer>().UpgradeButton.transform.GetChild(0).GetComponent<Text> ().color = color31;
        }
        // Plays the popup's GAui entry animation through the scene animator manager after all its
        // content is in place.
        SceneUIAnimatorManager.Instance.PlayInAnimator(instantiatedPopup.GetComponent<GAui>());
    }
    /************ FOR UI **************/
}
