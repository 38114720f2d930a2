/// <summary>
/// Oyuncunun profili ve her kahramanin savas verisi. JsonUtility ile PlayFab, PlayerPrefs ve oda
/// ozelliklerine yazilip okunur; bu yuzden alanlar public.
/// </summary>
[System.Serializable]
public class PlayerValue
{
    //Profil / seviye
    public int currentLevel = 1;
    public int maxLevel = 10;
    public int[] requiredNumberOfHero;
    public int numberOfHeroNumber;
    public string myGrupId;
    public string myLeagueScore = "0";
    /// <summary>
    /// RewardSystem indexes this array by its slot's sibling index, so it needs at least one entry
    /// per chest slot. An empty string marks an empty slot.
    /// </summary>
    public string[] myChest;
    public string[] myBooster;

    //Statlar
    public int statTotalValue = 1;
    public int statHealth;
    public int statDamage;
    public int statAmmo;

    //Savas
    public float playerHealth = 100;
    public float currentHealth = 100;
    public int ammo = 150;
    public int ammoAtStart;
    public float default_bullet_damage = 5;
    public float criticalHitRate;
    public float reflectionRate;
    public bool damageable = true;
    public bool abletoAttack = true;
    public bool abletoSkill = true;
    public bool UIVisible = true;
    public bool isDead;

    //Skill durumlari
    public bool reversedMove;
    public bool stunned;//sersemletilmek
    public bool CannonFreeze;
    public bool UnstoppableBullet;
    public bool HealtyEggSkill;
    public float HealtyEggSkillPercentiles;
    public bool AvatarMode;
    public bool TotemMode;
    public bool ItemSetFull;
    public bool specialOpsActive;
    public bool Immortal;
    public bool YumyIsActive;

    public string skillData;// ";" ile ayrilmis skill listesi
    public string itemData;// ";" ile ayrilmis item listesi

    public PlayerValue()
    {
    }
}
