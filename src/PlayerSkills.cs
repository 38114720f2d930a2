/*
 * Runs the in-match skills of one player in a two-player Photon match. SkillManager takes a
 * BulletType, checks the SKILLACTIVE guard and the player's abletoSkill flag, starts cooldown
 * button animations locally and by RPC, records the last used skill, and then starts the matching
 * coroutine. The master client treats GameManager.Instance.player1 as itself and player2 as the
 * opponent, and the other client does the reverse. Skill lists come from each player's skillData,
 * a ';'-separated list of JSON SkillValue entries. Skills change GameManager player records and
 * save them through playerManager.SAVEPLAYERDATA, raise public flags, or rewire the opponent's
 * skill buttons; offensive ones first ask CheckUseSkillForSpecialOpsAndShield whether a block is
 * on. MonkeyThief and TurtleAnchientWisdom take two presses: the first picks and stores a
 * SkillValue, the second replays it through MaymunThiefSetSkillControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Must sit on the same GameObject as PlayerManager and PlayerInput, which Awake fetches with
/// GetComponent. RPCs sent through GetComponent&lt;PhotonView&gt;() reach the components of this
/// object on the receiving clients, so the RPC methods below run on the matching instance there.
/// </summary>
public class PlayerSkills : MonoBehaviour {
    //****************************************************************
    //LISTS
    //****************************************************************
    string UsedlastSkillInGame = "NOTUSEDSKILLYET";
    /// <summary>
    /// Side of that last skill: "1" for the master's player1, "2" for player2. It is "0" until a
    /// skill is recorded, and TurtleAnchientWisdom treats any value without "2" as Skill1Container.
    /// </summary>
    string UsedlastSkillInGameWhoIs = "0";

    //status list(special ops)
    int EnemyUsedPenguenSpecialOpsMaxSkillBlockNumber = 2;



    //REFERENCES
    public BulletType DefaultBullet;
    /// <summary>
    /// Fetched in Awake from the same GameObject. It supplies MyHealthOnStart, MyAmmo, the turret
    /// references, the photonView used for hero animations, and SAVEPLAYERDATA.
    /// </summary>
    PlayerManager playerManager;
    public PlayerDamage playerDamage;
    /// <summary>
    /// Fetched in Awake. Its skillsDictionary, keyed by the BulletType member name, supplies the
    /// IsActive, coolDown, effectDuration, LEVEL and amount values that SkillManager hands to each
    /// coroutine.
    /// </summary>
    PlayerInput playerInput;
    TurretManager playerTurretManager;

    //Skills Active(for bullet type)
    bool UsedlastSkillFLAG;
    /// <summary>
    /// Raised by MaymunGotcha when its entry is active, and lowered only after its effect duration
    /// and then its cooldown have both passed.
    /// </summary>
    public bool ActiveMonkeyGotcha = false;
    /// <summary>
    /// Set only by the MonkeyCheatingDeath case of MaymunThiefSetSkillControl; nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool ActiveCheatingDeath = false;

    //status(special ops)
    bool EnemyUsedPenguenSpecialOps = false;
    /// <summary>
    /// EnemyUsedPenguenSpecialOps, the field above, is raised by the HowManyUsedSkill RPC when the
    /// opponent casts PenguenSpecialOps. While it is true, this counter goes up with each blocked
    /// offensive attempt and is compared with EnemyUsedPenguenSpecialOpsMaxSkillBlockNumber.
    /// </summary>
    int EnemyUsedPenguenSpecialOpsCount = 0;

    /// <summary>
    /// PenguenDeathShot, KusCiftYumurta, KusBouncingEgg and KusShotForShot raise their flags when
    /// pressed, and nothing in this class lowers those four.
    /// </summary>
    public bool PenguenDeathShotFLAG = false;
    /// <summary>
    /// Raised for the whole KusKendiniTopaKoy run and lowered when it ends, 15 seconds after the
    /// press plus the barrel tilt.
    /// </summary>
    public bool KusKendiniTopaKoyFLAG = false;
    public bool KusKendiniTopaKoyIfWhenStunnedFLAG = false;
    public bool KusCiftYumurtaFLAG = false;
    /// <summary>
    /// Raised by KusYumyBomb for _effectDuration seconds and then lowered.
    /// </summary>
    public bool KusYumyBombFLAG = false;
    public bool KusBouncingEggFLAG = false;
    public bool KusShotForShotFLAG = false;

    /// <summary>
    /// Raised by the OrtakCriticalHit case of MaymunThiefSetSkillControl. The OrtakCriticalHit case
    /// in SkillManager does nothing.
    /// </summary>
    public bool OrtakCriticalHitFLAG = false;


    public float OrtakCriticalHitCHANCE = 0f;
    /// <summary>
    /// OrtakDoubleShotFLAG, MaymunPoisonBombFLAG and MonkeyTrippleShotFLAG are raised by their
    /// coroutines; this class never lowers them.
    /// </summary>
    public bool OrtakDoubleShotFLAG = false;
    public bool MaymunPoisonBombFLAG = false;
    public bool MonkeyTrippleShotFLAG = false;

    //MONKEY THIEF
    public bool MaymunThiefFLAG = false;
    /// <summary>
    /// MaymunThiefFLAG above is true between choosing a stolen skill and pressing MonkeyThief again
    /// to use it. This one is true from that second press until 0.01 seconds after the stolen skill
    /// starts.
    /// </summary>
    public bool MaymunThiefCopySkillFLAG = false;
    /// <summary>
    /// The local player's own MonkeyThief entry, stored when a skill is stolen.
    /// </summary>
    SkillValue MaymunThiefSKILLDEFAULTVALUE = null;
    /// <summary>
    /// The stolen opponent entry that MaymunThiefActive replays. MaymunThiefActive reads its
    /// SkillName directly, so MaymunThiefSelectedSkill must have found a match before the second
    /// press.
    /// </summary>
    SkillValue MaymunThiefSKILLVALUE = null;

    //TURTLE SPIRIT SHIEL
    public bool TurtleSpiritShieldFLAG = false;
    /// <summary>
    /// TurtleSpiritShieldFLAG and this chance are set only by the TurtleSpiritShield case of
    /// MaymunThiefSetSkillControl, which copies the entry's damageAmount here.
    /// </summary>
    public float TurtleSpiritShieldChanceValue = 0;

    //TurtleAnchientWisdom
    /*
     * En son kullanılan beceriyi kopyalar
     */
    public bool TurtleAnchientWisdomFLAG = false;
    /// <summary>
    /// True from the second TurtleAnchientWisdom press until 0.001 seconds after the copied skill
    /// starts. TurtleAnchientWisdomFLAG above is raised by the first press and marks that a copy is
    /// waiting to be used.
    /// </summary>
    public bool TurtleAnchientWisdomCopySkillFLAG = false;
    /// <summary>
    /// The local TurtleAnchientWisdom entry (this field) and the copied entry (next field). Only
    /// the copied one is replayed, and TurtleAnchientWisdomActive then sets it to null.
    /// </summary>
    SkillValue TurtleAnchientWisdomSKILLDEFAULTVALUE = null;
    SkillValue TurtleAnchientWisdomSKILLVALUE = null;



    //internal others variables
    public bool SKILLACTIVE = false;

    /// <summary>
    /// SkillManager and every skill coroutine read playerManager and playerInput, so nothing here
    /// may run before Awake has cached them.
    /// </summary>
    void Awake()
    {
        playerManager = GetComponent<PlayerManager>();
        playerInput = GetComponent<PlayerInput>();   
    }

    /// <summary>
    /// Puts a short lock animation on each of the local player's other skill buttons. It splits the
    /// local skillData on ';', parses each entry as a SkillValue, and calls StartSkillButtonAnim
    /// with _time and the local side for each name that does not contain _skillName. Only the local
    /// UI is touched; no RPC is sent.
    /// </summary>
    public void OtherSkillsCooldownStart(string _skillName,string _time)
    {
        try
        {

            string[] AllLocalSkills = null;
            string _whoIs = "0";

            //1.master clientsa
            if (PhotonNetwork.isMasterClient)
            {
                // An empty skillData leaves AllLocalSkills null; the loop below then throws, and
                // the catch only logs it, so an empty list ends the method without any animation.
                if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                {
                    AllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                }
                // The side string follows the player slot: the master is player1 ("1") and the
                // other client is player2 ("2").
                _whoIs = "1";
            }
            else//2.master client degilsa
            {
                if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                {
                    AllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                }
                _whoIs = "2";
            }

            for (int i = 0; i < AllLocalSkills.Length; i++)
            {
                SkillValue currentValue = JsonUtility.FromJson<SkillValue>(AllLocalSkills[i]);

                // This is a substring test, so passing "OrtakBlock" also skips any entry whose
                // name merely contains "OrtakBlock".
                if (!currentValue.SkillName.Contains(_skillName))
                {
                    playerManager.StartSkillButtonAnim(currentValue.SkillName, _time, _whoIs);
                }
            }



        }
        catch (Exception e)
        {
            Debug.Log("OtherSkillsCooldownStart ERRRRORRRRR ->" + e);

        }
    }

    /// <summary>
    /// Entry point for a skill press, and the order of its steps matters. While a skill that sets
    /// SKILLACTIVE is running, the method returns at once. OtherSkillsCooldownStart then locks the
    /// other buttons for 1 second, even if the next check fails. A false abletoSkill, which the
    /// opponent's OrtakStun or PenguenFrozenFish sets, stops the press. After that the cooldown
    /// animation starts, the name is recorded for TurtleAnchientWisdom, and the skill's coroutine
    /// starts.
    /// </summary>
    public void SkillManager(BulletType bulletType)
    {
        //Skill active bu 1 kere aktif edebilecegin ozellikteki skillerde fire etmeni engelliyor
        if (SKILLACTIVE)
        {
            return;
        }

        // bulletType.ToString() gives the enum member name. That name is the key into
        // skillsDictionary and is matched against the SkillName strings in skillData.
        OtherSkillsCooldownStart(bulletType.ToString(),"1");
        //Skill Ready mi
        if (PhotonNetwork.isMasterClient)
        {
            // Checked only after the 1-second lock on the other buttons has already been sent.
            if (!GameManager.Instance.player1.abletoSkill)
            {
                return;
            }
        }
        else
        {
            if (!GameManager.Instance.player2.abletoSkill)
            {
                return;
            }
        }
        //Skill coolDown set 
        if (PhotonNetwork.isMasterClient)
        {
            // Skills in this list start no cooldown here. MonkeyThief and TurtleAnchientWisdom
            // start theirs on the second press, in MaymunThiefActive and
            // TurtleAnchientWisdomActive. KusKendiniTopaKoy and the shot-flag skills start none in
            // this class.
            if (!bulletType.ToString().Contains("MonkeyThief") && !bulletType.ToString().Contains("TurtleAnchientWisdom") && !bulletType.ToString().Contains("KusKendiniTopaKoy") && !bulletType.ToString().Contains("KusCiftYumurta") && !bulletType.ToString().Contains("KusBouncingEgg") && !bulletType.ToString().Contains("PenguenDeathShot") && !bulletType.ToString().Contains("MonkeyPoisonBomb") && !bulletType.ToString().Contains("MonkeyTrippleShot") && !bulletType.ToString().Contains("OrtakDoubleShot"))
            {
                // coolDown is cast to int before formatting, so 12.7 becomes "12". The animation
                // runs locally and goes to the other clients with OthersBuffered, so clients that
                // join later also receive it.
                playerManager.StartSkillButtonAnim(bulletType.ToString(), ((int)playerInput.skillsDictionary[bulletType.ToString()].coolDown).ToString(), "1");
                GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.OthersBuffered, bulletType.ToString(), ((int)playerInput.skillsDictionary[bulletType.ToString()].coolDown).ToString(), "1");
            }
        }
        else
        {
            // Same rule for player2; only the side string differs.
            if (!bulletType.ToString().Contains("MonkeyThief") && !bulletType.ToString().Contains("TurtleAnchientWisdom") && !bulletType.ToString().Contains("KusKendiniTopaKoy") && !bulletType.ToString().Contains("KusCiftYumurta") && !bulletType.ToString().Contains("KusBouncingEgg") && !bulletType.ToString().Contains("PenguenDeathShot") && !bulletType.ToString().Contains("MonkeyPoisonBomb") && !bulletType.ToString().Contains("MonkeyTrippleShot") && !bulletType.ToString().Contains("OrtakDoubleShot"))
            {
                playerManager.StartSkillButtonAnim(bulletType.ToString(), ((int)playerInput.skillsDictionary[bulletType.ToString()].coolDown).ToString(), "2");
                GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.OthersBuffered, bulletType.ToString(), ((int)playerInput.skillsDictionary[bulletType.ToString()].coolDown).ToString(), "2");
            }

        }
        //SetLastSkillName
        SetLastSkillName(bulletType.ToString());

        //skills
        switch (bulletType)
        {
            // Each case passes fields of the skill's own dictionary entry to its coroutine.
            // Parameter order differs between coroutines: TurtleMeditasyon takes effectDuration
            // before coolDown, while OrtakBlock takes coolDown before effectDuration.
            case BulletType.TurtleMeditasyon:
                StartCoroutine(TurtleMeditasyon(playerInput.skillsDictionary["TurtleMeditasyon"].IsActive, playerInput.skillsDictionary["TurtleMeditasyon"].effectDuration, playerInput.skillsDictionary["TurtleMeditasyon"].coolDown));
                break;

            case BulletType.TurtleLittleTurtle:
                StartCoroutine(TurtleLittleTurtle(playerInput.skillsDictionary["TurtleLittleTurtle"].IsActive, playerInput.skillsDictionary["TurtleLittleTurtle"].effectDuration, playerInput.skillsDictionary["TurtleLittleTurtle"].coolDown));
                break;

            case BulletType.TurtleGeriTepme:
                StartCoroutine(TurtleGeriTepme(playerInput.skillsDictionary["TurtleGeriTepme"].IsActive, playerInput.skillsDictionary["TurtleGeriTepme"].effectDuration, playerInput.skillsDictionary["TurtleGeriTepme"].coolDown));
                break;

            case BulletType.TurtleAvatarMode:
                StartCoroutine(TurtleAvatarMode(playerInput.skillsDictionary["TurtleAvatarMode"].IsActive, playerInput.skillsDictionary["TurtleAvatarMode"].effectDuration, playerInput.skillsDictionary["TurtleAvatarMode"].coolDown));
                break;

            case BulletType.TurtleTotem:
                StartCoroutine(TurtleTotem(playerInput.skillsDictionary["TurtleTotem"].IsActive, playerInput.skillsDictionary["TurtleTotem"].effectDuration, playerInput.skillsDictionary["TurtleTotem"].coolDown));
                break;

            case BulletType.TurtleAnchientWisdom:
                StartCoroutine(TurtleAnchientWisdom(playerInput.skillsDictionary["TurtleAnchientWisdom"].IsActive, playerInput.skillsDictionary["TurtleAnchientWisdom"].coolDown));
                break;

            // TurtleSpiritShield, KusHealtyEgg, OrtakCriticalHit and MonkeyCheatingDeath do
            // nothing in this switch. MaymunThiefSetSkillControl has code for them when they are
            // replayed.
            case BulletType.TurtleSpiritShield:
                break;

            case BulletType.PenguenKokmusBalik:
                StartCoroutine(PenguenKokmusBalik(playerInput.skillsDictionary["PenguenKokmusBalik"].IsActive, playerInput.skillsDictionary["PenguenKokmusBalik"].effectDuration, playerInput.skillsDictionary["PenguenKokmusBalik"].coolDown));
                break;

            case BulletType.PenguenKopekbaligi:
                StartCoroutine(PenguenKopekbaligi(playerInput.skillsDictionary["PenguenKopekbaligi"].IsActive, playerInput.skillsDictionary["PenguenKopekbaligi"].coolDown));
                break;

            case BulletType.PenguenSpecialOps:
                StartCoroutine(PenguenSpecialOps(playerInput.skillsDictionary["PenguenSpecialOps"].IsActive, playerInput.skillsDictionary["PenguenSpecialOps"].coolDown));
                break;

            case BulletType.PenguenSnipe:
                // PenguenSnipe receives the skill LEVEL in place of a cooldown; LEVEL decides
                // which rarities can be sniped.
                StartCoroutine(PenguenSnipe(playerInput.skillsDictionary["PenguenSnipe"].IsActive, playerInput.skillsDictionary["PenguenSnipe"].effectDuration, playerInput.skillsDictionary["PenguenSnipe"].LEVEL));
                break;

            case BulletType.PenguenDeathShot:
                StartCoroutine(PenguenDeathShot(playerInput.skillsDictionary["PenguenDeathShot"].IsActive, playerInput.skillsDictionary["PenguenDeathShot"].coolDown));
                break;

            case BulletType.PenguenMissileBomb:
                StartCoroutine(PenguenMissileBomb(playerInput.skillsDictionary["PenguenMissileBomb"].IsActive, playerInput.skillsDictionary["PenguenMissileBomb"].coolDown));
                break;

            case BulletType.PenguenFrozenFish:
                StartCoroutine(PenguenFrozenFish(playerInput.skillsDictionary["PenguenFrozenFish"].IsActive, playerInput.skillsDictionary["PenguenFrozenFish"].coolDown, playerInput.skillsDictionary["PenguenFrozenFish"].effectDuration));
                break;

            case BulletType.KusCiftYumurta:
                StartCoroutine(KusCiftYumurta(playerInput.skillsDictionary["KusCiftYumurta"].IsActive, playerInput.skillsDictionary["KusCiftYumurta"].coolDown));
                break;

            case BulletType.KusYumurtlama:
                StartCoroutine(KusYumurtlama(playerInput.skillsDictionary["KusYumurtlama"].IsActive, playerInput.skillsDictionary["KusYumurtlama"].coolDown));
                break;

            case BulletType.KusKendiniTopaKoy:
                StartCoroutine(KusKendiniTopaKoy(playerInput.skillsDictionary["KusKendiniTopaKoy"].IsActive, playerInput.skillsDictionary["KusKendiniTopaKoy"].coolDown));
                break;

            case BulletType.KusYumyBomb:
                StartCoroutine(KusYumyBomb(playerInput.skillsDictionary["KusYumyBomb"].IsActive, playerInput.skillsDictionary["KusYumyBomb"].coolDown, playerInput.skillsDictionary["KusYumyBomb"].effectDuration));
                break;

            case BulletType.KusHealtyEgg:
                break;

            case BulletType.KusShotForShot:
                StartCoroutine(KusShotForShot(playerInput.skillsDictionary["KusShotForShot"].IsActive, playerInput.skillsDictionary["KusShotForShot"].coolDown));
                break;

            case BulletType.KusBouncingEgg:
                StartCoroutine(KusBouncingEgg(playerInput.skillsDictionary["KusBouncingEgg"].IsActive, playerInput.skillsDictionary["KusBouncingEgg"].coolDown));
                break;

            case BulletType.OrtakBlock:
                StartCoroutine(OrtakBlock(playerInput.skillsDictionary["OrtakBlock"].IsActive, playerInput.skillsDictionary["OrtakBlock"].coolDown, playerInput.skillsDictionary["OrtakBlock"].effectDuration));
                break;

            case BulletType.OrtakExtraAmmo:
                StartCoroutine(OrtakExtraAmmo(playerInput.skillsDictionary["OrtakExtraAmmo"].IsActive, playerInput.skillsDictionary["OrtakExtraAmmo"].coolDown, playerInput.skillsDictionary["OrtakExtraAmmo"].ammoChange));
                break;

            case BulletType.OrtakStun:
                StartCoroutine(OrtakStun(playerInput.skillsDictionary["OrtakStun"].IsActive, playerInput.skillsDictionary["OrtakStun"].coolDown, playerInput.skillsDictionary["OrtakStun"].effectDuration));
                break;

            case BulletType.OrtakSureUzatici:
                // proLongAmmount is truncated to int, so 5.9 adds 5 seconds to the turn timer.
                SureUzatici((int)playerInput.skillsDictionary["OrtakSureUzatici"].proLongAmmount);
                break;

            case BulletType.OrtakDoubleShot:
                StartCoroutine(OrtakDoubleShot(playerInput.skillsDictionary["OrtakDoubleShot"].IsActive, playerInput.skillsDictionary["OrtakDoubleShot"].coolDown));
                break;

            case BulletType.OrtakCriticalHit:
                break;

            case BulletType.OrtakHeal:
                StartCoroutine(OrtakHeal(playerInput.skillsDictionary["OrtakHeal"].IsActive, playerInput.skillsDictionary["OrtakHeal"].coolDown, playerInput.skillsDictionary["OrtakHeal"].healAmount));
                break;

            case BulletType.OrtakBlind:
                StartCoroutine(OrtakBlind(playerInput.skillsDictionary["OrtakBlind"].IsActive, playerInput.skillsDictionary["OrtakBlind"].coolDown, playerInput.skillsDictionary["OrtakBlind"].effectDuration));
                break;

            case BulletType.OrtakFreeze:
                StartCoroutine(OrtakFreeze(playerInput.skillsDictionary["OrtakFreeze"].IsActive, playerInput.skillsDictionary["OrtakFreeze"].coolDown, playerInput.skillsDictionary["OrtakFreeze"].effectDuration));
                break;

            case BulletType.OrtakUnstoppable:
                StartCoroutine(OrtakUnstoppable(playerInput.skillsDictionary["OrtakUnstoppable"].IsActive, playerInput.skillsDictionary["OrtakUnstoppable"].coolDown));
                break;

            case BulletType.OrtakShield:
                StartCoroutine(OrtakShield(playerInput.skillsDictionary["OrtakShield"].IsActive, playerInput.skillsDictionary["OrtakShield"].coolDown, playerInput.skillsDictionary["OrtakShield"].effectDuration));
                break;

            case BulletType.MonkeyPoisonBomb:
                StartCoroutine(MaymunPoisonBomb(playerInput.skillsDictionary["MonkeyPoisonBomb"].IsActive, playerInput.skillsDictionary["MonkeyPoisonBomb"].coolDown));
                break;

            case BulletType.MonkeyBadGambe:
                StartCoroutine(MonkeyBadGambe(playerInput.skillsDictionary["MonkeyBadGambe"].IsActive, playerInput.skillsDictionary["MonkeyBadGambe"].coolDown));
                break;

            case BulletType.MonkeyGotcha:
                StartCoroutine(MaymunGotcha(playerInput.skillsDictionary["MonkeyGotcha"].IsActive, playerInput.skillsDictionary["MonkeyGotcha"].coolDown, playerInput.skillsDictionary["MonkeyGotcha"].effectDuration));
                break;

            case BulletType.MonkeyCheatingDeath:
                break;

            case BulletType.MonkeyCheapShot:
                StartCoroutine(MaymunCheapShot(playerInput.skillsDictionary["MonkeyCheapShot"].IsActive, playerInput.skillsDictionary["MonkeyCheapShot"].coolDown));
                break;

            case BulletType.MonkeyThief:
                // MonkeyThief also passes LEVEL, which scales the stolen skill's cooldown in
                // MaymunThiefSelectedSkill.
                StartCoroutine(MaymunThief(playerInput.skillsDictionary["MonkeyThief"].IsActive, playerInput.skillsDictionary["MonkeyThief"].coolDown, playerInput.skillsDictionary["MonkeyThief"].LEVEL));
                break;

            case BulletType.MonkeyTrippleShot:
                StartCoroutine(MonkeyTrippleShot(playerInput.skillsDictionary["MonkeyTrippleShot"].IsActive, playerInput.skillsDictionary["MonkeyTrippleShot"].coolDown));
                break;

        }
    }

    //*************************************************************
    //ALL SKILLS
    //*************************************************************
    #region TURTLE SKILLS
    //TURTLE SKILLS
    public IEnumerator TurtleMeditasyon(bool _skillActive, float _effectDuration, float _coolDown)
    {
        // Makes the local player undamageable and heals a quarter of MyHealthOnStart, spread over
        // whole seconds. Each of the (int)_effectDuration ticks adds
        // MyHealthOnStart*0.25/_effectDuration, caps health at MyHealthOnStart, saves, and waits 1
        // second. With 1000 health and 5 seconds, each tick adds 50, 250 in all. With 4.5 seconds
        // only 4 ticks of about 55.6 run, about 222 in all.
        Debug.Log("+++++++++++++++++++++++++++TurtleMeditasyon: isActive:" + _skillActive.ToString() + " -> _effectDuration:" + _effectDuration + " -> _coolDown:" + _coolDown);

        // SKILLACTIVE makes SkillManager refuse presses until the end of this coroutine, which
        // clears it even when the entry is inactive.
        SKILLACTIVE = true;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("TurtleMeditasyon", SKILLACTIVE);
        //is skill active
        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleMeditasyon);

            // Efekt
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Meditation", "1", "anim_turtleMeditasyon_ShieldGreen");
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "13");


            if (PhotonNetwork.isMasterClient)
            {
                // damageable stays false for the whole healing loop and is restored only after the
                // last tick.
                GameManager.Instance.player1.damageable = false;
                for (int i = 0; i < (int)_effectDuration; i++)
                {
                    // The division sits inside the loop, so a duration below 1 runs no ticks and
                    // never divides.
                    GameManager.Instance.player1.currentHealth += (playerManager.MyHealthOnStart * 0.25f / _effectDuration);
                    // The cap means a nearly full player gains only the missing amount: 900 of
                    // 1000 plus 50 gives 950, then 1000, then stays at 1000.
                    if (GameManager.Instance.player1.currentHealth >= playerManager.MyHealthOnStart)
                    {
                        GameManager.Instance.player1.currentHealth = playerManager.MyHealthOnStart;
                    }
                    playerManager.SAVEPLAYERDATA();
                    yield return new WaitForSeconds(1);
                }
                GameManager.Instance.player1.damageable = true;

            }
            else
            {
                GameManager.Instance.player2.damageable = false;
                for (int i = 0; i < (int)_effectDuration; i++)
                {
                    GameManager.Instance.player2.currentHealth += (playerManager.MyHealthOnStart * 0.25f / _effectDuration);
                    if (GameManager.Instance.player2.currentHealth >= playerManager.MyHealthOnStart)
                    {
                        GameManager.Instance.player2.currentHealth = playerManager.MyHealthOnStart;
                    }
                    playerManager.SAVEPLAYERDATA();
                    yield return new WaitForSeconds(1);
                }

                GameManager.Instance.player2.damageable = true;

            }
            // A final save after damageable has been restored, so the save includes the player
            // being damageable again.
            playerManager.SAVEPLAYERDATA();

        }

        SKILLACTIVE = false;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("TurtleMeditasyon", SKILLACTIVE);


    }
    /// <summary>
    /// Punches the opponent and restarts a 20-second button animation on each opponent skill found
    /// in the opponent's skill container, on the opponent's side. For each entry in the opponent's
    /// skillData, every container child whose name contains that SkillName gets one buffered RPC,
    /// so a name that matches two children sends two. The coroutine returns early when this player
    /// is blocked, and it never sets SKILLACTIVE.
    /// </summary>
    public IEnumerator TurtleLittleTurtle(bool _skillActive, float effectDuration, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++TurtleLittleTurtle: effectDuration:" + effectDuration + " -> CoolDown:" + _coolDown);
        //is skill active
        if (_skillActive)
        {
            if (CheckUseSkillForSpecialOpsAndShield())
            {
                yield break;
            }

            //UI messages
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.TurtleLittleTurtle);

            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "6");
            GameObject skillEnemyContainer;
            string[] EnemyAllLocalSkills = null;
            if (PhotonNetwork.isMasterClient)
            {
                // The hit animation runs through the opponent's own PlayerManager photonView, so
                // it plays on the opponent's hero on all clients.
                GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>().photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Damage", "1", "anim_TurtleLittleTurtle_CartoonyPunchHeavy");

                // On the master the opponent is player2, whose buttons live in Skill2Container.
                skillEnemyContainer = GameObject.Find("Skill2Container");
                if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                {
                    EnemyAllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                }

                for (int i = 0; i < EnemyAllLocalSkills.Length; i++)
                {
                    SkillValue currentValue = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]);
                    Debug.Log("*************Enemy Skills ->" + JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName);

                    foreach (Transform skill in skillEnemyContainer.transform)
                    {
                        if (skill.gameObject.name.Contains(JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName))
                        {
                            // The side argument "2" makes the animation apply to player2's buttons
                            // on every client, and AllBuffered replays it for clients that join
                            // later.
                            GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName, "20", "2");
                        }
                    }
                }

            }
            else
            {
                GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerManager>().photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Damage", "1", "anim_TurtleLittleTurtle_CartoonyPunchHeavy");
                skillEnemyContainer = GameObject.Find("Skill1Container");
                if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                {
                    EnemyAllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                }

                for (int i = 0; i < EnemyAllLocalSkills.Length; i++)
                {
                    SkillValue currentValue = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]);
                    Debug.Log("*************Enemy Skills ->" + JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName);

                    foreach (Transform skill in skillEnemyContainer.transform)
                    {
                        if (skill.gameObject.name.Contains(JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName))
                        {
                            // On this side, only container children that carry a Button component
                            // get the animation.
                            if (skill.gameObject.GetComponent<Button>())
                            {
                                GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName, "20", "1");
                            }
                        }
                    }
                }

            }
            yield return new WaitForSeconds(0.001f);
        }
    }
    /// <summary>
    /// Plays the protection animation and waits _effectDuration with SKILLACTIVE set. Then it sets
    /// the local player's reflectionRate to 0, saves, and plays the exit animation. SKILLACTIVE is
    /// cleared at the end even when the entry is inactive.
    /// </summary>
    public IEnumerator TurtleGeriTepme(bool _skillActive, float _effectDuration, float _coolDown)
    {
        SKILLACTIVE = true;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("TurtleGeriTepme", SKILLACTIVE);
        //is skill active
        if (_skillActive)
        {
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "DivineProtection", "1", "anim_TurtleGeriTepme_SimplePortalGreen");
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "22");
            if (PhotonNetwork.isMasterClient)
            {
                playerManager.SAVEPLAYERDATA();
                // The reset waits the full effect duration, so reflectionRate keeps whatever value
                // it holds until then.
                yield return new WaitForSeconds(_effectDuration);

                GameManager.Instance.player1.reflectionRate = 0f;
                playerManager.SAVEPLAYERDATA();

            }
            else
            {
                playerManager.SAVEPLAYERDATA();
                yield return new WaitForSeconds(_effectDuration);

                GameManager.Instance.player2.reflectionRate = 0f;
                playerManager.SAVEPLAYERDATA();
            }

            // The exit animation goes to every client after either branch.
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "DivineProtectionExit", "1", "");
        }

        SKILLACTIVE = false;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("TurtleGeriTepme", SKILLACTIVE);


    }
    /// <summary>
    /// Sets the local player's AvatarMode for effectDuration seconds and saves after raising it and
    /// after lowering it. SKILLACTIVE is not touched, so other skills can be pressed in the
    /// meantime.
    /// </summary>
    public IEnumerator TurtleAvatarMode(bool _skillActive, float effectDuration, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++TurtleAvatarMode: effectDuration:" + effectDuration + " -> CoolDown:" + _coolDown);
        //is skill active
        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleAvatarMode);
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "AvatarMode", "1", "anim_TurtleAvatarMode_Effect16");
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "20");
            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player1.AvatarMode = true;
                playerManager.SAVEPLAYERDATA();
            }
            else
            {
                GameManager.Instance.player2.AvatarMode = true;
                playerManager.SAVEPLAYERDATA();
            }
            yield return new WaitForSeconds(effectDuration);
            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player1.AvatarMode = false;
                playerManager.SAVEPLAYERDATA();
            }
            else
            {
                GameManager.Instance.player2.AvatarMode = false;
                playerManager.SAVEPLAYERDATA();
            }

        }
    }
    /// <summary>
    /// Works like TurtleAvatarMode but on TotemMode. It also sends TotemAnimationObject to all
    /// clients with the local player's x position and effectDuration as strings, so each client
    /// gets the same position and duration.
    /// </summary>
    public IEnumerator TurtleTotem(bool _skillActive, float effectDuration, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++TurtleTotem: effectDuration:" + effectDuration + " -> CoolDown:" + _coolDown);
        // Only the x coordinate is used: from Player1 on the master and from Player2 on the other
        // client.
        float xPos = 0f;
        //is skill active

        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleTotem);
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Totem", "1", "");
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "16");
            if (PhotonNetwork.isMasterClient)
            {
                xPos = GameObject.FindGameObjectWithTag("Player1").transform.position.x;
                GameManager.Instance.player1.TotemMode = true;
                playerManager.SAVEPLAYERDATA();
                GetComponent<PhotonView>().RPC("TotemAnimationObject", PhotonTargets.All, xPos.ToString(), effectDuration.ToString());

            }
            else
            {
                xPos = GameObject.FindGameObjectWithTag("Player2").transform.position.x;
                GameManager.Instance.player2.TotemMode = true;
                playerManager.SAVEPLAYERDATA();
                GetComponent<PhotonView>().RPC("TotemAnimationObject", PhotonTargets.All, xPos.ToString(), effectDuration.ToString());
            }

            yield return new WaitForSeconds(effectDuration);
            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player1.TotemMode = false;
                playerManager.SAVEPLAYERDATA();
            }
            else
            {
                GameManager.Instance.player2.TotemMode = false;
                playerManager.SAVEPLAYERDATA();
            }

        }

    }
    /// <summary>
    /// First press, while TurtleAnchientWisdomFLAG is false: shows the icon of UsedlastSkillInGame
    /// on this button, raises the flag, and stores that skill's SkillValue from whichever player
    /// used it. Second press: sets SKILLACTIVE and hands over to TurtleAnchientWisdomActive, which
    /// replays the stored skill. SkillManager starts no cooldown for this skill, and
    /// SetLastSkillName never records it, so it cannot copy itself.
    /// </summary>
    public IEnumerator TurtleAnchientWisdom(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++TurtleAnchientWisdom: CoolDown:" + _coolDown);

        // The flag is tested before _skillActive, so the second press replays the copy regardless
        // of the entry's IsActive.
        if (TurtleAnchientWisdomFLAG)
        {

            SKILLACTIVE = true;
            playerManager.DeactiveSkillCardWhenSKILLACTIVE("TurtleAnchientWisdom", SKILLACTIVE);

            Debug.Log("*****************KULLANILDI -> MaymunThiefSetSkillControl2:");
            TurtleAnchientWisdomCopySkillFLAG = true;
            StartCoroutine(TurtleAnchientWisdomActive(_coolDown));
            yield break;

        }
        if (_skillActive)
        {
            // Stops with a message when the recorded name is null or empty.
            if (string.IsNullOrEmpty(UsedlastSkillInGame))
            {
                Debug.Log("*******************TurtleAnchientWisdom BU SKILLI KULLANMAZSIN. CUNKU HIC SKILL KULLANILMAMIS");
                SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleAnchientWisdomNOSKILLYET);

                yield break;
            }

            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleAnchientWisdom);

            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "AnchientWisdom", "1", "anim_TurtleAnchientWisdom_BasicZoneGreen");
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "21");

            // Raised before the entry lookup below. If no entry matches, the next press still
            // takes the replay path, where TurtleAnchientWisdomActive finds a null value, logs,
            // and resets.
            TurtleAnchientWisdomFLAG = true;

            GameObject skillContainer;
            // The owner of the last skill decides which container supplies the icon: "2" uses
            // Skill2Container, any other value uses Skill1Container.
            if (UsedlastSkillInGameWhoIs.Contains("2"))
            {
                skillContainer = GameObject.Find("Skill2Container");
            }
            else
            {
                skillContainer = GameObject.Find("Skill1Container");
            }

            foreach (Transform skill in skillContainer.transform)
            {
                if (skill.gameObject.name.Contains(UsedlastSkillInGame))
                {
                    // Copies the sprite at child path 0/0/1/0 of the matching skill button onto
                    // the same path of this button. TurtleAnchientWisdomActive later restores it
                    // from path 0/0/0/0, so both buttons need that hierarchy.
                    playerInput.TurtleAnchientWisdom.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = skill.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().sprite;

                }

            }


            string[] AllLocalSkills = null;
            string[] AllEnemySkills = null;

            //1.master clientsa
            if (PhotonNetwork.isMasterClient)
            {
                // Both lists are read because the copied skill may belong to either player.
                if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                {
                    AllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                }

                if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                {
                    AllEnemySkills = GameManager.Instance.player2.skillData.Split(';');
                }


            }
            else//2.master client degilsa
            {
                if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                {
                    AllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                }

                if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                {
                    AllEnemySkills = GameManager.Instance.player1.skillData.Split(';');
                }
            }

            // Walks the local entries until it finds this player's own TurtleAnchientWisdom entry,
            // then searches the list of whoever used the last skill. On the master, "1" means the
            // local list and "2" the opponent's; on the other client the mapping is reversed. Each
            // entry whose name contains UsedlastSkillInGame overwrites the stored pair, so the
            // last match wins.
            for (int i = 0; i < AllLocalSkills.Length; i++)
            {
                SkillValue currentValue = JsonUtility.FromJson<SkillValue>(AllLocalSkills[i]);

                //1.Turtleanchientwiski skilli buluyorum
                if (currentValue.SkillName.Contains("TurtleAnchientWisdom"))
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        if (UsedlastSkillInGameWhoIs.Contains("1"))
                        {
                            for (int j = 0; j < AllLocalSkills.Length; j++)
                            {
                                SkillValue currentValue1 = JsonUtility.FromJson<SkillValue>(AllLocalSkills[j]);
                                if (currentValue1.SkillName.Contains(UsedlastSkillInGame))
                                {
                                    TurtleAnchientWisdomSKILLDEFAULTVALUE = currentValue;
                                    TurtleAnchientWisdomSKILLVALUE = currentValue1;

                                    Debug.Log("*****************value:" + currentValue.SkillName);
                                    // Reassigning currentValue only changes what the next log line
                                    // prints; the stored fields already hold both entries.
                                    currentValue = currentValue1;
                                    Debug.Log("*****************value:" + currentValue.SkillName);

                                }
                            }
                        }
                        else if (UsedlastSkillInGameWhoIs.Contains("2"))
                        {
                            for (int j = 0; j < AllEnemySkills.Length; j++)
                            {
                                SkillValue currentValue1 = JsonUtility.FromJson<SkillValue>(AllEnemySkills[j]);
                                if (currentValue1.SkillName.Contains(UsedlastSkillInGame))
                                {
                                    TurtleAnchientWisdomSKILLDEFAULTVALUE = currentValue;
                                    TurtleAnchientWisdomSKILLVALUE = currentValue1;
                                    Debug.Log("*****************value:" + currentValue.SkillName);
                                    currentValue = currentValue1;
                                    Debug.Log("*****************value:" + currentValue.SkillName);
                                }
                            }
                        }


                    }
                    else
                    {
                        if (UsedlastSkillInGameWhoIs.Contains("2"))
                        {
                            for (int j = 0; j < AllLocalSkills.Length; j++)
                            {
                                SkillValue currentValue1 = JsonUtility.FromJson<SkillValue>(AllLocalSkills[j]);
                                if (currentValue1.SkillName.Contains(UsedlastSkillInGame))
                                {
                                    TurtleAnchientWisdomSKILLDEFAULTVALUE = currentValue;
                                    TurtleAnchientWisdomSKILLVALUE = currentValue1;
                                    Debug.Log("*****************value:" + currentValue.SkillName);
                                    currentValue = currentValue1;
                                    Debug.Log("*****************value:" + currentValue.SkillName);
                                }
                            }
                        }
                        else if (UsedlastSkillInGameWhoIs.Contains("1"))
                        {
                            for (int j = 0; j < AllEnemySkills.Length; j++)
                            {
                                SkillValue currentValue1 = JsonUtility.FromJson<SkillValue>(AllEnemySkills[j]);
                                if (currentValue1.SkillName.Contains(UsedlastSkillInGame))
                                {
                                    TurtleAnchientWisdomSKILLDEFAULTVALUE = currentValue;
                                    TurtleAnchientWisdomSKILLVALUE = currentValue1;
                                    Debug.Log("*****************value:" + currentValue.SkillName);
                                    currentValue = currentValue1;
                                    Debug.Log("*****************value:" + currentValue.SkillName);
                                }
                            }
                        }


                    }
                }

            }
        }

        yield return new WaitForSeconds(0.001f);
    }

    /// <summary>
    /// Records a skill as the last one used, for TurtleAnchientWisdom to copy. TurtleAnchientWisdom
    /// itself and any skill whose rarity contains "legendary" are never recorded. The name must be
    /// a key of skillsDictionary, because its rarity is read from there.
    /// </summary>
    public void SetLastSkillName(string _skillName)
    {
        if (!_skillName.Contains("TurtleAnchientWisdom") && !playerInput.skillsDictionary[_skillName].rarity.Contains("legendary"))
        {
            if (PhotonNetwork.isMasterClient)
            {
                PlayerManager enemyManager = GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>();

                // The local call updates this instance at once, without waiting for the network.
                UsedLastSKILL(_skillName, "1");
                // A copy that is not the local player's own records the skill locally but sends
                // nothing, so only the owner broadcasts.
                if (!GetComponent<PhotonView>().isMine)
                    return;
                // Sent on the opponent's object to the other clients, buffered, so the opponent's
                // instance on its own client records the same name and side.
                enemyManager.photonView.RPC("UsedLastSKILL", PhotonTargets.OthersBuffered, _skillName, "1");
            }
            else
            {
                PlayerManager enemyManager = GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerManager>();

                UsedLastSKILL(_skillName, "2");
                if (!GetComponent<PhotonView>().isMine)
                    return;
                enemyManager.photonView.RPC("UsedLastSKILL", PhotonTargets.OthersBuffered, _skillName, "2");
            }
        }
    }
    /// <summary>
    /// RPC target: overwrites both last-skill fields on the receiving instance.
    /// </summary>
    [PunRPC]
    public void UsedLastSKILL(string _lastSkill, string _whoIs)
    {
        UsedlastSkillInGame = _lastSkill;
        UsedlastSkillInGameWhoIs = _whoIs;
    }

    /// <summary>
    /// Second half of TurtleAnchientWisdom. It replays the stored copy through
    /// MaymunThiefSetSkillControl and clears it. It then starts the "AnchientWisdom" button
    /// animation for this skill's own cooldown, locally and on the other clients. Finally it lowers
    /// TurtleAnchientWisdomFLAG so the next press copies again, restores the icon, and clears
    /// SKILLACTIVE. StartCoroutine runs the copied coroutine up to its first yield before the lines
    /// that follow it here.
    /// </summary>
    public IEnumerator TurtleAnchientWisdomActive(float _cooldown)
    {
        if (TurtleAnchientWisdomSKILLVALUE != null)
        {

            MaymunThiefSetSkillControl(TurtleAnchientWisdomSKILLVALUE.SkillName, TurtleAnchientWisdomSKILLVALUE);
            Debug.Log("MaymunThiefSetSkillControl -> 12212 Degiskeni KULLANILDI:");
        }
        else
        {
            Debug.Log("MaymunThiefSetSkillControl Degiskeni YOK: ---> ERRORRRRRR");

        }

        // Cleared right after the replay starts, so a later second press without a new copy takes
        // the logging branch above.
        TurtleAnchientWisdomSKILLVALUE = null;
        Debug.Log("*****************KULLANILDI -> MaymunThiefSetSkillControl:");

        //2 kez kullanabilmesini kisitlamak icin
        if (PhotonNetwork.isMasterClient)
        {
            // The cooldown value is the TurtleAnchientWisdom entry's own coolDown, passed in by
            // SkillManager, not the copied skill's coolDown.
            playerManager.StartSkillButtonAnim("AnchientWisdom", _cooldown.ToString(), "1");
            GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.OthersBuffered, "AnchientWisdom", _cooldown.ToString(), "1");
        }
        else
        {
            playerManager.StartSkillButtonAnim("AnchientWisdom", _cooldown.ToString(), "2");
            GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.OthersBuffered, "AnchientWisdom", _cooldown.ToString(), "2");
        }
        TurtleAnchientWisdomFLAG = false;

        // Puts the sprite from path 0/0/0/0 back on path 0/0/1/0, undoing the icon swap done on
        // the first press.
        playerInput.TurtleAnchientWisdom.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = playerInput.TurtleAnchientWisdom.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().sprite;

        SKILLACTIVE = false;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("TurtleAnchientWisdom", SKILLACTIVE);
        yield return new WaitForSeconds(0.001f);
        // Lowered only after a 0.001-second wait, so it stays true through the frame in which the
        // copied skill started.
        TurtleAnchientWisdomCopySkillFLAG = false;
    }


    #endregion
    #region PENGUEN SKILLS
    //PENGUEN SKILLS
    public IEnumerator PenguenKokmusBalik(bool _skillActive, float _effectDuration, float _coolDown)
    {
        // Reverses the opponent's movement for _effectDuration seconds. reversedMove is set on the
        // opponent's record and saved, then cleared and saved again after the wait. The coroutine
        // returns early when this player is blocked.
        Debug.Log("+++++++++++++++++++++++++++PenguenKokmusBalik: effectDuration:" + _effectDuration + " -> CoolDown:" + _coolDown);

        if (_skillActive)
        {

            if (CheckUseSkillForSpecialOpsAndShield())
            {
                yield break;
            }

            //UI messages
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenKokmusBalik);

            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "26");

            if (PhotonNetwork.isMasterClient)
            {
                GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>().photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Damage", "1", "anim_PenguenKokmusBalik_MagicEnchantGreen");

                GameManager.Instance.player2.reversedMove = true;
                // In this class, calls to SAVEPLAYERDATA that follow a change to the opponent's
                // record pass false, and those that follow a change to the local record pass true
                // or nothing.
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player2.reversedMove = false;
                playerManager.SAVEPLAYERDATA(false);
            }
            else
            {
                GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerManager>().photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Damage", "1", "anim_PenguenKokmusBalik_MagicEnchantGreen");

                GameManager.Instance.player1.reversedMove = true;
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player1.reversedMove = false;
                playerManager.SAVEPLAYERDATA(false);
            }




        }
    }
    /// <summary>
    /// Plays the shark animation, waits 2 seconds, and only then checks for a block, so a block
    /// that starts or ends during those 2 seconds decides the outcome. The opponent then loses
    /// (int)(ammo*0.3): 25 ammo loses 7 and keeps 18, while 3 ammo loses 0.
    /// </summary>
    public IEnumerator PenguenKopekbaligi(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++PenguenKopekbaligi: _coolDown:" + _coolDown);

        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenKopekbaligi);
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "7");
            float _checkSkillTime = 2f;
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "PenguenKopekbaligi", "1", "anim_Shark");
            yield return new WaitForSeconds(_checkSkillTime);
            

            if (CheckUseSkillForSpecialOpsAndShield())
            {
                yield break;
            }

            if (PhotonNetwork.isMasterClient)
            {
                // The message text is computed from the ammo before the subtraction, so it shows
                // the amount actually removed.
                SetSkillBulletUIMessageForInGame(false, "-" + ((int)(GameManager.Instance.player2.ammo * 0.3f)).ToString());
                GameManager.Instance.player2.ammo -= ((int)(GameManager.Instance.player2.ammo * 0.3f));
            }
            else
            {
                SetSkillBulletUIMessageForInGame(false, "-" + ((int)(GameManager.Instance.player1.ammo * 0.3f)).ToString());
                GameManager.Instance.player1.ammo -= ((int)(GameManager.Instance.player1.ammo * 0.3f));
            }
            playerManager.SAVEPLAYERDATA(false);
        }
    }
    /// <summary>
    /// Blocks the opponent's offensive skills. It sets the opponent's specialOpsActive, saves it,
    /// and sends HowManyUsedSkill on the opponent's object to the other clients, so the block check
    /// there counts attempts and lifts the block at EnemyUsedPenguenSpecialOpsMaxSkillBlockNumber.
    /// After _coolDown seconds, this instance resets its own counter and flag, whether or not the
    /// entry was active.
    /// </summary>
    public IEnumerator PenguenSpecialOps(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++PenguenSpecialOps: CoolDown:" + _coolDown);
        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenSpecialOps);
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "27");
            // efekt
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Idle", "1", "anim_PenguenSpecialOps_Effect5");


            string[] EnemyAllLocalSkills = null;
            GameObject enemyManager = null;
            if (PhotonNetwork.isMasterClient)
            {
                // The opponent object is found by tag, so the scene must contain exactly one
                // object tagged Player2 for this call to pick the right one.
                enemyManager = GameObject.FindGameObjectWithTag("Player2");
                

                if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                {
                    EnemyAllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                }
            }
            else
            {
                enemyManager = GameObject.FindGameObjectWithTag("Player1");
                if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                {
                    EnemyAllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                }
            }

                
            if (PhotonNetwork.isMasterClient)
            {
                // Writes the opponent's skillData back as the same ';' separated list.
                GameManager.Instance.player2.skillData = string.Join(";", EnemyAllLocalSkills ?? new string[0]);
                // This flag on the opponent's record is what CheckUseSkillForSpecialOpsAndShield
                // tests when the opponent uses an offensive skill.
                GameManager.Instance.player2.specialOpsActive = true;
            }
            else
            {
                GameManager.Instance.player1.skillData = string.Join(";", EnemyAllLocalSkills ?? new string[0]);
                GameManager.Instance.player1.specialOpsActive = true;
            }

            playerManager.SAVEPLAYERDATA(false);

            // OthersBuffered: the copy of the opponent object on this client does not receive the
            // call, while clients that join later do.
            enemyManager.GetComponent<PhotonView>().RPC("HowManyUsedSkill", PhotonTargets.OthersBuffered);
        }

        // The wait runs even for an inactive entry, so the reset below always comes _coolDown
        // seconds after the press.
        yield return new WaitForSeconds(_coolDown);

        EnemyUsedPenguenSpecialOps = false;
        EnemyUsedPenguenSpecialOpsCount = 0;
    }
    /// <summary>
    /// Runs on the instance of the player hit by PenguenSpecialOps. It marks the block as the
    /// counted kind, as opposed to an OrtakShield block.
    /// </summary>
    [PunRPC]
    public void HowManyUsedSkill()
    {
        EnemyUsedPenguenSpecialOps = true;
    }
    /// <summary>
    /// Counting variant of the block check; it returns false when no PenguenSpecialOps block is
    /// marked. Otherwise the counter goes up. Below the limit, the method shakes the opponent's
    /// PenguenSpecialOps button and shows the message. At the limit, it clears the mark, rewrites
    /// this player's skillData with IsActive set to true on every entry, clears specialOpsActive,
    /// saves, and removes the opponent's effect. Both outcomes return true, so the attempt that
    /// lifts the block is still refused.
    /// </summary>
    public bool CheckPenguenSpecialOps()
    {
        if (EnemyUsedPenguenSpecialOps)
        {
            EnemyUsedPenguenSpecialOpsCount++;
            //unactive enemy skills
            if (EnemyUsedPenguenSpecialOpsCount >= EnemyUsedPenguenSpecialOpsMaxSkillBlockNumber)
            {
                EnemyUsedPenguenSpecialOps = false;
                EnemyUsedPenguenSpecialOpsCount = 0;

                string[] EnemyAllLocalSkills = null;
                GameObject enemyManager = null;
                // On the master the opponent object is Player2, but the entries rewritten are
                // player1's own, because the blocked player is the one calling this.
                if (PhotonNetwork.isMasterClient)
                {
                    enemyManager = GameObject.FindGameObjectWithTag("Player2");

                    if (!String.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                    {
                        EnemyAllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                    }
                }
                else
                {
                    enemyManager = GameObject.FindGameObjectWithTag("Player1");

                    if (!String.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                    {
                        EnemyAllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                    }
                }

                //tum skilleri ac
                for (int i = 0; i < EnemyAllLocalSkills.Length; i++)
                {
                    // Each entry is parsed into a SkillValue, IsActive is set, and the entry is
                    // written back into the array.
                    SkillValue currentValue = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]);

                    currentValue.IsActive = true;
                    EnemyAllLocalSkills[i] = JsonUtility.ToJson(currentValue);
                }

                if (PhotonNetwork.isMasterClient)
                {
                    // The rewritten entries replace the whole skillData string, so every skill of
                    // the blocked player is marked active again in one step.
                    GameManager.Instance.player1.skillData = string.Join(";", EnemyAllLocalSkills);
                    GameManager.Instance.player1.specialOpsActive = false;
                }
                else
                {
                    GameManager.Instance.player2.skillData = string.Join(";", EnemyAllLocalSkills);
                    GameManager.Instance.player2.specialOpsActive = false;
                }
                // Saved with true because the change is to the local player's own record.
                playerManager.SAVEPLAYERDATA(true);

                // The effect, named anim_PenguenSpecialOps_Effect5, sits under the opponent's
                // hero, where PenguenSpecialOps played it, so the removal is sent on the
                // opponent's object to all clients.
                enemyManager.GetComponent<PhotonView>().RPC("DestroySpecialOpsMaterial", PhotonTargets.All);

                return true;

            }


                if (PhotonNetwork.isMasterClient)
                {
                    // The side is "2" on the master and "1" on the other client, because the
                    // shaken PenguenSpecialOps button belongs to the opponent.
                    playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "2");
                    SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                }
                else
                {
                    playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "1");
                    SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                }

            return true;
        }

        return false;

    }

    /// <summary>
    /// Gate that offensive skills call before they act; true means the skill must stop. It tests
    /// the caller's own specialOpsActive. When the PenguenSpecialOps mark is set, attempts are
    /// counted as in CheckPenguenSpecialOps, and at the limit the same entries are written back to
    /// skillData. Without the mark, the block comes from the opponent's OrtakShield: the
    /// OrtakShield message is shown and nothing is counted until that shield's duration ends.
    /// Either way the opponent's PenguenSpecialOps button shakes.
    /// </summary>
    public bool CheckUseSkillForSpecialOpsAndShield()
    {
        if (PhotonNetwork.isMasterClient)
        {
            //special ops active mi, ilk mi
            if (GameManager.Instance.player1.specialOpsActive)
            {
                
                // Example with a limit of 2: the first blocked attempt makes the count 1 and only
                // shakes the button; the second makes it 2, lifts the block and still returns
                // true; a third attempt passes.
                if (EnemyUsedPenguenSpecialOps)
                {
                    EnemyUsedPenguenSpecialOpsCount++;
                    //unactive enemy skills
                    if (EnemyUsedPenguenSpecialOpsCount >= EnemyUsedPenguenSpecialOpsMaxSkillBlockNumber)
                    {
                        EnemyUsedPenguenSpecialOps = false;
                        EnemyUsedPenguenSpecialOpsCount = 0;
                        string[] EnemyAllLocalSkills = null;
                        GameObject enemyManager = null;
                        if (PhotonNetwork.isMasterClient)
                        {
                            enemyManager = GameObject.FindGameObjectWithTag("Player2");
                            
                            if (!String.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                            {
                                EnemyAllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                            }
                        }
                        else
                        {
                            enemyManager = GameObject.FindGameObjectWithTag("Player1");

                            if (!String.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                            {
                                EnemyAllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                            }
                        }

                        //tum skilleri ac
                        if (PhotonNetwork.isMasterClient)
                        {
                            // The entries are joined back unchanged, and a missing list becomes an
                            // empty string.
                            GameManager.Instance.player1.skillData = string.Join(";", EnemyAllLocalSkills ?? new string[0]);
                            GameManager.Instance.player1.specialOpsActive = false;
                        }
                        else
                        {
                            GameManager.Instance.player2.skillData = string.Join(";", EnemyAllLocalSkills ?? new string[0]);
                            GameManager.Instance.player2.specialOpsActive = false;
                        }
                        playerManager.SAVEPLAYERDATA(true);


                        // Removes the opponent's PenguenSpecialOps effect on all clients once the
                        // block lifts.
                        enemyManager.GetComponent<PhotonView>().RPC("DestroySpecialOpsMaterial", PhotonTargets.All);
                        if (PhotonNetwork.isMasterClient)
                        {
                            playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "2");
                            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                        }
                        else
                        {
                            playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "1");
                            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                        }

                        return true;
                    }

                    if (PhotonNetwork.isMasterClient)
                    {
                        playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "2");
                        SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                    }
                    else
                    {
                        playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "1");
                        SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                    }
                    return true;
                }
                // Reached when specialOpsActive is on without a PenguenSpecialOps mark, which is
                // how the opponent's OrtakShield blocks.
                if (PhotonNetwork.isMasterClient)
                {
                    playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "2");
                    SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakShield);
                }
                else
                {
                    playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "1");
                    SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakShield);
                }
                return true;
            }
            // On the master only player1's flag is checked, so the method returns here without
            // looking at player2.
            return false;
        }
        //special ops active mi, 2.si mi
        if (GameManager.Instance.player2.specialOpsActive)
        {
            // Non-master path: the same logic, applied to player2's flag.
            if (EnemyUsedPenguenSpecialOps)
            {
                EnemyUsedPenguenSpecialOpsCount++;
                //unactive enemy skills
                if (EnemyUsedPenguenSpecialOpsCount >= EnemyUsedPenguenSpecialOpsMaxSkillBlockNumber)
                {
                    EnemyUsedPenguenSpecialOps = false;
                    EnemyUsedPenguenSpecialOpsCount = 0;
                    string[] EnemyAllLocalSkills = null;
                    GameObject enemyManager = null;
                    if (PhotonNetwork.isMasterClient)
                    {

                        enemyManager = GameObject.FindGameObjectWithTag("Player2");

                        if (!String.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                        {
                            EnemyAllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                        }
                    }
                    else
                    {
                        enemyManager = GameObject.FindGameObjectWithTag("Player1");

                        if (!String.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                        {
                            EnemyAllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                        }
                    }

                    //tum skilleri ac
                    if (PhotonNetwork.isMasterClient)
                    {
                        GameManager.Instance.player1.skillData = string.Join(";", EnemyAllLocalSkills ?? new string[0]);
                        GameManager.Instance.player1.specialOpsActive = false;
                    }
                    else
                    {
                        GameManager.Instance.player2.skillData = string.Join(";", EnemyAllLocalSkills ?? new string[0]);
                        GameManager.Instance.player2.specialOpsActive = false;
                    }
                    playerManager.SAVEPLAYERDATA(true);

                    enemyManager.GetComponent<PhotonView>().RPC("DestroySpecialOpsMaterial", PhotonTargets.All);
                    if (PhotonNetwork.isMasterClient)
                    {
                        playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "2");
                        SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                    }
                    else
                    {
                        playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "1");
                        SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                    }

                    return true;
                }

                if (PhotonNetwork.isMasterClient)
                {
                    playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "2");
                    SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                }
                else
                {
                    playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "1");
                    SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSpecialOps);
                }

                return true;
            }
            if (PhotonNetwork.isMasterClient)
            {
                playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "2");
                SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakShield);
            }
            else
            {
                playerManager.photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "PenguenSpecialOps", "1");
                SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakShield);
            }
            return true;
        }
        return false;
        
    }

    /// <summary>
    /// Destroys each child under this object's child 1 / child 0 whose name contains the
    /// PenguenSpecialOps effect name. Unity defers Destroy to the end of the frame, so removing
    /// objects while looping over the transform does not disturb the loop.
    /// </summary>
    [PunRPC]
    public void DestroySpecialOpsMaterial()
    {
        foreach (Transform effect in gameObject.transform.GetChild(1).transform.GetChild(0).gameObject.transform)
        {
            if (effect.gameObject.name.Contains("anim_PenguenSpecialOps_Effect5"))
            {
                Destroy(effect.gameObject);
            }
        }
    }

    /// <summary>
    /// Lets this player pick one opponent skill button and put it on cooldown. SKILLACTIVE is set
    /// for the whole run and cleared on the blocked, inactive and normal exits. The skill LEVEL
    /// opens rarities: above 9 allows rare, veryrare and legendary; 7 to 9 allows rare and
    /// veryrare; 4 to 6 allows rare only; 3 or less allows common only. After _effectDuration,
    /// every button in that container is disabled again, whether or not one was chosen.
    /// </summary>
    public IEnumerator PenguenSnipe(bool _skillActive, float _effectDuration, int _skillLevel)
    {
        Debug.Log("+++++++++++++++++++++++++++PenguenSnipe: effectDuration:" + _effectDuration + " -> _skillLevel:" + _skillLevel);
        SKILLACTIVE = true;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("PenguenSnipe", SKILLACTIVE);
        if (_skillActive)
        {

            if (CheckUseSkillForSpecialOpsAndShield())
            {
                SKILLACTIVE = false;
                playerManager.DeactiveSkillCardWhenSKILLACTIVE("PenguenSnipe", SKILLACTIVE);
                yield break;
            }
            //UI messages
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenSnipe);
            string[] EnemyAllLocalSkills = null;
            bool allowRare = false, allowVeryRare = false, allowLegendary = false;

            // Example: LEVEL 8 sets allowRare and allowVeryRare, so a "legendary" skill stays
            // locked; LEVEL 3 leaves all three flags false.
            if (_skillLevel > 9)
            {
                allowRare = true;
                allowVeryRare = true;
                allowLegendary = true;
            }
            else if (_skillLevel <= 9 && _skillLevel > 6)
            {
                allowRare = true;
                allowVeryRare = true;
            }
            else if (_skillLevel <= 6 && _skillLevel > 3)
            {
                allowRare = true;
            }
            GameObject skillContainer;

            // On the master the target is player2's Skill2Container; on the other client it is
            // player1's Skill1Container.
            if (PhotonNetwork.isMasterClient)
            {
                GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>().photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Damage", "1", "anim_PenguenSnipe_StarExplosionBlue");


                skillContainer = GameObject.Find("Skill2Container");
                
                if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                {
                    EnemyAllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                }


            }
            else
            {
                GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerManager>().photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Damage", "1", "anim_PenguenSnipe_StarExplosionBlue");


                skillContainer = GameObject.Find("Skill1Container");

                if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                {
                    EnemyAllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                }

            }
            // If the opponent has no skillData, the array stays null and the loop throws. The
            // catch logs it, and the wait and button reset below still run.
            try
            {
                for (int i = 0; i < EnemyAllLocalSkills.Length; i++)
                {
                    SkillValue currentValue = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]);
                    Debug.Log("*************Enemy Skills ->" + JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName);

                    foreach (Transform skill in skillContainer.transform)
                    {
                        if (skill.gameObject.name.Contains(JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName))
                        {
                            // The nested tests keep the button when rarity contains "common",
                            // equals "rare" with allowRare, contains "veryrare" with
                            // allowVeryRare, or contains "legendary" with allowLegendary. Anything
                            // else reaches continue, and that child is skipped. At LEVEL 5, a
                            // "veryrare" entry fails the rare test and, with allowVeryRare false,
                            // the tests after it too, so it is skipped.
                            if (!JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).rarity.Contains("common"))
                            {
                                if (!(allowRare ? JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).rarity == "rare" : JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).rarity.Contains("common")))
                                {
                                    if (!(allowVeryRare ? JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).rarity.Contains("veryrare") : JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).rarity.Contains("common")))
                                    {
                                        if (!(allowLegendary ? JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).rarity.Contains("legendary") : JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).rarity.Contains("common"))) continue;
                                    }
                                }
                            }


                            if (skill.gameObject.GetComponent<Button>())
                            {
                                skill.gameObject.GetComponent<Button>().interactable = true;
                                // Listeners are removed before one is added, so earlier uses of
                                // Snipe or MonkeyThief on these buttons do not stack handlers.
                                skill.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                                // Copied into locals declared inside the loop, so each listener
                                // captures its own name and cooldown rather than the values of the
                                // last iteration.
                                string _skillName = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName;
                                string _skillTime = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).coolDown.ToString();

                                skill.gameObject.GetComponent<Button>().onClick.AddListener(() =>
                                {
                                    PenguenSnipeSelectedSkill(_skillName, _skillTime);
                                });
                            }
                        }
                    }
                }
            }
            catch(System.Exception e)
            {
                Debug.Log("PenguenSnipe EROORRRRR->"+e);
            }
            yield return new WaitForSeconds(_effectDuration);
            // Runs after the wait whether or not a button was clicked, so an unused snipe simply
            // expires.
            foreach (Transform skill in skillContainer.transform)
            {
                if (skill.gameObject.GetComponent<Button>())
                {
                    skill.gameObject.GetComponent<Button>().interactable = false;
                    skill.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                }
            }

            SKILLACTIVE = false;
            playerManager.DeactiveSkillCardWhenSKILLACTIVE("PenguenSnipe", SKILLACTIVE);
        }
        else
        {
            SKILLACTIVE = false;
            playerManager.DeactiveSkillCardWhenSKILLACTIVE("PenguenSnipe", SKILLACTIVE);
        }



    }
    /// <summary>
    /// Click handler for a sniped button. It disables the Snipe button and starts the chosen
    /// opponent skill's button animation for that skill's own cooldown on the opponent's side. It
    /// then disables and unwires every button in the opponent container, starts the PenguenSnipe
    /// animation on this side, and clears SKILLACTIVE. The PenguenSnipe coroutine is still waiting,
    /// and it clears SKILLACTIVE and the buttons again when its wait ends.
    /// </summary>
    public void PenguenSnipeSelectedSkill(string _skillName,string _time)
    {
        playerInput.penguenSnipeButton.GetComponent<Button>().interactable = false;


        GameObject skillContainer;

        string _isWhoMaster = null;
        string whoIsFinished = null;

        Debug.Log("***************PenguenSnipeSelectedSkill");
        if (PhotonNetwork.isMasterClient)
        {
            skillContainer = GameObject.Find("Skill2Container");
            _isWhoMaster = "2";
            whoIsFinished = "1";

        }
        else
        {
            skillContainer = GameObject.Find("Skill1Container");
            _isWhoMaster = "1";
            whoIsFinished = "2";
        }

        // _isWhoMaster names the opponent's side: "2" on the master and "1" on the other client.
        GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, _skillName, _time, _isWhoMaster);

        foreach (Transform skill in skillContainer.transform)
        {
            if (skill.gameObject.GetComponent<Button>())
            {
                skill.gameObject.GetComponent<Button>().interactable = false;
                skill.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }

        // The chosen opponent skill's cooldown string is reused as the time for this player's own
        // PenguenSnipe button.
        GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "PenguenSnipe", _time,
                    whoIsFinished);

        SKILLACTIVE = false;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("PenguenSnipe", SKILLACTIVE);
    }
    /// <summary>
    /// Starts GameManager.SetSliders with 100 and "Size", shows the message, and raises
    /// PenguenDeathShotFLAG. It starts no cooldown and is absent from the last-skill exclusions, so
    /// it can still be copied by TurtleAnchientWisdom.
    /// </summary>
    public IEnumerator PenguenDeathShot(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++PenguenDeathShot: _coolDown:" + _coolDown);

        if (_skillActive)
        {
            StartCoroutine(GameManager.Instance.SetSliders(100, "Size"));
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenDeathShot);
            PenguenDeathShotFLAG = true;

        }
        yield return new WaitForSeconds(0.001f);

    }
    /// <summary>
    /// Drops a projectile over the opponent. It reads the opponent's x position and spawns the
    /// projectile with PenguenMissileBombCreateBULLET, both locally and through a buffered RPC to
    /// the other clients, so each client simulates its own copy from the same x.
    /// </summary>
    public IEnumerator PenguenMissileBomb(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++PenguenMissileBomb: _coolDown:" + _coolDown);

        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.PenguenMissileBomb);
            float _xPos = 0f;
            if (PhotonNetwork.isMasterClient)
            {
                _xPos = GameObject.FindGameObjectWithTag("Player2").transform.position.x;

            }
            else
            {
                _xPos = GameObject.FindGameObjectWithTag("Player1").transform.position.x;
            }

            PenguenMissileBombCreateBULLET("bullet_FireballMissileBlue_penguin", _xPos.ToString());
            GetComponent<PhotonView>().RPC("PenguenMissileBombCreateBULLET", PhotonTargets.OthersBuffered, "bullet_FireballMissileBlue_penguin", _xPos.ToString());
        }

        yield return new WaitForSeconds(0.001f);

    }
    /// <summary>
    /// Loads the named prefab from Resources and spawns it at (x, 60, 0) with no rotation and scale
    /// 6.5. Its velocity is 70 along its negative up axis, which with zero rotation points straight
    /// down. The x arrives as a string and is read back with float.Parse.
    /// </summary>
    [PunRPC]
    public void PenguenMissileBombCreateBULLET(string _bulletName, string _xPos)
    {
        float _xPos1 = float.Parse(_xPos);
        GameObject bullet = Instantiate(Resources.Load(_bulletName), new Vector3(_xPos1, 60, 0f), Quaternion.Euler(0f, 0f, 0f)) as GameObject;
        bullet.transform.localScale = new Vector3(6.5f, 6.5f, 6.5f);
        bullet.GetComponent<Rigidbody>().velocity = -bullet.transform.up * 70f;
        StartCoroutine(bullet.GetComponent<BulletManager>().defaul_bullet_damage_set(3,5, "0"));
    }
    /// <summary>
    /// Stuns the opponent for _effectDuration seconds. stunned is set and abletoSkill is cleared on
    /// the opponent's record, which SkillManager checks before running any skill; after the wait
    /// both are restored and saved. The coroutine returns early when this player is blocked.
    /// </summary>
    public IEnumerator PenguenFrozenFish(bool _skillActive, float _coolDown, float _effectDuration)
    {
        Debug.Log("+++++++++++++++++++++++++++PenguenFrozenFish: _skillActive:"+_skillActive+"-> _coolDown:" + _coolDown + "_effectDuration:" + _effectDuration);

        if (_skillActive)
        {

            if (CheckUseSkillForSpecialOpsAndShield())
            {
                yield break;
            }

            //UI messages
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.PenguenFrozenFish);

            if (PhotonNetwork.isMasterClient)
            {
                GameObject enemny = GameObject.FindGameObjectWithTag("Player2");
                PlayerManager enemyPlayerManager = enemny.GetComponent<PlayerManager>();
                Vector3 xPos = enemny.transform.position;

                enemyPlayerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Stunned", "1", "anim_stun_FrostMissileBlue");

                GameManager.Instance.player2.stunned = true;
                GameManager.Instance.player2.abletoSkill = false;
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player2.stunned = false;
                GameManager.Instance.player2.abletoSkill = true;

            }
            else
            {
                GameObject enemny = GameObject.FindGameObjectWithTag("Player1");
                PlayerManager enemyPlayerManager = enemny.GetComponent<PlayerManager>();
                Vector3 xPos = enemny.transform.position;
                enemyPlayerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Stunned", "1", "anim_stun_FrostMissileBlue");

                GameManager.Instance.player1.stunned = true;
                GameManager.Instance.player1.abletoSkill = false;
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player1.stunned = false;
                GameManager.Instance.player1.abletoSkill = true;
            }
            playerManager.SAVEPLAYERDATA(false);
        }

    }
    /// <summary>
    /// Spawns the named prefab at (x, 10, 0) with scale 5; unlike the missile, it gets no velocity
    /// here.
    /// </summary>
    [PunRPC]
    public void PenguenFrozenFishCreateBULLET(string _bulletName, string _xPos)
    {
        float _xPos1 = float.Parse(_xPos);
        GameObject bullet = Instantiate(Resources.Load(_bulletName), new Vector3(_xPos1, 10, 0f), Quaternion.Euler(0f, 0f, 0f)) as GameObject;
        bullet.transform.localScale = new Vector3(5f, 5f, 5f);
    }

    #endregion
    #region KUS SKILLS
    //KUS SKILLS
    public IEnumerator KusCiftYumurta(bool _skillActive, float _coolDown)
    {
        // Flag-only skill: raises KusCiftYumurtaFLAG after GameManager.SetSliders(100, "Size") and
        // the message. SkillManager starts no cooldown for it.
        Debug.Log("+++++++++++++++++++++++++++KusCiftYumurta: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);
        if (_skillActive)
        {
            StartCoroutine(GameManager.Instance.SetSliders(100, "Size"));
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusCiftYumurta);
            KusCiftYumurtaFLAG = true;

        }
        yield return new WaitForSeconds(0.001f);

    }
    /// <summary>
    /// Adds a quarter of MyAmmo to the local ammo, capped at MyAmmo, under SKILLACTIVE for 2
    /// seconds. With MyAmmo 40 the gain is 10, so 20 ammo becomes 30. At 35 ammo the cap applies:
    /// ammo becomes 40 and the message shows +5.
    /// </summary>
    public IEnumerator KusYumurtlama(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++KusYumurtlama: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);

        SKILLACTIVE = true;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("KusYumurtlama",SKILLACTIVE);

        if (_skillActive)
        {
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "LayingEgg", "1", "");
            if (PhotonNetwork.isMasterClient)
            {
                // The cap test adds the truncated gain first; when it would reach or pass MyAmmo,
                // the message shows the real difference instead of the full quarter.
                if (GameManager.Instance.player1.ammo + (int)(playerManager.MyAmmo * 0.25f) >= playerManager.MyAmmo)
                {
                    SetSkillBulletUIMessageForInGame(true, "+" + (playerManager.MyAmmo - GameManager.Instance.player1.ammo).ToString());
                    GameManager.Instance.player1.ammo = playerManager.MyAmmo;
                }
                else
                {
                    SetSkillBulletUIMessageForInGame(true, "+" + ((int)(playerManager.MyAmmo * 0.25f)).ToString());
                    GameManager.Instance.player1.ammo += (int)(playerManager.MyAmmo * 0.25f);
                }

                playerManager.SAVEPLAYERDATA(true);
            }
            else
            {
                if (GameManager.Instance.player2.ammo + (int)(playerManager.MyAmmo * 0.25f) >= playerManager.MyAmmo)
                {
                    SetSkillBulletUIMessageForInGame(true, "+" + (playerManager.MyAmmo - GameManager.Instance.player2.ammo).ToString());
                    GameManager.Instance.player2.ammo = playerManager.MyAmmo;
                }
                else
                {
                    SetSkillBulletUIMessageForInGame(true, "+" + ((int)(playerManager.MyAmmo * 0.25f)).ToString());
                    GameManager.Instance.player2.ammo += (int)(playerManager.MyAmmo * 0.25f);
                }
                playerManager.SAVEPLAYERDATA(true);
            }

        }
        // The 2-second wait and the reset of SKILLACTIVE also run for an inactive entry, so even
        // an inactive press locks other skills for 2 seconds.
        yield return new WaitForSeconds(2f);
        SKILLACTIVE = false;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("KusYumurtlama", SKILLACTIVE);
    }
    /// <summary>
    /// Hides the hero and loads a projectile into the local cannon for 15 seconds. SKILLACTIVE and
    /// KusKendiniTopaKoyFLAG are set, the opponent's OrtakStun and PenguenFrozenFish buttons are
    /// locked for 8 seconds, the barrel is tilted up, and KusKendiniTopaKoyActive runs on all
    /// clients. After 15 seconds, which are counted even for an inactive entry, the owner restores
    /// the hero, the projectile is destroyed on all clients, and both flags are cleared.
    /// </summary>
    public IEnumerator KusKendiniTopaKoy(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++KusKendiniTopaKoy: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);

        SKILLACTIVE = true;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("KusKendiniTopaKoy", SKILLACTIVE);

        if (_skillActive)
        {
            StartCoroutine(GameManager.Instance.SetSliders(100, "Size"));

            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusKendiniTopaKoy);
            KusKendiniTopaKoyFLAG = true;

            // The opponent's buttons are locked before the tilt starts, so the lock covers the
            // preparation time as well.
            KusKendiniTopaKoyDeactiveEnemySkills();

            // The loop bound is recomputed from the current angle on each pass, while each step
            // adds i, so the tilt accelerates and stops short of 90. From 30 degrees, the angle
            // goes 30, 31, 33, 36, 40, 45, 51, 58, 66, 75, 85, and then 11 < 5 fails. Each step
            // waits 0.01 seconds, and isSwipe stays false until the loop ends.
            for (int i = 0;i< 90- playerManager.turretManager.Top_atar.transform.GetChild(0).transform.eulerAngles.x; i++)
            {
                playerManager.turretManager.isSwipe = false;
                playerManager.turretManager.Top_atar.transform.GetChild(0).transform.eulerAngles = new Vector3(playerManager.turretManager.Top_atar.transform.GetChild(0).transform.eulerAngles.x+i, playerManager.turretManager.Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0);
                yield return new WaitForSeconds(0.01f);
            }
            playerManager.turretManager.isSwipe = true;
            // Played on all clients once the barrel has finished moving.
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "IdioticPrepare", "1", "");


            if (PhotonNetwork.isMasterClient)
            {
                // The side string, "1" on the master and "0" otherwise, picks which turret tag
                // remote clients look up in KusKendiniTopaKoyAnim.
                playerManager.photonView.RPC("KusKendiniTopaKoyActive", PhotonTargets.All, "1");
            }
            else
            {
                playerManager.photonView.RPC("KusKendiniTopaKoyActive", PhotonTargets.All, "0");
            }
        }

        // A fixed 15 seconds, independent of the entry's cooldown or duration.
        yield return new WaitForSeconds(15f);
        // Only the owner sends the restore RPC, so it goes out once.
        if (playerManager.photonView.isMine)
        {
            KusKendiniTopaKoyDeactive();
        }

        // Every client runs the destroy RPC, which clears the projectile from the same barrel it
        // was spawned on.
        if (PhotonNetwork.isMasterClient)
        {
            playerManager.photonView.RPC("KusKendiniTopaKoyDestroyCannonBullet", PhotonTargets.All, "1");
        }
        else
        {
            playerManager.photonView.RPC("KusKendiniTopaKoyDestroyCannonBullet", PhotonTargets.All, "0");
        }
        SKILLACTIVE = false;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("KusKendiniTopaKoy", SKILLACTIVE);
        KusKendiniTopaKoyFLAG = false;

    }

    /// <summary>
    /// Starts KusKendiniTopaKoyAnim on the receiving instance.
    /// </summary>
    [PunRPC]
    void KusKendiniTopaKoyActive(String _isMaster)
    {
        StartCoroutine(KusKendiniTopaKoyAnim(_isMaster));
    }

    /// <summary>
    /// After 0.77 seconds, hides this object's child 0 and the item spawn objects. Then it spawns
    /// "bullet_kusunKendisi2" as a child of the barrel (namlu), at local position (0, 0.079,
    /// -0.083) with unit scale. The owner uses its own turretSkill, while other clients look the
    /// turret up by tag: Turret1 for "1" and Turret2 otherwise.
    /// </summary>
    IEnumerator KusKendiniTopaKoyAnim(string _isMaster)
    {
        yield return new WaitForSeconds(0.77f);

        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        playerManager.ItemSpawnObjectActiveSelect(false);

        if (_isMaster.Contains("1"))
        {
            if (!GetComponent<PhotonView>().isMine)
            {
                TurretSkill turretSkill = GameObject.FindGameObjectWithTag("Turret1").GetComponent<TurretSkill>();
                GameObject bullet = Instantiate(Resources.Load("bullet_kusunKendisi2"), turretSkill.namlu.transform.position, turretSkill.namlu.transform.rotation) as GameObject;
                // Parenting to the barrel makes the projectile follow the barrel's movement; the
                // local position is set after parenting so it is relative to the barrel.
                bullet.transform.parent = turretSkill.namlu.transform;
                bullet.transform.localScale = new Vector3(1f, 1f, 1f);

                bullet.transform.localPosition = new Vector3(0f, 0.079f, -0.083f);
            }
            else
            {
                GameObject bullet = Instantiate(Resources.Load("bullet_kusunKendisi2"), playerManager.turretSkill.namlu.transform.position, playerManager.turretSkill.namlu.transform.rotation) as GameObject;
                bullet.transform.parent = playerManager.turretSkill.namlu.transform;
                bullet.transform.localScale = new Vector3(1f, 1f, 1f);

                bullet.transform.localPosition = new Vector3(0f, 0.079f, -0.083f);
            }
        }
        else
        {
            if (!GetComponent<PhotonView>().isMine)
            {
                TurretSkill turretSkill = GameObject.FindGameObjectWithTag("Turret2").GetComponent<TurretSkill>();
                GameObject bullet = Instantiate(Resources.Load("bullet_kusunKendisi2"), turretSkill.namlu.transform.position, turretSkill.namlu.transform.rotation) as GameObject;
                bullet.transform.parent = turretSkill.namlu.transform;
                bullet.transform.localScale = new Vector3(1f, 1f, 1f);

                bullet.transform.localPosition = new Vector3(0f, 0.079f, -0.083f);
            }
            else
            {
                GameObject bullet = Instantiate(Resources.Load("bullet_kusunKendisi2"), playerManager.turretSkill.namlu.transform.position, playerManager.turretSkill.namlu.transform.rotation) as GameObject;
                bullet.transform.parent = playerManager.turretSkill.namlu.transform;
                bullet.transform.localScale = new Vector3(1f, 1f, 1f);

                bullet.transform.localPosition = new Vector3(0f, 0.079f, -0.083f);
            }
        }

    }

    /// <summary>
    /// Owner-side trigger that sends KusKendiniTopaKoyDeactiveStart to all clients.
    /// </summary>
    public void KusKendiniTopaKoyDeactive()
    {
        playerManager.photonView.RPC("KusKendiniTopaKoyDeactiveStart", PhotonTargets.All);
    }

    /// <summary>
    /// Reverses the hiding done by KusKendiniTopaKoyAnim and plays the exit animation locally.
    /// Every client receives this RPC, so no further broadcast is needed.
    /// </summary>
    [PunRPC]
    void KusKendiniTopaKoyDeactiveStart()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        playerManager.ItemSpawnObjectActiveSelect(true);
        playerManager.RPCHeroAnimation("IdioticPrepareExit", "1", "");
    }

    /// <summary>
    /// Removes the projectile from the same barrel that KusKendiniTopaKoyAnim used. Unity names
    /// instances after their prefab with "(Clone)" appended, so a Contains test on the prefab name
    /// finds them.
    /// </summary>
    [PunRPC]
    public void KusKendiniTopaKoyDestroyCannonBullet(string _isMaster)
    {
        if (_isMaster.Contains("1"))
        {
            if (!GetComponent<PhotonView>().isMine)
            {
                
                TurretSkill turretSkill = GameObject.FindGameObjectWithTag("Turret1").GetComponent<TurretSkill>();

                foreach (Transform _bullet in turretSkill.namlu.transform)
                {
                    if (_bullet.name.Contains("bullet_kusunKendisi2"))
                    {
                        
                        Destroy(_bullet.gameObject);
                    }
                }
            }
            else
            {
                foreach (Transform _bullet in playerManager.turretSkill.namlu.transform)
                {
                    if (_bullet.name.Contains("bullet_kusunKendisi2"))
                    {
                        
                        Destroy(_bullet.gameObject);
                    }
                }
            }
        }
        else
        {
            if (!GetComponent<PhotonView>().isMine)
            {

                TurretSkill turretSkill = GameObject.FindGameObjectWithTag("Turret2").GetComponent<TurretSkill>();

                foreach (Transform _bullet in turretSkill.namlu.transform)
                {
                    if (_bullet.name.Contains("bullet_kusunKendisi2"))
                    {
                        
                        Destroy(_bullet.gameObject);
                    }
                }
            }
            else
            {
                foreach (Transform _bullet in playerManager.turretSkill.namlu.transform)
                {
                    if (_bullet.name.Contains("bullet_kusunKendisi2"))
                    {
                        
                        Destroy(_bullet.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends a buffered 8-second StartSkillButtonAnim for the opponent's OrtakStun and
    /// PenguenFrozenFish buttons found in its container; other opponent skills are untouched. On
    /// the non-master side, a matching child must also carry a Button component.
    /// </summary>
    public void KusKendiniTopaKoyDeactiveEnemySkills()
    {
        GameObject skillContainer;

        string[] EnemyAllLocalSkills = null;

        if (PhotonNetwork.isMasterClient)
        {
            skillContainer = GameObject.Find("Skill2Container");

            if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
            {
                EnemyAllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
            }

            for (int i = 0; i < EnemyAllLocalSkills.Length; i++)
            {
                SkillValue currentValue = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]);

                foreach (Transform skill in skillContainer.transform)
                {
                    if (skill.gameObject.name.Contains(currentValue.SkillName))
                    {
                        // Both names are tested with Contains, so any opponent skill whose name
                        // includes either string is locked too.
                        if (currentValue.SkillName.Contains("OrtakStun") || currentValue.SkillName.Contains("PenguenFrozenFish"))
                        {
                            GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, currentValue.SkillName, "8", "2");
                        }

                    }
                }
            }

        }
        else {
            skillContainer = GameObject.Find("Skill1Container");

            if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
            {
                EnemyAllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
            }

            for (int i = 0; i < EnemyAllLocalSkills.Length; i++)
            {
                SkillValue currentValue = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]);

                foreach (Transform skill in skillContainer.transform)
                {
                    if (skill.gameObject.name.Contains(currentValue.SkillName))
                    {
                        if (currentValue.SkillName.Contains("OrtakStun") || currentValue.SkillName.Contains("PenguenFrozenFish"))
                        {
                            if (skill.gameObject.GetComponent<Button>())
                            {
                                GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, currentValue.SkillName, "8", "1");
                            }
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Raises KusYumyBombFLAG for _effectDuration seconds; nothing is shown or sent here.
    /// </summary>
    public IEnumerator KusYumyBomb(bool _skillActive, float _coolDown, float _effectDuration)
    {
        Debug.Log("+++++++++++++++++++++++++++KusYumyBomb: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown + " -> _effectDuration:" + _effectDuration);

        if (_skillActive)
        {
            KusYumyBombFLAG = true;

            yield return new WaitForSeconds(_effectDuration);
            KusYumyBombFLAG = false;
        }

    }
    /// <summary>
    /// Not reached from SkillManager, whose KusHealtyEgg case is empty; MaymunThiefSetSkillControl
    /// calls it. It turns on the local player's HealtyEggSkill and stores healAmount from the local
    /// skillsDictionary entry "KusHealtyEgg" as HealtyEggSkillPercentiles, so that key must exist.
    /// </summary>
    public void KusHealtyEgg()
    {
        Debug.Log("+++++++++++++++++++++++++++KusHealtyEgg:");

        if (PhotonNetwork.isMasterClient)
        {
            GameManager.Instance.player1.HealtyEggSkill = true;
            GameManager.Instance.player1.HealtyEggSkillPercentiles = playerInput.skillsDictionary["KusHealtyEgg"].healAmount;
        }
        else
        {
            GameManager.Instance.player2.HealtyEggSkill = true;
            GameManager.Instance.player2.HealtyEggSkillPercentiles = playerInput.skillsDictionary["KusHealtyEgg"].healAmount;
        }

        playerManager.SAVEPLAYERDATA();
    }
    /// <summary>
    /// Raises KusShotForShotFLAG after the message. Unlike the other shot-flag skills, it is not in
    /// SkillManager's exclusion list, so its cooldown animation does start.
    /// </summary>
    public IEnumerator KusShotForShot(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++KusShotForShot: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);
        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusShotForShot);
            KusShotForShotFLAG = true;


        }
        yield return new WaitForSeconds(0.001f);

    }
    public IEnumerator KusBouncingEgg(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++KusBouncingEgg: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);

        if (_skillActive)
        {
            StartCoroutine(GameManager.Instance.SetSliders(100, "Size"));
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusBouncingEgg);
            KusBouncingEggFLAG = true;


        }
        yield return new WaitForSeconds(0.001f);

    }
    #endregion
    #region MONKEY SKILLS
    //MONKEY SKILLS
    public IEnumerator MonkeyBadGambe(bool _skillActive, float _coolDown)
    {
        // Rolls two dice with Random.Range(1, 7), giving 1 to 6 each, and shows them on all
        // clients. On a total above 6, which is 21 of the 36 outcomes, the opponent loses
        // (int)(opponent ammo * 0.3) and the local player gains the same amount, capped at MyAmmo.
        // SKILLACTIVE covers the whole run.
        SKILLACTIVE = true;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("MonkeyBadGambe", SKILLACTIVE);
        if (_skillActive)
        {

            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyBadGambe);

            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "LetsGamble", "1", "");

            int randomNumber1 = UnityEngine.Random.Range(1, 7);
            int randomNumber2 = UnityEngine.Random.Range(1, 7);

              Debug.Log("*****MonkeyBadGambe TOPLAM ZAR:" + (randomNumber1 + randomNumber2));
            if (PhotonNetwork.isMasterClient)
            {
                // The rolled values are sent as strings to every client, so all clients show the
                // same faces.
                playerManager.photonView.RPC("DiceAnimStart", PhotonTargets.All, randomNumber1.ToString(), randomNumber2.ToString(), "1");
            }
            else
            {
                playerManager.photonView.RPC("DiceAnimStart", PhotonTargets.All, randomNumber1.ToString(), randomNumber2.ToString(), "2");

            }
            // The block check runs only on a winning roll, so a losing roll never counts against a
            // PenguenSpecialOps block.
            if ((randomNumber1 + randomNumber2) > 6)
            {
                if (CheckUseSkillForSpecialOpsAndShield())
                {
                    SKILLACTIVE = false;
                    playerManager.DeactiveSkillCardWhenSKILLACTIVE("MonkeyBadGambe", SKILLACTIVE);
                    yield break;
                }

                int addAmmoCountForUI=0;
                int minusAmmoCountForUI=0;

                if (PhotonNetwork.isMasterClient)
                {
                    // Example with MyAmmo 30: local 10 and opponent 20 gives a take of 6, leaving
                    // 16 and 14. A local 28 would be capped at 30 with +2 shown, while the
                    // opponent still loses 6. The opponent's ammo is read before its subtraction
                    // in both branches.
                    if (GameManager.Instance.player1.ammo + ((int)(GameManager.Instance.player2.ammo * 0.3f)) >= playerManager.MyAmmo)
                    {
                        addAmmoCountForUI= playerManager.MyAmmo- GameManager.Instance.player1.ammo;
                        GameManager.Instance.player1.ammo = playerManager.MyAmmo;
                    }
                    else
                    {
                        GameManager.Instance.player1.ammo += ((int)(GameManager.Instance.player2.ammo * 0.3f));
                        addAmmoCountForUI= ((int)(GameManager.Instance.player2.ammo * 0.3f));
                    }
                    minusAmmoCountForUI= ((int)(GameManager.Instance.player2.ammo * 0.3f));
                    GameManager.Instance.player2.ammo -= ((int)(GameManager.Instance.player2.ammo * 0.3f));

                }
                else
                {
                    if (GameManager.Instance.player2.ammo + ((int)(GameManager.Instance.player1.ammo * 0.3f)) >= playerManager.MyAmmo)
                    {
                        addAmmoCountForUI = playerManager.MyAmmo-GameManager.Instance.player2.ammo;
                        GameManager.Instance.player2.ammo = playerManager.MyAmmo;
                    }
                    else
                    {
                        GameManager.Instance.player2.ammo += ((int)(GameManager.Instance.player1.ammo * 0.3f));
                        addAmmoCountForUI = ((int)(GameManager.Instance.player1.ammo * 0.3f));
                    }
                    minusAmmoCountForUI = ((int)(GameManager.Instance.player1.ammo * 0.3f));
                    GameManager.Instance.player1.ammo -= ((int)(GameManager.Instance.player1.ammo * 0.3f));
                }
                // The ammo records change at once, but the messages and both saves come 2 seconds
                // later.
                yield return new WaitForSeconds(2f);
                SetSkillBulletUIMessageForInGame(true, "+" + addAmmoCountForUI.ToString());
                SetSkillBulletUIMessageForInGame(false, "-" + minusAmmoCountForUI.ToString());
                //UI messages    
                playerManager.SAVEPLAYERDATA(true);
                // Both saves run, since both the local and the opponent records changed.
                playerManager.SAVEPLAYERDATA(false);
            }
            else
            {
                Debug.Log("*****MonkeyBadGambe BASARISIZ ZAR");
            }
        }

        SKILLACTIVE = false;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("MonkeyBadGambe", SKILLACTIVE);
        yield return new WaitForSeconds(0.001f);
    }

    /// <summary>
    /// Starts the dice animation on the receiving client.
    /// </summary>
    [PunRPC]
    public void DiceAnimStart(string _leftDice, string _rightDice, string _whoIs)
    {
        StartCoroutine(DiceAnimForMonkeyBadGambe(_leftDice, _rightDice, _whoIs));
    }

    /// <summary>
    /// Chooses the master's or the client's dice panel by _whoIs. It flicks both faces to random
    /// sprites zarSprite.Length times, with a growing pause of i*0.1 seconds, then shows the rolled
    /// faces at index value-1 and hides the panel 2 seconds later. With 6 sprites, the flicker
    /// waits 0+0.1+0.2+0.3+0.4+0.5 = 1.5 seconds.
    /// </summary>
    public IEnumerator DiceAnimForMonkeyBadGambe(string _leftDice, string _rightDice, string _whoIs)
    {
        if (_whoIs.Contains("1"))
        {
            GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().DiceMasterContent.SetActive(true);

            for (int i = 0; i < GameManager.Instance.zarSprite.Length; i++)
            {
                // The random index is 0 to 5, so zarSprite needs at least 6 entries.
                GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().lefMastertDiceSprite.sprite = GameManager.Instance.zarSprite[UnityEngine.Random.Range(0, 6)];
                GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().righMastertDiceSprite.sprite = GameManager.Instance.zarSprite[UnityEngine.Random.Range(0, 6)];
                yield return new WaitForSeconds(i * 0.1f);
            }
            yield return new WaitForSeconds(0.2f);

            // Die value "1" maps to index 0 and "6" to index 5.
            GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().lefMastertDiceSprite.sprite = GameManager.Instance.zarSprite[(int.Parse(_leftDice) - 1)];
            GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().righMastertDiceSprite.sprite = GameManager.Instance.zarSprite[(int.Parse(_rightDice) - 1)];

            yield return new WaitForSeconds(2f);
            GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().DiceMasterContent.SetActive(false);
        }
        else
        {
            GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().DiceClientContent.SetActive(true);
            for (int i = 0; i < GameManager.Instance.zarSprite.Length; i++)
            {
                GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().lefClientDiceSprite.sprite = GameManager.Instance.zarSprite[UnityEngine.Random.Range(0, 6)];
                GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().righClientDiceSprite.sprite = GameManager.Instance.zarSprite[UnityEngine.Random.Range(0, 6)];
                yield return new WaitForSeconds(i * 0.1f);
            }
            yield return new WaitForSeconds(0.2f);

            GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().lefClientDiceSprite.sprite = GameManager.Instance.zarSprite[(int.Parse(_leftDice) - 1)];
            GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().righClientDiceSprite.sprite = GameManager.Instance.zarSprite[(int.Parse(_rightDice) - 1)];

            yield return new WaitForSeconds(2f);
            GameManager.Instance.skillCanvasForBadGambe.GetComponent<SkillCanvasForInGame>().DiceClientContent.SetActive(false);
        }
    }

    /// <summary>
    /// Flag-only skill: raises MaymunPoisonBombFLAG after SetSliders(100, "Size") and the message.
    /// </summary>
    public IEnumerator MaymunPoisonBomb(bool _skillActive, float _coolDown)
    {
        if (_skillActive)
        {
            //UI messages
            StartCoroutine(GameManager.Instance.SetSliders(100, "Size"));
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyPoisonBomb);

            MaymunPoisonBombFLAG = true;
        }
        yield return new WaitForSeconds(0.001f);

    }
    /// <summary>
    /// The hero animation is sent before the IsActive check, so it plays even for an inactive
    /// entry. When the entry is active, the local player is undamageable for _effectDuration.
    /// ActiveMonkeyGotcha stays true until a further _coolDown seconds have passed.
    /// </summary>
    public IEnumerator MaymunGotcha(bool _skillActive, float _coolDown, float _effectDuration)
    {
        playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "HitYourself", "1", "anim_MaymunGotcha_MagicSphereYellow");
        if (_skillActive)
        {
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "17");
            ActiveMonkeyGotcha = true;

            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player1.damageable = false;
                playerManager.SAVEPLAYERDATA();
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player1.damageable = true;

            }
            else
            {
                GameManager.Instance.player2.damageable = false;
                playerManager.SAVEPLAYERDATA();
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player2.damageable = true;

            }
            // Saved after damageable has been restored.
            playerManager.SAVEPLAYERDATA();
        }
        yield return new WaitForSeconds(_coolDown);
        ActiveMonkeyGotcha = false;
    }
    /// <summary>
    /// Turns the cannon with ChangeCannonAngleForSkill and starts CheckFireSystem. It passes the
    /// turret's stored bullet name, last power, last bullet size and fx name, so the previous
    /// shot's settings are used again.
    /// </summary>
    public IEnumerator MaymunCheapShot(bool _skillActive, float _coolDown)
    {
        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyCheapShot);

            StartCoroutine(playerManager.turretManager.ChangeCannonAngleForSkill());
            StartCoroutine(playerManager.turretManager.CheckFireSystem(playerManager.turretManager.bulletName, playerManager.turretManager.CannonLastPower, playerManager.turretManager.CannonLastBulletSize, false, "Shooting", playerManager.turretManager.fxBulletName, true));


        }
        yield return new WaitForSeconds(0.001f);
    }
    /// <summary>
    /// First press, while MaymunThiefFLAG is false: makes the opponent's skill buttons clickable
    /// and wires each to MaymunThiefSelectedSkill with that skill's name, cooldown and this skill's
    /// LEVEL. Legendary skills and TurtleAnchientWisdom are left out. Second press after a choice:
    /// lowers the flag, sets SKILLACTIVE, and starts MaymunThiefActive to replay the stolen skill.
    /// The flag is checked before IsActive, so the replay does not depend on the entry's state.
    /// </summary>
    public IEnumerator MaymunThief(bool _skillActive, float _coolDown, int _skillLevel)
    {
        Debug.Log("+++++++++++++++++++++++++++MaymunThief: _skillActive:" + _skillActive + " -> CoolDown:" + _coolDown + " -> MaymunThiefFLAG:" + MaymunThiefFLAG);

        if (MaymunThiefFLAG)
        {
            // Lowered before the replay starts, so the next MonkeyThief press begins a new steal.
            MaymunThiefFLAG = false;
            SKILLACTIVE = true;
            playerManager.DeactiveSkillCardWhenSKILLACTIVE("MonkeyThief", SKILLACTIVE);

            MaymunThiefCopySkillFLAG = true;
            StartCoroutine(MaymunThiefActive());
            yield break;

        }

        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyThief);

            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "19");
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Thief", "1", "");
            GameObject skillContainer;
            string[] EnemyAllLocalSkills = null;

            if (PhotonNetwork.isMasterClient)
            {
                skillContainer = GameObject.Find("Skill2Container");

                if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
                {
                    EnemyAllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
                }


            }
            else
            {
                skillContainer = GameObject.Find("Skill1Container");


                if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
                {
                    EnemyAllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
                }

            }

           
            for (int i = 0; i < EnemyAllLocalSkills.Length; i++)
            {
                SkillValue currentValue = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]);
                Debug.Log("*************Enemy Skills ->" + JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName);

                foreach (Transform skill in skillContainer.transform)
                {
                    if (skill.gameObject.name.Contains(JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName))
                    {
                        // Legendary skills and TurtleAnchientWisdom cannot be stolen, the same two
                        // that SetLastSkillName refuses to record.
                        if (!JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).rarity.Contains("legendary") && !JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName.Contains("TurtleAnchientWisdom"))
                        {
                            if (skill.gameObject.GetComponent<Button>())
                            {
                                skill.gameObject.GetComponent<Button>().interactable = true;
                                // Old listeners, from an earlier steal or snipe, are removed
                                // before the new one is added.
                                skill.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                                // Locals declared inside the loop give each listener its own
                                // captured name and cooldown.
                                string _skillName = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).SkillName;
                                string _skillTime = JsonUtility.FromJson<SkillValue>(EnemyAllLocalSkills[i]).coolDown.ToString();

                                skill.gameObject.GetComponent<Button>().onClick.AddListener(() =>
                                {
                                    MaymunThiefSelectedSkill(_skillName, _skillTime, _skillLevel);
                                });
                            }
                        }

                    }
                }
            }
        }
        yield return new WaitForSeconds(_coolDown);
    }

    /// <summary>
    /// Click handler for a stolen skill. It raises MaymunThiefFLAG, puts the opponent's chosen
    /// skill on a scaled cooldown, disables and unwires all opponent buttons, and copies that
    /// skill's icon to the MonkeyThief button. It also stores the local MonkeyThief entry and the
    /// stolen entry for MaymunThiefActive.
    /// </summary>
    public void MaymunThiefSelectedSkill(string _skillName, string _time, int MySkillLevel)
    {
        MaymunThiefFLAG = true;
        GameObject skillContainer;
        string _isWhoMaster = null;

        Debug.Log("***************MaymunThiefSelectedSkill");

        // The stolen skill's cooldown is scaled by (LEVEL*5+50)% and rounded up. LEVEL 4 with 20
        // seconds gives 20*0.70 = 14. LEVEL 3 with 15 seconds gives 9.75, sent as "10". LEVEL*5+50
        // is computed as an integer first and then divided by 100f.
        float time_ = Mathf.Ceil(float.Parse(_time) * ((MySkillLevel * 5 + 50) / 100f));

        _time = time_.ToString();

        if (PhotonNetwork.isMasterClient)
        {
            skillContainer = GameObject.Find("Skill2Container");
            _isWhoMaster = "2";

        }
        else
        {
            skillContainer = GameObject.Find("Skill1Container");
            _isWhoMaster = "1";
        }

        // Sent to all clients, buffered, on the opponent's side, so the opponent cannot use the
        // stolen skill until the scaled cooldown ends.
        GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, _skillName, _time, _isWhoMaster);

        foreach (Transform skill in skillContainer.transform)
        {
            if (skill.gameObject.GetComponent<Button>())
            {
                skill.gameObject.GetComponent<Button>().interactable = false;
                skill.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }

        foreach (Transform skill in skillContainer.transform)
        {
            // Matching uses Contains, so the icon comes from each container child whose name
            // contains the chosen name; with several matches, the last one wins.
            if (skill.gameObject.name.Contains(_skillName))
            {
                playerInput.maymunThiefButton.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = skill.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().sprite;

            }

        }


        string[] AllLocalSkills = null;
        string[] AllEnemySkills = null;

        //1.master clientsa
        if (PhotonNetwork.isMasterClient)
        {
            if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
            {
                AllLocalSkills = GameManager.Instance.player1.skillData.Split(';');
            }

            if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
            {
                AllEnemySkills = GameManager.Instance.player2.skillData.Split(';');
            }


        }
        else//2.master client degilsa
        {
            if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
            {
                AllLocalSkills = GameManager.Instance.player2.skillData.Split(';');
            }

            if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
            {
                AllEnemySkills = GameManager.Instance.player1.skillData.Split(';');
            }
        }

        // Only the local MonkeyThief entry starts the search. Among opponent entries whose name
        // contains _skillName, the last one is stored.
        for (int i = 0; i < AllLocalSkills.Length; i++)
        {
            SkillValue currentValue = JsonUtility.FromJson<SkillValue>(AllLocalSkills[i]);

            //1.Monkeythiefi skillini buluyorum
            if (currentValue.SkillName.Contains("MonkeyThief"))
            {
                for (int j = 0; j < AllEnemySkills.Length; j++)
                {
                    SkillValue currentValue1 = JsonUtility.FromJson<SkillValue>(AllEnemySkills[j]);
                    if (currentValue1.SkillName.Contains(_skillName))
                    {
                        MaymunThiefSKILLDEFAULTVALUE = currentValue;
                        MaymunThiefSKILLVALUE = currentValue1;
                        Debug.Log("*****************value:" + currentValue.SkillName);
                        currentValue = currentValue1;
                        Debug.Log("*****************value:" + currentValue.SkillName);

                    }

                }
            }
        }
    }

    /// <summary>
    /// Replays a SkillValue by its exact SkillName, starting the same coroutine SkillManager would,
    /// but with the copied values. SkillManager's guards, cooldown animation and last-skill record
    /// are all bypassed. PenguenDeathShot, KusCiftYumurta, KusBouncingEgg, MonkeyPoisonBomb and
    /// MonkeyTrippleShot receive true in place of IsActive; passive skills only set their flags; an
    /// unknown name does nothing. Called from MaymunThiefActive and TurtleAnchientWisdomActive.
    /// </summary>
    private void MaymunThiefSetSkillControl(string _skillName, SkillValue _skillValue)
    {
        Debug.Log("MaymunThiefSetSkillControl -> _skillName:" + _skillName);
        switch (_skillName)
        {
            //------
            //TURTLE 
            case "TurtleMeditasyon":
                StartCoroutine(TurtleMeditasyon(_skillValue.IsActive, _skillValue.effectDuration, _skillValue.coolDown));
                break;
            case "TurtleLittleTurtle":
                StartCoroutine(TurtleLittleTurtle(_skillValue.IsActive, _skillValue.effectDuration, _skillValue.coolDown));
                break;
            case "TurtleGeriTepme":
                StartCoroutine(TurtleGeriTepme(_skillValue.IsActive, _skillValue.effectDuration, _skillValue.coolDown));
                break;
            case "TurtleAvatarMode":
                StartCoroutine(TurtleAvatarMode(_skillValue.IsActive, _skillValue.effectDuration, _skillValue.coolDown));
                break;
            case "TurtleTotem":
                StartCoroutine(TurtleTotem(_skillValue.IsActive, _skillValue.effectDuration, _skillValue.coolDown));
                break;
            case "TurtleAnchientWisdom":
                StartCoroutine(TurtleAnchientWisdom(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "TurtleSpiritShield":
                TurtleSpiritShieldFLAG = true;
                // The chance value is taken from the entry's damageAmount field.
                TurtleSpiritShieldChanceValue = _skillValue.damageAmount;

                break;
            //**********
            //PENGUEN 
            //************
            case "PenguenKokmusBalik":
                StartCoroutine(PenguenKokmusBalik(_skillValue.IsActive, _skillValue.effectDuration, _skillValue.coolDown));
                break;
            case "PenguenKopekbaligi":
                StartCoroutine(PenguenKopekbaligi(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "PenguenSpecialOps":
                StartCoroutine(PenguenSpecialOps(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "PenguenSnipe":
                StartCoroutine(PenguenSnipe(_skillValue.IsActive, _skillValue.effectDuration, _skillValue.LEVEL));
                break;
            case "PenguenDeathShot":
                // A literal true is passed, so the copied shot flag is raised even when the copied
                // entry's IsActive is false.
                StartCoroutine(PenguenDeathShot(true, _skillValue.coolDown));
                break;
            case "PenguenMissileBomb":
                StartCoroutine(PenguenMissileBomb(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "PenguenFrozenFish":
                StartCoroutine(PenguenFrozenFish(_skillValue.IsActive, _skillValue.coolDown, _skillValue.effectDuration));
                break;
            case "KusCiftYumurta":
                StartCoroutine(KusCiftYumurta(true, _skillValue.coolDown));
                break;
            case "KusYumurtlama":
                StartCoroutine(KusYumurtlama(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "KusKendiniTopaKoy":
                StartCoroutine(KusKendiniTopaKoy(_skillValue.IsActive, _skillValue.coolDown));

                break;
            case "KusYumyBomb":
                StartCoroutine(KusYumyBomb(_skillValue.IsActive, _skillValue.coolDown, _skillValue.effectDuration));
                break;
            case "KusHealtyEgg":
                KusHealtyEgg();
                break;
            case "KusShotForShot":
                StartCoroutine(KusShotForShot(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "KusBouncingEgg":
                StartCoroutine(KusBouncingEgg(true, _skillValue.coolDown));
                break;
            case "OrtakBlock":
                StartCoroutine(OrtakBlock(_skillValue.IsActive, _skillValue.coolDown, _skillValue.effectDuration));
                break;
            case "OrtakExtraAmmo":
                StartCoroutine(OrtakExtraAmmo(_skillValue.IsActive, _skillValue.coolDown, _skillValue.ammoChange));
                break;
            case "OrtakStun":
                StartCoroutine(OrtakStun(_skillValue.IsActive, _skillValue.coolDown, _skillValue.effectDuration));
                break;
            case "OrtakSureUzatici":
                // The same integer truncation as in SkillManager: 5.9 adds 5 seconds.
                SureUzatici((int)_skillValue.proLongAmmount);
                break;
            case "OrtakDoubleShot":
                StartCoroutine(OrtakDoubleShot(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "OrtakCriticalHit":
                OrtakCriticalHitFLAG = true;

                break;
            //**********
            //ORTAK 
            //************
            case "OrtakHeal":
                StartCoroutine(OrtakHeal(_skillValue.IsActive, _skillValue.coolDown, _skillValue.healAmount));
                break;
            case "OrtakBlind":
                StartCoroutine(OrtakBlind(_skillValue.IsActive, _skillValue.coolDown, _skillValue.effectDuration));
                break;
            case "OrtakFreeze":
                StartCoroutine(OrtakFreeze(_skillValue.IsActive, _skillValue.coolDown, _skillValue.effectDuration));
                break;
            case "OrtakUnstoppable":
                StartCoroutine(OrtakUnstoppable(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "OrtakShield":
                StartCoroutine(OrtakShield(_skillValue.IsActive, _skillValue.coolDown, _skillValue.effectDuration));
                break;
            //**********
            //MONKEY 
            //************
            case "MonkeyPoisonBomb":
                StartCoroutine(MaymunPoisonBomb(true, _skillValue.coolDown));
                break;
            case "MonkeyBadGambe":
                StartCoroutine(MonkeyBadGambe(_skillValue.IsActive, _skillValue.coolDown));
                break;
            case "MonkeyGotcha":
                StartCoroutine(MaymunGotcha(_skillValue.IsActive, _skillValue.coolDown, _skillValue.effectDuration));
                break;
            case "MonkeyCheatingDeath":
                // A replayed MonkeyCheatingDeath only sets this flag.
                ActiveCheatingDeath = true;

                break;
            case "MonkeyCheapShot":
                StartCoroutine(MaymunCheapShot(_skillValue.IsActive, _skillValue.coolDown));
                break;
            // A copied MonkeyThief starts a new steal with the copied entry's cooldown and LEVEL.
            case "MonkeyThief":
                StartCoroutine(MaymunThief(_skillValue.IsActive, _skillValue.coolDown, _skillValue.LEVEL));
                break;
            case "MonkeyTrippleShot":
                StartCoroutine(MonkeyTrippleShot(true, _skillValue.coolDown));

                break;

        }
    }

    /// <summary>
    /// Second half of MonkeyThief. It replays the stored stolen entry and starts a fixed 30-second
    /// MonkeyThief button animation, locally and on the other clients. It then restores the button
    /// icon from path 0/0/0/0 and clears SKILLACTIVE. MaymunThiefSKILLVALUE must have been set by
    /// MaymunThiefSelectedSkill, since its SkillName is read directly.
    /// </summary>
    public IEnumerator MaymunThiefActive()
    {

        MaymunThiefSetSkillControl(MaymunThiefSKILLVALUE.SkillName, MaymunThiefSKILLVALUE);

        if (PhotonNetwork.isMasterClient)
        {
            // Unlike TurtleAnchientWisdomActive, this cooldown is the constant "30" rather than
            // the skill's own coolDown.
            playerManager.StartSkillButtonAnim("MonkeyThief", "30", "1");
            GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.OthersBuffered, "MonkeyThief", "30", "1");
        }
        else
        {
            playerManager.StartSkillButtonAnim("MonkeyThief", "30", "2");
            GetComponent<PhotonView>().RPC("StartSkillButtonAnim", PhotonTargets.OthersBuffered, "MonkeyThief", "30", "2");
        }

        // Puts the MonkeyThief button's own sprite back on the path where MaymunThiefSelectedSkill
        // placed the stolen icon.
        playerInput.maymunThiefButton.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().sprite = playerInput.maymunThiefButton.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().sprite;

        SKILLACTIVE = false;
        playerManager.DeactiveSkillCardWhenSKILLACTIVE("MonkeyThief", SKILLACTIVE);
        yield return new WaitForSeconds(0.01f);
        // Lowered after 0.01 seconds, so it stays true through the frame in which the stolen skill
        // started.
        MaymunThiefCopySkillFLAG = false;
    }
    /// <summary>
    /// Adds timeChange seconds to the round timer's SecondsPerTurn when the entry is active; a
    /// negative value shortens the turn.
    /// </summary>
    public void MaymunCheat(bool _skillActive, int timeChange)
    {
        if (_skillActive)
        {
            GameManager.Instance.photonInRoomRoundTimer.SecondsPerTurn += timeChange;
        }
    }
    /// <summary>
    /// Flag-only skill: raises MonkeyTrippleShotFLAG after SetSliders(100, "Size") and the message.
    /// </summary>
    public IEnumerator MonkeyTrippleShot(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++MonkeyTrippleShot: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);
        if (_skillActive)
        {
            StartCoroutine(GameManager.Instance.SetSliders(100, "Size"));

            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyTrippleShot);


            MonkeyTrippleShotFLAG = true;
        }
        yield return new WaitForSeconds(0.001f);
    }
    #endregion
    #region ORTAK SKILLS
    //ORTAK SKILLS
    public IEnumerator OrtakBlock(bool _skillActive, float _coolDown, float _effectDuration)
    {
        // Plays a hit-shield animation and switches to the plain shield after 0.5 seconds. It then
        // keeps the local player undamageable for _effectDuration and saves again after damageable
        // is restored. The whole run lasts 0.5 seconds plus _effectDuration.
        Debug.Log("+++++++++++++++++++++++++++OrtakBlock: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown + " -> _effectDuration:" + _effectDuration);

        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakBlock);

            //efekt
            GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "32");
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Idle", "1", "anim_block_ShieldBlue_SwordHitBlueCritical");

            yield return new WaitForSeconds(0.5f);
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Idle", "1", "anim_block_ShieldBlue");

            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player1.damageable = false;
                playerManager.SAVEPLAYERDATA();
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player1.damageable = true;

            }
            else
            {
                GameManager.Instance.player2.damageable = false;
                playerManager.SAVEPLAYERDATA();
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player2.damageable = true;

            }
            playerManager.SAVEPLAYERDATA();

        }
        yield return new WaitForSeconds(0.001f);
    }
    /// <summary>
    /// Plays the extra-ammo animation with the turret's bullet name locally; only the owner sends
    /// it to the other clients, using bulletNameCreate. It then adds (int)(MyAmmo *
    /// _ammoChange/100), capped at MyAmmo. With MyAmmo 40 and _ammoChange 30 the gain is 12; at 35
    /// ammo the cap applies and +5 is shown.
    /// </summary>
    public IEnumerator OrtakExtraAmmo(bool _skillActive, float _coolDown, int _ammoChange)
    {
        Debug.Log("+++++++++++++++++++++++++++OrtakExtraAmmo: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown + " -> _ammoChange:" + _ammoChange);
        if (_skillActive)
        {

            string _whoIs = null;
            if (PhotonNetwork.isMasterClient)
            {
                _whoIs = "1";
            }
            else
            {
                _whoIs = "2";
            }

            playerManager.ExtraAmmoAnimation(playerManager.myTurret.GetComponent<TurretManager>().bulletName, _whoIs);

            // Without this ownership check, every client that runs the skill would send the
            // animation again.
            if (GetComponent<PhotonView>().isMine)
            {
                playerManager.photonView.RPC("ExtraAmmoAnimation", PhotonTargets.OthersBuffered, playerManager.myTurret.GetComponent<TurretManager>().bulletNameCreate, _whoIs);
            }

            //efekt
            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Idle", "1", "anim_OrtakExtraAmmo_MagicPillarBlastBlue");

            if (PhotonNetwork.isMasterClient)
            {
                // Dividing by 100f makes this floating-point percent math, so an int _ammoChange
                // of 30 becomes 0.3 instead of 0.
                if (GameManager.Instance.player1.ammo + ((int)(playerManager.MyAmmo * (_ammoChange / 100f))) >= playerManager.MyAmmo)
                {
                    SetSkillBulletUIMessageForInGame(true, "+" + (playerManager.MyAmmo - GameManager.Instance.player1.ammo).ToString());
                    GameManager.Instance.player1.ammo = playerManager.MyAmmo;
                }
                else
                {
                    SetSkillBulletUIMessageForInGame(true, "+" + ((int)(playerManager.MyAmmo * (_ammoChange / 100f))).ToString());
                    GameManager.Instance.player1.ammo += ((int)(playerManager.MyAmmo * (_ammoChange / 100f)));
                }
            }
            else
            {
                if (GameManager.Instance.player2.ammo + ((int)(playerManager.MyAmmo * (_ammoChange / 100f))) >= playerManager.MyAmmo)
                {
                    SetSkillBulletUIMessageForInGame(true, "+" + (playerManager.MyAmmo - GameManager.Instance.player2.ammo).ToString());
                    GameManager.Instance.player2.ammo = playerManager.MyAmmo;
                }
                else
                {
                    SetSkillBulletUIMessageForInGame(true, "+" + ((int)(playerManager.MyAmmo * (_ammoChange / 100f))).ToString());
                    GameManager.Instance.player2.ammo += ((int)(playerManager.MyAmmo * (_ammoChange / 100f)));
                }
            }
            playerManager.SAVEPLAYERDATA(true);
        }
        yield return new WaitForSeconds(0.001f);
    }
    /// <summary>
    /// Adds the given seconds to the round timer's SecondsPerTurn, with no check of any active
    /// state.
    /// </summary>
    public void SureUzatici(int timeAdditionAmount)
    {
        GameManager.Instance.photonInRoomRoundTimer.SecondsPerTurn += timeAdditionAmount;
    }
    /// <summary>
    /// Flag-only skill: raises OrtakDoubleShotFLAG after SetSliders(100, "Size") and the message.
    /// </summary>
    public IEnumerator OrtakDoubleShot(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++OrtakDoubleShot: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);

        if (_skillActive)
        {
            StartCoroutine(GameManager.Instance.SetSliders(100, "Size"));
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakDoubleShot);

            OrtakDoubleShotFLAG = true;
        }
        yield return new WaitForSeconds(0.001f);
    }
    /// <summary>
    /// Heals _healAmount percent of MyHealthOnStart, capped at MyHealthOnStart. With 1000 health
    /// and 20, 200 is added, so 900 becomes 1000 rather than 1100.
    /// </summary>
    public IEnumerator OrtakHeal(bool _skillActive, float _coolDown, float _healAmount)
    {
        Debug.Log("+++++++++++++++++++++++++++OrtakHeal: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);

        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakHeal);

            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Idle", "1", "anim_OrtakHeal_HealStream3");


            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player1.currentHealth += playerManager.MyHealthOnStart * _healAmount / 100f;


                if (GameManager.Instance.player1.currentHealth >= playerManager.MyHealthOnStart)
                {
                    GameManager.Instance.player1.currentHealth = playerManager.MyHealthOnStart;
                }
            }
            else
            {
                GameManager.Instance.player2.currentHealth += playerManager.MyHealthOnStart * _healAmount / 100f;

                if (GameManager.Instance.player2.currentHealth >= playerManager.MyHealthOnStart)
                {
                    GameManager.Instance.player2.currentHealth = playerManager.MyHealthOnStart;
                }
            }
            playerManager.SAVEPLAYERDATA(true);
        }
        yield return new WaitForSeconds(0.001f);
    }
    /// <summary>
    /// Hides the opponent's UI for _effectDuration. It sets UIVisible false on the opponent's
    /// record and sends a CannonUISelectActive RPC with "0"; afterwards it sets UIVisible true and
    /// sends the RPC with "1". The second argument is "0" when the master blinds player2 and "1" in
    /// the other direction.
    /// </summary>
    public IEnumerator OrtakBlind(bool _skillActive, float _coolDown, float _effectDuration)
    {
        Debug.Log("+++++++++++++++++++++++++++OrtakBlind: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);
        if (_skillActive)
        {

            if (CheckUseSkillForSpecialOpsAndShield())
            {
                yield break;
            }

            //UI messages
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakBlind);

            PlayerManager player2Manager;
            if (PhotonNetwork.isMasterClient)
            {
                GameObject _playerGameObject = GameObject.FindGameObjectWithTag("Player2");
                player2Manager = _playerGameObject.GetComponent<PlayerManager>();
                player2Manager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Idle", "1", "anim_OrtakBlind_StarExplosionOrange");
                // Sent through the opponent's own PlayerManager photonView to all clients.
                player2Manager.photonView.RPC("CannonUISelectActive", PhotonTargets.All, "0", "0");

                GameManager.Instance.player2.UIVisible = false;
                playerManager.SAVEPLAYERDATA(false);
                Debug.Log("****************OrtakBlind:_effectDuration->" + _effectDuration);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player2.UIVisible = true;
                player2Manager.photonView.RPC("CannonUISelectActive", PhotonTargets.All, "1", "0");
                Debug.Log("****************OrtakBlind:CannonUISelectActive");

            }
            else
            {
                GameObject _playerGameObject = GameObject.FindGameObjectWithTag("Player1");
                player2Manager = _playerGameObject.GetComponent<PlayerManager>();
                player2Manager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Idle", "1", "anim_OrtakBlind_StarExplosionOrange");
                player2Manager.photonView.RPC("CannonUISelectActive", PhotonTargets.All, "0", "1");

                GameManager.Instance.player1.UIVisible = false;
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player1.UIVisible = true;
                player2Manager.photonView.RPC("CannonUISelectActive", PhotonTargets.All, "1", "1");
            }
            playerManager.SAVEPLAYERDATA(false);
        }

    }
    /// <summary>
    /// Sets CannonFreeze on the opponent's record for _effectDuration seconds, saving at the start
    /// and again after the reset. The coroutine returns early when this player is blocked.
    /// </summary>
    public IEnumerator OrtakFreeze(bool _skillActive, float _coolDown, float _effectDuration)
    {
        Debug.Log("+++++++++++++++++++++++++++OrtakFreeze: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown + " -> _effectDuration:" + _effectDuration);

        if (_skillActive)
        {

            if (CheckUseSkillForSpecialOpsAndShield())
            {
                yield break;
            }

            //UI messages
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakFreeze);

            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player2.CannonFreeze = true;
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player2.CannonFreeze = false;
            }
            else
            {
                GameManager.Instance.player1.CannonFreeze = true;
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player1.CannonFreeze = false;
            }
            playerManager.SAVEPLAYERDATA(false);
        }
    }
    /// <summary>
    /// The same stun as PenguenFrozenFish: the opponent is stunned and cannot use skills for
    /// _effectDuration, then both flags are restored and saved.
    /// </summary>
    public IEnumerator OrtakStun(bool _skillActive, float _coolDown, float _effectDuration)
    {
        Debug.Log("+++++++++++++++++++++++++++OrtakStun: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown + " -> _effectDuration:" + _effectDuration);

        if (_skillActive)
        {

            if (CheckUseSkillForSpecialOpsAndShield())
            {
                yield break;
            }
            //UI messages
            SetSkillUIMessageForInGame(false, LanguageManager.Instance.OrtakStun);

            if (PhotonNetwork.isMasterClient)
            {
                GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>().photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Stunned", "1", "anim_stun_FrostMissileBlue");

                GameManager.Instance.player2.stunned = true;
                GameManager.Instance.player2.abletoSkill = false;
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player2.stunned = false;
                GameManager.Instance.player2.abletoSkill = true;

            }
            else
            {
                GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerManager>().photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Stunned", "1", "anim_stun_FrostMissileBlue");

                GameManager.Instance.player1.stunned = true;
                GameManager.Instance.player1.abletoSkill = false;
                playerManager.SAVEPLAYERDATA(false);
                yield return new WaitForSeconds(_effectDuration);
                GameManager.Instance.player1.stunned = false;
                GameManager.Instance.player1.abletoSkill = true;
            }
            playerManager.SAVEPLAYERDATA(false);
        }
    }
    /// <summary>
    /// Sets UnstoppableBullet on the local record and saves it; nothing in this class resets it.
    /// </summary>
    public IEnumerator OrtakUnstoppable(bool _skillActive, float _coolDown)
    {
        Debug.Log("+++++++++++++++++++++++++++OrtakUnstoppable: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown);
        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakUnstoppable);

            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player1.UnstoppableBullet = true;
            }
            else
            {
                GameManager.Instance.player2.UnstoppableBullet = true;
            }

            playerManager.SAVEPLAYERDATA(true);
        }
        yield return new WaitForSeconds(0.001f);
    }
    /// <summary>
    /// Sets the opponent's specialOpsActive for _effectDuration. While it is set,
    /// CheckUseSkillForSpecialOpsAndShield refuses the opponent's offensive skills with the
    /// OrtakShield message. HowManyUsedSkill is not sent, so no attempts are counted and the block
    /// lasts the full duration.
    /// </summary>
    public IEnumerator OrtakShield(bool _skillActive, float _coolDown, float _effectDuration)
    {
        Debug.Log("+++++++++++++++++++++++++++OrtakShield: _skillActive:" + _skillActive + " -> _coolDown:" + _coolDown + " -> _effectDuration:" + _effectDuration);
        if (_skillActive)
        {
            //UI messages
            SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakShield);

            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player2.specialOpsActive = true;
            }
            else
            {
                GameManager.Instance.player1.specialOpsActive = true;
            }
            playerManager.SAVEPLAYERDATA(false);
            yield return new WaitForSeconds(_effectDuration);
            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player2.specialOpsActive = false;
            }
            else
            {
                GameManager.Instance.player1.specialOpsActive = false;
            }
            playerManager.SAVEPLAYERDATA(false);
        }
    }
    #endregion
    //***************************************************************
    //***************************************************************


    //UI METHODS
    public void SetSkillUIMessageForInGame(bool _ismine, string _message)
    {
        // Maps this player and _ismine to a side, where "1" is the master's player1 and "2" is
        // player2. The master with _ismine true, or the other client with false, gives "1"; the
        // other two cases give "2". The text animation goes to all clients, buffered.
        if (PhotonNetwork.isMasterClient)
        {
            if (_ismine)
            {
                GetComponent<PhotonView>().RPC("SkillInfoTextAnim", PhotonTargets.AllBuffered, _message, "1");
            }
            else
            {
                GetComponent<PhotonView>().RPC("SkillInfoTextAnim", PhotonTargets.AllBuffered, _message, "2");
            }

        }
        else
        {
            if (_ismine)
            {
                GetComponent<PhotonView>().RPC("SkillInfoTextAnim", PhotonTargets.AllBuffered, _message, "2");
            }
            else
            {
                GetComponent<PhotonView>().RPC("SkillInfoTextAnim", PhotonTargets.AllBuffered, _message, "1");
            }
        }
    }
    /// <summary>
    /// The same side mapping, used for the ammo-change text animation.
    /// </summary>
    public void SetSkillBulletUIMessageForInGame(bool _ismine, string _message)
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (_ismine)
            {
                GetComponent<PhotonView>().RPC("SkillBulletInfoTextAnim", PhotonTargets.AllBuffered, _message, "1");
            }
            else
            {
                GetComponent<PhotonView>().RPC("SkillBulletInfoTextAnim", PhotonTargets.AllBuffered, _message, "2");
            }

        }
        else
        {
            if (_ismine)
            {
                GetComponent<PhotonView>().RPC("SkillBulletInfoTextAnim", PhotonTargets.AllBuffered, _message, "2");
            }
            else
            {
                GetComponent<PhotonView>().RPC("SkillBulletInfoTextAnim", PhotonTargets.AllBuffered, _message, "1");
            }
        }
    }
}
