/*
 * Builds the local player's skill bar once per match. On the first frame where this client owns
 * the object and a ready flag is stored, it chooses the player-1 or player-2 set of scene buttons
 * depending on whether this client is the Photon master client, and it looks those buttons up by
 * name. It hides all of them, then parses the player's ';'-separated skill data into SkillValue
 * records kept in skillsDictionary. Each matched skill name re-enables its button and either wires
 * its click to PlayerSkills.SkillManager or sets state on PlayerSkills directly. Unused slots, up
 * to three, get placeholder Space objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs PhotonView, PlayerManager and PlayerSkills on the same GameObject, because Awake fetches
/// them with GetComponent and Update uses photonView and playerSkills with no null checks.
/// </summary>
public class PlayerInput : MonoBehaviour
{
    /// <summary>
    /// These three are cached in Awake so that Update and the click lambdas do not repeat the
    /// GetComponent lookups.
    /// </summary>
    PhotonView photonView;
    PlayerManager playerManager;
    PlayerSkills playerSkills;

    /// <summary>
    /// No code in this class assigns this field. The add-bullet listener reads it at click time,
    /// not when the listener is registered, so it only has to be set before the first click.
    /// </summary>
    [HideInInspector]
    public TurretManager turretManager;

    /// <summary>
    /// Filled by splitting the player's skillData on ';'. For example, "{...};{...}" gives two
    /// entries, and each entry is parsed on its own as one SkillValue JSON object. It stays null
    /// when skillData is empty.
    /// </summary>
    string[] skillsDataJson;

    /// <summary>
    /// Keyed by SkillValue.SkillName and filled once during setup. Other skill code can look up a
    /// skill's values by name here.
    /// </summary>
    public Dictionary<string, SkillValue> skillsDictionary = new Dictionary<string, SkillValue>();

    public Dictionary<string, SkillValue> enemyskillsDictionary = new Dictionary<string, SkillValue>();

    /// <summary>
    /// Every button field below is overwritten in Update by GameObject.Find, so anything assigned
    /// in the Inspector is replaced once setup runs.
    /// </summary>
    public GameObject turtleMeditasyonButton;
    public GameObject turtleLittleTurtleButton;
    public GameObject turtleGeriTepmeButton;
    public GameObject TurtleTotemButton;
    public GameObject TurtleAnchientWisdom;
    public GameObject turtleSpiritShieldButton;
    public GameObject avatarModeButton;

    public GameObject penguenKokmusBalikButton;
    public GameObject penguenKopekbaligiButton;
    public GameObject penguenSpecialOpsButton;
    public GameObject penguenSnipeButton;
    public GameObject penguenDeathShotButton;
    public GameObject penguenMissileBombButton;
    public GameObject penguenFrozenFishButton;

    public GameObject kusCiftYumurtaButton;
    public GameObject kusKendiniTopaKoyButton;
    public GameObject kusYumurtlamaButton;
    public GameObject kusYumyBombButton;
    public GameObject kusKusHealtyEggButton;
    public GameObject kusShotForShotButton;
    public GameObject kusBouncingEggButton;

    public GameObject sureUzaticiButton;

    public GameObject ortakCriticalHitButton;
    public GameObject ortakHealButton;
    public GameObject ortakBlockButton;
    public GameObject ortakDoubleShotButton;
    public GameObject ortakBlindButton;
    public GameObject ortakExtraAmmoButton;
    public GameObject ortakFreezeButton;
    public GameObject ortakStunButton;
    public GameObject ortakUnstoppableButton;
    public GameObject ortakShieldButton;

    public GameObject monkeyBadGambeButton;
    public GameObject monkeyPoisonBombButton;
    public GameObject monkeyGotchaButton;
    public GameObject monkeyCheatingDeathButton;

    public GameObject maymunCheapShotButton;
    public GameObject maymunThiefButton;
    public GameObject monkeyTrippleShotButton;

    /// <summary>
    /// Placeholder objects shown in place of empty skill slots. Three are used because the bar
    /// holds three slots.
    /// </summary>
    public GameObject Space0;
    public GameObject Space1;
    public GameObject Space2;

    /// <summary>
    /// Holds the add-bullet button for this player's side, chosen as Player1 or Player2 according
    /// to master-client status.
    /// </summary>
    private GameObject addBulletButton;

    /// <summary>
    /// Awake runs before any Update, so the cached components are ready on the first frame that can
    /// trigger setup.
    /// </summary>
    private void Awake()

    {
        this.photonView = base.GetComponent<PhotonView>();

        this.playerManager = base.GetComponent<PlayerManager>();

        this.playerSkills = base.GetComponent<PlayerSkills>();

    }

    /// <summary>
    /// A one-shot guard. Setup adds click listeners and fills skillsDictionary with Add, so running
    /// it twice would stack duplicate listeners and fail on keys that already exist.
    /// </summary>
    private bool isStart = false;
    /// <summary>
    /// Setup is polled each frame rather than run in Start because it must wait until a ready flag
    /// has been written to PlayerPrefs.
    /// </summary>
    private void Update()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so this checks that
        // either ready key holds a value. isMine limits setup to the local player's own instance,
        // which keeps a remote copy from rebuilding the bar.
        if(this.photonView.isMine && (!string.IsNullOrEmpty(PlayerPrefs.GetString("PLAYER1READY")) || !string.IsNullOrEmpty(PlayerPrefs.GetString("PLAYER2READY"))))
        {
            if (!isStart)
            {
                // The flag is set before any lookup, so the whole block runs at most once per
                // component instance.
                isStart = true;
                // The master client uses the player-1 names (suffix _py1) and player1.skillData,
                // while every other client uses the _py2 names and player2.skillData. The two
                // branches differ only in these names.
                if (PhotonNetwork.isMasterClient)
                {
                    // GameObject.Find only returns active objects, so this button must be active
                    // in the scene when setup runs.
                    addBulletButton = GameObject.Find("Player1AddBulletButton");
                    // The lambda reads turretManager each time it runs, so later changes to that
                    // field are picked up.
                    addBulletButton.GetComponent<Button>().onClick.AddListener(() => { turretManager.default_bullet_sizer(); });

                    // The guard keeps Split from running on a null string. When skillData is
                    // empty, skillsDataJson keeps its previous value.
                    if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                    {
                        skillsDataJson = GameManager.Instance.player1.skillData.Split(';');
                    }
                    // Each lookup must succeed while the buttons are still active, because the
                    // hide pass below deactivates them and Find cannot locate inactive objects
                    // afterwards. That is why the references are stored in fields.
                    turtleMeditasyonButton = GameObject.Find("TurtleMeditasyonButton_py1");
                    turtleLittleTurtleButton = GameObject.Find("TurtleLittleTurtleButton_py1");
                    turtleGeriTepmeButton = GameObject.Find("TurtleGeriTepmeButton_py1");
                    TurtleTotemButton = GameObject.Find("TurtleTotemButton_py1");
                    TurtleAnchientWisdom = GameObject.Find("TurtleAnchientWisdomButton_py1");
                    turtleSpiritShieldButton = GameObject.Find("TurtleSpiritShieldButton_py1");
                    avatarModeButton = GameObject.Find("TurtleAvatarModeButton_py1");

                    penguenKokmusBalikButton = GameObject.Find("PenguenKokmusBalikButton_py1");
                    penguenKopekbaligiButton = GameObject.Find("PenguenKopekbaligiButton_py1");
                    penguenSpecialOpsButton = GameObject.Find("PenguenSpecialOpsButton_py1");
                    penguenSnipeButton = GameObject.Find("PenguenSnipeButton_py1");
                    penguenDeathShotButton = GameObject.Find("PenguenDeathShotButton_py1");
                    penguenMissileBombButton = GameObject.Find("PenguenMissileBombButton_py1");
                    penguenFrozenFishButton = GameObject.Find("PenguenFrozenFishButton_py1");

                    sureUzaticiButton = GameObject.Find("OrtakSureUzaticiButton_py1");

                    ortakStunButton = GameObject.Find("OrtakStunButton_py1");
                    ortakUnstoppableButton = GameObject.Find("OrtakUnstoppableButton_py1");
                    ortakShieldButton = GameObject.Find("OrtakShieldButton_py1");
                    ortakBlockButton = GameObject.Find("OrtakBlockButton_py1");
                    ortakExtraAmmoButton = GameObject.Find("OrtakExtraAmmoButton_py1");
                    ortakFreezeButton = GameObject.Find("OrtakFreezeButton_py1");
                    ortakDoubleShotButton = GameObject.Find("OrtakDoubleShotButton_py1");
                    ortakBlindButton = GameObject.Find("OrtakBlindButton_py1");
                    ortakCriticalHitButton = GameObject.Find("OrtakCriticalHitButton_py1");
                    ortakHealButton = GameObject.Find("OrtakHealButton_py1");

                    kusCiftYumurtaButton = GameObject.Find("KusCiftYumurtaButton_py1");
                    kusKendiniTopaKoyButton = GameObject.Find("KusKendiniTopaKoyButton_py1");
                    kusYumurtlamaButton = GameObject.Find("KusYumurtlamaButton_py1");
                    kusYumyBombButton = GameObject.Find("KusYumyBombButton_py1");
                    kusKusHealtyEggButton = GameObject.Find("KusHealtyEggButton_py1");
                    kusShotForShotButton = GameObject.Find("KusShotForShotButton_py1");
                    kusBouncingEggButton = GameObject.Find("KusBouncingEggButton_py1");

                    monkeyBadGambeButton = GameObject.Find("MonkeyBadGambeButton_py1");
                    monkeyPoisonBombButton = GameObject.Find("MonkeyPoisonBombButton_py1");
                    monkeyGotchaButton = GameObject.Find("MonkeyGotchaButton_py1");
                    monkeyCheatingDeathButton = GameObject.Find("MonkeyCheatingDeathButton_py1");

                    maymunCheapShotButton = GameObject.Find("MonkeyCheapShotButton_py1");
                    maymunThiefButton = GameObject.Find("MonkeyThiefButton_py1");
                    monkeyTrippleShotButton = GameObject.Find("MonkeyTrippleShotButton_py1");

                    // The Space objects are found in the same pass so they can be hidden with the
                    // skill buttons and then shown again only for empty slots.
                    Space0 = GameObject.Find("Space0_py1");
                    Space1 = GameObject.Find("Space1_py1");
                    Space2 = GameObject.Find("Space2_py1");


                }
                else
                {
                    // Non-master branch. It mirrors the master branch with player-2 names and
                    // data, so any change to one branch should be copied to the other.
                    addBulletButton = GameObject.Find("Player2AddBulletButton");
                    addBulletButton.GetComponent<Button>().onClick.AddListener(() => { turretManager.default_bullet_sizer(); });

                    // Same guard as the master branch, using player2.skillData.
                    if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                    {
                        skillsDataJson = GameManager.Instance.player2.skillData.Split(';');
                    }

                    // The _py2 lookups must keep the same field mapping as the _py1 lookups so
                    // that the switch below can serve both players.
                    turtleMeditasyonButton = GameObject.Find("TurtleMeditasyonButton_py2");
                    turtleLittleTurtleButton = GameObject.Find("TurtleLittleTurtleButton_py2");
                    turtleGeriTepmeButton = GameObject.Find("TurtleGeriTepmeButton_py2");
                    TurtleTotemButton = GameObject.Find("TurtleTotemButton_py2");
                    TurtleAnchientWisdom = GameObject.Find("TurtleAnchientWisdomButton_py2");
                    turtleSpiritShieldButton = GameObject.Find("TurtleSpiritShieldButton_py2");
                    avatarModeButton = GameObject.Find("TurtleAvatarModeButton_py2");

                    penguenKokmusBalikButton = GameObject.Find("PenguenKokmusBalikButton_py2");
                    penguenKopekbaligiButton = GameObject.Find("PenguenKopekbaligiButton_py2");
                    penguenSpecialOpsButton = GameObject.Find("PenguenSpecialOpsButton_py2");
                    penguenSnipeButton = GameObject.Find("PenguenSnipeButton_py2");
                    penguenDeathShotButton = GameObject.Find("PenguenDeathShotButton_py2");
                    penguenMissileBombButton = GameObject.Find("PenguenMissileBombButton_py2");
                    penguenFrozenFishButton = GameObject.Find("PenguenFrozenFishButton_py2");

                    sureUzaticiButton = GameObject.Find("OrtakSureUzaticiButton_py2");

                    ortakStunButton = GameObject.Find("OrtakStunButton_py2");
                    ortakUnstoppableButton = GameObject.Find("OrtakUnstoppableButton_py2");
                    ortakShieldButton = GameObject.Find("OrtakShieldButton_py2");
                    ortakBlockButton = GameObject.Find("OrtakBlockButton_py2");
                    ortakExtraAmmoButton = GameObject.Find("OrtakExtraAmmoButton_py2");
                    ortakFreezeButton = GameObject.Find("OrtakFreezeButton_py2");
                    ortakDoubleShotButton = GameObject.Find("OrtakDoubleShotButton_py2");
                    ortakBlindButton = GameObject.Find("OrtakBlindButton_py2");
                    ortakCriticalHitButton = GameObject.Find("OrtakCriticalHitButton_py2");
                    ortakHealButton = GameObject.Find("OrtakHealButton_py2");

                    kusCiftYumurtaButton = GameObject.Find("KusCiftYumurtaButton_py2");
                    kusKendiniTopaKoyButton = GameObject.Find("KusKendiniTopaKoyButton_py2");
                    kusYumurtlamaButton = GameObject.Find("KusYumurtlamaButton_py2");
                    kusYumyBombButton = GameObject.Find("KusYumyBombButton_py2");
                    kusKusHealtyEggButton = GameObject.Find("KusHealtyEggButton_py2");
                    kusShotForShotButton = GameObject.Find("KusShotForShotButton_py2");
                    kusBouncingEggButton = GameObject.Find("KusBouncingEggButton_py2");

                    monkeyBadGambeButton = GameObject.Find("MonkeyBadGambeButton_py2");
                    monkeyPoisonBombButton = GameObject.Find("MonkeyPoisonBombButton_py2");
                    monkeyGotchaButton = GameObject.Find("MonkeyGotchaButton_py2");
                    monkeyCheatingDeathButton = GameObject.Find("MonkeyCheatingDeathButton_py2");

                    maymunCheapShotButton = GameObject.Find("MonkeyCheapShotButton_py2");
                    maymunThiefButton = GameObject.Find("MonkeyThiefButton_py2");
                    monkeyTrippleShotButton = GameObject.Find("MonkeyTrippleShotButton_py2");

                    Space0 = GameObject.Find("Space0_py2");
                    Space1 = GameObject.Find("Space1_py2");
                    Space2 = GameObject.Find("Space2_py2");


                }
                // Hide pass. It starts from a bar with every button off, so only skills present in
                // the data are shown afterwards. Each button is checked for null, so a name that
                // Find did not locate is skipped here.
                if (turtleMeditasyonButton != null) { turtleMeditasyonButton.SetActive(false); }
                if (turtleLittleTurtleButton != null) { turtleLittleTurtleButton.SetActive(false); }
                if (turtleGeriTepmeButton != null) { turtleGeriTepmeButton.SetActive(false); }
                if (TurtleTotemButton != null) { TurtleTotemButton.SetActive(false); }
                if (TurtleAnchientWisdom != null) { TurtleAnchientWisdom.SetActive(false); }
                if (turtleSpiritShieldButton != null) { turtleSpiritShieldButton.SetActive(false); }
                if (penguenKokmusBalikButton != null) { penguenKokmusBalikButton.SetActive(false); }
                if (penguenKopekbaligiButton != null) { penguenKopekbaligiButton.SetActive(false); }
                if (penguenSpecialOpsButton != null) { penguenSpecialOpsButton.SetActive(false); }
                if (penguenSnipeButton != null) { penguenSnipeButton.SetActive(false); }
                if (penguenDeathShotButton != null) { penguenDeathShotButton.SetActive(false); }
                if (penguenMissileBombButton != null) { penguenMissileBombButton.SetActive(false); }
                if (penguenFrozenFishButton != null) { penguenFrozenFishButton.SetActive(false); }
                if (sureUzaticiButton != null) { sureUzaticiButton.SetActive(false); }
                if (avatarModeButton != null) { avatarModeButton.SetActive(false); }
                if (ortakCriticalHitButton != null) { ortakCriticalHitButton.SetActive(false); }
                if (ortakHealButton != null) { ortakHealButton.SetActive(false); }
                if (ortakBlockButton != null) { ortakBlockButton.SetActive(false); }
                if (ortakDoubleShotButton != null) { ortakDoubleShotButton.SetActive(false); }
                if (ortakBlindButton != null) { ortakBlindButton.SetActive(false); }
                if (ortakExtraAmmoButton != null) { ortakExtraAmmoButton.SetActive(false); }
                if (ortakFreezeButton != null) { ortakFreezeButton.SetActive(false); }
                if (ortakStunButton != null) { ortakStunButton.SetActive(false); }
                if (ortakUnstoppableButton != null) { ortakUnstoppableButton.SetActive(false); }
                if (ortakShieldButton != null) { ortakShieldButton.SetActive(false); }
                if (kusKendiniTopaKoyButton != null) { kusKendiniTopaKoyButton.SetActive(false); }
                if (kusYumurtlamaButton != null) { kusYumurtlamaButton.SetActive(false); }
                if (kusCiftYumurtaButton != null) { kusCiftYumurtaButton.SetActive(false); }
                if (kusYumyBombButton != null) { kusYumyBombButton.SetActive(false); }
                if (kusKusHealtyEggButton != null) { kusKusHealtyEggButton.SetActive(false); }
                if (kusShotForShotButton != null) { kusShotForShotButton.SetActive(false); }
                if (kusBouncingEggButton != null) { kusBouncingEggButton.SetActive(false); }
                if (monkeyBadGambeButton != null) { monkeyBadGambeButton.SetActive(false); }
                if (monkeyPoisonBombButton != null) { monkeyPoisonBombButton.SetActive(false); }
                if (monkeyGotchaButton != null) { monkeyGotchaButton.SetActive(false); }
                if (monkeyCheatingDeathButton != null) { monkeyCheatingDeathButton.SetActive(false); }
                if (maymunCheapShotButton != null) { maymunCheapShotButton.SetActive(false); }
                if (maymunThiefButton != null) { maymunThiefButton.SetActive(false); }
                if (monkeyTrippleShotButton != null) { monkeyTrippleShotButton.SetActive(false); }
                // The Space placeholders are hidden too, so they can be shown again only where a
                // slot has no skill.
                if (Space0 != null) { Space0.SetActive(false); }
                if (Space1 != null) { Space1.SetActive(false); }
                if (Space2 != null) { Space2.SetActive(false); }

                // && binds tighter than ||, so this reads as (master and player1 has data) or
                // (non-master and player2 has data). It tests the same data source that the branch
                // above used.
                if (PhotonNetwork.isMasterClient && !string.IsNullOrEmpty(GameManager.Instance.player1.skillData) || !PhotonNetwork.isMasterClient && !string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                {

                    if (string.IsNullOrEmpty(skillsDataJson.ToString()))
                    {
                        Space0.SetActive(true);
                        Space1.SetActive(true);
                        Space2.SetActive(true);
                    }
                    else
                    {
                        // The entries are processed in data order. Each entry both registers the
                        // skill in the dictionary and turns on its button.
                        for (int i = 0; i < skillsDataJson.Length; i++)
                        {
                            // Each entry must be one JSON object whose fields match SkillValue.
                            // JsonUtility fills the fields it recognises.
                            SkillValue serializeFood = JsonUtility.FromJson<SkillValue>(skillsDataJson[i]);
                            // Each SkillName must appear only once in the data, because
                            // Dictionary.Add throws ArgumentException on a key that already
                            // exists.
                            skillsDictionary.Add(serializeFood.SkillName, serializeFood);

                            // The matching is case-sensitive and exact. A name that matches no
                            // case still goes into skillsDictionary, but no button is shown for
                            // it.
                            switch (serializeFood.SkillName)
                            {
                                case "TurtleMeditasyon":
                                    turtleMeditasyonButton.SetActive(true);
                                    // Each case's lambda captures playerSkills and a fixed
                                    // BulletType. A click passes that type to SkillManager, which
                                    // decides what the skill does.
                                    turtleMeditasyonButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.TurtleMeditasyon); });
                                    break;
                                case "TurtleLittleTurtle":
                                    turtleLittleTurtleButton.SetActive(true);
                                    turtleLittleTurtleButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.TurtleLittleTurtle); });
                                    break;
                                case "TurtleGeriTepme":
                                    turtleGeriTepmeButton.SetActive(true);
                                    turtleGeriTepmeButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.TurtleGeriTepme); });
                                    break;
                                case "TurtleTotem":
                                    TurtleTotemButton.SetActive(true);
                                    TurtleTotemButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.TurtleTotem); });
                                    break;
                                case "TurtleAnchientWisdom":
                                    TurtleAnchientWisdom.SetActive(true);
                                    TurtleAnchientWisdom.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.TurtleAnchientWisdom); });
                                    break;
                                // This case registers no click handler. The button is shown, and
                                // the skill acts through state set on PlayerSkills.
                                case "TurtleSpiritShield":
                                    turtleSpiritShieldButton.SetActive(true);
                                    playerSkills.TurtleSpiritShieldFLAG = true;
                                    // The value is read back from the entry added just above, so
                                    // it equals serializeFood.damageAmount.
                                    playerSkills.TurtleSpiritShieldChanceValue = skillsDictionary["TurtleSpiritShield"].damageAmount;
                                    break;
                                case "TurtleAvatarMode":
                                    avatarModeButton.SetActive(true);
                                    avatarModeButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.TurtleAvatarMode); });
                                    break;
                                case "PenguenKokmusBalik":
                                    penguenKokmusBalikButton.SetActive(true);
                                    penguenKokmusBalikButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.PenguenKokmusBalik); });
                                    break;
                                case "PenguenKopekbaligi":
                                    penguenKopekbaligiButton.SetActive(true);
                                    penguenKopekbaligiButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.PenguenKopekbaligi); });
                                    break;
                                case "PenguenSpecialOps":
                                    penguenSpecialOpsButton.SetActive(true);
                                    penguenSpecialOpsButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.PenguenSpecialOps); });
                                    break;
                                case "PenguenSnipe":
                                    penguenSnipeButton.SetActive(true);
                                    penguenSnipeButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.PenguenSnipe); });
                                    break;
                                case "PenguenDeathShot":
                                    penguenDeathShotButton.SetActive(true);
                                    penguenDeathShotButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.PenguenDeathShot); });
                                    break;
                                case "PenguenMissileBomb":
                                    penguenMissileBombButton.SetActive(true);
                                    penguenMissileBombButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.PenguenMissileBomb); });
                                    break;
                                case "PenguenFrozenFish":
                                    penguenFrozenFishButton.SetActive(true);
                                    penguenFrozenFishButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.PenguenFrozenFish); });
                                    break;
                                case "OrtakSureUzatici":
                                    sureUzaticiButton.SetActive(true);
                                    sureUzaticiButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakSureUzatici); });
                                    break;
                                case "OrtakStun":
                                    ortakStunButton.SetActive(true);
                                    ortakStunButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakStun); });
                                    break;
                                case "OrtakBlock":
                                    ortakBlockButton.SetActive(true);
                                    ortakBlockButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakBlock); });
                                    break;
                                case "OrtakExtraAmmo":
                                    ortakExtraAmmoButton.SetActive(true);
                                    ortakExtraAmmoButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakExtraAmmo); });
                                    break;
                                case "OrtakFreeze":
                                    ortakFreezeButton.SetActive(true);
                                    ortakFreezeButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakFreeze); });
                                    break;
                                case "OrtakDoubleShot":
                                    ortakDoubleShotButton.SetActive(true);
                                    ortakDoubleShotButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakDoubleShot); });
                                    break;
                                case "OrtakBlind":
                                    ortakBlindButton.SetActive(true);
                                    ortakBlindButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakBlind); });
                                    break;
                                case "OrtakUnstoppable":
                                    ortakUnstoppableButton.SetActive(true);
                                    ortakUnstoppableButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakUnstoppable); });
                                    break;
                                // Like the spirit shield, this case sets PlayerSkills state
                                // instead of adding a click listener.
                                case "OrtakCriticalHit":
                                    ortakCriticalHitButton.SetActive(true);
                                    playerSkills.OrtakCriticalHitFLAG = true;
                                    // The chance comes from the entry's healAmount field.
                                    playerSkills.OrtakCriticalHitCHANCE = serializeFood.healAmount;
                                    break;
                                case "OrtakHeal":
                                    ortakHealButton.SetActive(true);
                                    ortakHealButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakHeal); });
                                    break;
                                case "OrtakShield":
                                    ortakShieldButton.SetActive(true);
                                    ortakShieldButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.OrtakShield); });
                                    break;
                                case "KusCiftYumurta":
                                    kusCiftYumurtaButton.SetActive(true);
                                    kusCiftYumurtaButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.KusCiftYumurta); });
                                    break;
                                case "KusKendiniTopaKoy":
                                    kusKendiniTopaKoyButton.SetActive(true);
                                    kusKendiniTopaKoyButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.KusKendiniTopaKoy); });
                                    break;
                                case "KusYumurtlama":
                                    kusYumurtlamaButton.SetActive(true);
                                    kusYumurtlamaButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.KusYumurtlama); });
                                    break;
                                case "KusYumyBomb":
                                    kusYumyBombButton.SetActive(true);
                                    kusYumyBombButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.KusYumyBomb); });
                                    break;
                                // This case runs PlayerSkills.KusHealtyEgg once during setup
                                // instead of on a click, so the skill starts as soon as the bar is
                                // built.
                                case "KusHealtyEgg":
                                    kusKusHealtyEggButton.SetActive(true);
                                    playerSkills.KusHealtyEgg();
                                    break;
                                case "KusShotForShot":
                                    kusShotForShotButton.SetActive(true);
                                    kusShotForShotButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.KusShotForShot); });
                                    break;
                                case "KusBouncingEgg":
                                    kusBouncingEggButton.SetActive(true);
                                    kusBouncingEggButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.KusBouncingEgg); });
                                    break;
                                case "MonkeyBadGambe":
                                    monkeyBadGambeButton.SetActive(true);
                                    monkeyBadGambeButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.MonkeyBadGambe); });
                                    break;
                                case "MonkeyPoisonBomb":
                                    monkeyPoisonBombButton.SetActive(true);
                                    monkeyPoisonBombButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.MonkeyPoisonBomb); });
                                    break;
                                case "MonkeyGotcha":
                                    monkeyGotchaButton.SetActive(true);
                                    monkeyGotchaButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.MonkeyGotcha); });
                                    break;
                                // This case adds no listener. It only raises a flag on
                                // PlayerSkills.
                                case "MonkeyCheatingDeath":
                                    monkeyCheatingDeathButton.SetActive(true);
                                    playerSkills.ActiveCheatingDeath = true;
                                    break;
                                case "MonkeyCheapShot":
                                    maymunCheapShotButton.SetActive(true);
                                    maymunCheapShotButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.MonkeyCheapShot); });
                                    break;
                                case "MonkeyThief":
                                    maymunThiefButton.SetActive(true);
                                    maymunThiefButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.MonkeyThief); });
                                    break;
                                case "MonkeyTrippleShot":
                                    monkeyTrippleShotButton.SetActive(true);
                                    monkeyTrippleShotButton.GetComponent<Button>().onClick.AddListener(() => { playerSkills.SkillManager(BulletType.MonkeyTrippleShot); });
                                    break;
                            }
                        }

                        // Shows one placeholder per missing slot, up to three. With one entry, 3 -
                        // 1 = 2 passes run, so i = 0 and i = 1 show Space0 and Space1 while Space2
                        // stays hidden. With three or more entries the bound is zero or negative,
                        // so the loop does not run.
                        for (int i = 0; i < 3 - skillsDataJson.Length; i++)
                        {
                            // The slot index decides which placeholder is shown. Space0 always
                            // fills first, then Space1, then Space2.
                            if (i == 0)
                            {
                                Space0.SetActive(true);
                            }
                            else if (i == 1)
                            {
                                Space1.SetActive(true);
                            }
                            else if (i == 2)
                            {
                                Space2.SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    // With no skill data for this side, all three slots are empty, so all three
                    // placeholders are shown.
                    Space0.SetActive(true);
                    Space1.SetActive(true);
                    Space2.SetActive(true);
                }

            }           
        }



    }
}
