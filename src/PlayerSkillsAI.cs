/*
 * Runs the skills of one hero, either the local side (tag Player1) or the AI side (tag PlayerAI).
 * SkillManager takes a skill name and checks that the side may use skills. If the opponent's
 * PenguenSpecialOps block is pending, the attempt is absorbed; otherwise it starts the coroutine
 * for that name, with numbers read from playerInput.skillsDictionary. The coroutines change shared
 * state on WarManagerAI.Instance, on the hero and enemy turrets and on the skill buttons, most
 * often by setting a flag, waiting effectDuration and clearing it, while Button_active_deactive
 * animates the cooldown fill. Shot skills do not fire anything themselves: they load a prefab and
 * a skill name into the hero's AITurretManager and mark it busy. Most skills are stored as
 * WarManagerAI.last_used_skill, so TurtleAnchientWisdom can rebind its button to replay one of
 * them once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Most branches test this object's tag and act on the matching WarManagerAI value set:
/// playerUser_Value for Player1 and playerAI_Value for PlayerAI. Effects aimed at the other side
/// reach it through playerManager.EnemyManager and EnemyCannon. An object with neither tag passes
/// the checks in SkillManager, but most coroutines then change nothing for it.
/// </summary>
public class PlayerSkillsAI : MonoBehaviour
{
    public int debug = 123;
    public BulletTypeAI DefaultBullet;
    /// <summary>
    /// Overwritten at the start of every SkillManager call, even when the skill is then refused or
    /// absorbed.
    /// </summary>
    string last_used_bullet_type;
    private AIHeroManager playerManager;
    private PlayerInputAI playerInput;
    private AITurretManager playerTurretManager;
    /// <summary>
    /// Recomputed on each SkillManager call for the two known tags. On an object with another tag
    /// it keeps its last value, which starts as true.
    /// </summary>
    private bool ableToSkill = true;
    public bool PenguinSnipeIsListening = false;
    public string PenguinSnipeChoosenSkill = "";
    /// <summary>
    /// Read only by the PlayerAI branch of Button_active_deactive, which animates a _py2 button
    /// only while this is true and clears it on first use. One true value therefore covers one
    /// cooldown animation.
    /// </summary>
    public bool skillCalindi = false;
    /// <summary>
    /// Cleared when KusKendiniTopaKoy starts and set by kus_kendini_topa_koy_temizleme. After 15
    /// seconds kus_kendini_topa_koy_afk reads it to decide whether it still has to restore the bird
    /// itself.
    /// </summary>
    public bool kus_kafasi_ateslendi = false;
    private int EnemyUsedPenguenSpecialOpsMaxSkillBlockNumber = 2;

    private string UsedlastSkillInGame;
    /// <summary>
    /// True while a TurtleAnchientWisdom replay is prepared, so a second press during the cooldown
    /// does not prepare it again. It is cleared when the replay is used or when the
    /// TurtleAnchientWisdom coroutine finishes its cooldown.
    /// </summary>
    private bool UsedlastSkillFLAG = false;

    public bool ActiveMonkeyGotcha = false;
    public bool ActiveCheatingDeath = false;

    /// <summary>
    /// Set to true on this object by the opponent's PenguenSpecialOps coroutine. Within this class
    /// it is cleared only inside SkillManager, after two of this side's skill attempts have been
    /// absorbed, so the block lasts until then however much time passes.
    /// </summary>
    public bool EnemyUsedPenguenSpecialOps = false;
    /// <summary>
    /// Counts the attempts absorbed by the current Special Ops block and goes back to 0 when the
    /// block ends.
    /// </summary>
    int EnemyUsedPenguenSpecialOpsCount = 0;
    public bool KusKendiniTopaKoyFLAG = false;
    public bool KusCiftYumurtaFLAG = false;
    public bool KusYumyBombFLAG = false;
    public bool KusBouncingEggFLAG = false;
    public bool OrtakCriticalHitFLAG = false;
    public bool OrtakDoubleShotFLAG = false;

    /// <summary>
    /// Set by MonkeyCheapShot. While it is true, Update turns the barrel back to the last aim each
    /// frame and fires once when it arrives.
    /// </summary>
    private bool shotForShot_is_on = false;
    /// <summary>
    /// Set by KusShotForShot and cleared by the next MonkeyCheapShot. While it is true,
    /// MonkeyCheapShot does not start its own cooldown animation.
    /// </summary>
    public bool ShotForShot_trigger = false;

    // bullet Prefablari
    public GameObject bullet_default;
    /// <summary>
    /// These prefabs, like bullet_default above them, are not set in this class. The coroutines
    /// either spawn one directly or store it in AITurretManager.skill_bullet for the turret to
    /// fire.
    /// </summary>
    public GameObject bullet_Fireball_penguin_DEATHSHOT;
    public GameObject bullet_FireballMissileBlue_penguin;
    public GameObject bullet_kusunKendisi;
    public GameObject bullet_PenguenFrozenFish_FrostMissileBlue;
    public GameObject bullet_multi;
    public GameObject bullet_KusBouncingEgg;
    public GameObject bullet_MaymunPoisonBomb;
    public GameObject MaymunPoisonBomb_smoke;
    public GameObject bullet_multi_Unstoppable;
    public GameObject bullet_kus_kafasi;

    GameObject skillContainer;

    /// <summary>
    /// Holds the SkillValue that a TurtleAnchientWisdom replay displaced from skillsDictionary when
    /// this side already owned a skill of the same name. calinan_skill_kullanma puts it back and
    /// nulls it.
    /// </summary>
    SkillValue temp_skillValue;

    /// <summary>
    /// Both components are read from this same GameObject. Every other method goes through
    /// playerManager or playerInput, so both must be present and Awake must run before SkillManager
    /// or any coroutine.
    /// </summary>
    void Awake()
    {
        playerManager = GetComponent<AIHeroManager>();
        playerInput = GetComponent<PlayerInputAI>();

        skillContainer = GameObject.Find("Skill1Container");
    }

    /// <summary>
    /// Polls once per frame for a pending MonkeyCheapShot repeat. Nothing happens here while
    /// shotForShot_is_on is false.
    /// </summary>
    void Update()
    {
        if (shotForShot_is_on)
        {
            print("SHOT FOR SHOT IS ON ");
            // Turns the turret toward CannonLastRotation at the turret's rotate_speed. This is
            // called every frame until the check below passes, so the turn is spread over several
            // frames.
            playerManager.HeroCannon.GetComponent<AITurretManager>().turret_rotator(playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastRotation, playerManager.HeroCannon.GetComponent<AITurretManager>().rotate_speed);

            // The barrel angle is compared in whole degrees and accepted at the stored aim or one
            // degree either side of it. The next line snaps it to the exact stored angle, so the
            // repeat shot leaves along the same line as the last one.
            if ((int)playerManager.HeroCannon.transform.GetChild(0).eulerAngles.x == (int)playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastRotation ||
            (int)playerManager.HeroCannon.transform.GetChild(0).eulerAngles.x == (int)playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastRotation + 1 ||
            (int)playerManager.HeroCannon.transform.GetChild(0).eulerAngles.x == (int)playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastRotation - 1)
            {
                // Example: a stored aim of 45.6 truncates to 45, so a barrel anywhere from 44.0 to
                // 46.99 degrees passes the check above and is then set to exactly 45.6.
                playerManager.HeroCannon.transform.GetChild(0).eulerAngles = new Vector3(playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastRotation, playerManager.HeroCannon.transform.GetChild(0).eulerAngles.y,playerManager.HeroCannon.transform.GetChild(0).eulerAngles.z);
                shotForShot_is_on = false;
                // The flag is cleared before firing, so each MonkeyCheapShot produces one repeat
                // shot and Update does not fire again on the next frame.
                shotforshotFire();
            }
        }
    }
    /// <summary>
    /// Single entry point for using a skill by name. It is called from the button listeners bound
    /// in this class, among other callers. isAnchientSkill is true only for a TurtleAnchientWisdom
    /// replay, and most coroutines then skip their cooldown animation. The name must be a key in
    /// playerInput.skillsDictionary for its case, or the dictionary lookup throws
    /// KeyNotFoundException.
    /// </summary>
    public void SkillManager(string bulletType , bool isAnchientSkill)
    {
        last_used_bullet_type = bulletType;
        // Skill Kullanabilme durumu kontrol ediliyor
        if (tag == "Player1")
        {
            // Both the side's abletoSkill and GameManagerAI.gamestarted must be true. abletoSkill
            // is switched off for a while by the opponent's TurtleLittleTurtle, PenguenFrozenFish
            // and OrtakStun.
            ableToSkill = WarManagerAI.Instance.playerUser_Value.abletoSkill && GameManagerAI.Instance.gamestarted;
            print("SKILLMANAGER DA SILENCE CHECK :" + ableToSkill);

            // tutorial manager icin
            if (SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
            {
                if (bulletType == "OrtakHeal")
                {
                    GameObject.Find("Oklar").transform.GetChild(3).gameObject.SetActive(false);
                    StartCoroutine(GameObject.Find("TutorialManager").GetComponent<TutorialManager>().gorev8());
                }
                if (bulletType == "OrtakShield")
                {
                    GameObject.Find("Oklar").transform.GetChild(4).gameObject.SetActive(false);
                }
            }
        }
        else if (tag == "PlayerAI")
        {
            // Same rule for the AI side, read from playerAI_Value instead of playerUser_Value.
            ableToSkill = WarManagerAI.Instance.playerAI_Value.abletoSkill && GameManagerAI.Instance.gamestarted;
        }

        // For a tag other than Player1 or PlayerAI, the value left from an earlier call decides,
        // and that value is true at start.
        if (ableToSkill)
        {
            // rakip silence ettiyse
            if (EnemyUsedPenguenSpecialOps)
            {
                if (tag == "Player1")
                {
                    // The shake runs on this side's own PenguenSpecialOps button: Skill1Container
                    // for Player1, Skill2Container otherwise.
                    StartSkillButtonShakeAnim("PenguenSpecialOps", "1");
                }
                else
                {
                    StartSkillButtonShakeAnim("PenguenSpecialOps", "2");
                }

                // bulletType must be a key in both buttonDict and skillsDictionary of this side,
                // because SpecialOps_silencer reads both.
                StartCoroutine(SpecialOps_silencer(bulletType));
                EnemyUsedPenguenSpecialOpsCount++;
                // false sends the text to slot "2" whichever side this is; see
                // SetSkillUIMessageForInGame.
                SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);

                // Example: the first blocked attempt makes the count 1 and the second makes it 2,
                // which ends the block and destroys the effect objects. The third attempt reaches
                // the switch.
                if (EnemyUsedPenguenSpecialOpsCount >= 2)
                {
                    EnemyUsedPenguenSpecialOps = false; EnemyUsedPenguenSpecialOpsCount = 0;
                    DestroySpecialOpsMaterial();    
                }
            }
            else
            {
                // A name that matches no case does nothing. Several shot skills are started only
                // when the hero turret is not already holding a skill bullet. When it is, the
                // press is dropped silently, with no message and no cooldown.
                switch (bulletType)
                {
                    // turtle skilleri
                    case "TurtleMeditasyon":
                        // Every case that calls Set_last_used_skill makes its skill the one that a
                        // later TurtleAnchientWisdom on either side can replay. This holds even
                        // when the current use is itself such a replay.
                        StartCoroutine(TurtleMeditasyon(playerInput.skillsDictionary["TurtleMeditasyon"].IsActive,
                                                        playerInput.skillsDictionary["TurtleMeditasyon"].effectDuration,
                                                        playerInput.skillsDictionary["TurtleMeditasyon"].coolDown,
                                                        isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["TurtleMeditasyon"]);
                        break;
                    // Recorded as the last used skill, so the opponent's TurtleAnchientWisdom can
                    // replay it.
                    case "TurtleLittleTurtle":
                        StartCoroutine(TurtleLittleTurtle(playerInput.skillsDictionary["TurtleLittleTurtle"].effectDuration,
                                                          playerInput.skillsDictionary["TurtleLittleTurtle"].coolDown,
                                                          isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["TurtleLittleTurtle"]);
                        break;
                    case "TurtleGeriTepme":
                        print("TurtleGeriTepme");
                        // The skill's damageAmount is passed into the coroutine's reflectionRate
                        // parameter.
                        StartCoroutine(TurtleGeriTepme(playerInput.skillsDictionary["TurtleGeriTepme"].damageAmount,
                                                       playerInput.skillsDictionary["TurtleGeriTepme"].effectDuration,
                                                       playerInput.skillsDictionary["TurtleGeriTepme"].coolDown,
                                                       isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["TurtleGeriTepme"]);
                        break;
                    case "TurtleAvatarMode":
                        // This case does not call Set_last_used_skill, so TurtleAnchientWisdom
                        // cannot replay TurtleAvatarMode. The last recorded skill stays whatever
                        // came before.
                        StartCoroutine(TurtleAvatarMode(playerInput.skillsDictionary["TurtleAvatarMode"].effectDuration,
                                                        playerInput.skillsDictionary["TurtleAvatarMode"].coolDown,
                                                        isAnchientSkill));
                        break;
                    case "TurtleTotem":
                        StartCoroutine(TurtleTotem(playerInput.skillsDictionary["TurtleTotem"].effectDuration,
                                                   playerInput.skillsDictionary["TurtleTotem"].coolDown,
                                                   isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["TurtleTotem"]);
                        break;
                    case "TurtleAnchientWisdom":
                        // The last recorded skill can come from either side, but the replay is
                        // prepared only if this side has a button under the same name in
                        // buttonDict. The block-and-reopen helpers index buttonDict with every
                        // skillsDictionary key, and the borrowed skill is added to
                        // skillsDictionary.
                        if(playerInput.buttonDict.ContainsKey(WarManagerAI.Instance.last_used_skill.SkillName))
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleAnchientWisdom);
                            StartCoroutine(TurtleAnchientWisdom(playerInput.skillsDictionary["TurtleAnchientWisdom"].coolDown,
                                                                isAnchientSkill));
                        }
                        else
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleAnchientWisdomNOSKILLYET);
                        }
                        break;
                    case "TurtleSpiritShield":
                        // Not recorded as last used, like TurtleAvatarMode.
                        StartCoroutine(TurtleSpiritShield(playerInput.skillsDictionary["TurtleSpiritShield"].effectDuration,
                                                          playerInput.skillsDictionary["TurtleSpiritShield"].coolDown,
                                                          isAnchientSkill));
                        break;

                    // penguen skilleri
                    case "PenguenKokmusBalik":
                        // The coroutine makes the opponent's movement reversed; the value read
                        // here sets how long that lasts.
                        StartCoroutine(PenguenKokmusBalik(playerInput.skillsDictionary["PenguenKokmusBalik"].effectDuration,
                                                          playerInput.skillsDictionary["PenguenKokmusBalik"].coolDown,
                                                          isAnchientSkill));

                        Set_last_used_skill(playerInput.skillsDictionary["PenguenKokmusBalik"]);
                        break;
                    case "PenguenKopekbaligi":
                        StartCoroutine(PenguenKopekbaligi(playerInput.skillsDictionary["PenguenKopekbaligi"].coolDown,
                                                          isAnchientSkill));

                        Set_last_used_skill(playerInput.skillsDictionary["PenguenKopekbaligi"]);
                        break;
                    case "PenguenSpecialOps":
                        // Not recorded as last used. The coroutine arms EnemyUsedPenguenSpecialOps
                        // on the opponent's PlayerSkillsAI rather than on this one.
                        StartCoroutine(PenguenSpecialOps(playerInput.skillsDictionary["PenguenSpecialOps"].coolDown,
                                                                                              isAnchientSkill));
                        break;
                    case "PenguenSnipe":
                        // The skill's LEVEL is passed in as an int parameter.
                        StartCoroutine(PenguenSnipe(playerInput.skillsDictionary["PenguenSnipe"].coolDown,
                                                    playerInput.skillsDictionary["PenguenSnipe"].LEVEL,
                                                    isAnchientSkill));

                        Set_last_used_skill(playerInput.skillsDictionary["PenguenSnipe"]);
                        break;
                    case "PenguenDeathShot":
                        // DeathShot loads the turret, so it is refused while another skill bullet
                        // is loaded. This case starts no cooldown animation; the cooldown goes to
                        // the turret as skill_cool_down.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet == false)
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenDeathShot);
                            StartCoroutine(PenguenDeathShot(playerInput.skillsDictionary["PenguenDeathShot"].coolDown,
                                                                                            isAnchientSkill));

                            Set_last_used_skill(playerInput.skillsDictionary["PenguenDeathShot"]);
                        }
                        break;
                    case "PenguenMissileBomb":
                        // MissileBomb spawns its own projectile and does not load the turret, but
                        // it is still refused while a skill bullet is loaded.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet == false)
                        {
                            StartCoroutine(PenguenMissileBomb(playerInput.skillsDictionary["PenguenMissileBomb"].coolDown,
                                                              isAnchientSkill));

                            Set_last_used_skill(playerInput.skillsDictionary["PenguenMissileBomb"]);
                        }
                        break;
                    case "PenguenFrozenFish":
                        StartCoroutine(PenguenFrozenFish(playerInput.skillsDictionary["PenguenFrozenFish"].coolDown,
                                                         playerInput.skillsDictionary["PenguenFrozenFish"].effectDuration,
                                                         isAnchientSkill));

                        Set_last_used_skill(playerInput.skillsDictionary["PenguenFrozenFish"]);
                        break;

                    // kus skilleri
                    case "KusCiftYumurta":
                        // skillden_oturu_topatar_bosaltma on the turret is called before the
                        // coroutine loads the new skill bullet. That order is the same in every
                        // shot case that calls it.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet == false)
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusCiftYumurta);
                            playerManager.HeroCannon.GetComponent<AITurretManager>().skillden_oturu_topatar_bosaltma();
                            StartCoroutine(KusCiftYumurta(playerInput.skillsDictionary["KusCiftYumurta"].coolDown, 
                                                                    isAnchientSkill));

                            Set_last_used_skill(playerInput.skillsDictionary["KusCiftYumurta"]);
                        }
                        break;
                    case "KusYumurtlama":
                        StartCoroutine(KusYumurtlama(playerInput.skillsDictionary["KusYumurtlama"].coolDown,
                                                     isAnchientSkill));

                        Set_last_used_skill(playerInput.skillsDictionary["KusYumurtlama"]);
                        break;
                    case "KusKendiniTopaKoy":
                        // Unlike the other turret skills, this case shows no message here (the
                        // coroutine shows it) and does not record the skill as last used.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet == false)
                        {
                            playerManager.HeroCannon.GetComponent<AITurretManager>().skillden_oturu_topatar_bosaltma();

                            StartCoroutine(KusKendiniTopaKoy(playerInput.skillsDictionary["KusKendiniTopaKoy"].coolDown, 
                                                             isAnchientSkill));
                        }
                        break;
                    case "KusYumyBomb":
                        StartCoroutine(KusYumyBomb(playerInput.skillsDictionary["KusYumyBomb"].coolDown,
                                                   playerInput.skillsDictionary["KusYumyBomb"].effectDuration,
                                                   isAnchientSkill));

                        Set_last_used_skill(playerInput.skillsDictionary["KusYumyBomb"]);
                        break;
                    case "KusHealtyEgg":
                        KusHealtyEgg(playerInput.skillsDictionary["KusHealtyEgg"].healAmount,
                                     isAnchientSkill);
                        break;
                    case "KusShotForShot":
                        // Not recorded as last used. The effect of this skill shows up only in the
                        // next MonkeyCheapShot.
                        SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusShotForShot);
                        StartCoroutine(KusShotForShot(playerInput.skillsDictionary["KusShotForShot"].coolDown, 
                                                      isAnchientSkill));
                        break;
                    case "KusBouncingEgg":
                        // Refused while another skill bullet is loaded, like the other turret
                        // skills.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet == false)
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusBouncingEgg);
                            playerManager.HeroCannon.GetComponent<AITurretManager>().skillden_oturu_topatar_bosaltma();
                            StartCoroutine(KusBouncingEgg(playerInput.skillsDictionary["KusBouncingEgg"].coolDown,
                                                          isAnchientSkill));

                            Set_last_used_skill(playerInput.skillsDictionary["KusBouncingEgg"]);
                        }
                        break;

                    // ortak skilleri
                    case "OrtakBlock":
                        StartCoroutine(OrtakBlock(playerInput.skillsDictionary["OrtakBlock"].coolDown,
                                                     playerInput.skillsDictionary["OrtakBlock"].effectDuration,
                                                     isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakBlock"]);
                        break;

                    case "OrtakShield":
                        // OrtakShield runs the OrtakBlock coroutine with OrtakShield's own
                        // cooldown and duration. The cooldown animation it starts is therefore for
                        // the button keyed "OrtakBlock", not "OrtakShield".
                        StartCoroutine(OrtakBlock(playerInput.skillsDictionary["OrtakShield"].coolDown,
                                                     playerInput.skillsDictionary["OrtakShield"].effectDuration,
                                                     isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakShield"]);
                        break;

                    case "OrtakExtraAmmo":
                        // ammoChange is read as a percentage of ammoAtStart; see OrtakExtraAmmo.
                        StartCoroutine(OrtakExtraAmmo(playerInput.skillsDictionary["OrtakExtraAmmo"].coolDown, 
                                                         playerInput.skillsDictionary["OrtakExtraAmmo"].ammoChange, 
                                                         isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakExtraAmmo"]);
                        break;

                    case "OrtakStun":
                        StartCoroutine(OrtakStun(playerInput.skillsDictionary["OrtakStun"].coolDown,
                                                 playerInput.skillsDictionary["OrtakStun"].effectDuration,
                                                 isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakStun"]);
                        break;

                    case "OrtakSureUzatici":
                        // The cast drops any fraction, so a proLongAmmount of 7.9 adds 7 to the
                        // timer. OrtakSureUzatici is a plain method, not a coroutine.
                        OrtakSureUzatici((int)playerInput.skillsDictionary["OrtakSureUzatici"].proLongAmmount,
                                         isAnchientSkill);
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakSureUzatici"]);
                        break;

                    case "OrtakDoubleShot":
                        // Refused while another skill bullet is loaded, like the other turret
                        // skills.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet == false)
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakDoubleShot);
                            playerManager.HeroCannon.GetComponent<AITurretManager>().skillden_oturu_topatar_bosaltma();
                            StartCoroutine(OrtakDoubleShot(playerInput.skillsDictionary["OrtakDoubleShot"].coolDown, isAnchientSkill));
                            Set_last_used_skill(playerInput.skillsDictionary["OrtakDoubleShot"]);
                        }
                        break;

                    case "OrtakHeal":
                        print("HEAAAALIIIIIIINNNNNGGG !!! ");
                        // The heal is a fixed tenth of playerHealth; see OrtakHeal.
                        StartCoroutine(OrtakHeal(playerInput.skillsDictionary["OrtakHeal"].coolDown, isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakHeal"]);
                        break;
                    case "OrtakBlind":
                        StartCoroutine(OrtakBlind(playerInput.skillsDictionary["OrtakBlind"].coolDown, 
                                                  playerInput.skillsDictionary["OrtakBlind"].effectDuration, 
                                                  isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakBlind"]);
                        break;
                    case "OrtakFreeze":
                        StartCoroutine(OrtakFreeze(playerInput.skillsDictionary["OrtakFreeze"].coolDown, 
                                                   playerInput.skillsDictionary["OrtakFreeze"].effectDuration, 
                                                   isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakFreeze"]);
                        break;
                    case "OrtakUnstoppable":
                        print("UNSTOPPABLE 11111 ");
                        // The coroutine sets UnstoppableBullet on this side's turret.
                        StartCoroutine(OrtakUnstoppable(playerInput.skillsDictionary["OrtakUnstoppable"].coolDown,
                                                        isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["OrtakUnstoppable"]);
                        break;

                    // maymun skilleri
                    case "MonkeyPoisonBomb":
                        // Refused while another skill bullet is loaded, like the other turret
                        // skills.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet == false)
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyPoisonBomb);
                            print("POISON 1");
                            playerManager.HeroCannon.GetComponent<AITurretManager>().skillden_oturu_topatar_bosaltma();
                            StartCoroutine(MonkeyPoisonBomb(playerInput.skillsDictionary["MonkeyPoisonBomb"].coolDown, 
                                                                                             isAnchientSkill));
                            Set_last_used_skill(playerInput.skillsDictionary["MonkeyPoisonBomb"]);
                        }
                        break;

                    case "MonkeyBadGambe":
                        // The outcome depends on two random dice; see MonkeyBadGambe.
                        StartCoroutine(MonkeyBadGambe(playerInput.skillsDictionary["MonkeyBadGambe"].coolDown, 
                                                         isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["MonkeyBadGambe"]);
                        break;

                    case "MonkeyGotcha":
                        StartCoroutine(MonkeyGotcha(playerInput.skillsDictionary["MonkeyGotcha"].coolDown, 
                                                    playerInput.skillsDictionary["MonkeyGotcha"].effectDuration, 
                                                    isAnchientSkill));
                        Set_last_used_skill(playerInput.skillsDictionary["MonkeyGotcha"]);
                        break;

                    case "MonkeyCheapShot":
                        print("KKKKKKKKKKKKKKUUUUUUUUUUUUUU " + playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastPower + " :: "
                              + playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastPower);

                        // The gate is the turret's CannonLastPower, not the busy flag. While that
                        // power is 0 the press does nothing, because there is no earlier shot's
                        // power to repeat.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastPower != 0)
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyCheapShot);
                            print("CHEAPSHOT BUTTON DA");
                            playerManager.HeroCannon.GetComponent<AITurretManager>().skillden_oturu_topatar_bosaltma();
                            StartCoroutine(MonkeyCheapShot(playerInput.skillsDictionary["MonkeyCheapShot"].coolDown, isAnchientSkill));
                            Set_last_used_skill(playerInput.skillsDictionary["MonkeyCheapShot"]);
                        }
                        break;

                    case "MonkeyTrippleShot":
                        // Refused while another skill bullet is loaded, like the other turret
                        // skills.
                        if (playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet == false)
                        {
                            SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyTrippleShot);
                            playerManager.HeroCannon.GetComponent<AITurretManager>().skillden_oturu_topatar_bosaltma();
                            StartCoroutine(MonkeyTrippleShot(playerInput.skillsDictionary["MonkeyTrippleShot"].coolDown, isAnchientSkill));
                            Set_last_used_skill(playerInput.skillsDictionary["MonkeyTrippleShot"]);
                        }
                        break;

                    case "MonkeyThief":
                        // Not recorded as last used. The message is queued after the coroutine
                        // starts, but the coroutine's own work happens 0.03 seconds later.
                        StartCoroutine(MonkeyThief(playerInput.skillsDictionary["MonkeyThief"].coolDown, isAnchientSkill));
                        SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyThief);
                        break;
                }
            }
        }
    }

    // turtle skilleri
    public IEnumerator TurtleMeditasyon(bool _skillActive, float effectDuration, float _coolDown,bool isByAnchient)
    {
        // isByAnchient is true for a TurtleAnchientWisdom replay. The skill's own cooldown
        // animation is then skipped, and calinan_skill_kullanma starts the TurtleAnchientWisdom
        // one instead. The same rule applies in every coroutine with this check.
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("TurtleMeditasyon", _coolDown));

        // The last argument, 1, is not used for this skill name. The helper keeps the other
        // buttons blocked for this skill's effectDuration.
        StartCoroutine(animasyon_problemli_skiller_icin_diger_skilleri_engelleyici(playerInput.skillsDictionary["TurtleMeditasyon"], 1));

        playerManager.RPCHeroAnimation("Meditation", "1", "anim_turtleMeditasyon_ShieldGreen");
        playerManager.SoundController("13");
        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleMeditasyon);
            // While damageable is false the side takes no damage. The flag is shared with
            // OrtakBlock and MonkeyGotcha, so whichever effect ends first turns damage back on.
            WarManagerAI.Instance.playerUser_Value.damageable = false;

            // Loops ceil(effectDuration) times and waits effectDuration/5 each time. Example: with
            // 5, there are five 1-second steps, each healing 0.25*playerHealth/5, which is a
            // quarter of playerHealth in total. With 2.5 there are three 0.5-second steps, which
            // heal 0.3 of playerHealth.
            for (int i = 0; i < effectDuration; i++)
            {
                yield return new WaitForSeconds(effectDuration / 5);
                playerManager.Heal(0.25f * WarManagerAI.Instance.playerUser_Value.playerHealth / effectDuration);
            }

            WarManagerAI.Instance.playerUser_Value.damageable = true;
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.TurtleMeditasyon);
            WarManagerAI.Instance.playerAI_Value.damageable = false;
            // On the AI side the AIPlayerManager at child 2 of the hero cannon also gets
            // isBlockSkillOn for the duration. The Player1 branch does not set it.
            GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = true;

            for (int i = 0; i < effectDuration; i++)
            {
                yield return new WaitForSeconds(effectDuration / 5);
                playerManager.Heal(0.25f * WarManagerAI.Instance.playerAI_Value.playerHealth / effectDuration);
            }

            GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = false;
            WarManagerAI.Instance.playerAI_Value.damageable = true;
        }
    }
    /// <summary>
    /// Stops the opponent from using skills for effectDuration. For Player1 it also starts the
    /// cooldown fill on every one of the AI's buttons, and that fill lasts _coolDown, not
    /// effectDuration.
    /// </summary>
    public IEnumerator TurtleLittleTurtle(float effectDuration, float _coolDown,bool isByAnchient)
    {
        print("TurtleLittleTurtle is used effectDuration : " + effectDuration + "coolDown : " + _coolDown);
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("TurtleLittleTurtle", _coolDown));

        // The animation plays on the enemy hero, because the effect lands there.
        playerManager.EnemyManager.RPCHeroAnimation("Damage", "1", "anim_TurtleLittleTurtle_CartoonyPunchHeavy");
        playerManager.SoundController("6");

        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleLittleTurtle);
            // Writes the same abletoSkill flag that OrtakStun and PenguenFrozenFish use. Whichever
            // effect ends first switches skills back on.
            WarManagerAI.Instance.playerAI_Value.abletoSkill = false;
            PlayerInputAI enemy = GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>();
            // aISkillDict maps each AI skill name to a child index of AIskillContainer, so every
            // key of the AI's skillsDictionary needs an entry there.
            foreach (string item in enemy.skillsDictionary.Keys)
            {
                print("SKILL : " + item + " :: " + enemy.AIskillContainer.transform.GetChild(enemy.aISkillDict[item]).gameObject.name);
                StartCoroutine(GetComponent<AIHeroManager>().EnemyCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().
                                Button_active_deactive(enemy.AIskillContainer.transform.GetChild(enemy.aISkillDict[item]).gameObject, _coolDown));
            }
            yield return new WaitForSeconds(effectDuration);
            // Restored after effectDuration. The button fills started above keep running for the
            // full _coolDown.
            WarManagerAI.Instance.playerAI_Value.abletoSkill = true;
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.TurtleLittleTurtle);
            WarManagerAI.Instance.playerUser_Value.abletoSkill = false;
            yield return new WaitForSeconds(effectDuration);
            WarManagerAI.Instance.playerUser_Value.abletoSkill = true;
        }
    }
    /// <summary>
    /// Sets isBlockSkillOn on this side's AIPlayerManager for _effectDuration, whatever the tag,
    /// and blocks this side's other buttons for the skill's effectDuration. reflectionRate is not
    /// read here.
    /// </summary>
    public IEnumerator TurtleGeriTepme(float reflectionRate, float _effectDuration, float _coolDown,bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("TurtleGeriTepme", _coolDown));

        StartCoroutine(animasyon_problemli_skiller_icin_diger_skilleri_engelleyici(playerInput.skillsDictionary["TurtleGeriTepme"], 1));
        playerManager.SoundController("22");
        playerManager.RPCHeroAnimation("DivineProtection", "1", "anim_TurtleGeriTepme_SimplePortalGreen");

        // The AIPlayerManager is taken from child index 2 of the hero cannon, the same path used
        // by TurtleMeditasyon, KusYumyBomb, MonkeyGotcha and OrtakBlock.
        GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = true;
        yield return new WaitForSeconds(_effectDuration);
        GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = false;
        playerManager.RPCHeroAnimation("DivineProtectionExit", "1", "");
    }
    /// <summary>
    /// Sets AvatarMode on this side's value set for effectDuration and clears it afterwards.
    /// </summary>
    public IEnumerator TurtleAvatarMode(float effectDuration, float _coolDown, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("TurtleAvatarMode", _coolDown));

        playerManager.RPCHeroAnimation("AvatarMode", "1", "anim_TurtleAvatarMode_Effect16");
        playerManager.SoundController("20");

        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleAvatarMode);
            WarManagerAI.Instance.playerUser_Value.AvatarMode = true;
            yield return new WaitForSeconds(effectDuration);
            WarManagerAI.Instance.playerUser_Value.AvatarMode = false;
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.TurtleAvatarMode);
            WarManagerAI.Instance.playerAI_Value.AvatarMode = true;
            yield return new WaitForSeconds(effectDuration);
            WarManagerAI.Instance.playerAI_Value.AvatarMode = false;
        }
    }
    public IEnumerator TurtleSpiritShield(float effectDuration, float coolDown,bool isByAnchient)
    {
        yield return new WaitForSeconds(coolDown);
    }
    /// <summary>
    /// Sets TotemMode on this side's value set for effectDuration and shows the totem object for
    /// the same time, plus a 2-second exit.
    /// </summary>
    public IEnumerator TurtleTotem(float effectDuration, float _coolDown,bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("TurtleTotem", _coolDown));

        playerManager.RPCHeroAnimation("Totem", "1", "");
        playerManager.SoundController("16");

        print("TOTEM EFFECT DURATION : " + effectDuration);

        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleTotem);
            // The position and duration are passed as text and parsed back inside TotemAnim.
            TotemAnimationObject(transform.position.x.ToString(), effectDuration.ToString());
            WarManagerAI.Instance.playerUser_Value.TotemMode = true;
            yield return new WaitForSeconds(effectDuration);
            WarManagerAI.Instance.playerUser_Value.TotemMode = false;
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.TurtleTotem);
            TotemAnimationObject(transform.position.x.ToString(), effectDuration.ToString());
            WarManagerAI.Instance.playerAI_Value.TotemMode = true;
            yield return new WaitForSeconds(effectDuration);
            WarManagerAI.Instance.playerAI_Value.TotemMode = false;
        }
    }
    /// <summary>
    /// Starts TotemAnim on this component. The values are passed as strings and parsed back with
    /// float.Parse.
    /// </summary>
    public void TotemAnimationObject(string _xPos, string _effectDuration)
    {
        StartCoroutine(TotemAnim(_xPos, _effectDuration));
    }
    /// <summary>
    /// Spawns the anim_Totem resource beside the hero, plays its start and exit triggers around the
    /// effect time, and destroys it 2 seconds after the exit.
    /// </summary>
    private IEnumerator TotemAnim(string _xPos, string _effectDuratio)
    {
        float _xPosFinal = float.Parse(_xPos);
        // The totem is placed 2 units farther from the centre than the hero. Example: a hero at x
        // = -10 puts it at -12, and one at 10 puts it at 12. A hero at exactly 0 gets -2.
        float _xPosCemBu = _xPosFinal > 0 ? 2: -2;

        var totemPref = Instantiate(Resources.Load("anim_Totem"), new Vector3(_xPosFinal + _xPosCemBu, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
        AnimationClip[] clips = totemPref.GetComponent<Animator>().runtimeAnimatorController.animationClips;
        // A trigger is set only if the controller has a clip whose name contains that text. If
        // several clips match, the same trigger is set more than once.
        foreach (AnimationClip clip in clips)
            if (clip.name.Contains("TotemStart"))
                totemPref.GetComponent<Animator>().SetTrigger("TotemStart");

        // Scale and position are set again after spawning: the object is fixed at 15 times size,
        // on the ground line y = 0.
        totemPref.transform.localScale = new Vector3(15, 15, 15);
        totemPref.transform.position = new Vector3(_xPosFinal + _xPosCemBu, 0, 0);
        yield return new WaitForSeconds(float.Parse(_effectDuratio));

        foreach (AnimationClip clip in clips)
            if (clip.name.Contains("TotemExit"))
                totemPref.GetComponent<Animator>().SetTrigger("TotemExit");

        // The extra 2 seconds let the exit trigger play before the object is destroyed.
        yield return new WaitForSeconds(2f);

        Destroy(totemPref);
    }
    /// <summary>
    /// Prepares a one-time replay of the last recorded skill on the TurtleAnchientWisdom button.
    /// After _coolDown it puts the button back to a plain TurtleAnchientWisdom press. This
    /// coroutine starts no cooldown fill; calinan_skill_kullanma does that once the replay is used.
    /// </summary>
    public IEnumerator TurtleAnchientWisdom(float _coolDown,bool isByAnchient)
    {
        // A second press while a replay is already prepared skips the preparation but still starts
        // another wait and rebind below.
        if (!UsedlastSkillFLAG)
        {
            playerManager.RPCHeroAnimation("AnchientWisdom", "1", "anim_TurtleAnchientWisdom_BasicZoneGreen");
            UsedlastSkillFLAG = true;
            TurtleAnchientWisdom_skill_ele_gecirme();
            playerManager.SoundController("21");
        }

        yield return new WaitForSeconds(_coolDown);
        UsedlastSkillFLAG = false;

        // Runs after the cooldown even if the replay was never clicked. An unused prepared replay
        // is discarded here, and the button's sprites, set by
        // TurtleAnchientWisdom_skill_ele_gecirme, are not restored by this rebind.
        playerInput.buttonDict["TurtleAnchientWisdom"].GetComponent<Button>().onClick.RemoveAllListeners();
        playerInput.buttonDict["TurtleAnchientWisdom"].GetComponent<Button>().onClick.AddListener(delegate { SkillManager("TurtleAnchientWisdom", false); });
    }

    // penguin skilleri
    public IEnumerator PenguenKokmusBalik(float _effectDuration, float _coolDown,bool isByAnchient)
    {
        // Reverses the opponent's movement for _effectDuration.
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("PenguenKokmusBalik", _coolDown));

        playerManager.SoundController("26");

        if (tag == "Player1")
        {
            // In this coroutine Player1 sends its text to slot "2" and the AI side to slot "1".
            // The slot picked is the one opposite the caller.
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenKokmusBalik);
            playerManager.EnemyManager.RPCHeroAnimation("Damage", "1", "anim_PenguenKokmusBalik_MagicEnchantGreen");
            WarManagerAI.Instance.playerAI_Value.reversedMove = true;
            yield return new WaitForSeconds(_effectDuration);
            WarManagerAI.Instance.playerAI_Value.reversedMove = false;
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenKokmusBalik);
            playerManager.EnemyManager.RPCHeroAnimation("Damage", "1", "anim_PenguenKokmusBalik_MagicEnchantGreen");
            WarManagerAI.Instance.playerUser_Value.reversedMove = true;
            yield return new WaitForSeconds(_effectDuration);
            WarManagerAI.Instance.playerUser_Value.reversedMove = false;
        }

        // Nothing follows this final wait. It only keeps the coroutine alive until the cooldown
        // ends, and the same holds for the final wait in the other coroutines.
        yield return new WaitForSeconds(_coolDown);
    }
    
    /// <summary>
    /// After a fixed 2-second pause, removes 30 percent of the opponent's ammo, rounded down. It
    /// then refreshes the ammo display.
    /// </summary>
    public IEnumerator PenguenKopekbaligi(float _coolDown, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("PenguenKopekbaligi", _coolDown));

        playerManager.SoundController("7");
        float clipLenght = 2f;

        playerManager.RPCHeroAnimation("PenguenKopekbaligi", "1", "anim_Shark");
        yield return new WaitForSeconds(clipLenght);

        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenKopekbaligi);
            print("ONCESINDE : " + WarManagerAI.Instance.playerAI_Value.ammo);
            // Integer arithmetic: with 17 rounds, 17*30/100 = 5, leaving 12. With 3 rounds, 90/100
            // = 0, so nothing is taken.
            WarManagerAI.Instance.playerAI_Value.ammo -= (int)((WarManagerAI.Instance.playerAI_Value.ammo * 30) / 100);
            print("SONRASINDA : " + WarManagerAI.Instance.playerAI_Value.ammo);
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenKopekbaligi);
            WarManagerAI.Instance.playerUser_Value.ammo -= (int)((WarManagerAI.Instance.playerUser_Value.ammo * 30) / 100);
        }

        // The arguments are the two booleans AmmoUI takes. This coroutine passes (false, true)
        // where the ammo-gain coroutines pass (true, false).
        GameManagerAI.Instance.AmmoUI(false, true);
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Arms the opponent's EnemyUsedPenguenSpecialOps flag, which makes SkillManager on that side
    /// absorb two skill attempts. After _coolDown, effect children on this object are removed; the
    /// opponent's flag is left as it is.
    /// </summary>
    public IEnumerator PenguenSpecialOps(float _coolDown,bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("PenguenSpecialOps", _coolDown));

        SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenSpecialOps);
        playerManager.RPCHeroAnimation("Idle", "1", "anim_PenguenSpecialOps_Effect5");
        playerManager.SoundController("27");

        // The flag is set on the enemy hero's own PlayerSkillsAI. SkillManager reads it there.
        GetComponent<AIHeroManager>().EnemyManager.gameObject.GetComponent<PlayerSkillsAI>().EnemyUsedPenguenSpecialOps = true;
        yield return new WaitForSeconds(_coolDown);
        // Removes children of this transform whose names contain the same text passed to
        // RPCHeroAnimation above.
        DestroySpecialOpsMaterial(); ;
    }
    /// <summary>
    /// Looks only at direct children of this transform. Unity's Destroy takes effect at the end of
    /// the frame, so destroying inside the loop does not disturb the enumeration.
    /// </summary>
    public void DestroySpecialOpsMaterial()
    {
        foreach (Transform item in transform)
            if (item.gameObject.name.Contains("anim_PenguenSpecialOps_Effect5"))
                Destroy(item.gameObject);
    }
    /// <summary>
    /// Hands this side's PenguenSnipe SkillValue to the enemy's
    /// PlayerInputAI.PenguinSnipeSkillActivator and ends at once. _skillLevel is not read.
    /// </summary>
    public IEnumerator PenguenSnipe(float _coolDown, int _skillLevel,bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("PenguenSnipe", _coolDown));

        SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSnipe);
        // The enemy's PlayerInputAI receives the whole SkillValue, not just its numbers.
        playerManager.EnemyManager.GetComponent<PlayerInputAI>().PenguinSnipeSkillActivator(playerInput.skillsDictionary["PenguenSnipe"]);

        yield break;
    }
    /// <summary>
    /// Loads the DeathShot prefab into the hero turret and marks it busy. The shot itself is fired
    /// through AITurretManager, which also receives the cooldown.
    /// </summary>
    public IEnumerator PenguenDeathShot(float _coolDown, bool isByAnchient)
    {
        // The size slider is set to 100 before the turret is loaded. The same call precedes the
        // other turret-loading skills.
        StartCoroutine(GameManagerAI.Instance.SetSliders(100, "Size"));
        playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet = true;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_cool_down = _coolDown;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_skill_name = "PenguenDeathShot";
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_bullet = bullet_Fireball_penguin_DEATHSHOT;
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Drops a missile straight down onto the enemy's current x position. Its damage is three times
    /// this side's default bullet damage. It does not use or mark the turret.
    /// </summary>
    public IEnumerator PenguenMissileBomb(float _coolDown, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("PenguenMissileBomb", _coolDown));

        print("Player Manager : " + playerManager.EnemyManager.name);
        // The missile starts 60 units up, above the enemy hero's x at the moment of use. It does
        // not follow later movement.
        var skillBulGameObje = Instantiate(bullet_FireballMissileBlue_penguin, new Vector3((float)playerManager.EnemyManager.transform.position.x, 60f, 0),
                                              Quaternion.Euler(0, 0, 0)) as GameObject;
        // A downward speed of 80 is set, and gravity is switched on below, so it falls faster
        // still.
        skillBulGameObje.GetComponent<Rigidbody>().velocity = new Vector3(0, -80, 0);
        skillBulGameObje.transform.localScale = new Vector3(6.5f, 6.5f, 6.5f);

        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenMissileBomb);
            // Example: a default_bullet_damage of 20 gives the missile 60.
            skillBulGameObje.GetComponent<AIBulletManager>().bulletDamage = WarManagerAI.Instance.playerUser_Value.default_bullet_damage * 3;
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenMissileBomb);
            skillBulGameObje.GetComponent<AIBulletManager>().bulletDamage = WarManagerAI.Instance.playerAI_Value.default_bullet_damage * 3;
        }

        skillBulGameObje.GetComponent<Rigidbody>().useGravity = true;
        yield return new WaitForSeconds(_coolDown);
        
    }
    /// <summary>
    /// Stuns the opponent for _effectDuration. The two sides do it differently: Player1 delegates
    /// to the AI's AIPlayerManager.stunned, while the AI side sets the user's flags directly.
    /// </summary>
    public IEnumerator PenguenFrozenFish(float _coolDown, float _effectDuration,bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("PenguenFrozenFish", _coolDown));

        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenFrozenFish);
            print("FROZEN BASLATILDI");
            // The AI's stun is handled inside AIPlayerManager.stunned on child 2 of the enemy
            // cannon, which is given the duration.
            StartCoroutine(playerManager.EnemyCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().stunned(_effectDuration));
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenFrozenFish);
            // Both stunned and abletoSkill on the user side are set for the duration. abletoSkill
            // is shared with other effects; see TurtleLittleTurtle.
            WarManagerAI.Instance.playerUser_Value.stunned = true;
            WarManagerAI.Instance.playerUser_Value.abletoSkill = false;
            playerManager.EnemyCannon.GetComponent<AITurretManager>().turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("Stunned", "1", "anim_stun_FrostMissileBlue");
            yield return new WaitForSeconds(_effectDuration);
            WarManagerAI.Instance.playerUser_Value.stunned = false;
            WarManagerAI.Instance.playerUser_Value.abletoSkill = true;
            playerManager.EnemyCannon.GetComponent<AITurretManager>().turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("StunnedExit", "1", "");
        }

        yield return new WaitForSeconds(_coolDown);
    }

    // kus skilleri
    public IEnumerator KusCiftYumurta(float _coolDown, bool isByAnchient)
    {
        // Loads bullet_multi under the name KusCiftYumurta. It starts no cooldown fill and sets no
        // skill_cool_down on the turret.
        StartCoroutine(GameManagerAI.Instance.SetSliders(100, "Size"));
        MultipleShot(2, "KusCiftYumurta");
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Adds a quarter of ammoAtStart to this side's ammo, capped at ammoAtStart, and blocks the
    /// other buttons for as long as the laying animation lasts.
    /// </summary>
    public IEnumerator KusYumurtlama(float _coolDown,bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("KusYumurtlama", _coolDown));

        // RPCHeroAnimation returns a length, which is used as the clip length. For this skill
        // name, animasyon_problemli_skiller_icin_diger_skilleri_engelleyici waits for that length
        // instead of the skill's effectDuration.
        float clipLenght = playerManager.RPCHeroAnimation("LayingEgg", "1", "");
        StartCoroutine(animasyon_problemli_skiller_icin_diger_skilleri_engelleyici(playerInput.skillsDictionary["KusYumurtlama"], clipLenght));

        if (tag == "Player1")
        {
            // Example with ammoAtStart 20: the bonus is (int)5.0 = 5. From 12 rounds the result is
            // 17 and "+5" is shown. From 18 rounds, 23 is over the cap, so ammo becomes 20 and
            // "+2" is shown.
            if(WarManagerAI.Instance.playerUser_Value.ammo + (int)(WarManagerAI.Instance.playerUser_Value.ammoAtStart * 0.25f) > WarManagerAI.Instance.playerUser_Value.ammoAtStart)
            {
                SetSkillBulletUIMessageForInGame(true, "+" + (WarManagerAI.Instance.playerUser_Value.ammoAtStart - WarManagerAI.Instance.playerUser_Value.ammo));
                WarManagerAI.Instance.playerUser_Value.ammo = WarManagerAI.Instance.playerUser_Value.ammoAtStart;
            }
            else
            {
                SetSkillBulletUIMessageForInGame(true, "+" + (int)(WarManagerAI.Instance.playerUser_Value.ammoAtStart * 0.25f));
                print(WarManagerAI.Instance.playerUser_Value.ammo + " ::: " + (int)(WarManagerAI.Instance.playerUser_Value.ammoAtStart * 0.25f));
                WarManagerAI.Instance.playerUser_Value.ammo += (int)(WarManagerAI.Instance.playerUser_Value.ammoAtStart * 0.25f);
            }
        }
        else if (tag == "PlayerAI")
        {
            if (WarManagerAI.Instance.playerAI_Value.ammo + (int)(WarManagerAI.Instance.playerAI_Value.ammoAtStart * 0.25f) > WarManagerAI.Instance.playerAI_Value.ammoAtStart)
            {
                SetSkillBulletUIMessageForInGame(false, "+" + (WarManagerAI.Instance.playerAI_Value.ammoAtStart - WarManagerAI.Instance.playerAI_Value.ammo));
                WarManagerAI.Instance.playerAI_Value.ammo = WarManagerAI.Instance.playerAI_Value.ammoAtStart;
            }
            else
            {
                SetSkillBulletUIMessageForInGame(false, "+" + (int)(WarManagerAI.Instance.playerAI_Value.ammoAtStart * 0.25f));
                WarManagerAI.Instance.playerAI_Value.ammo += (int)(WarManagerAI.Instance.playerAI_Value.ammoAtStart * 0.25f);
            }
        }

        // The display is refreshed once, after whichever branch changed the ammo.
        GameManagerAI.Instance.AmmoUI(true,false);
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Hides the bird, shows a shape in the barrel, turns off its colliders and loads
    /// bullet_kusunKendisi into the turret. It also silences two of the enemy's buttons. The state
    /// stays like this until the shot lands or until kus_kendini_topa_koy_afk gives up after 15
    /// seconds.
    /// </summary>
    public IEnumerator KusKendiniTopaKoy(float _coolDown, bool isByAnchient)
    {
        print("KUS KENDINI TOPA KOY ! ");
        // Cleared at the start so the 15-second timer below can tell whether
        // kus_kendini_topa_koy_temizleme ran in the meantime.
        kus_kafasi_ateslendi = false;
        GetComponent<AIHeroManager>().HeroCannon.GetComponent<AITurretManager>().kus_kendini_topa_koy_90 = true;
        // The enemy's OrtakStun and PenguenFrozenFish are silenced while the bird is inside the
        // cannon. Idiotic_unsilence_skills lifts this in kus_kendini_topa_koy_temizleme.
        StartCoroutine(Idiotic_silence_skills(new List<string>(){ "OrtakStun", "PenguenFrozenFish" }));
        // This button is disabled here and is left out of the blocking below, so it stays
        // disabled. It is enabled again only when the Button_active_deactive started in
        // kus_kendini_topa_koy_temizleme finishes.
        playerInput.buttonDict["KusKendiniTopaKoy"].GetComponent<Button>().interactable = false;
        SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusKendiniTopaKoy);

        // The other buttons are then blocked with no timer of their own. kus_kendini_topa_koy_afk
        // reopens them if the shot was never fired.
        StartCoroutine(GameManagerAI.Instance.SetSliders(100, "Size"));

        // diger skilleri bloklama kodu
        ozel_durum_skill_kapama(playerInput.skillsDictionary["KusKendiniTopaKoy"]);

        // Every object in GameManagerAI.ItemListesi must have a MeshRenderer. They are hidden here
        // and shown again by kus_kendini_topa_koy_temizleme.
        foreach (GameObject item in GameManagerAI.Instance.ItemListesi)
        {
            item.GetComponent<MeshRenderer>().enabled = false;
        }

        // kusu gizleyip topu di
        playerManager.RPCHeroAnimation("IdioticPrepare", "1", "");
        // The 0.77-second wait gives the IdioticPrepare animation time to play before the bird
        // disappears.
        yield return new WaitForSeconds(0.77f);
        playerManager.HeroCannon.GetComponent<AITurretManager>().namlu.transform.GetChild(0).gameObject.SetActive(true);
        // This object needs a SkinnedMeshRenderer and at least one Collider. Both are switched
        // back on in kus_kendini_topa_koy_temizleme.
        GetComponent<SkinnedMeshRenderer>().enabled = false;

        // kusun je kapilarini kapatma
        foreach (Collider item in GetComponents<Collider>())
        {
            item.enabled = false;
        }

        // The 15-second fallback runs beside this coroutine and does not wait for the turret to
        // fire.
        StartCoroutine(kus_kendini_topa_koy_afk());

        // top ayarlari
        playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet = true;
        // The turret receives the cooldown and the skill name along with the bird prefab. It uses
        // them when it fires.
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_cool_down = _coolDown;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_skill_name = "KusKendiniTopaKoy";
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_bullet = bullet_kusunKendisi;
        
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Sets YumyIsActive on this side for _effectDuration. On the AI side it also sets
    /// isBlockSkillOn for the same time.
    /// </summary>
    public IEnumerator KusYumyBomb(float _coolDown, float _effectDuration, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("KusYumyBomb", _coolDown));

        if (tag == "Player1")
        {
            WarManagerAI.Instance.playerUser_Value.YumyIsActive = true;
            print("PLAYER11111111111111 YUMY IS ACTIVE " + _effectDuration);
            yield return new WaitForSeconds(_effectDuration);
            WarManagerAI.Instance.playerUser_Value.YumyIsActive = false;
        }
        else if (tag == "PlayerAI")
        {
            WarManagerAI.Instance.playerAI_Value.YumyIsActive = true;
            GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = true;
            print("PLAYER2222222222222222 YUMY IS ACTIVE " + _effectDuration);
            yield return new WaitForSeconds(_effectDuration);
            GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = false;
            WarManagerAI.Instance.playerAI_Value.YumyIsActive = false;
        }

        yield return new WaitForSeconds(_coolDown);
    }
    public void KusHealtyEgg(float healAmount, bool isByAnchient)
    {
    }
    /// <summary>
    /// Arms ShotForShot_trigger and the turret's isShotForShotActive, and sets ammodan_dus to
    /// false. The next MonkeyCheapShot reads and clears the trigger.
    /// </summary>
    public IEnumerator KusShotForShot(float _coolDown, bool isByAnchient)
    {
        ShotForShot_trigger = true;
        GetComponent<AIHeroManager>().HeroCannon.GetComponent<AITurretManager>().isShotForShotActive = true;
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("KusShotForShot", _coolDown));

        // ammodan_dus is turned off here and is not turned back on in this class.
        playerManager.HeroCannon.GetComponent<AITurretManager>().ammodan_dus = false;
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Fires bullet_default through the turret's CheckFireSystem, with the power and bullet size of
    /// the turret's last shot. Only Update calls it, after the barrel is back on the stored aim.
    /// </summary>
    void shotforshotFire()
    {
        StartCoroutine(playerManager.HeroCannon.GetComponent<AITurretManager>().CheckFireSystem(bullet_default,
                                                                                                     playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastPower,
                                                                                                     playerManager.HeroCannon.GetComponent<AITurretManager>().CannonLastBulletSize));
    }
    /// <summary>
    /// Loads the bouncing egg prefab into the turret and marks it busy. The button is disabled, and
    /// nothing in this coroutine enables it again.
    /// </summary>
    public IEnumerator KusBouncingEgg(float _coolDown, bool isByAnchient)
    {
        StartCoroutine(GameManagerAI.Instance.SetSliders(100, "Size"));
        // This coroutine starts no cooldown fill. isByAnchient is not read, so a replay also
        // disables this button.
        playerInput.buttonDict["KusBouncingEgg"].GetComponent<Button>().interactable = false;

        playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet = true;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_cool_down = _coolDown;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_skill_name = "KusBouncingEgg";
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_bullet = bullet_KusBouncingEgg;
        print("ATANDI MI ?? : " + playerManager.HeroCannon.GetComponent<AITurretManager>().skill_bullet.name);
        yield return new WaitForSeconds(_coolDown);
    }

    // maymun skilleri
    public IEnumerator MonkeyBadGambe(float _coolDown, bool isByAnchient)
    {
        // Rolls two dice. On a total above 6 it moves 30 percent of the opponent's ammo, rounded
        // down, to this side, capped at this side's ammoAtStart. The counts are shown 2 seconds
        // later, beside the dice animation.
        print("COOOOOOOLDOWN : " + _coolDown);

        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("MonkeyBadGambe", _coolDown));

        // The clip length passed is 0 and, for this skill name, replaces effectDuration. The other
        // buttons are blocked and reopened after a zero-second wait.
        StartCoroutine(animasyon_problemli_skiller_icin_diger_skilleri_engelleyici(playerInput.skillsDictionary["MonkeyBadGambe"], 0f));

        SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyBadGambe);
        playerManager.RPCHeroAnimation("LetsGamble", "1", "");

        int addAmmoCountForUI = 0;
        int minusAmmoCountForUI = 0;

        // Unity's int Random.Range excludes its upper bound, so each die is 1 to 6. Totals 7 to 12
        // win, which is 21 of the 36 equally likely pairs, about 58 percent.
        int _leftDice = Random.Range(1, 7);
        int _rightDice = Random.Range(1, 7);

        StartCoroutine(DiceAnimForMonkeyBadGambe(_leftDice.ToString(), _rightDice.ToString(), tag));

        if (tag == "Player1" && _leftDice + _rightDice > 6)
        {
            // When the gain would pass the cap, this side is set to ammoAtStart but the opponent
            // still loses the full 30 percent. Example: the opponent has 20, so 6 is taken. From
            // 18 of 20 this side shows "+2", the opponent shows "-6".
            if (WarManagerAI.Instance.playerUser_Value.ammo + (int)(WarManagerAI.Instance.playerAI_Value.ammo * 0.3f) > WarManagerAI.Instance.playerUser_Value.ammoAtStart)
            {
                addAmmoCountForUI = (WarManagerAI.Instance.playerUser_Value.ammoAtStart - WarManagerAI.Instance.playerUser_Value.ammo);
                minusAmmoCountForUI = (int)(WarManagerAI.Instance.playerAI_Value.ammo * 0.3f);

                WarManagerAI.Instance.playerUser_Value.ammo = WarManagerAI.Instance.playerUser_Value.ammoAtStart;
                WarManagerAI.Instance.playerAI_Value.ammo -= (int)(WarManagerAI.Instance.playerAI_Value.ammo * 0.3f);
            }
            else
            {
                addAmmoCountForUI = (int)(WarManagerAI.Instance.playerAI_Value.ammo * 0.3f);
                minusAmmoCountForUI = (int)(WarManagerAI.Instance.playerAI_Value.ammo * 0.3f);

                // The add must come before the subtract. Both lines work out 30 percent from the
                // opponent's current ammo, and subtracting first would make the added amount
                // smaller.
                WarManagerAI.Instance.playerUser_Value.ammo += (int)(WarManagerAI.Instance.playerAI_Value.ammo * 0.3f);
                WarManagerAI.Instance.playerAI_Value.ammo -= (int)(WarManagerAI.Instance.playerAI_Value.ammo * 0.3f);
            }
        }
        else if (tag == "PlayerAI" && _leftDice + _rightDice > 6)
        {
            if (WarManagerAI.Instance.playerAI_Value.ammo + (int)(WarManagerAI.Instance.playerUser_Value.ammo * 0.3f) > WarManagerAI.Instance.playerAI_Value.ammoAtStart)
            {
                addAmmoCountForUI = (WarManagerAI.Instance.playerAI_Value.ammoAtStart - WarManagerAI.Instance.playerAI_Value.ammo);
                minusAmmoCountForUI = (int)(WarManagerAI.Instance.playerUser_Value.ammo * 0.3f);

                WarManagerAI.Instance.playerAI_Value.ammo = WarManagerAI.Instance.playerAI_Value.ammoAtStart;
                WarManagerAI.Instance.playerUser_Value.ammo -= (int)(WarManagerAI.Instance.playerUser_Value.ammo * 0.3f);
            }
            else
            {
                addAmmoCountForUI = (int)(WarManagerAI.Instance.playerUser_Value.ammo * 0.3f);
                minusAmmoCountForUI = (int)(WarManagerAI.Instance.playerUser_Value.ammo * 0.3f);

                WarManagerAI.Instance.playerAI_Value.ammo += (int)(WarManagerAI.Instance.playerUser_Value.ammo * 0.3f);
                WarManagerAI.Instance.playerUser_Value.ammo -= (int)(WarManagerAI.Instance.playerUser_Value.ammo * 0.3f);
            }
        }

        // The 2-second wait matches the dice animation more or less. With six dice sprites the
        // faces settle after 1.7 seconds, so the counts appear about 0.3 seconds later. On a
        // losing roll both counts show 0.
        yield return new WaitForSeconds(2f);
        GameManagerAI.Instance.AmmoUI(true, true);

        // Bullet UI icin
        if (tag == "Player1")
        {
            // Player1 shows its gain in slot "1" and the opponent's loss in slot "2". The AI side
            // swaps the slots below.
            SetSkillBulletUIMessageForInGame(true, "+" + addAmmoCountForUI);
            SetSkillBulletUIMessageForInGame(false, "-" + minusAmmoCountForUI);
        }
        else if (tag == "PlayerAI") 
        {
            SetSkillBulletUIMessageForInGame(false, "+" + addAmmoCountForUI);
            SetSkillBulletUIMessageForInGame(true, "-" + minusAmmoCountForUI);
        }

        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Shows the dice panel for the side that rolled, flips random faces with growing pauses, then
    /// shows the given faces for 2 seconds and hides the panel. The dice values come in as text and
    /// are parsed back to ints.
    /// </summary>
    public IEnumerator DiceAnimForMonkeyBadGambe(string _leftDice, string _rightDice, string _whoIs)
    {
        if (_whoIs.Contains("Player1"))
        {
            GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().DiceMasterContent.SetActive(true);

            // The pause grows with i. With six sprites the pauses are 0, 0.1, ..., 0.5 seconds,
            // 1.5 seconds in all. Random.Range(0, 6) needs at least six entries in zarSprite.
            for (int i = 0; i < GameManagerAI.Instance.zarSprite.Length; i++)
            {
                GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().lefMastertDiceSprite.sprite = GameManagerAI.Instance.zarSprite[Random.Range(0, 6)];
                GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().righMastertDiceSprite.sprite = GameManagerAI.Instance.zarSprite[Random.Range(0, 6)];
                yield return new WaitForSeconds(i * 0.1f);
            }

            yield return new WaitForSeconds(0.2f);
            // Die value n shows the sprite at index n-1, so zarSprite must hold the six faces in
            // order from 1.
            GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().lefMastertDiceSprite.sprite = GameManagerAI.Instance.zarSprite[int.Parse(_leftDice) - 1];
            GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().righMastertDiceSprite.sprite = GameManagerAI.Instance.zarSprite[int.Parse(_rightDice) - 1];
            yield return new WaitForSeconds(2.0f);
            GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().DiceMasterContent.SetActive(false);
        }
        else if (_whoIs.Contains("PlayerAI"))
        {
            GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().DiceClientContent.SetActive(true);

            for (int i = 0; i < GameManagerAI.Instance.zarSprite.Length; i++)
            {
                GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().lefClientDiceSprite.sprite = GameManagerAI.Instance.zarSprite[Random.Range(0, 6)];
                GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().righClientDiceSprite.sprite = GameManagerAI.Instance.zarSprite[Random.Range(0, 6)];
                yield return new WaitForSeconds(i * 0.1f);
            }

            yield return new WaitForSeconds(0.2f);
            GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().lefClientDiceSprite.sprite = GameManagerAI.Instance.zarSprite[int.Parse(_leftDice) - 1];
            GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().righClientDiceSprite.sprite = GameManagerAI.Instance.zarSprite[int.Parse(_rightDice) - 1];
            yield return new WaitForSeconds(2.0f);
            GameManagerAI.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().DiceClientContent.SetActive(false);
        }
    }
    /// <summary>
    /// Disables the poison bomb button, sets the size slider and loads bullet_MaymunPoisonBomb into
    /// the turret with its cooldown. Nothing in this coroutine enables the button again.
    /// </summary>
    public IEnumerator MonkeyPoisonBomb(float _coolDown, bool isByAnchient)
    {
        print("POISON 2");

        playerInput.buttonDict["MonkeyPoisonBomb"].GetComponent<Button>().interactable = false;

        StartCoroutine(GameManagerAI.Instance.SetSliders(100, "Size"));

        playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet = true;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_cool_down = _coolDown;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_skill_name = "MonkeyPoisonBomb";
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_bullet = bullet_MaymunPoisonBomb;
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Not reached from SkillManager. It sets playerUser_Value.Immortal to false, waits the skill's
    /// cooldown and sets it to true. It always acts on the user side, whatever this object's tag.
    /// </summary>
    public IEnumerator MonkeyCheatingDeath()
    {
        WarManagerAI.Instance.playerUser_Value.Immortal = false;
        yield return new WaitForSeconds(playerInput.skillsDictionary["MonkeyCheatingDeath"].coolDown);
        WarManagerAI.Instance.playerUser_Value.Immortal = true;
    }
    /// <summary>
    /// For _effectDuration, makes this side take no damage and sets its reflectionRate to 100.
    /// Afterwards it resets reflectionRate to 0, not to its value before the skill.
    /// </summary>
    public IEnumerator MonkeyGotcha(float _coolDown, float _effectDuration, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("MonkeyGotcha", _coolDown));

        playerManager.RPCHeroAnimation("HitYourself", "1", "anim_MaymunGotcha_MagicSphereYellow");
        playerManager.SoundController("17");

        if (tag == "Player1")
        {
            playerManager.isGotchaOn = true;
            WarManagerAI.Instance.playerUser_Value.damageable = false;
            WarManagerAI.Instance.playerUser_Value.reflectionRate = 100f;
            yield return new WaitForSeconds(_effectDuration);
            WarManagerAI.Instance.playerUser_Value.damageable = true;
            WarManagerAI.Instance.playerUser_Value.reflectionRate = 0f;
            playerManager.isGotchaOn = false;
        }
        else if (tag == "PlayerAI")
        {
            WarManagerAI.Instance.playerAI_Value.damageable = false;
            GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = true;
            WarManagerAI.Instance.playerAI_Value.reflectionRate = 100f;
            yield return new WaitForSeconds(_effectDuration);
            GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = false;
            WarManagerAI.Instance.playerAI_Value.damageable = true;
            WarManagerAI.Instance.playerAI_Value.reflectionRate = 0f;
        }

        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Arms the repeat of the last shot: sets shotForShot_is_on, which Update turns into one shot
    /// at CannonLastRotation with the last power and size. If ShotForShot_trigger was set by
    /// KusShotForShot, no cooldown fill starts and the trigger is used up.
    /// </summary>
    public IEnumerator MonkeyCheapShot(float _coolDown, bool isByAnchient)
    {
        if (ShotForShot_trigger == false)
        {
            if (!isByAnchient)
                StartCoroutine(Button_active_deactive("MonkeyCheapShot", _coolDown));
        }
        else
        {
            print("KUSSHOTFORSHOT CALISTIRILMALI");
        }

        print("CHEAP SHOTDA");
        playerManager.HeroCannon.GetComponent<AITurretManager>().ammodan_dus = false;

        // The repeat happens only once the barrel reaches the stored angle; Update checks this
        // every frame.
        shotForShot_is_on = true;

        if (ShotForShot_trigger == true)
            ShotForShot_trigger = false;

        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Loads bullet_multi under the name MonkeyTrippleShot and disables its button. The button is
    /// enabled again after _coolDown, with no fill animation.
    /// </summary>
    public IEnumerator MonkeyTrippleShot(float _coolDown, bool isByAnchient)
    {
        playerInput.buttonDict["MonkeyTrippleShot"].GetComponent<Button>().interactable = false;
        StartCoroutine(GameManagerAI.Instance.SetSliders(100, "Size"));
        MultipleShot(3, "MonkeyTrippleShot");

        yield return new WaitForSeconds(_coolDown);
        playerInput.buttonDict["MonkeyTrippleShot"].GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// After a 0.03-second pause, plays the sound and hands this side's MonkeyThief SkillValue to
    /// the enemy's PlayerInputAI.MonkeyThiefSkillActivator. No cooldown fill is started here.
    /// </summary>
    public IEnumerator MonkeyThief(float _coolDown, bool isByAnchient)
    {
        yield return new WaitForSeconds(0.03f);
        playerManager.SoundController("19");
        playerManager.EnemyManager.GetComponent<PlayerInputAI>().MonkeyThiefSkillActivator(playerInput.skillsDictionary["MonkeyThief"]);
    }

    // ortak skilleri
    public IEnumerator OrtakBlock(float _coolDown, float _effectDuration,bool isByAnchient)
    {
        // Makes this side take no damage for _effectDuration. On the AI side it also sets
        // isBlockSkillOn for the same time. OrtakShield runs this same coroutine, so it shares the
        // cooldown button keyed OrtakBlock.
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("OrtakBlock", _coolDown));

        playerManager.RPCHeroAnimation("Idle", "1", "anim_block_ShieldBlue_SwordHitBlueCritical");
        playerManager.SoundController("32");
        Debug.Log("");

        if (tag == "Player1")
        {
            WarManagerAI.Instance.playerUser_Value.damageable = false;
            yield return new WaitForSeconds(_effectDuration);
            WarManagerAI.Instance.playerUser_Value.damageable = true;
        }
        else if (tag == "PlayerAI")
        {
            WarManagerAI.Instance.playerAI_Value.damageable = false;
            GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = true;
            yield return new WaitForSeconds(_effectDuration);
            GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isBlockSkillOn = false;
            WarManagerAI.Instance.playerAI_Value.damageable = true;

        }

        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Adds _ammoChange percent of ammoAtStart, rounded down, to this side's ammo, capped at
    /// ammoAtStart. The amount actually added is shown in the bullet text.
    /// </summary>
    public IEnumerator OrtakExtraAmmo( float _coolDown, int _ammoChange , bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("OrtakExtraAmmo", _coolDown));

        playerManager.RPCHeroAnimation("Idle", "1", "anim_OrtakExtraAmmo_MagicPillarBlastBlue");

        if (tag == "Player1")
        {
            // Dividing by 100f keeps the percentage fractional; with int division every value
            // below 100 would give 0. Example: ammoAtStart 30 and _ammoChange 20 add (int)6.0 = 6,
            // or fill to 30 from above 24.
            if(WarManagerAI.Instance.playerUser_Value.ammo + (int)(WarManagerAI.Instance.playerUser_Value.ammoAtStart * (_ammoChange / 100f)) > WarManagerAI.Instance.playerUser_Value.ammoAtStart)
            {
                SetSkillBulletUIMessageForInGame(true, "+" + (WarManagerAI.Instance.playerUser_Value.ammoAtStart - WarManagerAI.Instance.playerUser_Value.ammo));
                WarManagerAI.Instance.playerUser_Value.ammo = WarManagerAI.Instance.playerUser_Value.ammoAtStart;
            }
            else
            {
                SetSkillBulletUIMessageForInGame(true, "+" + (int)(WarManagerAI.Instance.playerUser_Value.ammoAtStart * (_ammoChange / 100f)));
                WarManagerAI.Instance.playerUser_Value.ammo += (int)(WarManagerAI.Instance.playerUser_Value.ammoAtStart * (_ammoChange / 100f));
            }
        }
        else if (tag == "PlayerAI")
        {
            if (WarManagerAI.Instance.playerAI_Value.ammo + (int)(WarManagerAI.Instance.playerAI_Value.ammoAtStart * (_ammoChange / 100f)) > WarManagerAI.Instance.playerAI_Value.ammoAtStart)
            {
                SetSkillBulletUIMessageForInGame(false, "+" + (WarManagerAI.Instance.playerAI_Value.ammoAtStart - WarManagerAI.Instance.playerAI_Value.ammo));
                WarManagerAI.Instance.playerAI_Value.ammo = WarManagerAI.Instance.playerAI_Value.ammoAtStart;
            }
            else
            {
                SetSkillBulletUIMessageForInGame(false, "+" + (int)(WarManagerAI.Instance.playerAI_Value.ammoAtStart * (_ammoChange / 100f)));
                WarManagerAI.Instance.playerAI_Value.ammo += (int)(WarManagerAI.Instance.playerAI_Value.ammoAtStart * (_ammoChange / 100f));
            }
            print(WarManagerAI.Instance.playerUser_Value.ammo + " :::2222 " + (int)(WarManagerAI.Instance.playerUser_Value.ammoAtStart * (_ammoChange / 100f)));
        }

        GameManagerAI.Instance.AmmoUI(true, false);
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Adds timeAdditionAmount to RoomTimerAI.leftGameDuration on the GameManagerAI object. That
    /// timer is shared by both sides, so either side's use lengthens the same match.
    /// </summary>
    public void OrtakSureUzatici(int timeAdditionAmount,bool isByAnchient)
    {
        print("AHZAJASDJASDHASDASDHASDJADAHSD");
        if (tag == "Player1")
        {
            // Only the Player1 button is disabled, and nothing in this class enables it again, so
            // the user side can extend the time once.
            playerInput.buttonDict["OrtakSureUzatici"].GetComponent<Button>().interactable = false;
        }

        // The value was truncated to int in SkillManager before it got here.
        GameManagerAI.Instance.GetComponent<RoomTimerAI>().leftGameDuration += timeAdditionAmount;
    }
    /// <summary>
    /// Loads bullet_multi under the name OrtakDoubleShot and disables its button. The button is
    /// enabled again after _coolDown, with no fill animation.
    /// </summary>
    public IEnumerator OrtakDoubleShot( float _coolDown, bool isByAnchient)
    {
        print("ORTAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAK 1");
        playerInput.buttonDict["OrtakDoubleShot"].GetComponent<Button>().interactable = false;
        MultipleShot(2, "OrtakDoubleShot");

        StartCoroutine(GameManagerAI.Instance.SetSliders(100, "Size"));
        yield return new WaitForSeconds(_coolDown);

        playerInput.buttonDict["OrtakDoubleShot"].GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// Heals this side once by a tenth of its playerHealth, through playerManager.Heal.
    /// </summary>
    public IEnumerator OrtakHeal( float _coolDown, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("OrtakHeal", _coolDown));

        playerManager.RPCHeroAnimation("Idle", "1", "anim_OrtakHeal_HealStream3");

        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakHeal);
            playerManager.Heal(WarManagerAI.Instance.playerUser_Value.playerHealth * 0.1f);
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakHeal);
            playerManager.Heal(WarManagerAI.Instance.playerAI_Value.playerHealth * 0.1f);
        }

        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Hides part of the enemy cannon for _effectDuration and shows it again afterwards. The parts
    /// are found by child index, so the enemy cannon's hierarchy must have these children.
    /// </summary>
    public IEnumerator OrtakBlind(float _coolDown, float _effectDuration, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("OrtakBlind", _coolDown));
        playerManager.EnemyManager.RPCHeroAnimation("Idle", "1", "anim_OrtakBlind_StarExplosionOrange");
        print("LLLLLLLLLLLLLLLLLLLLLLLL : :: : : " + playerManager.EnemyCannon.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.name);
        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakBlind);
            // For Player1, the hidden parts are the object at child path 0/0/0/1 of the enemy
            // cannon and child 3.
            playerManager.EnemyCannon.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
            playerManager.EnemyCannon.transform.GetChild(3).gameObject.SetActive(false);
            yield return new WaitForSeconds(_effectDuration);
            playerManager.EnemyCannon.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
            playerManager.EnemyCannon.transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakBlind);
            // For the AI side, the hidden parts are child 4 and the same 0/0/0/1 path.
            playerManager.EnemyCannon.transform.GetChild(4).gameObject.SetActive(false);
            playerManager.EnemyCannon.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
            yield return new WaitForSeconds(_effectDuration);
            playerManager.EnemyCannon.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
            playerManager.EnemyCannon.transform.GetChild(4).gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Slows the opposing turret's rotation for _effectDuration. The turret is found by tag:
    /// AITurret when Player1 uses it, Turret1 when the AI does, and the first object with that tag
    /// is the one changed.
    /// </summary>
    public IEnumerator OrtakFreeze(float _coolDown, float _effectDuration, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("OrtakFreeze", _coolDown));
        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakFreeze);
            print("FREEEZED11");
            GameObject.FindWithTag("AITurret").GetComponent<AITurretManager>().rotate_speed = 5;
            yield return new WaitForSeconds(_effectDuration);
            // The speed is set back to a fixed 30, not to its value before the freeze.
            GameObject.FindWithTag("AITurret").GetComponent<AITurretManager>().rotate_speed = 30;
            print("FREEEZED222");
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakFreeze);
            GameObject.FindWithTag("Turret1").GetComponent<AITurretManager>().rotate_speed = 6;
            yield return new WaitForSeconds(_effectDuration);
            GameObject.FindWithTag("Turret1").GetComponent<AITurretManager>().rotate_speed = 30;
        }

        yield return new WaitForSeconds(_coolDown);
    }
    /// <summary>
    /// Stuns the opponent for _effectDuration in the same way as PenguenFrozenFish, but without the
    /// trailing cooldown wait.
    /// </summary>
    public IEnumerator OrtakStun( float _coolDown, float _effectDuration, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("OrtakStun", _coolDown));
        if (tag == "Player1")
        {
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakStun);
            StartCoroutine(playerManager.EnemyCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().stunned(_effectDuration));
        }
        else if (tag == "PlayerAI")
        {
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakStun);
            WarManagerAI.Instance.playerUser_Value.stunned = true;
            WarManagerAI.Instance.playerUser_Value.abletoSkill = false;
            playerManager.EnemyManager.RPCHeroAnimation("Stunned", "1", "anim_stun_FrostMissileBlue");
            yield return new WaitForSeconds(_effectDuration);
            WarManagerAI.Instance.playerUser_Value.stunned = false;
            WarManagerAI.Instance.playerUser_Value.abletoSkill = true;
            playerManager.EnemyManager.RPCHeroAnimation("StunnedExit", "1", "");
        }
    }
    /// <summary>
    /// Sets UnstoppableBullet on this side's turret. This coroutine does not clear it.
    /// </summary>
    public IEnumerator OrtakUnstoppable(float _coolDown, bool isByAnchient)
    {
        if (!isByAnchient)
            StartCoroutine(Button_active_deactive("OrtakUnstoppable", _coolDown));

        SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakUnstoppable);

        playerManager.HeroCannon.GetComponent<AITurretManager>().UnstoppableBullet = true;
        yield return new WaitForSeconds(_coolDown);
    }

    // Yardimci Metotlar
    void Set_last_used_skill(SkillValue last_used_skill)
    {
        // Both the SkillValue and the tag of the side that used it go on the shared WarManagerAI,
        // so the last call from either side wins. The owner tag later decides whether
        // TurtleAnchientWisdom copies sprites from a _py1 or a _py2 button.
        WarManagerAI.Instance.last_used_skill = last_used_skill;
        WarManagerAI.Instance.last_used_skill_owner = tag;
    }
    /// <summary>
    /// Marks the hero turret busy and loads bullet_multi with the given skill name. The count
    /// passed in is not read here, and no skill_cool_down is set.
    /// </summary>
    void MultipleShot(int multi_adedi,string skill_name)
    {
        playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet = true;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_skill_name = skill_name;
        playerManager.HeroCannon.GetComponent<AITurretManager>().skill_bullet = bullet_multi;
        print("MULTIPLE SHOT DAYIZ " + skill_name + " :: " + bullet_multi.name);
    }
    /// <summary>
    /// Handles an attempt absorbed by Special Ops. The pressed button is disabled for that skill's
    /// coolDown and then enabled, with no fill animation.
    /// </summary>
    IEnumerator SpecialOps_silencer(string skill)
    {
        playerInput.buttonDict[skill].GetComponent<Button>().interactable = false;
        yield return new WaitForSeconds(playerInput.skillsDictionary[skill].coolDown);
        playerInput.buttonDict[skill].GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// Shows the cooldown on a button. For Player1 it disables the button, fills its image from 0
    /// in 120 steps and enables it again. On the AI side it only runs while skillCalindi is true,
    /// animates the matching _py2 button without disabling it, and clears skillCalindi.
    /// </summary>
    public IEnumerator Button_active_deactive(string button, float cooldown)
    {
        if (tag == "Player1")
        {
            playerInput.buttonDict[button].GetComponent<Button>().interactable = false;
            playerInput.buttonDict[button].transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0f;
            print("COOLDOWN : " + cooldown);
            // Each step adds 1/120 and waits cooldown/120. Example: a 12-second cooldown gives
            // 0.1-second steps. A wait cannot end before its frame, so the total takes at least
            // the cooldown, and the float sum ends near 1.0, which ozel_durum_skill_geri_acma
            // tests within 0.95 to 1.05.
            for (int i = 0; i < 120; i++)
            {
                playerInput.buttonDict[button].transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount += 1 / 120f;
                yield return new WaitForSeconds(cooldown / 120);
            }
            playerInput.buttonDict[button].GetComponent<Button>().interactable = true;
        }
        else if (tag == "PlayerAI" && skillCalindi)
        {
            // The button is found by name, the skill name plus "_py2". A skill the AI side shows
            // under another name would not be found.
            GameObject buttonObj = GameObject.Find(button + "_py2");
            skillCalindi = false;
            print("OOOOOOOOOOOOOOOOOOO : " + button);
            buttonObj.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0f;
            print("COOLDOWN 22: " + cooldown);
            for (int i = 0; i < 120; i++)
            {
                buttonObj.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount += 1 / 120f;
                yield return new WaitForSeconds(cooldown / 120);
            }
        }
    }
    /// <summary>
    /// Turns the TurtleAnchientWisdom button into a one-time copy of the last recorded skill. It
    /// copies that skill's two button sprites, puts its SkillValue in skillsDictionary and binds
    /// the click to calinan_skill_kullanma, keeping the original sprites to restore later.
    /// </summary>
    void TurtleAnchientWisdom_skill_ele_gecirme()
    {
        // The button's two original sprites are read before anything changes, so
        // calinan_skill_kullanma can put them back.
        Sprite spriteCD = playerInput.buttonDict["TurtleAnchientWisdom"].transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().sprite;
        Sprite spriteSkill = playerInput.buttonDict["TurtleAnchientWisdom"].transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Image>().sprite;

        // The copied sprites come from the button of whichever side used the skill last. If the
        // owner tag is neither value, the sprites are left unchanged.
        if (WarManagerAI.Instance.last_used_skill_owner == "PlayerAI")
        {
            playerInput.buttonDict["TurtleAnchientWisdom"].transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().sprite =
        GameObject.Find(WarManagerAI.Instance.last_used_skill.SkillName + "_py2").transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().sprite;

            playerInput.buttonDict["TurtleAnchientWisdom"].transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Image>().sprite =
                        GameObject.Find(WarManagerAI.Instance.last_used_skill.SkillName + "_py2").transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Image>().sprite;

        }
        else if (WarManagerAI.Instance.last_used_skill_owner == "Player1")
        {
            playerInput.buttonDict["TurtleAnchientWisdom"].transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().sprite =
        GameObject.Find(WarManagerAI.Instance.last_used_skill.SkillName + "_py1").transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().sprite;

            playerInput.buttonDict["TurtleAnchientWisdom"].transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Image>().sprite =
                        GameObject.Find(WarManagerAI.Instance.last_used_skill.SkillName + "_py1").transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Image>().sprite;

        }

        // If this side already owns a skill with the same name, its own SkillValue is kept in
        // temp_skillValue while the borrowed one takes its place.
        if (!playerInput.skillsDictionary.ContainsKey(WarManagerAI.Instance.last_used_skill.SkillName))
        {
            playerInput.skillsDictionary.Add(WarManagerAI.Instance.last_used_skill.SkillName, WarManagerAI.Instance.last_used_skill);
        }
        else
        {
            temp_skillValue = playerInput.skillsDictionary[WarManagerAI.Instance.last_used_skill.SkillName];
            playerInput.skillsDictionary[WarManagerAI.Instance.last_used_skill.SkillName] = WarManagerAI.Instance.last_used_skill;
        }

        // Any earlier handler, including the plain TurtleAnchientWisdom press, is removed, so one
        // click runs only the replay.
        playerInput.buttonDict["TurtleAnchientWisdom"].GetComponent<Button>().onClick.RemoveAllListeners();
        // The handler replays the skill prepared here, even if either side uses another skill
        // before the click.
        SkillValue preparedSkill = WarManagerAI.Instance.last_used_skill;
        playerInput.buttonDict["TurtleAnchientWisdom"].GetComponent<Button>().onClick.AddListener(delegate {
            calinan_skill_kullanma(preparedSkill,
                                   playerInput.buttonDict["TurtleAnchientWisdom"],
                                   spriteCD,
                                   spriteSkill,
                                   playerInput.skillsDictionary["TurtleAnchientWisdom"]);
        });
    }
    /// <summary>
    /// Runs the borrowed skill once through SkillManager with isAnchientSkill true, then restores
    /// the button sprites and the plain TurtleAnchientWisdom handler, and restores
    /// skillsDictionary. It finally starts the TurtleAnchientWisdom cooldown fill and clears
    /// UsedlastSkillFLAG.
    /// </summary>
    void calinan_skill_kullanma(SkillValue calinanSkill, GameObject AnaButonObjesi, Sprite ilkSpriteCD, Sprite ilkSpriteSkill,SkillValue firstSkill)
    {
        // The borrowed entry must still be in skillsDictionary at this point, because every
        // SkillManager case reads its numbers from there. It is removed only after the call.
        SkillManager(calinanSkill.SkillName, true);

        GameObject spriteButonCD = AnaButonObjesi.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
        GameObject spriteButonSkill = AnaButonObjesi.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject;

        spriteButonCD.GetComponent<Image>().sprite = ilkSpriteCD;
        spriteButonSkill.GetComponent<Image>().sprite = ilkSpriteSkill;

        AnaButonObjesi.GetComponent<Button>().onClick.RemoveAllListeners();
        AnaButonObjesi.GetComponent<Button>().onClick.AddListener(delegate { SkillManager(firstSkill.SkillName,false); });

        // When the name was new to this side, removing it is enough and temp_skillValue is null.
        // Otherwise the displaced SkillValue goes back under the same name.
        playerInput.skillsDictionary.Remove(calinanSkill.SkillName);
        if (temp_skillValue != null)
            playerInput.skillsDictionary[calinanSkill.SkillName] = temp_skillValue;
        temp_skillValue = null;

        // The cooldown used is the one of the TurtleAnchientWisdom SkillValue, read when the click
        // happened.
        StartCoroutine(Button_active_deactive(firstSkill.SkillName, firstSkill.coolDown));

        if (firstSkill.SkillName == "TurtleAnchientWisdom")
        {
            UsedlastSkillFLAG = false;
        }
    }

    /// <summary>
    /// Fallback for KusKendiniTopaKoy. After 15 seconds it clears the turret's skill bullet, and if
    /// the bird has not come out by then, it restores the bird and the buttons itself.
    /// </summary>
    IEnumerator kus_kendini_topa_koy_afk()
    {
        print("AFKKKKKKKKKKKKKKKKKKKKKK");

        // This fixed 15 seconds does not depend on the skill's coolDown.
        yield return new WaitForSeconds(15);
        GetComponent<AIHeroManager>().HeroCannon.GetComponent<AITurretManager>().skill_bullet_temizleme();

        // If kus_kendini_topa_koy_temizleme already ran, the flag is true and only needs resetting
        // here. Otherwise this path restores the bird, frees the turret and reopens the buttons
        // blocked in KusKendiniTopaKoy.
        if (kus_kafasi_ateslendi == false)
        {
            kus_kendini_topa_koy_temizleme();
            playerManager.HeroCannon.GetComponent<AITurretManager>().cannon_is_bussy_with_skill_bullet = false;
            ozel_durum_skill_geri_acma(playerInput.skillsDictionary["KusKendiniTopaKoy"]);
        }
        else
        {
            kus_kafasi_ateslendi = false;
        }
    }
    /// <summary>
    /// Undoes KusKendiniTopaKoy: starts its cooldown fill, shows the bird and turns its colliders
    /// and the items back on, hides the barrel object and unsilences the enemy's two buttons. It
    /// also sets kus_kafasi_ateslendi, so the 15-second fallback knows not to run it again.
    /// </summary>
    public void kus_kendini_topa_koy_temizleme()
    {
        print("TEMIZLEMEEEEEEEEEEEEEE");
        StartCoroutine(Button_active_deactive("KusKendiniTopaKoy", playerInput.skillsDictionary["KusKendiniTopaKoy"].coolDown));
        GetComponent<SkinnedMeshRenderer>().enabled = true;
        playerManager.HeroCannon.GetComponent<AITurretManager>().namlu.transform.GetChild(0).gameObject.SetActive(false);

        foreach (Collider item in GetComponents<Collider>())
        {
            item.enabled = true;
        }

        foreach (GameObject item in GameManagerAI.Instance.ItemListesi)
        {
            item.GetComponent<MeshRenderer>().enabled = true;
        }

        StartCoroutine(Idiotic_unsilence_skills(new List<string>() { "OrtakStun", "PenguenFrozenFish" }));
        // Left true after this point. The next KusKendiniTopaKoy clears it at its start.
        kus_kafasi_ateslendi = true;
        playerManager.RPCHeroAnimation("IdioticPrepareExit", "1", "");
    }
    /// <summary>
    /// After a 0.01-second wait, puts each named enemy _py2 button whose fill is full into an
    /// 8-second cooldown. Each name is added to the enemy AIPlayerManager's
    /// penguenSnipeSilencedSkillList, whether or not the button exists.
    /// </summary>
    public IEnumerator Idiotic_silence_skills(List<string> skills_to_silence_list)
    {
        yield return new WaitForSeconds(0.01f);
        foreach (string item in skills_to_silence_list)
        {
            if (GameObject.Find(item + "_py2"))
            {
                // The (int) cast turns only a fill of 1.0 or more into 1. A fill just under 1.0
                // truncates to 0, and that button is skipped.
                if ((int)GameObject.Find(item + "_py2").transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount == 1)
                {
                    print(" SKILLS TO SILENCE : " + item + "_py2");
                    StartCoroutine(playerManager.EnemyCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().Button_active_deactive(GameObject.Find(item + "_py2"), 8));
                }
            }
            // Calling this twice adds the name twice. Idiotic_unsilence_skills removes only one
            // copy per call, because List.Remove drops the first match.
            playerManager.EnemyCannon.transform.GetChild(2).gameObject.GetComponent<AIPlayerManager>().penguenSnipeSilencedSkillList.Add(item);
        }
    }
    /// <summary>
    /// After a 0.01-second wait, sets each named enemy _py2 button's fill to full and takes the
    /// name off penguenSnipeSilencedSkillList. This function never changes the button's
    /// interactable state.
    /// </summary>
    public IEnumerator Idiotic_unsilence_skills(List<string> skills_to_silence_list)
    {
        yield return new WaitForSeconds(0.01f);
        foreach (string item in skills_to_silence_list)
        {
            if (GameObject.Find(item + "_py2"))
            {
                GameObject.Find(item + "_py2").transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1f;
            }
            // List.Remove returns false when the name is absent, so unsilencing a name that was
            // never silenced does no harm.
            playerManager.EnemyCannon.transform.GetChild(2).gameObject.GetComponent<AIPlayerManager>().penguenSnipeSilencedSkillList.Remove(item);
        }
    }
    /// <summary>
    /// Blocks this side's other skill buttons while an animation plays, then reopens them. Every
    /// skillsDictionary key must also be in buttonDict, or the lookups in both helpers throw
    /// KeyNotFoundException.
    /// </summary>
    private IEnumerator animasyon_problemli_skiller_icin_diger_skilleri_engelleyici(SkillValue kullanilanSkill, float clipLength2)
    {
        ozel_durum_skill_kapama(kullanilanSkill);

        // Only these two skills use the passed clip length. Every other skill waits its own
        // effectDuration, so the value passed by TurtleMeditasyon and TurtleGeriTepme has no
        // effect.
        if (kullanilanSkill.SkillName == "KusYumurtlama" || kullanilanSkill.SkillName == "MonkeyBadGambe")
            yield return new WaitForSeconds(clipLength2);
        else
            yield return new WaitForSeconds(kullanilanSkill.effectDuration);

        ozel_durum_skill_geri_acma(kullanilanSkill);
    }
    /// <summary>
    /// Sets isSkillAnimationOn on the turret and disables every button except the used one. It also
    /// shows the overlay at child path 0/0/2 of each button. It starts no timer; the caller must
    /// call ozel_durum_skill_geri_acma later.
    /// </summary>
    public void ozel_durum_skill_kapama(SkillValue kullanilanSkill2)
    {
        playerManager.HeroCannon.GetComponent<AITurretManager>().isSkillAnimationOn = true;
            foreach (string item in playerInput.skillsDictionary.Keys)
            {
                if (item != kullanilanSkill2.SkillName)
                {
                    playerInput.buttonDict[item].GetComponent<Button>().interactable = false;
                    playerInput.buttonDict[item].transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(true);
                }
            }
    }
    /// <summary>
    /// Clears isSkillAnimationOn and hides the overlay on every button except the used one. A
    /// button is enabled only when its cooldown fill is full, so a button still mid-cooldown stays
    /// disabled until its own Button_active_deactive finishes.
    /// </summary>
    public void ozel_durum_skill_geri_acma(SkillValue kullanilanSkill2)
    {
        playerManager.HeroCannon.GetComponent<AITurretManager>().isSkillAnimationOn = false;
            foreach (string item in playerInput.skillsDictionary.Keys)
            {
                if (item != kullanilanSkill2.SkillName)
                {
                    // The window from 0.95 to 1.05 allows for the float sum of 120 steps in
                    // Button_active_deactive not landing exactly on 1.0.
                    if (playerInput.buttonDict[item].transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount < 1.05 && playerInput.buttonDict[item].transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount > 0.95)
                    {
                        playerInput.buttonDict[item].GetComponent<Button>().interactable = true;
                    }
                    playerInput.buttonDict[item].transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
                }
            }
    }
    /// <summary>
    /// Starts StartSkillButtonShakeAnimation as a coroutine on this component.
    /// </summary>
    public void StartSkillButtonShakeAnim(string _skillName, string _whoIs)
    {
        StartCoroutine(StartSkillButtonShakeAnimation(_skillName, _whoIs));
    }
    /// <summary>
    /// Shakes every child of SkillContainer number _whoIs whose name contains _skillName and that
    /// has an AnimationForUI. The name match is a substring match, so every matching variant
    /// shakes. The final short wait has nothing after it.
    /// </summary>
    public IEnumerator StartSkillButtonShakeAnimation(string _skillName, string _whoIs)
    {
        foreach (Transform item in GameObject.Find("Skill" + _whoIs + "Container").transform)
        {
            if (item.gameObject.name.Contains(_skillName))
            {
                if (item.gameObject.GetComponent<AnimationForUI>())
                {
                    item.gameObject.GetComponent<AnimationForUI>().Shake();
                }
            }
        }
        yield return new WaitForSeconds(0.0001f);
    }
    /// <summary>
    /// _ismine picks slot "1" when true and "2" when false, whatever this object's tag. An AI-side
    /// caller therefore passes true to reach slot 1.
    /// </summary>
    public void SetSkillUIMessageForInGame(bool _ismine, string _message)
    {
        if (_ismine)
        {
            playerManager.SkillInfoTextAnim(_message,"1");
        }
        else
        {
            playerManager.SkillInfoTextAnim(_message, "2");
        }
    }
    /// <summary>
    /// Uses the same slot rule as SetSkillUIMessageForInGame, for the ammo-change texts such as
    /// "+5" and "-6".
    /// </summary>
    public void SetSkillBulletUIMessageForInGame(bool _ismine, string _message)
    {
        if (_ismine)
        {
            playerManager.SkillBulletInfoTextAnim(_message, "1");
        }
        else
        {
            playerManager.SkillBulletInfoTextAnim(_message, "2");
        }
    }
}
