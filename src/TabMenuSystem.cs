/*
 * Drives a Unity menu screen with five main tabs and nested sub-tabs for the card, market and
 * social pages, and fills the home leaderboard and the clan list from data held by other managers.
 * Main, card and market pages are shown or hidden by moving them between a visible parent and a
 * hidden holder, while social pages are switched with SetActive; every switch method also swaps
 * button sprites so that one button per group looks selected. Update runs a one-time setup when
 * the PlayFab login and the clan load finish, then every frame copies PlayerPrefs notification
 * counters onto badge objects, which the tab methods clear by writing 0. Skill and item filters
 * show only the content children whose category flag matches the chosen index and size the scroll
 * content to the number shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabMenuSystem : MonoBehaviour
{
    /// <summary>
    /// Polled every frame in Update through isHavePlayfabID to run the one-time skill and item
    /// setup after login.
    /// </summary>
    [Header("PLAYFAB BAGLANTISINI ICIN")]
    public PlayFabAuthenticator playFabAuthenticator;

    [Header("Secilen Ve Secilmeyen Butonların Texturları")]
    [Header("Butonların Her zaman ilk Objesi Background(BG) Texture Olacaktır")]
    public Sprite tabButtonSelectImage;
    public Sprite tabButtonNormalImage;

    [Header("TAB MENU")]
    public Sprite tabButtonLittleImage;
    public Sprite tabButtonBigImage;
    /// <summary>
    /// LayoutElement.minHeight given to the open main tab button; the other four get 0, so only the
    /// selected one is forced taller by the layout.
    /// </summary>
    public float minHeightButton;
    [Header("Tum Menuler Aktif Olacagindan Tab Menusu Icin Parent Objeyi Belirle")]
    public GameObject TabMenuParentObject;
    //Tab menüleri den Hangisi seçili diğerlerini yada gereksiz bir yere atmak icin 
    [Header("Tum Menuler Aktif Olacagindan Tab Menusu Icin GUI de gorunmeyecegi Objeyi Belirle")]
    public GameObject OtherTabMenuParentObject;
    [Header("Tum Menuler Aktif Olacagindan TUM Menu Icindeki Tablari GUI de gorunmeyecegi Objeyi Belirle")]
    public GameObject OtherTABSYSTEMParentObject;
    public GameObject HeroesGameObject;
    public GameObject CardsGameObject;
    public GameObject HomeGameObject;
    public GameObject MarketGameObject;
    public GameObject SocialGameObject;

    [Header("Bu Obje Menu Arka Plan Resminin Degisimi Icin Gereklidir(Home Farkli Background)")]
    public GameObject MasterContainer;
    [Header("Genel Arka Plan Resimi")]
    public Sprite MasterSprite;
    [Header("Home Arka Plan Resimi")]
    public Sprite MasterHomeSprite;

    [Header("TAB MENU BUTONLARI")]
    public GameObject HeroesGameObjectButton;
    public GameObject CardsGameObjectButton;
    public GameObject HomeGameObjectButton;
    public GameObject MarketGameObjectButton;
    public GameObject SocialGameObjectButton;

    [Header("HOME MENU SİSTEMİ")]
    [Header("Home da Leaderboard Listelenecek Alan")]
    public GameObject HomeLeaderBoardContent;
    [Header("LeaderBoardContent Default Yüksekliği")]
    public float LeaderBoardContentHeight;
    [Header("LeaderBoardContent Default Genisligi")]
    public float LeaderBoardContentWidth;
    [Header("LeaderBoard Listelenmesindeki Gosterilecek Bir Prefab")]
    public GameObject LeaderBoardListPrefab;
    [Header("LeaderBoard Content Spritlari")]
    public Sprite[] LeaderBoardListBG;

    [Header("CARD MENU TAB SİSTEMİ")]
    public GameObject ItemsGameObject;
    public GameObject SkillsGameObject;
    [Header("Tum Menuler Aktif Olacagindan Card Menusu Icin Parent Objeyi Belirle")]
    public GameObject CardMenuParentObject;
    /// <summary>
    /// One-shot guard so the post-login skill and item setup in Update runs once per component
    /// lifetime.
    /// </summary>
    private bool isCardGameobjectActive=false; //Playfab bağlantısı sağlanınca değiştiren variable
    [Header("Card Menu Tab Butonlari")]
    public GameObject ItemsTabButton;
    public GameObject SkillssTabButton;
    [Header("Skillerde Hero Degistirildiginde Select ve Upgrade Butonlarini Clicklerini Sil")]
    public Button selectSkillCardButton;
    public Button upgradeSkillCardButton;

    [Header("SKILLS TAB MENU")]
    [Header("Skillerin Ekleneceği Scroll Alanı")]
    [Header("0: Ortak | 1: Hero 1 | 2: Hero 2 | 3: Hero 3 | 4: Hero 4")]
    public GameObject skillsContent;
    [Header("skillsContent Default Yüksekliği")]
    public float skillsContentHeight;
    [Header("Bir Skill Kartının Default Genişliği")]
    public float skillCardWidth;
    [Header("Skill Hero1 Button BG Objesi")]
    public GameObject skillsHero1ButtonBG;
    [Header("Skill Hero2 Button BG Objesi")]
    public GameObject skillsHero2ButtonBG;
    [Header("Skill Hero3 Button BG Objesi")]
    public GameObject skillsHero3ButtonBG;
    [Header("Skill Hero4 Button BG Objesi")]
    public GameObject skillsHero4ButtonBG;
    [Header("Skill Common Button BG Objesi")]
    public GameObject skillsCommonButtonBG;

    [Header("Items Tab Menu")]
    [Header("0: Health | 1: Damage | 2: Ammo | 3: Cannon")]
    [Header("Itemların Ekleneceği Scroll Alanı")]
    public GameObject itemsContent;
    [Header("itemsContent Default Yüksekliği")]
    public float itemsContentHeight;
    [Header("Bir Item Kartının Default Genişliği")]
    public float itemsCardWidth;
    [Header("Item Health Button BG Objesi")]
    public GameObject itemsHealthButtonBG;
    [Header("Item Damage Button BG Objesi")]
    public GameObject itemsDamageButtonBG;
    [Header("Item Ammo Button BG Objesi")]
    public GameObject itemsAmmoButtonBG;
    [Header("Item Cannon Button BG Objesi")]
    public GameObject itemsCannonButtonBG;
    [Header("Item Button BG Resimleri")]
    public Sprite itemButtonSelectImage;
    public Sprite itemButtonNormalImage;

    [Header("MARKET MENU TAB SİSTEMİ")]
    public GameObject TreasureButton;
    public GameObject BoosterButton;
    public GameObject MyBoosterButton;
    public GameObject TreasureGameObject;
    public GameObject BoosterGameObject;
    public GameObject MyBoosterGameObject;
    [Header("Tum Menuler Aktif Olacagindan Merket Menusu Icin Parent Objeyi Belirle")]
    public GameObject MarketMenuParentObject;

    [Header("SOCIAL MENU TAB SİSTEMİ")]
    public GameObject ClansTabButton;
    public GameObject CreateClanTabButton;
    public GameObject ChatTabButton;
    public GameObject ClanNameTabButton;
    public GameObject RequestClanTabButton;
    public GameObject LeaderboardTabButton;
    [Header("Social Daki Menuler")]
    public GameObject ClansTabMenuGameObject;
    public GameObject CreateClanTabMenuGameObject;
    public GameObject ChatTabMenuGameObject;
    public GameObject ClanNameTabMenuGameObject;
    public GameObject RequestClanTabMenuGameObject;
    public GameObject LeaderboardTabMenuGameObject;
    public GameObject OTHERTABSGameObject;

    [Header("Clanların Listelenecegi Scroll Alanı")]
    public GameObject clansContent;
    [Header("Clanların Default Yüksekliği")]
    public float clansContentHeight;
    [Header("Clanların Default Genisligi")]
    public float clansContentWidth;
    [Header("Clan Manager Objesi")]
    public ClanManager clanManager;
    [Header("Clan Listelenmesindeki Gosterilecek Bir Prefab")]
    public GameObject clanListPrefab;
    [Header("Clan Listelenecek Content")]
    public GameObject clanListInstantiateContent;
    [Header("Clan Content Spritlari")]
    public Sprite[] ClanListBG;
    /// <summary>
    /// One-shot guard so the social page is switched to the chat tab only the first time
    /// clanManager reports completion.
    /// </summary>
    private bool isSocialGameobjectActive = false; //isClanLoad ı loading ekranında kapadıktan sonra devam et loading kapanınca clanları listeleme yapacak.
    private bool isHavePlayerData=false;


    /// <summary>
    /// Flags read and cleared by WhichAvtiveTabs; only the first true one in the order heroes,
    /// cards, home, market, social is handled per call.
    /// </summary>
    private bool heroesTabActive=false;
    private bool cardsTabActive=false;
    private bool homeTabActive=false;
    private bool marketTabActive=false;
    private bool socialTabActive=false;


    /// <summary>
    /// Kept between calls: ChangeSkillFromButton only sets it for indexes 1 to 4, so index 0 reuses
    /// the last hero name.
    /// </summary>
    string heroName;
    /// <summary>
    /// Puts every tab group into its starting state: Home as the main page, Items in cards,
    /// Treasure in market and Leaderboard in social.
    /// </summary>
    void Start()
    {
        Home();
        ItemsTabMenu();
        TreasureTabMenu();
        LeaderboardTabMenu();
    }

    /// <summary>
    /// Steps through every skill filter 0 to 4 and every item filter 0 to 3, waiting 2 seconds
    /// after each step, so the run takes about 10 seconds and ends with skill filter 4 and item
    /// filter 3 selected; since each skill step writes LOCALselectedHero, the stored hero ends as
    /// the last one set.
    /// </summary>
    IEnumerator StartSaveSkillsAndItems()
    {
        for (int i = 0; i < 5; i++)
        {
            ChangeSkillFromButton(i);
            // The item filters only go up to index 3, so the fifth step changes the skill filter
            // alone.
            if (i < 4)
            {
                ChangeItemFromButton(i);
            }
            yield return new WaitForSeconds(2f);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Because isCardGameobjectActive is set inside, this block runs on the first frame the
        // login flag is seen and never again.
        if (playFabAuthenticator.isHavePlayfabID && !isCardGameobjectActive) //bu sadece reklam videosunu izlemeden login olup 
        {//card tarafından oyunu başlattığımda çalışıyor.
            isCardGameobjectActive = true;

            //SKILL OYUNU BAŞTAN OTOMATİK ACILIP KAPATIYOR (PLAYFAB DATASI ALIRKEN)
            //---------------------------------------------------------------------------------------
            int _getSkill = 1;
            // Maps the stored hero to a skill filter by substring; the checks run in this order
            // and the first match wins, and a value matching none keeps the filter at 1.
            if (PlayerPrefs.GetString("LOCALselectedHero").Contains("Turtle"))
            {
                _getSkill = 1;
            }
            else if (PlayerPrefs.GetString("LOCALselectedHero").Contains("Penguin"))
            {
                _getSkill = 2;
            }
            else if (PlayerPrefs.GetString("LOCALselectedHero").Contains("Ostrich"))
            {
                _getSkill = 3;
            }
            else if (PlayerPrefs.GetString("LOCALselectedHero").Contains("Monkey"))
            {
                _getSkill = 4;
            }
            // Reapplies the stored hero's filter, which also writes the matching hero_ name back
            // to LOCALselectedHero and clears the select and upgrade listeners.
            ChangeSkillFromButton(_getSkill);
            //---------------------------------------------------------------------------------------
            ChangeItemFromButton(0);
            // With no stored display name, the full pass over all filters is started as a
            // coroutine, so it keeps running across later frames.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("DisplayName")))
            { //EĞER PLAYFABDATEN BİLGİLERİ OYUNCUNUN CİTADEL SAHASI İÇİNE
              //GELMİŞ AYNI OLUYOR OTOMATİK START SAVE SKİLL AND İTEMS OTOMATİK ÇALIŞIYOR.
                StartCoroutine(StartSaveSkillsAndItems());
            }
        }


        // Runs once, on the first frame clanManager reports completion, and opens the chat sub-tab
        // of the social page.
        if (clanManager.isCompleted && !isSocialGameobjectActive)//BU GUILD CATEGORILERI ILK DEFA ACILIYORDA CALISIYOR.
        {
            isSocialGameobjectActive = true;
            ChatClanTabMen();
        }

        // Called every frame, so badge changes written to PlayerPrefs anywhere show on the next
        // frame.
        CheckNotification();

    }//Update Closed
    /// <summary>
    /// Mirrors PlayerPrefs counters onto badges. Heroes, Market, Social and MyBooster show their
    /// badge only when the stored value is exactly 1; Cards and Home show it for any value above 0
    /// and write that number into the badge text, e.g. CardsNotification 3 shows the badge with
    /// "3". A missing key reads as 0 and hides the badge.
    /// </summary>
    void CheckNotification()
    {

        if (PlayerPrefs.GetInt("HeroesNotification") == 1)
        {
            HeroesGameObjectButton.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            HeroesGameObjectButton.transform.GetChild(1).gameObject.SetActive(false);
        }

        // Child 1 is the badge and its child 0 holds the Text that receives the count.
        if (PlayerPrefs.GetInt("CardsNotification") > 0)
        {
            CardsGameObjectButton.transform.GetChild(1).gameObject.SetActive(true);
            CardsGameObjectButton.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("CardsNotification").ToString();
        }
        else
        {
            CardsGameObjectButton.transform.GetChild(1).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("HomeNotification") > 0)
        {
            HomeGameObjectButton.transform.GetChild(1).gameObject.SetActive(true);
            HomeGameObjectButton.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("HomeNotification").ToString();
        }
        else
        {
            HomeGameObjectButton.transform.GetChild(1).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("MarketNotification") == 1)
        {
            MarketGameObjectButton.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            MarketGameObjectButton.transform.GetChild(1).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("SocialNotification") == 1)
        {
            SocialGameObjectButton.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            SocialGameObjectButton.transform.GetChild(1).gameObject.SetActive(false);
        }

        // MyBooster keeps its badge at child 2, not child 1 as on the main tab buttons.
        if (PlayerPrefs.GetInt("MyBoosterButtonNotification") == 1)
        {
            MyBoosterButton.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            MyBoosterButton.transform.GetChild(2).gameObject.SetActive(false);
        }

    }

    #region Tab Menu System
    /// <summary>
    /// Clears the first set flag in the order heroes, cards, home, market, social and moves only
    /// that page to the hidden parent; any later flags that are also true stay set until another
    /// call.
    /// </summary>
    void WhichAvtiveTabs()
    {
        if (heroesTabActive)
        {
            heroesTabActive = false;
            HeroesGameObject.transform.parent = OtherTabMenuParentObject.transform;
        }
        else if (cardsTabActive)
        {
            cardsTabActive = false;
            CardsGameObject.transform.parent = OtherTabMenuParentObject.transform;
        }
        else if (homeTabActive)
        {
            homeTabActive = false;
            HomeGameObject.transform.parent = OtherTabMenuParentObject.transform;
        }
        else if (marketTabActive)
        {
            marketTabActive = false;
            MarketGameObject.transform.parent = OtherTabMenuParentObject.transform;
        }
        else if (socialTabActive)
        {
            socialTabActive = false;
            SocialGameObject.transform.parent = OtherTabMenuParentObject.transform;
        }
    }
    /// <summary>
    /// Opens the Heroes page. Each of the five main tab methods follows the same order: reset that
    /// tab's notification to 0 (the badge hides on the next CheckNotification), pick the background
    /// sprite, move the chosen page under the visible parent, size and sprite the five buttons,
    /// then move the other four pages to the hidden parent.
    /// </summary>
    public void Heroes()
    {
        PlayerPrefs.SetInt("HeroesNotification", 0);
        // Heroes shares the Home background sprite; the other three pages use MasterSprite.
        MasterContainer.GetComponent<Image>().sprite = MasterHomeSprite;

        // Setting transform.parent keeps the world position, so the page keeps its place on screen
        // while changing parent.
        HeroesGameObject.transform.parent = TabMenuParentObject.transform;

        HeroesGameObjectButton.GetComponent<LayoutElement>().minHeight = minHeightButton;
        CardsGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        HomeGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        MarketGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        SocialGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;

        HeroesGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonBigImage;
        CardsGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        HomeGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        MarketGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        SocialGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;

        HomeGameObject.transform.parent = OtherTabMenuParentObject.transform;
        CardsGameObject.transform.parent = OtherTabMenuParentObject.transform;
        MarketGameObject.transform.parent = OtherTabMenuParentObject.transform;
        SocialGameObject.transform.parent = OtherTabMenuParentObject.transform;

    }

    /// <summary>
    /// Opens the Cards page, following the same steps as Heroes with the general background sprite.
    /// </summary>
    public void Cards()
    {
        PlayerPrefs.SetInt("CardsNotification", 0);
        MasterContainer.GetComponent<Image>().sprite = MasterSprite;

        CardsGameObject.transform.parent = TabMenuParentObject.transform;

        HeroesGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        CardsGameObjectButton.GetComponent<LayoutElement>().minHeight = minHeightButton;
        HomeGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        MarketGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        SocialGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;

        HeroesGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        CardsGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonBigImage;
        HomeGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        MarketGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        SocialGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;

        HomeGameObject.transform.parent = OtherTabMenuParentObject.transform;
        HeroesGameObject.transform.parent = OtherTabMenuParentObject.transform;
        MarketGameObject.transform.parent = OtherTabMenuParentObject.transform;
        SocialGameObject.transform.parent = OtherTabMenuParentObject.transform;

    }

    /// <summary>
    /// Opens the Home page; also called from Start so Home is the first page shown.
    /// </summary>
    public void Home()
    {
        PlayerPrefs.SetInt("HomeNotification", 0);
        MasterContainer.GetComponent<Image>().sprite = MasterHomeSprite;

        HomeGameObject.transform.parent = TabMenuParentObject.transform;

        HeroesGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        CardsGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        HomeGameObjectButton.GetComponent<LayoutElement>().minHeight = minHeightButton;
        MarketGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        SocialGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;

        HeroesGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        CardsGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        HomeGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonBigImage;
        MarketGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        SocialGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;

        HeroesGameObject.transform.parent = OtherTabMenuParentObject.transform;
        CardsGameObject.transform.parent = OtherTabMenuParentObject.transform;
        MarketGameObject.transform.parent = OtherTabMenuParentObject.transform;
        SocialGameObject.transform.parent = OtherTabMenuParentObject.transform;


    }

    /// <summary>
    /// Opens the Market page with the general background sprite and clears MarketNotification.
    /// </summary>
    public void Market()
    {
        PlayerPrefs.SetInt("MarketNotification", 0);
        MasterContainer.GetComponent<Image>().sprite = MasterSprite;

        MarketGameObject.transform.parent = TabMenuParentObject.transform;

        HeroesGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        CardsGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        HomeGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        MarketGameObjectButton.GetComponent<LayoutElement>().minHeight = minHeightButton;
        SocialGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;

        HeroesGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        CardsGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        HomeGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        MarketGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonBigImage;
        SocialGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;

        HomeGameObject.transform.parent = OtherTabMenuParentObject.transform;
        HeroesGameObject.transform.parent = OtherTabMenuParentObject.transform;
        CardsGameObject.transform.parent = OtherTabMenuParentObject.transform;
        SocialGameObject.transform.parent = OtherTabMenuParentObject.transform;

    }

    /// <summary>
    /// Opens the Social page with the general background sprite and clears SocialNotification.
    /// </summary>
    public void Social()
    {
        PlayerPrefs.SetInt("SocialNotification", 0);
        MasterContainer.GetComponent<Image>().sprite = MasterSprite;

        SocialGameObject.transform.parent = TabMenuParentObject.transform;

        HeroesGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        CardsGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        HomeGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        MarketGameObjectButton.GetComponent<LayoutElement>().minHeight = 0;
        SocialGameObjectButton.GetComponent<LayoutElement>().minHeight = minHeightButton;

        HeroesGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        CardsGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        HomeGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        MarketGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonLittleImage;
        SocialGameObjectButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonBigImage;

        HomeGameObject.transform.parent = OtherTabMenuParentObject.transform;
        HeroesGameObject.transform.parent = OtherTabMenuParentObject.transform;
        CardsGameObject.transform.parent = OtherTabMenuParentObject.transform;
        MarketGameObject.transform.parent = OtherTabMenuParentObject.transform;

    }
    #endregion

    /// <summary>
    /// Rebuilds the home leaderboard from PlayFabPlayerStats.Instance.LeaderboardList, whose values
    /// are JSON read into LeaderboardListProperties. Entries with an empty display name are skipped
    /// without counting, so ranks stay consecutive. The content height stays 0 while order times
    /// row height is below 1250 and then grows one row per further entry; with a row height of 300,
    /// ranks 1 to 4 (300 to 1200) leave it at 0, rank 5 sets it to 300 and rank 6 to 600.
    /// </summary>
    public void HomeMenuGetLeaderboard()
    {
        #region GetleaderBoardHome
        int order = 0, order2 = 0;
        RectTransform LBcontentSize = HomeLeaderBoardContent.GetComponent<RectTransform>();
        // Height is reset to 0 before the rows are rebuilt, so a shorter list does not keep the
        // old height.
        LBcontentSize.sizeDelta = new Vector2(LeaderBoardContentWidth, 0);
        foreach (Transform child in HomeLeaderBoardContent.transform)
        {
            // Destroy takes effect at the end of the frame, so old rows remain as children until
            // then while the new ones are added.
            Destroy(child.gameObject);
        }
        foreach (var item in PlayFabPlayerStats.Instance.LeaderboardList)
        { //ASAGIDAKI IF VE INSTATIATE KODU KARAKTERIN UZUN OLACAGI NE GORE DONECEK.
            var obj = JsonUtility.FromJson<LeaderboardListProperties>(item.Value);
            if (!string.IsNullOrEmpty(obj.playerDisplayName))
            {
                order++;
                if (order * LeaderBoardContentHeight < 1250)  //BEŞ KİŞİ SIĞDIRMAK İÇİN
                {
                    LBcontentSize.sizeDelta = new Vector2(LeaderBoardContentWidth, 0);
                    GameObject lderboardgameobject = Instantiate(LeaderBoardListPrefab, HomeLeaderBoardContent.transform, false);
                    // Background alternates by rank: rank 1 uses index 1, rank 2 index 0, and so
                    // on.
                    lderboardgameobject.GetComponent<LeaderBoardPlayerPrefabsOnHome>().BackgroundImage.GetComponent<Image>().sprite = LeaderBoardListBG[order % 2];
                    lderboardgameobject.GetComponent<LeaderBoardPlayerPrefabsOnHome>().OrderText.text = order.ToString();
                    lderboardgameobject.GetComponent<LeaderBoardPlayerPrefabsOnHome>().NameText.text = obj.playerDisplayName.ToString();

                    lderboardgameobject.GetComponent<LeaderBoardPlayerPrefabsOnHome>().LeagueScoreText.text = obj.playerStatValue.ToString();

                }
                else
                {
                    // order2 counts only the rows past the threshold and drives both the content
                    // height and the background choice, so the first such row uses index 0 and the
                    // next index 1; the rank text still shows the overall order.
                    order2++;
                    LBcontentSize.sizeDelta = new Vector2(LeaderBoardContentWidth, order2 * LeaderBoardContentHeight);
                    GameObject lderboardgameobject = Instantiate(LeaderBoardListPrefab, HomeLeaderBoardContent.transform, false);
                    lderboardgameobject.GetComponent<LeaderBoardPlayerPrefabsOnHome>().BackgroundImage.GetComponent<Image>().sprite = LeaderBoardListBG[(order2 - 1) % 2];
                    lderboardgameobject.GetComponent<LeaderBoardPlayerPrefabsOnHome>().OrderText.text = order.ToString();
                    lderboardgameobject.GetComponent<LeaderBoardPlayerPrefabsOnHome>().NameText.text = obj.playerDisplayName.ToString();
                    lderboardgameobject.GetComponent<LeaderBoardPlayerPrefabsOnHome>().LeagueScoreText.text = obj.playerStatValue.ToString();
                }

            }

        }
        #endregion
    }

    #region CARD MENU SYSTEM
    /// <summary>
    /// Shows Items in the card page and moves Skills to the holding parent; the sprite goes on the
    /// tab button itself, not on a child as in the market and social tabs.
    /// </summary>
    public void ItemsTabMenu()
    {
        ItemsGameObject.transform.parent = CardMenuParentObject.transform;
        SkillsGameObject.transform.parent = OtherTABSYSTEMParentObject.transform;
        ItemsTabButton.GetComponent<Image>().sprite = tabButtonSelectImage;
        SkillssTabButton.GetComponent<Image>().sprite = tabButtonNormalImage;
    }
    /// <summary>
    /// Mirror of ItemsTabMenu: Skills becomes visible and Items is moved to the holding parent.
    /// </summary>
    public void SkillsTabMenu()
    {
        SkillsGameObject.transform.parent = CardMenuParentObject.transform;
        ItemsGameObject.transform.parent = OtherTABSYSTEMParentObject.transform;
        ItemsTabButton.GetComponent<Image>().sprite = tabButtonNormalImage;
        SkillssTabButton.GetComponent<Image>().sprite = tabButtonSelectImage;
    }
    #region Skills

    /// <summary>
    /// Applies skill filter 0 to 4: updates the filter buttons, records the hero for 1 to 4, then
    /// shows only the skillsContent children whose skillKategory flag at that index is true. The
    /// content width becomes the count shown times skillCardWidth; with 3 matches and a card width
    /// of 200 it is 600, and with none it stays 0.
    /// </summary>
    public void ChangeSkillFromButton(int _getSkill)
    {
        SkillChangeButtonBG(_getSkill);

        // Index 0 has no case here, so heroName keeps whatever the last call set.
        switch (_getSkill)
        {
            case 1:
                heroName = "hero_Turtle";
                break;
            case 2:
                heroName = "hero_Penguin";
                break;
            case 3:
                heroName = "hero_Ostrich";
                break;
            case 4:
                heroName = "hero_Monkey";
                break;
        }
        // Compares against the stored hero before it is overwritten below; when a different hero
        // is chosen, the skill GUI objects held by SelectCharacterSkills are deleted. Index 0
        // never triggers this.
        if (_getSkill !=0 && !PlayerPrefs.GetString("LOCALselectedHero").Contains(heroName))
        {
            SelectCharacterSkills.Instance.DeleteGUIObjects();
        }
        // Stores the hero even for index 0, where it rewrites the previous hero name.
        PlayerPrefs.SetString("LOCALselectedHero", heroName);

        float skillCount = 0;
        RectTransform skillContentSize = skillsContent.GetComponent<RectTransform>();
        // Width is reset to 0 first and then raised with each matching card, so the last match
        // sets the final width.
        skillContentSize.sizeDelta = new Vector2(0, skillsContentHeight);
        foreach (Transform child in skillsContent.transform)
        {
            if (child.gameObject.GetComponent<SkillPrefabs>().skillKategory[_getSkill])
            {
                skillCount++;
                skillContentSize.sizeDelta = new Vector2(skillCount * skillCardWidth, skillsContentHeight);
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Highlights the chosen skill filter button. For 1 to 4 only the chosen hero button and its
    /// nested button stay interactable; for 0 only sprites change and the interactable states are
    /// left as they were. Indexes outside 0 to 4 change no button but still clear the listeners,
    /// since that check comes first.
    /// </summary>
    void SkillChangeButtonBG(int _selected)
    {   //DEGISTIRME YAPILDIGI ZAMANLA SELECT VE UPGRADE BUTONLARININ LISTENERLARINI BOSALT
        // Any non-zero index, including values outside 1 to 4, removes every listener from the
        // select and upgrade buttons before the switch runs.
        if (_selected!=0)
        {
            selectSkillCardButton.onClick.RemoveAllListeners();
            upgradeSkillCardButton.onClick.RemoveAllListeners();
        }


        switch (_selected)
        {
            default:
                break;
            case 1:
                skillsHero1ButtonBG.GetComponent<Button>().interactable = true;
                skillsHero1ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = true;
                skillsHero1ButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                skillsHero2ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero2ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero2ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero3ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero3ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero3ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero4ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero4ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero4ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsCommonButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                break;
            case 2:
                skillsHero1ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero1ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero1ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero2ButtonBG.GetComponent<Button>().interactable = true;
                skillsHero2ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = true;
                skillsHero2ButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                skillsHero3ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero3ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero3ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero4ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero4ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero4ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsCommonButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                break;
            case 3:
                skillsHero1ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero1ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero1ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero2ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero2ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero2ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero3ButtonBG.GetComponent<Button>().interactable = true;
                skillsHero3ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = true;
                skillsHero3ButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                skillsHero4ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero4ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero4ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsCommonButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                break;
            case 4:
                skillsHero1ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero1ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero1ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero2ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero2ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero2ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero3ButtonBG.GetComponent<Button>().interactable = false;
                skillsHero3ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = false;
                skillsHero3ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero4ButtonBG.GetComponent<Button>().interactable = true;
                skillsHero4ButtonBG.transform.GetChild(0).transform.GetChild(0).GetComponent<Button>().interactable = true;
                skillsHero4ButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                skillsCommonButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                break;
            // Common filter: only sprites change, so hero buttons keep the interactable state set
            // by the last hero choice.
            case 0:
                skillsHero1ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero2ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero3ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsHero4ButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                skillsCommonButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                break;
        }
    }
    #endregion

    #region Items

    /// <summary>
    /// Applies item filter 0 to 3 the same way as the skill filter: the width is reset to 0, the
    /// buttons are updated, then each itemsContent child is shown only if its itemKategory flag at
    /// that index is true and the width grows by itemsCardWidth per match.
    /// </summary>
    public void ChangeItemFromButton(int _getItems)
    {
        float skillCount = 0;
        RectTransform skillContentSize = itemsContent.GetComponent<RectTransform>();
        skillContentSize.sizeDelta = new Vector2(0, itemsContentHeight);

        ItemChangeButtonBG(_getItems);

        foreach (Transform child in itemsContent.transform)
        {
            if (child.gameObject.GetComponent<ItemPrefabs>().itemKategory[_getItems])
            {
                skillCount++;
                skillContentSize.sizeDelta = new Vector2(skillCount * itemsCardWidth, itemsContentHeight);
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Highlights one of the four item filter buttons. In every case 0 to 3 the player avatar spawn
    /// point from MenuManager is activated and the cannon avatar spawn point deactivated; other
    /// indexes change nothing.
    /// </summary>
    void ItemChangeButtonBG(int _selected)
    {
        switch (_selected)
        {
            default:
                break;
            case 0:
                itemsHealthButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                itemsDamageButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsAmmoButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsCannonButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.SetActive(true);
                MenuManager.Instance.ItemsCannonAvatarSpawnPoint.SetActive(false);
                break;
            case 1:
                itemsHealthButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsDamageButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                itemsAmmoButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsCannonButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.SetActive(true);
                MenuManager.Instance.ItemsCannonAvatarSpawnPoint.SetActive(false);
                break;
            case 2:
                itemsHealthButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsDamageButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsAmmoButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                itemsCannonButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.SetActive(true);
                MenuManager.Instance.ItemsCannonAvatarSpawnPoint.SetActive(false);
                break;
            case 3:
                itemsHealthButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsDamageButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsAmmoButtonBG.GetComponent<Image>().sprite = itemButtonNormalImage;
                itemsCannonButtonBG.GetComponent<Image>().sprite = itemButtonSelectImage;
                MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.SetActive(true);
                MenuManager.Instance.ItemsCannonAvatarSpawnPoint.SetActive(false);
                break;
        }
    }


    #endregion

    #endregion
    #region MARKET MENU SYSTEM

    /// <summary>
    /// Shows Treasure under the market parent and moves Booster and MyBooster to the shared holding
    /// parent; also called from Start as the first market page.
    /// </summary>
    public void TreasureTabMenu()
    {
        TreasureGameObject.transform.parent = MarketMenuParentObject.transform;

        TreasureButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;
        BoosterButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        BoosterGameObject.transform.parent = OtherTABSYSTEMParentObject.transform;
        MyBoosterButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        MyBoosterGameObject.transform.parent = OtherTABSYSTEMParentObject.transform;

    }
    /// <summary>
    /// Shows Booster and moves Treasure and MyBooster to the holding parent.
    /// </summary>
    public void BoosterTabMenu()
    {
        BoosterGameObject.transform.parent = MarketMenuParentObject.transform;

        BoosterButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;
        TreasureButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        TreasureGameObject.transform.parent = OtherTABSYSTEMParentObject.transform;
        MyBoosterButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        MyBoosterGameObject.transform.parent = OtherTABSYSTEMParentObject.transform;

    }
    /// <summary>
    /// Shows MyBooster and clears its notification, so the badge at child 2 hides on the next
    /// CheckNotification.
    /// </summary>
    public void MyBoosterTabMenu()
    {
        PlayerPrefs.SetInt("MyBoosterButtonNotification", 0);
        MyBoosterGameObject.transform.parent = MarketMenuParentObject.transform;

        MyBoosterButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;
        TreasureButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        TreasureGameObject.transform.parent = OtherTABSYSTEMParentObject.transform;
        BoosterButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        BoosterGameObject.transform.parent = OtherTABSYSTEMParentObject.transform;

    }
    #endregion

    #region SOCIAL MENU SYSTEM
    /// <summary>
    /// Opens the clan list page and rebuilds the list from clanManager on every open; the other
    /// five social pages are deactivated.
    /// </summary>
    public void ClansTabMenu()
    {
        ClansTabMenuGameObject.SetActive(true);
        ClansTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;

        CreateClanTabMenuGameObject.SetActive(false);
        ChatTabMenuGameObject.SetActive(false);
        ClanNameTabMenuGameObject.SetActive(false);
        RequestClanTabMenuGameObject.SetActive(false);
        LeaderboardTabMenuGameObject.SetActive(false);

        CreateClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ClanNameTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ChatTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        RequestClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        LeaderboardTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;

        FetchingAndShowDataForSocialMenu();

    }
    /// <summary>
    /// Opens the clan creation page and deactivates the other five social pages.
    /// </summary>
    public void CreateClanTabMen()
    {
        CreateClanTabMenuGameObject.SetActive(true);
        CreateClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;


        ClansTabMenuGameObject.SetActive(false);
        ChatTabMenuGameObject.SetActive(false);
        ClanNameTabMenuGameObject.SetActive(false);
        RequestClanTabMenuGameObject.SetActive(false);
        LeaderboardTabMenuGameObject.SetActive(false);

        ClansTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ChatTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ClanNameTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        RequestClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        LeaderboardTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
    }

    /// <summary>
    /// Opens the chat page; Update also calls this once when clanManager first reports completion.
    /// </summary>
    public void ChatClanTabMen()
    {
        ChatTabMenuGameObject.SetActive(true);
        ChatTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;

        ClansTabMenuGameObject.SetActive(false);
        CreateClanTabMenuGameObject.SetActive(false);
        ClanNameTabMenuGameObject.SetActive(false);
        RequestClanTabMenuGameObject.SetActive(false);
        LeaderboardTabMenuGameObject.SetActive(false);

        ClansTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        CreateClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ClanNameTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        RequestClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        LeaderboardTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
    }
    /// <summary>
    /// Opens the page for the player's own clan and deactivates the other five.
    /// </summary>
    public void ClanNameTabMenu()
    {
        ClanNameTabMenuGameObject.SetActive(true);
        ClanNameTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;

        ChatTabMenuGameObject.SetActive(false);
        ClansTabMenuGameObject.SetActive(false);
        CreateClanTabMenuGameObject.SetActive(false);
        RequestClanTabMenuGameObject.SetActive(false);
        LeaderboardTabMenuGameObject.SetActive(false);

        ClansTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ChatTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        CreateClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        RequestClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        LeaderboardTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
    }

    /// <summary>
    /// Opens the clan request page and deactivates the other five.
    /// </summary>
    public void RequestClanTabMenu()
    {
        RequestClanTabMenuGameObject.SetActive(true);
        RequestClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;

        ChatTabMenuGameObject.SetActive(false);
        ClansTabMenuGameObject.SetActive(false);
        CreateClanTabMenuGameObject.SetActive(false);
        ClanNameTabMenuGameObject.SetActive(false);
        LeaderboardTabMenuGameObject.SetActive(false);

        ClansTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ClanNameTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        CreateClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ChatTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        LeaderboardTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
    }
    /// <summary>
    /// Opens the social leaderboard page; Start calls this so it is the first social page shown.
    /// </summary>
    public void LeaderboardTabMenu()
    {
        LeaderboardTabMenuGameObject.SetActive(true);
        LeaderboardTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonSelectImage;

        ChatTabMenuGameObject.SetActive(false);
        ClansTabMenuGameObject.SetActive(false);
        CreateClanTabMenuGameObject.SetActive(false);
        ClanNameTabMenuGameObject.SetActive(false);
        RequestClanTabMenuGameObject.SetActive(false);

        ClansTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ClanNameTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        CreateClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        ChatTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
        RequestClanTabButton.transform.GetChild(0).GetComponent<Image>().sprite = tabButtonNormalImage;
    }

    /// <summary>
    /// Saves clan membership to PlayerPrefs as IHAVECLAN 1 or 0 and shows either the own-clan and
    /// request buttons or the create button, never both sets at once.
    /// </summary>
    void IsHaveClan(bool _isHaveClan)
    {
        if (_isHaveClan)
        {
            PlayerPrefs.SetInt("IHAVECLAN", 1);

            CreateClanTabButton.SetActive(false);
            ClanNameTabButton.SetActive(true);
            RequestClanTabButton.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("IHAVECLAN", 0);

            CreateClanTabButton.SetActive(true);
            ClanNameTabButton.SetActive(false);
            RequestClanTabButton.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the clan list from clanManager.GroupNameById, numbering clans in dictionary order
    /// from 1. The height of clansContent stays 0 while order times row height is below 1000, then
    /// grows one row per further clan; with a row height of 250, clans 1 to 3 (250 to 750) leave it
    /// at 0, clan 4 reaches 1000 and sets it to 250, clan 5 to 500.
    /// </summary>
    public void FetchingAndShowDataForSocialMenu()
    {
        int order = 0, order2 = 0;
        RectTransform LBcontentSize = clansContent.GetComponent<RectTransform>();
        LBcontentSize.sizeDelta = new Vector2(clansContentWidth, 0);
        // Rows are removed from clanListInstantiateContent, while the height is set on
        // clansContent; the two fields may point to different objects.
        foreach (Transform child in clanListInstantiateContent.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (var item in clanManager.GroupNameById)
        {
            order++;
            if (order * clansContentHeight < 1000)
            {
                LBcontentSize.sizeDelta = new Vector2(clansContentWidth, 0);
                GameObject lderboardgameobject = Instantiate(clanListPrefab, clanListInstantiateContent.transform, false);
                // Background alternates by order: clan 1 uses index 1, clan 2 index 0.
                lderboardgameobject.transform.GetChild(0).GetComponent<Image>().sprite = ClanListBG[order % 2];
                // Rank and name texts are reached by fixed child index paths, so the clan prefab's
                // hierarchy must match them.
                lderboardgameobject.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = order.ToString();
                lderboardgameobject.transform.GetChild(1).transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = item.Value;
            }
            else
            {
                order2++;
                LBcontentSize.sizeDelta = new Vector2(clansContentWidth, order2 * clansContentHeight);
                GameObject lderboardgameobject = Instantiate(clanListPrefab, clanListInstantiateContent.transform, false);
                lderboardgameobject.transform.GetChild(0).GetComponent<Image>().sprite = ClanListBG[(order2 - 1) % 2];
                // In this branch the rank text is found by the name ClanRankText; Transform.Find
                // with a plain name searches only direct children of the row.
                lderboardgameobject.transform.Find("ClanRankText").GetComponent<Text>().text = order.ToString();
                lderboardgameobject.transform.GetChild(1).transform.GetChild(1).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = item.Value;
            }

        }
    }


    #endregion
}
