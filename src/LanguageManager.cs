/*
 * Holds the game's display strings in public fields, plus two UI Text references that it writes
 * directly. Other code reads these through the static Instance. Awake settles ownership: the first
 * copy becomes Instance and survives scene loads. A later copy hands its own scene's Text
 * references to Instance, makes Instance reapply the language, and then destroys itself.
 * SetLanguage calls one of two methods that assign the same list of fields, so a language switch
 * replaces all the strings in one pass.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Oyundaki butun yazilar. PlayerPrefs "language" "tr" ise Turkce, degilse Ingilizce (SettingsManager
/// bilinmeyen degeri "en" yapar). Sahneler arasi tasinir; dil degisince sahne yeniden yuklenir ve
/// gelen ikinci kopya yazilari yeni dille yeniletip kendini siler.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first copy to run Awake. Later copies only forward their panel Text references,
    /// so strings should be read through this field, not from a copy placed in a scene.
    /// </summary>
    public static LanguageManager Instance;

    /// <summary>
    /// The two Text fields below are scene UI components that SetLanguage writes into directly.
    /// Every other field below is a plain string that SetLanguage fills and other code reads.
    /// </summary>
    [Header("Isim Degistirme Paneli")]
    public Text titleChangeNameText;
    public Text buttonChangeNameText;
    /// <summary>
    /// These strings show up in the Inspector, but Awake runs SetLanguage, which assigns them
    /// again, so values typed in the Inspector are replaced at startup.
    /// </summary>
    public string titleChangeNameERRORText;

    [Header("Hata Paneli")]
    public string titleErrorText;
    public string messageErrorText;
    public string buttonErrorText;
    public string synchronizingDataText;

    [Header("Oyun Sonu")]
    public string statusVictoryText;
    public string statusDefeatText;
    public string statusDrawText;
    public string lp2XText;
    public string gold2XText;

    [Header("Sandik ve Booster")]
    public string chestText;
    /// <summary>
    /// The six kind names follow ChestType's order, from WoodChest to LegendaryChest.
    /// </summary>
    public string chestWoodText;
    public string chestSilverText;
    public string chestGoldText;
    public string chestJadeText;
    public string chestCrimsonText;
    public string chestLegendaryText;
    public string GoldBoosterPopupText;
    public string TimeBoosterPopupText;
    public string BuyBoosterPopupText;
    public string NoSlotBoosterPopupText;

    [Header("Odul Videosu")]
    public string watchText;
    public string freeGoldText;
    public string youWillReieveText;
    public string watchButtonHomeText;

    [Header("Seviye")]
    public string levelUpText;
    public string congratulationsText;
    public string congratulationsCommentText;

    [Header("Kahraman Sekmesi")]
    public string AvaibleStatsText;
    public string turtleDescHeroTabText;
    public string penguinDescHeroTabText;
    public string monkeyDescHeroTabText;
    public string ostrichDescHeroTabText;

    [Header("Kartlar")]
    public string levelText;
    public string MAXText;
    public string SelectText;
    public string UnSelectText;
    public string levelCardUpgradeText;
    public string descriptionItemCardUpgradeText;
    public string descriptionSkillCardUpgradeText;
    public string upgradeCardUpgradeText;
    /// <summary>
    /// There are four rarity words. Veryrare is shown as "Very Rare" in English but "Destansı" in
    /// Turkish, while Legendary uses the same word as chestLegendaryText in both languages.
    /// </summary>
    public string rarityCommonText;
    public string rarityRareText;
    public string rarityVeryrareText;
    public string rarityLegendaryText;
    public string effectDurationText;
    public string damageAmountText;
    public string healAmountText;
    public string ammoChangeText;
    public string cooldownText;
    /// <summary>
    /// The three level texts name the thresholds 4, 7 and 10, and penguenSnipeMaxText covers every
    /// rarity.
    /// </summary>
    public string penguenSnipe4LevelText;
    public string penguenSnipe7LevelText;
    public string penguenSnipe10LevelText;
    public string penguenSnipeMaxText;

    [Header("Tutorial")]
    public string skipTutorialText;
    public string ammoReloadText;
    public string MoreDamageText;
    public string checkReloadAmmoText;
    public string cannonMoveText;
    public string aimObstacleText;
    public string fireForTouchCannonText;
    public string useSkillText;
    public string KillTheEnemyText;

    [Header("Oyun Ici Skill Mesajlari")]
    public string TurtleMeditasyon;
    public string TurtleLittleTurtle;
    public string TurtleGeriTepme;
    public string TurtleTotem;
    public string TurtleAnchientWisdom;
    public string TurtleAnchientWisdomNOSKILLYET;
    public string TurtleAvatarMode;
    public string TurtleSpiritShield;
    public string PenguenKokmusBalik;
    public string PenguenKopekbaligi;
    public string PenguenSpecialOps;
    public string PenguenSnipe;
    public string PenguenDeathShot;
    public string PenguenMissileBomb;
    public string PenguenFrozenFish;
    public string KusCiftYumurta;
    public string KusKendiniTopaKoy;
    public string KusYumyBomb;
    public string KusShotForShot;
    public string KusBouncingEgg;
    public string KusHealtyEgg;
    public string OrtakStun;
    public string OrtakBlock;
    public string OrtakFreeze;
    public string OrtakDoubleShot;
    public string OrtakBlind;
    public string OrtakUnstoppable;
    public string OrtakHeal;
    public string OrtakShield;
    public string OrtakCriticalHit;
    public string MonkeyBadGambe;
    public string MonkeyPoisonBomb;
    public string MonkeyGotcha;
    public string MonkeyCheapShot;
    public string MonkeyThief;
    public string MonkeyTrippleShot;
    public string MonkeyCheatingDeath;

    private void Awake()
    {
        // This branch runs when a newly loaded scene holds its own LanguageManager while the
        // persistent one already exists.
        if (Instance != null && Instance != this)
        {
            //Yeni sahnenin panel yazilarini al, dili yeniden oku
            if (titleChangeNameText != null) Instance.titleChangeNameText = titleChangeNameText;
            if (buttonChangeNameText != null) Instance.buttonChangeNameText = buttonChangeNameText;
            // This must come after the forwarding so the new scene's Text receives the words. It
            // also rereads PlayerPrefs, which picks up a language that was changed before the
            // reload.
            Instance.SetLanguage();
            // Only this duplicate's GameObject is destroyed. The return stops it from going on to
            // replace Instance.
            Destroy(gameObject);
            return;
        }
        Instance = this;
        // Kept alive across scene loads, so the strings filled here stay readable from every later
        // scene.
        DontDestroyOnLoad(gameObject);
        SetLanguage();
    }

    public void SetLanguage()
    {
        // This uses Contains, not equality: "tr" or "tr-TR" both select Turkish. A missing key
        // (GetString returns "") and any value without "tr" fall through to English.
        if (PlayerPrefs.GetString("language").Contains("tr")) SetTurkish();
        else SetEnglish();
    }

    /// <summary>
    /// SetTurkish and SetEnglish must assign the same fields. A field set in only one of them would
    /// keep the other language's text after a switch.
    /// </summary>
    void SetTurkish()
    {
        // The checks skip a Text that was never assigned or has been destroyed, so a scene without
        // the name panel still gets all the plain strings.
        if (titleChangeNameText != null) titleChangeNameText.text = "İsmini Seç";
        if (buttonChangeNameText != null) buttonChangeNameText.text = "TAMAM";
        titleChangeNameERRORText = "Bu isim kullanılamıyor, başka bir isim dene";

        titleErrorText = "Bağlantı Hatası";
        messageErrorText = "Sunucuya ulaşılamadı. İnternet bağlantını kontrol edip tekrar dene.";
        buttonErrorText = "Tekrar Dene";
        synchronizingDataText = "Veriler senkronize ediliyor...";

        statusVictoryText = "ZAFER";
        statusDefeatText = "YENİLGİ";
        statusDrawText = "BERABERE";
        lp2XText = "İzle: 2X Lig Puanı";
        gold2XText = "İzle: 2X Altın";

        // This has a leading space so it can follow a kind word directly: "Ahşap" + " Sandık"
        // gives "Ahşap Sandık".
        chestText = " Sandık";
        chestWoodText = "Ahşap";
        chestSilverText = "Gümüş";
        chestGoldText = "Altın";
        chestJadeText = "Yeşim";
        chestCrimsonText = "Kızıl";
        chestLegendaryText = "Efsanevi";
        GoldBoosterPopupText = "2X Altın Takviyesi";
        TimeBoosterPopupText = "2X Zaman Takviyesi";
        BuyBoosterPopupText = "Satın Al";
        NoSlotBoosterPopupText = "Boş sandık yuvası yok";

        watchText = "Video İzle";
        freeGoldText = "Bedava Altın";
        youWillReieveText = "Kazanacağın";
        watchButtonHomeText = "İzle";

        levelUpText = "Seviye Atladın!";
        congratulationsText = "Tebrikler!";
        congratulationsCommentText = "Yeni seviyen:";

        // The trailing space keeps a number that is appended after it apart from the colon.
        AvaibleStatsText = "Kullanılabilir Puan: ";
        turtleDescHeroTabText = "Kaplumbağa: sağlam kalkanları ve kadim bilgeliğiyle uzun savaşların ustası.";
        penguinDescHeroTabText = "Penguen: düşmanın yeteneklerini ve cephanesini sabote eden askeri deha.";
        monkeyDescHeroTabText = "Maymun: şansına güvenen, hileli atışlarla düşmanını şaşırtan kumarbaz.";
        ostrichDescHeroTabText = "Devekuşu: yumurta bombalarıyla düşmanına yağmur gibi saldıran bombacı.";

        levelText = "Seviye";
        MAXText = "MAKS";
        SelectText = "Seç";
        UnSelectText = "Çıkar";
        levelCardUpgradeText = "Seviye";
        descriptionItemCardUpgradeText = "Bu eşyayı yükselterek kahramanını daha güçlü yap.";
        descriptionSkillCardUpgradeText = "Bu yeteneği yükselterek daha etkili hale getir.";
        upgradeCardUpgradeText = "Yükselt";
        rarityCommonText = "Sıradan";
        rarityRareText = "Ender";
        rarityVeryrareText = "Destansı";
        rarityLegendaryText = "Efsanevi";
        effectDurationText = "Etki Süresi";
        damageAmountText = "Hasar Miktarı";
        healAmountText = "İyileştirme Miktarı";
        ammoChangeText = "Cephane";
        cooldownText = "Bekleme Süresi";
        // These three sentences, plus penguenSnipeMaxText, give one text per rarity step that the
        // snipe can silence.
        penguenSnipe4LevelText = "4. seviyede ender yetenekleri de susturur";
        penguenSnipe7LevelText = "7. seviyede destansı yetenekleri de susturur";
        penguenSnipe10LevelText = "10. seviyede efsanevi yetenekleri de susturur";
        penguenSnipeMaxText = "Bütün yetenekleri susturur";

        skipTutorialText = "Geç";
        ammoReloadText = "Topuna bir mermi doldur";
        MoreDamageText = "Daha fazla hasar için daha çok mermi doldur";
        checkReloadAmmoText = "Kalan cephaneni buradan takip et";
        cannonMoveText = "Topunu yukarı ve aşağı hareket ettir";
        aimObstacleText = "Engeli nişan al";
        fireForTouchCannonText = "Ateş etmek için topa dokun";
        useSkillText = "Şimdi İyileştirme yeteneğini kullan";
        KillTheEnemyText = "Düşmanı yok et!";

        TurtleMeditasyon = "Meditasyon!";
        TurtleLittleTurtle = "Yavru Kaplumbağa!";
        TurtleGeriTepme = "Kutsal Koruma!";
        TurtleTotem = "Totem!";
        TurtleAnchientWisdom = "Kadim Bilgelik!";
        TurtleAnchientWisdomNOSKILLYET = "Kopyalanacak yetenek henüz yok!";
        TurtleAvatarMode = "Avatar Modu!";
        TurtleSpiritShield = "Ruh Kalkanı!";
        PenguenKokmusBalik = "Kokmuş Balık!";
        PenguenKopekbaligi = "Beyaz Köpekbalığı!";
        PenguenSpecialOps = "Bordo Bereli!";
        PenguenSnipe = "Keskin Nişancı!";
        PenguenDeathShot = "Ölümcül Balık!";
        PenguenMissileBomb = "Güdümlü Balık!";
        PenguenFrozenFish = "Donmuş Balık!";
        KusCiftYumurta = "Çift Sarılı!";
        KusKendiniTopaKoy = "Şapşal Bomba!";
        KusYumyBomb = "Leziz Bomba!";
        KusShotForShot = "Bombardıman!";
        KusBouncingEgg = "Sıçrayan Yumurta!";
        KusHealtyEgg = "Rafadan Yumurta!";
        OrtakStun = "Sersemlet!";
        OrtakBlock = "Blok!";
        OrtakFreeze = "Buz!";
        OrtakDoubleShot = "Çifte Bomba!";
        OrtakBlind = "Bulanık!";
        OrtakUnstoppable = "Durdurulamaz!";
        OrtakHeal = "İyileştirme!";
        OrtakShield = "Kalkan!";
        OrtakCriticalHit = "Kritik Hasar!";
        MonkeyBadGambe = "Kumarbaz!";
        MonkeyPoisonBomb = "Zehirli Muz!";
        MonkeyGotcha = "Arsız!";
        MonkeyCheapShot = "Hileli Muz!";
        MonkeyThief = "Hırsız!";
        MonkeyTrippleShot = "Üçlü Muz!";
        MonkeyCheatingDeath = "Rüşvetçi!";
    }

    /// <summary>
    /// This mirrors SetTurkish field for field and in the same order, which makes a missing
    /// assignment easy to spot when the two are compared.
    /// </summary>
    void SetEnglish()
    {
        if (titleChangeNameText != null) titleChangeNameText.text = "Choose Your Name";
        if (buttonChangeNameText != null) buttonChangeNameText.text = "OK";
        titleChangeNameERRORText = "This name can't be used, try another one";

        titleErrorText = "Connection Error";
        messageErrorText = "Could not reach the server. Check your internet connection and try again.";
        buttonErrorText = "Retry";
        synchronizingDataText = "Synchronizing data...";

        statusVictoryText = "VICTORY";
        statusDefeatText = "DEFEAT";
        statusDrawText = "DRAW";
        lp2XText = "Watch: 2X League Points";
        gold2XText = "Watch: 2X Gold";

        // Same leading space as the Turkish value: "Wood" + " Chest" gives "Wood Chest".
        chestText = " Chest";
        chestWoodText = "Wood";
        chestSilverText = "Silver";
        chestGoldText = "Gold";
        chestJadeText = "Jade";
        chestCrimsonText = "Crimson";
        chestLegendaryText = "Legendary";
        GoldBoosterPopupText = "2X Gold Booster";
        TimeBoosterPopupText = "2X Time Booster";
        BuyBoosterPopupText = "Buy";
        NoSlotBoosterPopupText = "No empty chest slot";

        watchText = "Watch a Video";
        freeGoldText = "Free Gold";
        youWillReieveText = "You will receive";
        watchButtonHomeText = "Watch";

        levelUpText = "Level Up!";
        congratulationsText = "Congratulations!";
        congratulationsCommentText = "Your new level:";

        // Ends with a space, like the Turkish value, so "Available Points: " + 3 reads "Available
        // Points: 3".
        AvaibleStatsText = "Available Points: ";
        turtleDescHeroTabText = "Turtle: master of long fights with strong shields and ancient wisdom.";
        penguinDescHeroTabText = "Penguin: a military genius who sabotages the enemy's skills and ammo.";
        monkeyDescHeroTabText = "Monkey: a gambler who trusts his luck and fools the enemy with trick shots.";
        ostrichDescHeroTabText = "Ostrich: a bomber who rains egg bombs on the enemy.";

        levelText = "Level";
        MAXText = "MAX";
        SelectText = "Select";
        UnSelectText = "Unselect";
        levelCardUpgradeText = "Level";
        descriptionItemCardUpgradeText = "Upgrade this item to make your hero stronger.";
        descriptionSkillCardUpgradeText = "Upgrade this skill to make it more powerful.";
        upgradeCardUpgradeText = "Upgrade";
        rarityCommonText = "Common";
        rarityRareText = "Rare";
        rarityVeryrareText = "Very Rare";
        rarityLegendaryText = "Legendary";
        effectDurationText = "Effect Duration";
        damageAmountText = "Damage Amount";
        healAmountText = "Heal Amount";
        ammoChangeText = "Ammo";
        cooldownText = "Cooldown";
        penguenSnipe4LevelText = "At level 4 it also silences rare skills";
        penguenSnipe7LevelText = "At level 7 it also silences very rare skills";
        penguenSnipe10LevelText = "At level 10 it also silences legendary skills";
        penguenSnipeMaxText = "Silences skills of every rarity";

        skipTutorialText = "Skip";
        ammoReloadText = "Load a shot into your cannon";
        MoreDamageText = "Load more shots for more damage";
        checkReloadAmmoText = "Keep track of your remaining ammo here";
        cannonMoveText = "Move your cannon up and down";
        aimObstacleText = "Aim at the obstacle";
        fireForTouchCannonText = "Touch the cannon to fire";
        useSkillText = "Now use your Heal skill";
        KillTheEnemyText = "Destroy the enemy!";

        TurtleMeditasyon = "Meditation!";
        TurtleLittleTurtle = "Baby Turtle!";
        TurtleGeriTepme = "Divine Protection!";
        TurtleTotem = "Turtle Totem!";
        TurtleAnchientWisdom = "Ancient Wisdom!";
        TurtleAnchientWisdomNOSKILLYET = "No skill to copy yet!";
        TurtleAvatarMode = "Avatar Mode!";
        TurtleSpiritShield = "Spirit Shield!";
        PenguenKokmusBalik = "Stinky Fish!";
        PenguenKopekbaligi = "Great White!";
        PenguenSpecialOps = "Special Ops!";
        PenguenSnipe = "Sniper!";
        PenguenDeathShot = "Deadly Fish!";
        PenguenMissileBomb = "Missile Bomb!";
        PenguenFrozenFish = "Frozen Fish!";
        KusCiftYumurta = "Double Egg!";
        KusKendiniTopaKoy = "Idiotic Shot!";
        KusYumyBomb = "Yummy Bomb!";
        KusShotForShot = "Shot for Shot!";
        KusBouncingEgg = "Bouncing Egg!";
        KusHealtyEgg = "Healthy Egg!";
        OrtakStun = "Stun!";
        OrtakBlock = "Block!";
        OrtakFreeze = "Freeze!";
        OrtakDoubleShot = "Double Shot!";
        OrtakBlind = "Fog!";
        OrtakUnstoppable = "Unstoppable!";
        OrtakHeal = "Heal!";
        OrtakShield = "Shield!";
        OrtakCriticalHit = "Critical Hit!";
        MonkeyBadGambe = "Gambler!";
        MonkeyPoisonBomb = "Poison Bomb!";
        MonkeyGotcha = "Gotcha!";
        MonkeyCheapShot = "Trick Shot!";
        MonkeyThief = "Thief!";
        MonkeyTrippleShot = "Triple Shot!";
        MonkeyCheatingDeath = "Not Today!";
    }
}
