/*
 * Drives one player's cannon in a two-player Photon match. Awake picks bullet and effect names
 * from the hero saved in PlayerPrefs, and Start binds the owning client to its hero: the master
 * client takes Player1 and the other client takes Player2. Each call to MovePlayerWithTouch reads
 * the first touch once and then yields one frame. Touching the cannon with a round loaded or a
 * skill armed starts charging topAtar_Power, and releasing fires through CheckFireSystem.
 * CheckFireSystem consumes skill flags, broadcasts animations by RPC and hands the shot to
 * TurretSkill.FireTheBullet, then CannonReturnDefaultProperty resets the shared charge and size
 * state. default_bullet_sizer loads rounds one at a time, growing bullet_size until
 * max_bullet_size loads.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurretManager : MonoBehaviour
{
    /// <summary>
    /// Used in Start to decide whether this instance belongs to the local client, and to broadcast
    /// RPCCannonAnimation to every client.
    /// </summary>
    private PhotonView photonView;

    /// <summary>
    /// Assigned in Start only on the owning client, from the object tagged Player1 or Player2; the
    /// touch, fire and load paths all read it without a null check.
    /// </summary>
    public PlayerManager myHero;

    /// <summary>
    /// The same PlayerSkills component that other methods fetch through myHero.GetComponent; only
    /// default_bullet_sizer reads it through this field, for SKILLACTIVE.
    /// </summary>
    public PlayerSkills myHeroSkills;

    /// <summary>
    /// Component on this GameObject that actually spawns the shot when CheckFireSystem decides to
    /// fire.
    /// </summary>
    private TurretSkill turretSkill;

    /// <summary>
    /// The master client always controls the Player1 hero and the other client the Player2 hero;
    /// the same split picks player1 or player2 in GameManager throughout.
    /// </summary>
    private string tagHero1 = "Player1";
    private string tagHero2 = "Player2";

    /// <summary>
    /// Name handed to FireTheBullet as the bullet; bulletNameCreate is what the BulletCreate RPC
    /// receives when a round is loaded, and fxBulletName is the default effect, which is also the
    /// base for OrtakDoubleShot and the unstoppable check. Awake overwrites all three for the four
    /// known heroes.
    /// </summary>
    public string bulletName = "bullet_default";
    public string bulletNameCreate = "bullet_default";
    public string fxBulletName = "bullet_default";

    [Header("Cannon Boru Animator")]
    public Animator CannonAnimator;
    [Header("Cannon Holder Animator")]
    public Animator CannonHolderAnimator;
    /// <summary>
    /// Filled in Start from CannonAnimator's controller; RPCCannonAnimation searches it by
    /// substring before firing a trigger.
    /// </summary>
    private AnimationClip[] animationCannonClips = null;

    //Top atma bool değeri için
    public bool isFire = false;

    // Ekran referans bölgesi (Dokunulacak ekran oranı) 
    private float screenReferansHeight = 300f;

    // Ateşleme aralığı
    public float fire_frequency = 3f;

    // Ateş edebilir mi defoult = true
    public bool abletoFire = true;

    // Ekran referans oranı cos hesaplaması için
    private float for_angle_referans;
    /// <summary>
    /// Ratio of touch height to horizontal distance from the player's corner, fed to atan in
    /// aci_bul.
    /// </summary>
    private float for_angle;

    // Bulletin alabileceği maksimum güç
    private float maxBulletPower = 80f;

    // Sabit artım sayısı 
    private float powerRate = 1f;

    // Açı 
    public float angle;

    // Dokunmatik ekranlara dokunurkenki mod
    private GameObject turretControlArea;

    /// <summary>
    /// Rebuilt by Ray_dealer on every handled touch; it holds Top_atar's name only when the touch
    /// ray hit an object with that name, which is what lets TouchPhase.Began start a charge.
    /// </summary>
    private List<String> Hits_name = new List<String> { };
    /// <summary>
    /// Replaced in Awake by this GameObject; its first child is the barrel, and that child's x
    /// Euler angle is the elevation read and written everywhere.
    /// </summary>
    public GameObject Top_atar;

    [Header("Cannon un Ucundaki Ok")]
    public GameObject powerSizeUI;

    [Header("Cannon un Hedef UI i -> Nisangah")]
    public GameObject cannonNisangahUI;

    /// <summary>
    /// Starts at 4 and grows by bullet_size_rate per loaded round, so with the defaults five loads
    /// give 4, 6, 8, 10, 12, 14; max_bullet_size caps the number of loads, not the size itself.
    /// </summary>
    public float bullet_size = 4f;
    public float bullet_size_rate = 2f;
    private int max_bullet_size = 5;
    /// <summary>
    /// Earliest Time.time at which a new charge may begin; set on release to Time.time +
    /// fire_frequency, so with the default of 3 a release at t=10 blocks charging until t=13.
    /// </summary>
    private float nextFire;

    /// <summary>
    /// Recomputed twice per touch: first from the screen side and height, then overwritten by the
    /// swipe-distance test, so only the second result reaches the aiming code.
    /// </summary>
    public bool movable = false;
    /// <summary>
    /// True from the start of a charge until the cannon reset finishes; while set, horizontal
    /// swipes do not aim the barrel.
    /// </summary>
    public bool isTouchCannon = false;

    // Açı hesaplama speed
    public float rotate_speed;
    /// <summary>
    /// button_down and givingPower are both raised when a charge starts and lowered together on
    /// release; topAtar_Power is the charge accumulated in between.
    /// </summary>
    private bool button_down = false;
    private bool givingPower = false;
    private float topAtar_Power = 0f;

    /// <summary>
    /// Holds only Top_atar; its names are what Ray_dealer matches hits against.
    /// </summary>
    private GameObject[] objelistesi;
    private String[] obje_name_listesi;
    private Ray ray;
    /// <summary>
    /// Number of rounds loaded since the last reset. When it is 0 and no skill flag is armed,
    /// touching the cannon cannot start a charge. Skill shots also overwrite it so the reset can
    /// snapshot it.
    /// </summary>
    public int bullet_size_counter;
    /// <summary>
    /// Raised by a successful load and cleared by every reset; an ordinary shot only spawns a
    /// bullet when this was true at release.
    /// </summary>
    private bool fireIsReady;
    /// <summary>
    /// Snapshot taken by CannonReturnDefaultProperty just before the reset; the KusShotForShotFLAG
    /// replay re-fires with these values.
    /// </summary>
    public float CannonLastPower, CannonLastAngle;
    public int CannonLastBulletSizeCounter;
    public float CannonLastBulletSize = 4f;
    //CannonSwipe
    public Vector2 startPos, direction;
    /// <summary>
    /// Accumulated angle used and clamped by ReturnAngleForCannon.
    /// </summary>
    private float eksiX;
    public bool isSwipe = false;
    /// <summary>
    /// String flag "1" or "0" returned by CheckOrtakUnstoppable and passed as the last argument of
    /// FireTheBullet.
    /// </summary>
    string UnstoppableBulletActive = "0";
    /// <summary>
    /// Modulus, scale and pixel threshold for swipe aiming; fingerSwipeDistance is the horizontal
    /// drag in pixels needed before the barrel follows the finger.
    /// </summary>
    float minAngleValue = 75;
    float rateForAngle = 0.1f;
    float fingerSwipeDistance = 35f;
    /// <summary>
    /// Cycles 1, 2, 1, 2 to pick the Turtle hero's alternating reload animation.
    /// </summary>
    private int reloadingTimes = 1;
    /// <summary>
    /// Counts ordinary shots fired while the unstoppable buff is on; CheckOrtakUnstoppable turns
    /// the buff off when it reaches 5.
    /// </summary>
    private int countCheckOrtakUnstoppable;

    void Awake()
    {
        // Screen width is read once here; it splits the screen into the two players' halves and is
        // the right-edge reference for the non-master angle.
        for_angle_referans = Screen.width;
        photonView = GetComponent<PhotonView>();
        turretSkill = gameObject.GetComponent<TurretSkill>();
        Top_atar = gameObject;
        objelistesi = new GameObject[]
        {
            Top_atar
        };

        // Names are cached so Ray_dealer can compare hit names without touching the objects again.
        obje_name_listesi = new String[objelistesi.Length];
        for (int i = 0; i < objelistesi.Length; i++)
        {
            obje_name_listesi[i] = objelistesi[i].name;
        }

        // Any other or missing hero selection keeps the "bullet_default" names set in the field
        // initializers.
        if (PlayerPrefs.GetString("selectedHeroForBattle") == "hero_Turtle")
        {
            bulletNameCreate = "bullet_Shell";
            bulletName = "bullet_FireballMissileGreen_turtle";
            fxBulletName = "bullet_FireballMissileGreen_turtle";
        }
        else if (PlayerPrefs.GetString("selectedHeroForBattle") == "hero_Penguin")
        {
            bulletNameCreate = "bullet_Fish";
            bulletName = "bullet_FireballMissileBlue_penguin";
            fxBulletName = "bullet_FireballMissileBlue_penguin";
        }
        else if (PlayerPrefs.GetString("selectedHeroForBattle") == "hero_Ostrich")
        {
            bulletNameCreate = "bullet_Egg";
            bulletName = "bullet_FireballMissilePink_ostrich";
            fxBulletName = "bullet_FireballMissilePink_ostrich";
        }
        else if (PlayerPrefs.GetString("selectedHeroForBattle") == "hero_Monkey")
        {
            bulletNameCreate = "bullet_Banana";
            bulletName = "bullet_FireballMissileFire_monkey";
            fxBulletName = "bullet_FireballMissileFire_monkey";
        }
    }

    void Start()
    {
        // Runs before the ownership check so remote copies can still resolve clips when
        // RPCCannonAnimation reaches them.
        animationCannonClips = CannonAnimator.runtimeAnimatorController.animationClips;

        // Remote copies stop here and never bind myHero, so the touch, fire and load methods are
        // only usable on the owning client.
        if (!photonView.isMine)
        {
            return;
        }

        if (PhotonNetwork.isMasterClient)
        {
            myHero = GameObject.FindGameObjectWithTag(tagHero1).GetComponent<PlayerManager>();
            myHeroSkills = GameObject.FindGameObjectWithTag(tagHero1).GetComponent<PlayerSkills>();
        }
        else
        {
            myHero = GameObject.FindGameObjectWithTag(tagHero2).GetComponent<PlayerManager>();
            myHeroSkills = GameObject.FindGameObjectWithTag(tagHero2).GetComponent<PlayerSkills>();
        }
    }

    public IEnumerator MovePlayerWithTouch()
    {
        // Only touch index 0 is read; any further fingers are ignored.
        if (Input.touchCount > 0)
        {
            var touch2 = Input.GetTouch(0);
            // Kontrol alanı: 
            switch (PhotonNetwork.isMasterClient)
            {
                case true:
                    if (touch2.position.x < (for_angle_referans / 2) && !button_down)
                    {
                        if (touch2.position.y > screenReferansHeight)
                        {
                            movable = true;
                        }
                    }
                    else
                    {
                        movable = false;
                    }
                    break;

                case false:
                    if (touch2.position.x > (for_angle_referans / 2) && !button_down)
                    {
                        if (touch2.position.y > screenReferansHeight)
                        {
                            movable = true;
                        }
                    }
                    else
                    {
                        movable = false;
                    }
                    break;
            }

            // Must run before the phase switch, because Began tests the Hits_name list that this
            // call rebuilds.
            Ray_dealer(touch2, ray);

            switch (touch2.phase)
            {
                case TouchPhase.Began:
                    isSwipe = false;
                    startPos = touch2.position;
                    // A charge can start only with at least one round loaded or some skill flag
                    // armed; this list includes OrtakCriticalHitFLAG.
                    if (bullet_size_counter != 0 || myHero.GetComponent<PlayerSkills>().KusKendiniTopaKoyFLAG
                       || myHero.GetComponent<PlayerSkills>().KusCiftYumurtaFLAG
                       || myHero.GetComponent<PlayerSkills>().KusBouncingEggFLAG
                       || myHero.GetComponent<PlayerSkills>().PenguenDeathShotFLAG
                       || myHero.GetComponent<PlayerSkills>().OrtakCriticalHitFLAG
                       || myHero.GetComponent<PlayerSkills>().OrtakDoubleShotFLAG
                       || myHero.GetComponent<PlayerSkills>().MaymunPoisonBombFLAG
                       || myHero.GetComponent<PlayerSkills>().MonkeyTrippleShotFLAG)
                    {
                        // The touch must land on the cannon itself, and abletoFire must be true.
                        if (Hits_name.Contains(Top_atar.name) && abletoFire == true)
                        {
                            movable = false;
                            button_down = true;

                            if (PhotonNetwork.isMasterClient)
                            {
                                // The fire cooldown must have expired and the owner's player must
                                // not be stunned; this call only plays the hero's "ShootingStart"
                                // animation, with no force and no bullet.
                                if (Time.time > nextFire && GameManager.Instance.player1.stunned == false)
                                {
                                    givingPower = true;

                                    StartCoroutine(CheckFireSystem(bulletName, 0, 0, true, "ShootingStart", null, false));
                                    isTouchCannon = true;
                                }
                            }
                            else
                            {
                                if (Time.time > nextFire && GameManager.Instance.player2.stunned == false)
                                {
                                    givingPower = true;

                                    StartCoroutine(CheckFireSystem(bulletName, 0, 0, true, "ShootingStart", null, false));
                                    isTouchCannon = true;
                                }
                            }
                        }
                    }
                    break;

                case TouchPhase.Stationary:
                    isSwipe = false;
                    // Charge grows once per handled frame while the finger holds still, until it
                    // reaches maxBulletPower.
                    if (givingPower && topAtar_Power < maxBulletPower)
                    {
                        // Each step is 1 + power/80, so the charge speeds up as it grows: 0 to 1,
                        // then 1 to 2.0125, a step of 1.5 at 40 and nearly 2 at 79.5. The last
                        // step can overshoot 80 by almost 2, which the release clamps.
                        topAtar_Power += powerRate * (1 + (topAtar_Power / maxBulletPower));
                        powerSizeUI.SetActive(true);

                        // The power bar is split into equal segments; with 10 children each
                        // segment covers 8 power, so a charge of 20 gives 2.5 and lights the first
                        // 2.
                        int objectsCount = powerSizeUI.transform.GetChild(0).transform.childCount;
                        float groupOfLenght = maxBulletPower / (float)objectsCount;
                        float ithobjInterval = topAtar_Power / groupOfLenght;
                        for (int i = 0; i < (int)ithobjInterval; i++)
                        {
                            if (!powerSizeUI.transform.GetChild(0).transform.GetChild(i).gameObject.activeSelf)
                            {
                                powerSizeUI.transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);

                                // Only segments being switched on in this frame start a fade-in,
                                // so each segment fades in once per charge.
                                StartCoroutine(PowerColorUI(powerSizeUI.transform.GetChild(0).transform.GetChild(i).gameObject, true));
                            }
                        }

                        // The bar stretches horizontally from 1.0 at no charge to 1.3 at full
                        // charge; for example, 40 gives 1 + 0.3/80*40 = 1.15.
                        powerSizeUI.transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f + 0.3f / maxBulletPower * topAtar_Power, 1f, 1f);
                    }
                    break;

                // Same charge step as Stationary, so dragging also charges; in addition it marks
                // the touch as a swipe and records the drag offset.
                case TouchPhase.Moved:
                    isSwipe = true;
                    direction = touch2.position - startPos;
                    if (givingPower && topAtar_Power < maxBulletPower)
                    {
                        topAtar_Power += powerRate * (1 + (topAtar_Power / maxBulletPower));

                        powerSizeUI.SetActive(true);

                        int objectsCount = powerSizeUI.transform.GetChild(0).transform.childCount;
                        float groupOfLenght = maxBulletPower / (float)objectsCount;
                        float ithobjInterval = topAtar_Power / groupOfLenght;
                        for (int i = 0; i < (int)ithobjInterval; i++)
                        {
                            if (!powerSizeUI.transform.GetChild(0).transform.GetChild(i).gameObject.activeSelf)
                            {
                                powerSizeUI.transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);

                                StartCoroutine(PowerColorUI(powerSizeUI.transform.GetChild(0).transform.GetChild(i).gameObject, true));
                            }
                        }

                        powerSizeUI.transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f + 0.3f / maxBulletPower * topAtar_Power, 1f, 1f);
                    }
                    break;

                // Only a release that ends a charge started in Began fires; any other release just
                // clears isSwipe.
                case TouchPhase.Ended:
                    isSwipe = false;
                    if (button_down && givingPower == true)
                    {
                        givingPower = false;
                        button_down = false;
                        // The cooldown starts at release, not at the start of the charge.
                        nextFire = Time.time + fire_frequency;

                        if (topAtar_Power > maxBulletPower)
                        {
                            topAtar_Power = maxBulletPower;
                        }

                        if (bullet_size_counter != 0 || myHero.GetComponent<PlayerSkills>().KusKendiniTopaKoyFLAG
                           || myHero.GetComponent<PlayerSkills>().KusCiftYumurtaFLAG
                           || myHero.GetComponent<PlayerSkills>().KusBouncingEggFLAG
                           || myHero.GetComponent<PlayerSkills>().PenguenDeathShotFLAG
                           || myHero.GetComponent<PlayerSkills>().OrtakCriticalHitFLAG
                           || myHero.GetComponent<PlayerSkills>().OrtakDoubleShotFLAG
                           || myHero.GetComponent<PlayerSkills>().MaymunPoisonBombFLAG
                           || myHero.GetComponent<PlayerSkills>().MonkeyTrippleShotFLAG)
                        {
                            // Shots are never smaller than the base size of 4.
                            if (bullet_size < 4)
                            {
                                bullet_size = 4;
                            }
                            if (PhotonNetwork.isMasterClient)
                            {
                                // StartCoroutine runs the coroutine synchronously up to its first
                                // yield. Its firing path has no yield, so skill flags,
                                // bullet_size_counter and the spawned shot are all settled before
                                // the next statement runs. fireIsReady is the value from the last
                                // load.
                                StartCoroutine(CheckFireSystem(bulletName, topAtar_Power, bullet_size, false, "ShootingExit", fxBulletName, fireIsReady));
                            }
                            else
                            {
                                StartCoroutine(CheckFireSystem(bulletName, topAtar_Power, bullet_size, false, "ShootingExit", fxBulletName, fireIsReady));
                            }
                        }

                        if (myHero.GetComponent<PlayerSkills>().KusKendiniTopaKoyFLAG ||
                            myHero.GetComponent<PlayerSkills>().KusCiftYumurtaFLAG ||
                            myHero.GetComponent<PlayerSkills>().KusBouncingEggFLAG ||
                            myHero.GetComponent<PlayerSkills>().PenguenDeathShotFLAG ||
                            myHero.GetComponent<PlayerSkills>().OrtakDoubleShotFLAG ||
                            myHero.GetComponent<PlayerSkills>().MaymunPoisonBombFLAG ||
                            myHero.GetComponent<PlayerSkills>().MonkeyTrippleShotFLAG)
                        {
                            powerSizeUI.SetActive(false);
                            foreach (Transform obj in powerSizeUI.transform.GetChild(0).transform)
                            {
                                obj.gameObject.SetActive(false);

                                StartCoroutine(PowerColorUI(obj.gameObject, false));
                            }
                            isTouchCannon = false;
                        }
                        else
                        {
                            // The barrel's current elevation is passed as the angle to remember
                            // for a possible KusShotForShotFLAG replay.
                            StartCoroutine(CannonReturnDefaultProperty(Top_atar.transform.GetChild(0).transform.eulerAngles.x));
                        }
                    }
                    break;
            }

            // Swipe aiming needs more than 35 px of horizontal drag since touch start and no
            // active charge. The angle itself comes from the finger's absolute screen position,
            // not from the drag vector.
            if (Math.Abs(direction.x) > fingerSwipeDistance && !isTouchCannon)
            {
                angle = aci_bul(touch2);
                movable = true;
            }
            else
            {
                movable = false;
            }

            // Targets outside 0 to 90 degrees are ignored, so the barrel keeps its current angle.
            if (movable && angle <= 90 && angle >= 0 && isSwipe)
            {
                switch (PhotonNetwork.isMasterClient)
                {
                    case true:
                        // CannonFreeze slows aiming. Lerp moves by deltaTime*speed of the
                        // remaining gap each frame: at 60 fps that is about half the gap at speed
                        // 30, but only a tenth at speed 6.
                        if (GameManager.Instance.player1.CannonFreeze)
                        {
                            rotate_speed = 6f;
                        }
                        else
                        {
                            rotate_speed = 30f;
                        }

                        // A stunned player matches neither branch, so the barrel holds still.
                        if (!GameManager.Instance.player1.reversedMove && GameManager.Instance.player1.stunned == false)
                        {
                            // Only the x (elevation) is lerped; y is kept and z forced to 0.
                            Top_atar.transform.GetChild(0).transform.eulerAngles = Vector3.Lerp(Top_atar.transform.GetChild(0).transform.eulerAngles, new Vector3(angle, Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0f), Time.deltaTime * rotate_speed);
                        }
                        else if (GameManager.Instance.player1.reversedMove && GameManager.Instance.player1.stunned == false)
                        {
                            // reversedMove mirrors the target inside the 0 to 90 range, so a
                            // finger aiming at 30 degrees drives the barrel toward 60.
                            Top_atar.transform.GetChild(0).transform.eulerAngles = Vector3.Lerp(Top_atar.transform.GetChild(0).transform.eulerAngles, new Vector3(90 - angle, Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0f), Time.deltaTime * rotate_speed);
                        }
                        break;

                    case false:
                        if (GameManager.Instance.player2.CannonFreeze)
                        {
                            rotate_speed = 6f;
                        }
                        else
                        {
                            rotate_speed = 30f;
                        }

                        if (!GameManager.Instance.player2.reversedMove && GameManager.Instance.player2.stunned == false)
                        {
                            Top_atar.transform.GetChild(0).transform.eulerAngles = Vector3.Lerp(Top_atar.transform.GetChild(0).transform.eulerAngles, new Vector3(angle, Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0f), Time.deltaTime * rotate_speed);
                        }
                        else if (GameManager.Instance.player2.reversedMove && GameManager.Instance.player2.stunned == false)
                        {
                            Top_atar.transform.GetChild(0).transform.eulerAngles = Vector3.Lerp(Top_atar.transform.GetChild(0).transform.eulerAngles, new Vector3(90 - angle, Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0f), Time.deltaTime * rotate_speed);
                        }
                        break;
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Fires the same trigger on both the barrel and holder animators when some clip's name
    /// contains the requested text. The trigger name is the passed text, not the clip name. Returns
    /// that clip's length; returns 0 when the text is empty, an animator is missing or no clip
    /// matches.
    /// </summary>
    [PunRPC]
    public float RPCCannonAnimation(string _animation)
    {
        if (!string.IsNullOrEmpty(_animation) && CannonAnimator && CannonHolderAnimator)
        {
            foreach (AnimationClip animClip in animationCannonClips)
            {
                if (animClip.name.Contains(_animation))
                {
                    CannonAnimator.SetTrigger(_animation);
                    CannonHolderAnimator.SetTrigger(_animation);
                    return animClip.length;
                }
            }

            return 0;
        }

        return 0;
    }

    /// <summary>
    /// Either plays only the hero animation (JustAnimationPlay) or performs a full shot. On the
    /// full-shot path there is no yield, so isFire is raised and lowered within one call; on the
    /// animation path it stays raised for about 0.01 s.
    /// </summary>
    public IEnumerator CheckFireSystem(string _bulletName, float bullet_force, float _bullet_size, bool JustAnimationPlay, string animationName, string fxName, bool _fireIsReady)
    {
        isFire = true;
        //Special Skill isaret edilmisse 
        if (myHero.GetComponent<PlayerSkills>().KusKendiniTopaKoyFLAG
           || myHero.GetComponent<PlayerSkills>().KusCiftYumurtaFLAG
           || myHero.GetComponent<PlayerSkills>().KusBouncingEggFLAG
           || myHero.GetComponent<PlayerSkills>().PenguenDeathShotFLAG
           || myHero.GetComponent<PlayerSkills>().OrtakDoubleShotFLAG
           || myHero.GetComponent<PlayerSkills>().MaymunPoisonBombFLAG
           || myHero.GetComponent<PlayerSkills>().MonkeyTrippleShotFLAG)
        {
            // Runs before any flag is cleared. If a skill shot is armed while rounds are loaded,
            // those rounds are refunded to ammo and the charge is reset, so the skill shot does
            // not consume them.
            CannonSettingsDefaultAfterSkillBullet();
        }
        if (JustAnimationPlay == true)
        {
            // PhotonTargets.All includes the sender, so the local hero animates too.
            myHero.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, animationName, null, null);
            yield return new WaitForSeconds(.01f);
        }
        else
        {
            myHero.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, animationName, null, null);
            // Both the hero and the cannon animate on every client before the shot is resolved.
            photonView.RPC("RPCCannonAnimation", PhotonTargets.All, "Shoot");

            // Each skill block clears its own flag so the skill fires once, sets its effect name
            // and forces the shot to fire even with no round loaded. If several flags are set,
            // each later block overwrites fxName, so OrtakDoubleShot, checked last, wins.
            if (myHero.GetComponent<PlayerSkills>().KusKendiniTopaKoyFLAG)
            {
                //FLAG false
                myHero.GetComponent<PlayerSkills>().KusKendiniTopaKoyFLAG = false;
                fxName = "bullet_kusunKendisi";
                _fireIsReady = true;
                try
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        // "1" or "2" names the owner's player side. StartSkillButtonAnim is sent
                        // AllBuffered, and the skill's cooldown is truncated to an integer string.
                        myHero.photonView.RPC("KusKendiniTopaKoyDestroyCannonBullet", PhotonTargets.All, "1");
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "KusKendiniTopaKoy", ((int)myHero.playerInput.skillsDictionary["KusKendiniTopaKoy"].coolDown).ToString(), "1");
                    }
                    else
                    {
                        myHero.photonView.RPC("KusKendiniTopaKoyDestroyCannonBullet", PhotonTargets.All, "0");
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "KusKendiniTopaKoy", ((int)myHero.playerInput.skillsDictionary["KusKendiniTopaKoy"].coolDown).ToString(), "2");
                    }
                }
                catch (Exception)
                {
                    Debug.Log("ERRRORRRR -> Turret Manager. Sebep:Skill kopyalamada sadece fx i kopyalamak gerekiyor.playerInput içinden kopyalanan skill olmamasina karsi alinan bir tedbir");
                }

                // This skill also sends the hero back to Idle with an extra effect argument, after
                // the cooldown RPCs.
                myHero.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Idle", "1", "anim_KusKendiniTopaKoy_FeatherExplosion");
            }
            if (myHero.GetComponent<PlayerSkills>().KusCiftYumurtaFLAG)
            {
                //FLAG false
                myHero.GetComponent<PlayerSkills>().KusCiftYumurtaFLAG = false;
                fxName = "bullet_ciftSarili_ostrich";
                _fireIsReady = true;
                // These counter values (6 here, 5, 5, 3 and 3 in later blocks) replace the count
                // that the refund just zeroed; the following reset snapshots them into
                // CannonLastBulletSizeCounter.
                bullet_size_counter = 6;
                try
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "KusCiftYumurta", ((int)myHero.playerInput.skillsDictionary["KusCiftYumurta"].coolDown).ToString(), "1");
                    }
                    else
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "KusCiftYumurta", ((int)myHero.playerInput.skillsDictionary["KusCiftYumurta"].coolDown).ToString(), "2");
                    }
                }
                catch (Exception)
                {
                    Debug.Log("ERRRORRRR -> Turret Manager. Sebep:Skill kopyalamada sadece fx i kopyalamak gerekiyor.playerInput içinden kopyalanan skill olmamasina karsi alinan bir tedbir");
                }
            }

            if (myHero.GetComponent<PlayerSkills>().KusBouncingEggFLAG)
            {
                //FLAG false
                myHero.GetComponent<PlayerSkills>().KusBouncingEggFLAG = false;
                fxName = "bullet_FireballMissilePink_ostrich_KusBouncingEgg";
                _fireIsReady = true;
                bullet_size_counter = 5;

                try
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "KusBouncingEgg", ((int)myHero.playerInput.skillsDictionary["KusBouncingEgg"].coolDown).ToString(), "1");
                    }
                    else
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "KusBouncingEgg", ((int)myHero.playerInput.skillsDictionary["KusBouncingEgg"].coolDown).ToString(), "2");
                    }
                }
                catch (Exception)
                {
                    Debug.Log("ERRRORRRR -> Turret Manager. Sebep:Skill kopyalamada sadece fx i kopyalamak gerekiyor.playerInput içinden kopyalanan skill olmamasina karsi alinan bir tedbir");
                }
            }
            if (myHero.GetComponent<PlayerSkills>().PenguenDeathShotFLAG)
            {
                //FLAG false
                myHero.GetComponent<PlayerSkills>().PenguenDeathShotFLAG = false;
                fxName = "bullet_FireballMissileBlue_penguin_DEATHSHOT";
                _fireIsReady = true;
                bullet_size_counter = 5;
                try
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "PenguenDeathShot", ((int)myHero.playerInput.skillsDictionary["PenguenDeathShot"].coolDown).ToString(), "1");
                    }
                    else
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "PenguenDeathShot", ((int)myHero.playerInput.skillsDictionary["PenguenDeathShot"].coolDown).ToString(), "2");
                    }
                }
                catch (Exception)
                {
                    Debug.Log("ERRRORRRR -> Turret Manager. Sebep:Skill kopyalamada sadece fx i kopyalamak gerekiyor.playerInput içinden kopyalanan skill olmamasina karsi alinan bir tedbir");
                }
            }
            if (myHero.GetComponent<PlayerSkills>().MaymunPoisonBombFLAG)
            {
                //FLAG false
                myHero.GetComponent<PlayerSkills>().MaymunPoisonBombFLAG = false;
                fxName = "bullet_maymunPoisenBomb_MysticMissileOrange";
                _fireIsReady = true;
                try
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "MonkeyPoisonBomb", ((int)myHero.playerInput.skillsDictionary["MonkeyPoisonBomb"].coolDown).ToString(), "1");
                    }
                    else
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "MonkeyPoisonBomb", ((int)myHero.playerInput.skillsDictionary["MonkeyPoisonBomb"].coolDown).ToString(), "2");
                    }
                }
                catch (Exception)
                {
                    Debug.Log("ERRRORRRR -> Turret Manager. Sebep:Skill kopyalamada sadece fx i kopyalamak gerekiyor.playerInput içinden kopyalanan skill olmamasina karsi alinan bir tedbir");
                }
            }

            if (myHero.GetComponent<PlayerSkills>().MonkeyTrippleShotFLAG)
            {
                //FLAG false
                myHero.GetComponent<PlayerSkills>().MonkeyTrippleShotFLAG = false;
                fxName = "bullet_MonkeyTrippleShot";
                _fireIsReady = true;
                bullet_size_counter = 3;
                try
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "MonkeyTrippleShot", ((int)myHero.playerInput.skillsDictionary["MonkeyTrippleShot"].coolDown).ToString(), "1");
                    }
                    else
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "MonkeyTrippleShot", ((int)myHero.playerInput.skillsDictionary["MonkeyTrippleShot"].coolDown).ToString(), "2");
                    }
                }
                catch (Exception)
                {
                    Debug.Log("ERRRORRRR -> Turret Manager. Sebep:Skill kopyalamada sadece fx i kopyalamak gerekiyor.playerInput içinden kopyalanan skill olmamasina karsi alinan bir tedbir");
                }
            }

            if (myHero.GetComponent<PlayerSkills>().OrtakDoubleShotFLAG)
            {
                //FLAG false
                myHero.GetComponent<PlayerSkills>().OrtakDoubleShotFLAG = false;
                // Built from the hero's default effect; for the Turtle hero it becomes
                // "bullet_FireballMissileGreen_turtle_OrtakDoubleShot".
                fxName = fxBulletName + "_OrtakDoubleShot";
                _fireIsReady = true;
                bullet_size_counter = 3;
                try
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "OrtakDoubleShot", ((int)myHero.playerInput.skillsDictionary["OrtakDoubleShot"].coolDown).ToString(), "1");
                    }
                    else
                    {
                        myHero.photonView.RPC("StartSkillButtonAnim", PhotonTargets.AllBuffered, "OrtakDoubleShot", ((int)myHero.playerInput.skillsDictionary["OrtakDoubleShot"].coolDown).ToString(), "2");
                    }
                }
                catch (Exception)
                {
                    Debug.Log("ERRRORRRR -> Turret Manager. Sebep:Skill kopyalamada sadece fx i kopyalamak gerekiyor.playerInput içinden kopyalanan skill olmamasina karsi alinan bir tedbir");
                }
            }

            // Skill shots always reach FireTheBullet. An ordinary shot reaches it only if a round
            // had been loaded since the last reset, because the release passes fireIsReady.
            if (_fireIsReady)
            {
                // The bullet may be marked unstoppable only when its effect name equals fxBulletName; see
                // CheckOrtakUnstoppable.
                turretSkill.FireTheBullet(_bulletName, bullet_force, _bullet_size, fxName, CheckOrtakUnstoppable(fxName));
            }
        }
        isFire = false;
    }

    private IEnumerator CannonReturnDefaultProperty(float _lastAngle)
    {
        // The snapshot must be taken before the fields below are zeroed; the KusShotForShotFLAG
        // replay reads these copies.
        CannonLastPower = topAtar_Power;
        CannonLastBulletSize = bullet_size;
        CannonLastAngle = _lastAngle;
        CannonLastBulletSizeCounter = bullet_size_counter;
        Debug.Log("********************angle:" + angle);
        bullet_size = 4;
        bullet_size_counter = 0;
        fireIsReady = false;
        topAtar_Power = 0;
        powerSizeUI.SetActive(false);
        foreach (Transform obj in powerSizeUI.transform.GetChild(0).transform)
        {
            obj.gameObject.SetActive(false);

            StartCoroutine(PowerColorUI(obj.gameObject, false));
        }

        // Pushes the now-zero load count to the size slider.
        StartCoroutine(GameManager.Instance.SetSliders(bullet_size_counter, "Size"));
        yield return new WaitForSeconds(.001f);
        // The bound is re-read each pass while the subtracted amount grows. From 30 degrees, the
        // angle goes 30, 29, 27, 24, 20, 15, 9, 2, and the loop stops at i=8 because 8 is not
        // below 2.
        for (int i = 0; i < (int)Top_atar.transform.GetChild(0).transform.eulerAngles.x; i++)
        {
            Top_atar.transform.GetChild(0).transform.eulerAngles = new Vector3(Top_atar.transform.GetChild(0).transform.eulerAngles.x - i, Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0f);
            yield return new WaitForSeconds(.01f);
        }

        // The flag is cleared before the replay, so the recursive reset started below does not
        // replay again. The replay restores the saved angle, waits 2 s, re-fires with the saved
        // power and size, waits 2 s and resets once more.
        if (myHero.GetComponent<PlayerSkills>().KusShotForShotFLAG)
        {
            myHero.GetComponent<PlayerSkills>().KusShotForShotFLAG = false;
            StartCoroutine(ChangeCannonAngleForSkill());
            yield return new WaitForSeconds(2);
            bullet_size_counter = CannonLastBulletSizeCounter;
            StartCoroutine(CheckFireSystem(bulletName, CannonLastPower, CannonLastBulletSize, false, "Shooting", fxBulletName, true));
            yield return new WaitForSeconds(2);
            StartCoroutine(CannonReturnDefaultProperty(Top_atar.transform.GetChild(0).transform.eulerAngles.x));
        }
        // Cleared only after the descent (and any replay) finishes, so swipe aiming stays blocked
        // for that whole time.
        isTouchCannon = false;
    }

    /// <summary>
    /// Refunds loaded rounds to the owner's ammo, saves player data and zeroes the charge and size
    /// state; for example, 3 loaded rounds add 3 ammo. With nothing loaded it changes nothing.
    /// </summary>
    private void CannonSettingsDefaultAfterSkillBullet()
    {
        if (bullet_size_counter != 0)
        {
            if (PhotonNetwork.isMasterClient)
            {
                GameManager.Instance.player1.ammo += bullet_size_counter;
            }
            else
            {
                GameManager.Instance.player2.ammo += bullet_size_counter;
            }
            bullet_size = 4;
            bullet_size_counter = 0;
            fireIsReady = false;
            topAtar_Power = 0;

            myHero.SAVEPLAYERDATA(true);
        }
    }

    /// <summary>
    /// Snaps the barrel straight to CannonLastAngle, keeping y and forcing z to 0, then waits 0.01
    /// s.
    /// </summary>
    public IEnumerator ChangeCannonAngleForSkill()
    {
        Top_atar.transform.GetChild(0).transform.eulerAngles = new Vector3(CannonLastAngle, Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0f);
        yield return new WaitForSeconds(.01f);
    }

    /// <summary>
    /// Casts a ray from the main camera through the touch point and keeps the names of hits found
    /// in obje_name_listesi. Matching is by name only, so any hit object sharing the turret's name
    /// counts as a cannon hit.
    /// </summary>
    private void Ray_dealer(Touch touch2, Ray ray)
    {
        ray = Camera.main.ScreenPointToRay(touch2.position);

        RaycastHit[] Hits = Physics.RaycastAll(ray);
        Hits_name = new List<String> { };

        for (int i = 0; i < Hits.Length; i++)
        {
            RaycastHit Hitlendi = Hits[i];

            if (Array.Exists(obje_name_listesi, element => element == Hitlendi.transform.name))
            {
                Hits_name.Add(Hitlendi.transform.name);
            }
        }
    }

    /// <summary>
    /// Measures the finger's elevation from the owner's bottom corner, bottom-left for the master
    /// and bottom-right otherwise, and also stores the result in the angle field. A touch at (400,
    /// 400) gives atan(1) = 45 degrees; on a 1920 px wide screen the other player gets 45 degrees
    /// at (1520, 400). Touching the corner column divides by 0, and atan of infinity gives 90.
    /// </summary>
    private float aci_bul(Touch touch)
    {
        if (PhotonNetwork.isMasterClient)
        {
            for_angle = touch.position.y / touch.position.x;
        }
        else
        {
            for_angle = touch.position.y / Mathf.Abs(for_angle_referans - touch.position.x);
        }
        angle = Mathf.Rad2Deg * Mathf.Atan(for_angle);
        return angle;
    }

    /// <summary>
    /// Nudges eksiX by a tenth of the horizontal drag, taken modulo 75; C# keeps the sign of the
    /// remainder. From 45, a drag of -100 gives -25 and raises it to 47.5, and a drag of +100
    /// lowers it to 42.5. A value pushed past 0 to 90 is returned once and only clamped on the next
    /// call.
    /// </summary>
    private float ReturnAngleForCannon(Vector2 _direction)
    {
        Debug.Log("******************eksiX:" + eksiX);
        if (eksiX > 90f)
        {
            eksiX = 89f;
            return 89f;
        }
        else if (eksiX < 0)
        {
            eksiX = 1f;
            return 1f;
        }
        else
        {
            if (_direction.x < 0)
            {
                eksiX += -((_direction.x % minAngleValue) * rateForAngle);
                return eksiX;
            }
            else
            {
                eksiX -= ((_direction.x % minAngleValue) * rateForAngle);
                return eksiX;
            }
        }
    }

    /// <summary>
    /// Loads one round. Returns false while a skill is active or armed, while the owner is stunned,
    /// or when ammo runs out. Returns true both after a successful load and when already full.
    /// </summary>
    public bool default_bullet_sizer()
    {
        if (myHeroSkills.SKILLACTIVE)
        {
            return false;
        }
        else
        {
            if (myHero.GetComponent<PlayerSkills>().KusKendiniTopaKoyFLAG
           || myHero.GetComponent<PlayerSkills>().KusCiftYumurtaFLAG
           || myHero.GetComponent<PlayerSkills>().KusBouncingEggFLAG
           || myHero.GetComponent<PlayerSkills>().PenguenDeathShotFLAG
           || myHero.GetComponent<PlayerSkills>().OrtakDoubleShotFLAG
           || myHero.GetComponent<PlayerSkills>().MaymunPoisonBombFLAG
           || myHero.GetComponent<PlayerSkills>().MonkeyTrippleShotFLAG)
            {
                return false;
            }
            else
            {

                if (bullet_size_counter < max_bullet_size)
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        if (GameManager.Instance.player1.stunned == true)
                        {
                            return false;
                        }

                        // Ammo is decremented before the check. From 1 it reaches 0, takes the
                        // out-of-ammo branch and loads nothing, so a load needs at least 2 ammo.
                        GameManager.Instance.player1.ammo = GameManager.Instance.player1.ammo - 1;
                        if (GameManager.Instance.player1.ammo <= 0)
                        {
                            Debug.Log("***********************MERMI BITTI");
                            // BulletCreate goes only to the master client, with the player number
                            // and "1" when ammo has run out or "0" after a normal load.
                            myHero.photonView.RPC("BulletCreate", PhotonTargets.MasterClient, new object[] { bulletNameCreate, "1", "1" });
                            GameManager.Instance.player1.ammo = 0;
                            myHero.SAVEPLAYERDATA(true);

                            return false;
                        }
                        else
                        {
                            myHero.photonView.RPC("BulletCreate", PhotonTargets.MasterClient, new object[] { bulletNameCreate, "1", "0" });

                            myHero.SAVEPLAYERDATA(true);
                        }
                    }
                    else
                    {
                        if (GameManager.Instance.player2.stunned == true)
                        {
                            return false;
                        }
                        GameManager.Instance.player2.ammo = GameManager.Instance.player2.ammo - 1;
                        if (GameManager.Instance.player2.ammo <= 0)
                        {
                            Debug.Log("***********************MERMI BITTI");
                            myHero.photonView.RPC("BulletCreate", PhotonTargets.MasterClient, new object[] { bulletNameCreate, "2", "1" });
                            GameManager.Instance.player2.ammo = 0;
                            myHero.SAVEPLAYERDATA(true);

                            return false;
                        }
                        else
                        {
                            myHero.photonView.RPC("BulletCreate", PhotonTargets.MasterClient, new object[] { bulletNameCreate, "2", "0" });

                            myHero.SAVEPLAYERDATA(true);
                        }
                    }
                    // Buffered for all clients, so the sound RPC is also replayed to anyone
                    // joining later.
                    myHero.GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "23"); //fireball event sound
                    // Turtle alternates "Reloading1" and "Reloading2": the counter goes 1, 2, then
                    // 3, which is reset to 1 on the next load. Other heroes always use
                    // "Reloading".
                    if (PlayerPrefs.GetString("selectedHeroForBattle").Contains("Turtle"))
                    {
                        //İkinci animasyonda(mermiyi takarken) daha erken olsun
                        if (reloadingTimes > 2)
                        {
                            reloadingTimes = 1;
                        }
                        StartCoroutine(CheckFireSystem(bulletName, 0, 0, true, "Reloading" + reloadingTimes, null, false));
                        reloadingTimes++;
                    }
                    else
                    {
                        StartCoroutine(CheckFireSystem(bulletName, 0, 0, true, "Reloading", null, false));
                    }

                    // One step of growth per load; with the defaults the third load takes size 8
                    // to 10 and the counter from 2 to 3.
                    bullet_size = bullet_size + bullet_size_rate;
                    bullet_size_counter++;
                    fireIsReady = true;

                    StartCoroutine(GameManager.Instance.SetSliders(bullet_size_counter, "Size"));
                }
                else
                {
                    // When max_bullet_size loads are reached, the slider gets 100 and nothing is
                    // consumed.
                    StartCoroutine(GameManager.Instance.SetSliders(100, "Size"));
                }

                return true;
            }
        }
    }

    /// <summary>
    /// Returns "1" when the owner's unstoppable buff is on and the shot uses the default effect, so
    /// skill effects never count. The fifth counted shot still returns "1", then the buff is
    /// switched off, the counter zeroed and player data saved.
    /// </summary>
    public string CheckOrtakUnstoppable(string _defaultBulletNameCheck)
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (GameManager.Instance.player1.UnstoppableBullet && _defaultBulletNameCheck == fxBulletName)
            {
                countCheckOrtakUnstoppable++;
                UnstoppableBulletActive = "1";

                if (countCheckOrtakUnstoppable >= 5)
                {
                    countCheckOrtakUnstoppable = 0;
                    GameManager.Instance.player1.UnstoppableBullet = false;
                    myHero.SAVEPLAYERDATA(true);
                }
            }
            else
            {
                UnstoppableBulletActive = "0";
            }
            return UnstoppableBulletActive;
        }
        else
        {
            if (GameManager.Instance.player2.UnstoppableBullet && _defaultBulletNameCheck == fxBulletName)
            {
                countCheckOrtakUnstoppable++;
                UnstoppableBulletActive = "1";

                if (countCheckOrtakUnstoppable >= 5)
                {
                    countCheckOrtakUnstoppable = 0;
                    GameManager.Instance.player2.UnstoppableBullet = false;
                    myHero.SAVEPLAYERDATA(true);
                }
            }
            else
            {
                UnstoppableBulletActive = "0";
            }
            return UnstoppableBulletActive;
        }
    }

    /// <summary>
    /// Shows or hides the direction image and aiming UI for the owner's side to match that player's
    /// UIVisible flag, and returns that flag.
    /// </summary>
    private bool CannonUI()
    {
        if (PhotonNetwork.isMasterClient)
        {
            GameManager.Instance.Cannon1DirectionImage.enabled = GameManager.Instance.player1.UIVisible;
            cannonNisangahUI.SetActive(GameManager.Instance.player1.UIVisible);
            return GameManager.Instance.player1.UIVisible;
        }
        else
        {
            GameManager.Instance.Cannon2DirectionImage.enabled = GameManager.Instance.player2.UIVisible;
            cannonNisangahUI.SetActive(GameManager.Instance.player2.UIVisible);
            return GameManager.Instance.player2.UIVisible;
        }
    }

    /// <summary>
    /// Always resets the segment's alpha to 0 first. When activating, it fades to full over 10
    /// steps of 0.1, 0.02 s apart (about 0.2 s); when deactivating, it leaves the segment
    /// transparent.
    /// </summary>
    private IEnumerator PowerColorUI(GameObject _powerUI, bool _isActive)
    {
        Color _alpha = _powerUI.GetComponent<Image>().color;
        _alpha.a = 0;
        _powerUI.GetComponent<Image>().color = _alpha;
        if (_isActive)
        {
            for (int i = 0; i < 10; i++)
            {
                _alpha.a += .1f;
                _powerUI.GetComponent<Image>().color = _alpha;
                yield return new WaitForSeconds(.02f);
            }
        }
    }
}
