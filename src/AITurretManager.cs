/*
 * Runs a touch-driven cannon turret. Each frame after the game starts, Update hands the first
 * touch to MovePlayerWithTouch on turrets not tagged "AITurret". A tap on "CephanelikPlayer" loads
 * ammo, holding the turret charges power, and releasing fires. A long sideways swipe rotates the
 * barrel. Firing waits 0.1 s in CheckFireSystem, then FireTheBullet spawns, sizes and launches the
 * prefab and sets atesleme_tepmesi so Update eases the barrel back. Charge and load state sit in
 * fields that are reset after each release; ammo and stun state come from WarManagerAI, chosen by
 * the turret's tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AITurretManager : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Seconds added to Time.time on each release to set nextFire; a new charge can only start once
    /// Time.time has passed that value.
    /// </summary>
    public float fire_frequency = 3f;
    [HideInInspector]
    private float maxBulletPower = 80f;
    /// <summary>
    /// powerRate is the base step added to the charge on each frame; fingerSwipeDistance is the
    /// horizontal distance in screen pixels a swipe must exceed before rotation starts.
    /// </summary>
    private float powerRate = 1f, fingerSwipeDistance = 35f;
    public float rotate_speed = 5f;
    public bool abletoFire = true;
    public GameObject namlu;
    /// <summary>
    /// Objects a touch ray may hit: the turret itself and, for "Turret1", the object named
    /// "CephanelikPlayer". Their names are copied into obje_name_listesi in Awake.
    /// </summary>
    public List<GameObject> objelistesi = new List<GameObject>();
    /// <summary>
    /// Names of the listed objects under the current touch, rebuilt by Ray_dealer on every frame
    /// that has a touch.
    /// </summary>
    private List<string> Hits_name = new List<string>();
    /// <summary>
    /// Selects which screen half counts as this turret's side and which screen edge aci_bul
    /// measures the swipe angle from.
    /// </summary>
    public bool turretSagda = false;
    /// <summary>
    /// Stays unassigned until turretOwnerAssign runs, 0.6 s after Awake, and is then looked up by
    /// tag.
    /// </summary>
    public GameObject turretOwner;
    /// <summary>
    /// Set to false when a requested load is larger than the user's remaining ammo.
    /// </summary>
    private bool enough_Bullet = true;
    /// <summary>
    /// Key into the owner's skillsDictionary and buttonDict for the skill bullet being fired and
    /// cooled down.
    /// </summary>
    public string skill_skill_name = "default_skill_name";
    /// <summary>
    /// Turtle reload counter, cycling 1, 2, 1, 2 so the reload animations "Reloading1" and
    /// "Reloading2" alternate.
    /// </summary>
    private int reloadingTimes = 1;

    #region CannonAnimations

    [Header("Cannon Boru Animator")]
    public Animator CannonAnimator;
    [Header("Cannon Holder Animator")]
    public Animator CannonHolderAnimator;
    /// <summary>
    /// Clips from CannonAnimator's controller, cached in Awake and searched by name in
    /// RPCCannonAnimation.
    /// </summary>
    private AnimationClip[] animationCannonClips = null;
    #endregion
    #region private_variables
    /// <summary>
    /// for_angle_referans holds Screen.width from Awake; for_angle is the y/x ratio, and angle is
    /// its arctangent in degrees.
    /// </summary>
    private float for_angle_referans, for_angle, angle;
    private GameObject turretControlArea, Top_atar;
    /// <summary>
    /// Earliest Time.time at which a new charge may start.
    /// </summary>
    private float nextFire = 0.0f;
    /// <summary>
    /// True from a valid press on the turret until release; only while it is true does the charge
    /// grow and can a shot fire.
    /// </summary>
    private bool givingPower = false;
    public bool isFire = false;
    private bool ammoLoading = false;
    public bool cannon_is_bussy_with_default_bullet = false;
    public bool cannon_is_bussy_with_skill_bullet = false;
    /// <summary>
    /// Prefab for the next shot. While it equals bullet[0] by name the shot is a default one; any
    /// other prefab marks a skill shot, and it reverts to bullet[0] after firing.
    /// </summary>
    public GameObject skill_bullet;
    public float skill_cool_down;
    /// <summary>
    /// Default bullet prefabs, indexed by hero on release: 0 Penguin, 1 Monkey, 2 Turtle, 3 Bird or
    /// Ostrich1.
    /// </summary>
    [SerializeField] private GameObject[] bullet;
    public bool ammodan_dus = true;
    /// <summary>
    /// Power, size and barrel x-angle of the most recent default shot, recorded only when a default
    /// bullet is fired.
    /// </summary>
    public float CannonLastPower, CannonLastBulletSize, CannonLastRotation;
    public bool UnstoppableBullet, atesleme_tepme,isSkillAnimationOn, isShotForShotActive;
    /// <summary>
    /// Counts default bullets fired while UnstoppableBullet is on; after the fifth, both are reset.
    /// </summary>
    public int UnstoppableBulletCounter = 0;
    public GameObject UnstoppableBulletObject;
    /// <summary>
    /// Accumulated charge for the current press, clamped to maxBulletPower at release and reset to
    /// 0 afterwards.
    /// </summary>
    float topAtar_Power = 0;
    #endregion
    #region Turret_Default_Settings ****
    public bool movable = false;
    #endregion
    /// <summary>
    /// Tutorial flags: tutorial_block stops swipe rotation, tutorial_block_atesleme stops charging
    /// from the turret, tutorial_block_cephane stops ammo loading.
    /// </summary>
    public bool isSwipe, tutorial_block, tutorial_block_atesleme, tutorial_block_cephane;
    public Vector2 startPos;
    public Vector2 direction;
    /// <summary>
    /// While kus_kendini_topa_koy_90 is set, Update skips touch handling and turns the barrel
    /// toward x = 270. button_down stays true from a press on a listed object until the touch ends,
    /// and it blocks rotation.
    /// </summary>
    public bool kus_kendini_topa_koy_90, button_down;
    /// <summary>
    /// Size added per ammo load, so five loads give a bullet_size of 2.5.
    /// </summary>
    private float bullet_size_rate = 0.5f;
    public int max_bullet_size = 5;
    /// <summary>
    /// Set after every FireTheBullet call; while true, Update swings the barrel to
    /// cannon_tepme_rotate_angle and does not process touches.
    /// </summary>
    private bool atesleme_tepmesi = false;
    /// <summary>
    /// Fixed 20-slot name table used to filter raycast hits. Slots past the filled count stay null.
    /// </summary>
    public string[] obje_name_listesi;
    private int obje_name_listesi_dolu_eleman_sayisi = 0;
    private int obje_name_listesi_buton_eleman_baslangici;
    private int obje_name_listesi_buton_eleman_bitisi = 0;
    /// <summary>
    /// Passed by value to Ray_dealer, which assigns its own copy, so this field itself is not
    /// changed by it.
    /// </summary>
    Ray ray;
    public float bullet_size;
    public int bullet_size_counter;
    /// <summary>
    /// Barrel x euler angle that the post-shot swing in Update heads toward; the swing ends within
    /// ±1 degree of it.
    /// </summary>
    private float cannon_tepme_rotate_angle = 355;
    private GameObject debug_fireButton;
    #endregion
    #region Builtin_Functions
    /// <summary>
    /// Sets up the barrel reference, the default skill bullet and the hit-name table, and caches
    /// cannon animation clips. It needs bullet to have at least one entry and CannonAnimator to
    /// have a controller.
    /// </summary>
    private void Awake()
    {
        // turretOwner is looked up later by this coroutine, so owner-dependent code in the first
        // 0.6 s would find it unset.
        StartCoroutine(turretOwnerAssign());
        
        // Spawn transform for bullets, reached by taking the first child four levels down; the
        // hierarchy must have that depth.
        namlu = transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetChild(0).gameObject;
        for_angle_referans = Screen.width;
        Top_atar = this.gameObject;
        skill_bullet = bullet[0];
        objelistesi.Add(Top_atar);
        if (tag == "Turret1")
        {
            objelistesi.Add(GameObject.Find("CephanelikPlayer"));
        }

        // Only 20 slots exist, so more than 20 entries in objelistesi would make the loop below
        // throw IndexOutOfRangeException.
        obje_name_listesi = new string[20];
        for (int i = 0; i < objelistesi.Count; i++)
        {
            obje_name_listesi[i] = objelistesi[i].name;
            obje_name_listesi_dolu_eleman_sayisi++;
        }

        #region CannonAnimations
        // Clips are read once here, so RPCCannonAnimation only knows clips present at Awake.
        animationCannonClips = CannonAnimator.runtimeAnimatorController.animationClips;
        #endregion
    }
    /// <summary>
    /// Nothing runs until GameManagerAI reports the game started. After that, the touch step, the
    /// post-shot swing and the 270-degree turn are checked in that order each frame.
    /// </summary>
    void Update()
    {
        if (GameManagerAI.Instance.gamestarted)
        {
            // Turrets tagged "AITurret" never read touches. For the rest, input also stops while
            // the user has no health or either barrel motion is in progress.
            if (tag != "AITurret")
            {
                if (WarManagerAI.Instance.playerUser_Value != null)
                {
                    if (!kus_kendini_topa_koy_90)
                    {
                        if (!atesleme_tepmesi)
                        {
                            if (WarManagerAI.Instance.playerUser_Value.currentHealth > 0)
                            {
                                // The coroutine has no yield on its touch path, so when a touch
                                // exists it runs to completion inside this call.
                                StartCoroutine(MovePlayerWithTouch());
                            }
                        }
                    }
                }
            }
            #region playerdevam
            if (atesleme_tepmesi)
            {
                if (!kus_kendini_topa_koy_90)
                {
                    // Speed is drawn fresh each frame between half and full rotate_speed, so the
                    // swing back varies in pace.
                    turret_rotator(cannon_tepme_rotate_angle, Random.Range(rotate_speed / 2f, rotate_speed));
                    // Unity reports eulerAngles.x in 0–360, so with the default 355 the swing ends
                    // once x is between 354 and 356.
                    if (transform.GetChild(0).eulerAngles.x <= cannon_tepme_rotate_angle + 1 && transform.GetChild(0).eulerAngles.x >= cannon_tepme_rotate_angle - 1)
                    {
                        atesleme_tepmesi = false;
                        movable = true;
                        // A pending shot-for-shot follow-up starts only after the swing ends.
                        if (isShotForShotActive)
                        {
                            StartCoroutine(turretOwner.GetComponent<PlayerSkillsAI>().MonkeyCheapShot(1f, false));
                            isShotForShotActive = false;
                        }
                    }
                    movable = false;
                }
            }
            #endregion
            #region kus_kendini_topa_koy_90
            // The flags are cleared once x lies in 268–270; until then each frame turns the barrel
            // toward 270 at speed 5.
            if (kus_kendini_topa_koy_90)
            {
                if (transform.GetChild(0).eulerAngles.x <= 270f && transform.GetChild(0).eulerAngles.x >= 268f)
                {
                    kus_kendini_topa_koy_90 = false;
                    movable = true;
                    if (atesleme_tepmesi)
                    {
                        atesleme_tepmesi = false;
                    }
                }
                movable = false;
                turret_rotator(270f, 5f);
            }
            #endregion
        }
    }
    #endregion
    #region Touch_Events_Functions
    /// <summary>
    /// Handles only touch 0. The order matters: screen-side check, raycast, then began/held/ended
    /// phases, then swipe rotation. Both the hit list and the swipe direction must be current
    /// before the phase checks use them.
    /// </summary>
    public IEnumerator MovePlayerWithTouch()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            #region TurretStatus
            // A touch counts as movable only on this turret's half of the screen and only while no
            // button is held; the left turret uses the left half.
            if (!turretSagda)
            {
                if (touch.position.x < for_angle_referans / 2 && !button_down)
                    movable = true;
                else
                    movable = false;
            }
            else
            {
                if (touch.position.x > for_angle_referans / 2 && !button_down)
                    movable = true;
                else
                    movable = false;
            }
            #endregion
            #region TapDevam
            // Hits_name must be refreshed here because both Began checks below test membership in
            // it.
            Ray_dealer(touch, ray);
            if (touch.phase == TouchPhase.Began)
            {
                #region CEPHANELIK
                // Each tap that begins on "CephanelikPlayer" tries exactly one ammo load through
                // default_bullet_sizer.
                if (Hits_name.Contains("CephanelikPlayer") && !tutorial_block_cephane)
                {
                    ammoLoading = true;
                    button_down = true;
                    default_bullet_sizer();
                }
                #endregion
                #region TOP_ATAR
                // Charging starts only when the touch begins on the turret, firing is allowed and
                // the tutorial does not block it.
                if (Hits_name.Contains(Top_atar.name) && abletoFire && !tutorial_block_atesleme)
                {
                    movable = false;
                    button_down = true;
                    if (!name.Contains("AI"))
                    {
                        isSwipe = false;
                        startPos = touch.position;
                        // A non-"AI" turret charges only if its cooldown has passed, the user is
                        // not stunned and there is at least one load or a skill bullet ready. This
                        // also shows the power UI and starts the owner's "ShootingStart"
                        // animation.
                        if (Time.time > nextFire && !WarManagerAI.Instance.playerUser_Value.stunned && (bullet_size_counter > 0 || skill_bullet.name != bullet[0].name))
                        {
                            givingPower = true;
                            transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);
                            turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("ShootingStart", "1", "");
                        }
                    }
                    else {
                        // Turrets whose name contains "AI" check only cooldown and the AI player's
                        // stun, with no ammo requirement and no UI.
                        if (Time.time > nextFire && !WarManagerAI.Instance.playerAI_Value.stunned)
                        {
                            givingPower = true;
                        }
                    }
                    

                }
                #endregion
            }
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                // Stationary frames clear isSwipe, so rotation only happens on frames where the
                // finger actually moves.
                isSwipe = touch.phase == TouchPhase.Moved;
                #region Swipe
                if (isSwipe)
                {
                    // Measured from startPos, which is only set when a press begins on the turret,
                    // so it tracks the most recent such press.
                    direction = touch.position - startPos;
                }
                #endregion
                if (givingPower == true)
                {
                    if (topAtar_Power < maxBulletPower)
                    {
                        // The step grows with the charge: P(n) = 80·((81/80)^n − 1) from 0. The
                        // first step gives 1, a frame at 40 goes to 41.5, and about 56 frames
                        // reach 80. The last step can overshoot slightly.
                        topAtar_Power = topAtar_Power + powerRate * (1 + topAtar_Power / maxBulletPower);
                        if (bullet_size_counter > 0 || cannon_is_bussy_with_skill_bullet)
                        {
                            // Power bars: each child of the bar group stands for maxBulletPower /
                            // childCount power. With 10 children each bar is 8, so 41.5 power
                            // lights int(5.19) = 5 bars.
                            int number_of_children = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).transform.GetChild(0).transform.childCount;
                            float avarage_of_all_smaller_bars = maxBulletPower / number_of_children;
                            float how_many_bar_should_i_activate = topAtar_Power / avarage_of_all_smaller_bars;
                            for (int i = 0; i < (int)how_many_bar_should_i_activate; i++)
                            {
                                // Only bars not yet active are switched on and faded in, so each
                                // bar fades in once per charge.
                                if (!transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).transform.GetChild(0).transform.GetChild(i).gameObject.activeSelf)
                                {
                                    transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);
                                    StartCoroutine(PowerColorUI(transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).transform.GetChild(0).transform.GetChild(i).gameObject, true));
                                }
                            }
                            // The bar group widens linearly with charge: x scale is 1 at 0 power
                            // and 1.3 at 80.
                            transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale = new Vector3((1 + (0.3f / maxBulletPower) * topAtar_Power), 1, 1);
                        }
                    }
                }
            }
            #region Release
            // On release, a charged press fires and resets all charge and load state. ammoLoading
            // and button_down are cleared on every release.
            if (touch.phase == TouchPhase.Ended)
            {
                isSwipe = false;
                print((skill_bullet.name != bullet[0].name) + " :: " + skill_bullet.name + " :: " + bullet[0].name + " ::: " + button_down + "  +++  " + givingPower);
                // Releases that began elsewhere, or that never reached the charging state, fire
                // nothing.
                if (button_down && givingPower == true)
                {
                    givingPower = false;
                    nextFire = Time.time + fire_frequency;
                    // Clamping here removes the overshoot from the last charging step, so the
                    // launch force never exceeds maxBulletPower.
                    if (topAtar_Power > maxBulletPower)
                    {
                        topAtar_Power = maxBulletPower;
                    }
                        // Hides the power UI and switches off every bar; PowerColorUI with false
                        // resets each bar's alpha to 0 for the next charge.
                        transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
                        foreach (Transform child in transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).transform.GetChild(0).transform)
                        {
                            child.gameObject.SetActive(false);
                            StartCoroutine(PowerColorUI(child.gameObject, false));
                        }
                    
                    if (GameManagerAI.Instance.gamestarted == true)
                    {
                        // Skill shot: fired with a fixed size of 2 so it passes FireTheBullet's
                        // size > 0 check. skill_bullet then reverts to the default, and the skill
                        // button is re-enabled after skill_cool_down seconds.
                        if (skill_bullet.name != bullet[0].name)
                        {
                            StartCoroutine(CheckFireSystem(skill_bullet, topAtar_Power, 2));
                            skill_bullet = bullet[0];
                            StartCoroutine(skill_cooldowner(skill_cool_down, skill_skill_name));
                            #region Animation
                            turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("ShootingExit", "1", "");
                            #endregion
                        }
                        else
                        {
                            // The default bullet is picked by hero name: Penguin uses 0, Monkey 1,
                            // Turtle 2, Bird or Ostrich1 3. A name matching none of these fires nothing.
                            if (turretOwner.name.Contains("Penguin"))
                            {
                                StartCoroutine(CheckFireSystem(bullet[0], topAtar_Power, bullet_size));
                            }
                            else if (turretOwner.name.Contains("Monkey"))
                            {
                                StartCoroutine(CheckFireSystem(bullet[1], topAtar_Power, bullet_size));
                            }
                            else if (turretOwner.name.Contains("Turtle"))
                            {
                                StartCoroutine(CheckFireSystem(bullet[2], topAtar_Power, bullet_size));
                            }
                            else if (turretOwner.name.Contains("Bird") || turretOwner.name.Contains("Ostrich1"))
                            {
                                StartCoroutine(CheckFireSystem(bullet[3], topAtar_Power, bullet_size));
                            }
                            #region Animation
                            turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("ShootingExit", "1", "");
                            #endregion
                            // Recorded after the fire coroutine is started; the bullet itself
                            // spawns 0.1 s later.
                            CannonLastPower = topAtar_Power;
                            CannonLastBulletSize = bullet_size;
                            CannonLastRotation = transform.GetChild(0).eulerAngles.x;

                        }
                    }

                    // Loads are spent whether the shot was default or skill, and the size slider
                    // is set back to 0.
                    bullet_size = 0;
                    bullet_size_counter = 0;
                    StartCoroutine(GameManagerAI.Instance.SetSliders(bullet_size_counter, "Size"));
                    topAtar_Power = 0;

                    cannon_is_bussy_with_default_bullet = false;
                    cannon_is_bussy_with_skill_bullet = false;

                }

                if (ammoLoading)
                {
                    ammoLoading = false;
                }
                button_down = false;
            }
            #endregion
            #region Rotation
            // Rotation needs a horizontal swipe of more than fingerSwipeDistance pixels while no
            // button is held. The angle is recomputed only in that case.
            if (Mathf.Abs(direction.x) > fingerSwipeDistance && !button_down)
            {
                angle = aci_bul(touch);
                movable = true;
            }
            else
            {
                movable = false;
            }
            // Angles in 0–90 map to target x = 360 − angle; reversed controls use 360 − (90 −
            // angle). With angle 30 the target is 330, or 300 when reversed. A stunned player does
            // not rotate.
            if (movable && angle <= 90 && angle >= 0 && isSwipe && !tutorial_block)
            {
                if (!WarManagerAI.Instance.playerUser_Value.reversedMove && !WarManagerAI.Instance.playerUser_Value.stunned)
                    turret_rotator(360 - angle, rotate_speed);
                else if (WarManagerAI.Instance.playerUser_Value.reversedMove && !WarManagerAI.Instance.playerUser_Value.stunned)
                    turret_rotator(360 - (90 - angle), rotate_speed);
            }
            #endregion
            #endregion
        }
        else
        {
            // This is the coroutine's only yield, reached only on frames with no touch.
            yield return null;
        }
    }
    /// <summary>
    /// Blends the barrel's x euler angle toward the target by the fraction Time.deltaTime ×
    /// rotate_speed each call, so it slows as it nears the target. At 60 fps with speed 5 it covers
    /// about 8% of the gap per frame. The tag decides whose stun flag blocks it; other tags do
    /// nothing.
    /// </summary>
    public void turret_rotator(float new_EulerAngle_x, float rotate_speed)
    {
        if (tag == "Turret1")
        {
            if (!WarManagerAI.Instance.playerUser_Value.stunned)
            {
                Top_atar.transform.GetChild(0).transform.eulerAngles = Vector3.Lerp(Top_atar.transform.GetChild(0).transform.eulerAngles, new Vector3(new_EulerAngle_x, Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0), Time.deltaTime * rotate_speed);
            }

        }
        else if (tag == "AITurret")
        {
            if (!WarManagerAI.Instance.playerAI_Value.stunned)
            {
                Top_atar.transform.GetChild(0).transform.eulerAngles = Vector3.Lerp(Top_atar.transform.GetChild(0).transform.eulerAngles, new Vector3(new_EulerAngle_x, Top_atar.transform.GetChild(0).transform.eulerAngles.y, 0), Time.deltaTime * rotate_speed);
            }

        }
    }
    /// <summary>
    /// Casts through every collider under the touch and keeps only names present in
    /// obje_name_listesi. An object hit through several colliders with the same name is added more
    /// than once.
    /// </summary>
    private void Ray_dealer(Touch touch, Ray ray)
    {
        ray = Camera.main.ScreenPointToRay(touch.position);
        var Hits = Physics.RaycastAll(ray);
        Hits_name = new List<string>();
        foreach (var Hitlendi in Hits)
        {
            if (System.Array.Exists(obje_name_listesi, element => element == Hitlendi.transform.name))
            {
                Hits_name.Add(Hitlendi.transform.name);
            }
        }
    }
    #endregion
    #region Ray_Set_Functions
    /// <summary>
    /// Finds the angle in degrees of the touch, seen from the bottom corner on this turret's side.
    /// Touch (300, 300) on the left turret gives atan(1) = 45°. A touch exactly on the reference
    /// edge gives y/0 = infinity, so the angle is 90°. The factor is 180/π. The result is also
    /// stored in the angle field.
    /// </summary>
    private float aci_bul(Touch touch)
    {
        if (turretSagda == false)
            for_angle = touch.position.y / touch.position.x;
        else
            for_angle = touch.position.y / Mathf.Abs(for_angle_referans - touch.position.x);
        angle = 57.29578f * Mathf.Atan(for_angle);
        return angle;
    }
    #region bullet_size_controller
    /// <summary>
    /// Adds one load per call, and only for "Turret1" while not stunned, in game and not during a
    /// skill animation. Each load takes one ammo and adds bullet_size_rate to bullet_size.
    /// </summary>
    public void default_bullet_sizer()
    {
        bool bullet_sizer_active = false; 
        if(tag == "Turret1")
        {
            if (!WarManagerAI.Instance.playerUser_Value.stunned)
            {
                if(GameManagerAI.Instance.gamestarted)
                {
                    if(!isSkillAnimationOn)
                    {
                        bullet_sizer_active = true;
                    }
                }
            }
        }
        if(bullet_sizer_active)
        {
            // Runs only before charging has started, and only records whether the next count would
            // exceed the remaining ammo.
            if (bullet_size_counter < max_bullet_size && topAtar_Power == 0)
            {
                Ammo_bullet_size_controller(bullet_size_counter + 1);
            }
            // A load also needs ammo above zero and no skill bullet occupying the cannon.
            if (bullet_size_counter < max_bullet_size && !cannon_is_bussy_with_skill_bullet && WarManagerAI.Instance.playerUser_Value.ammo > 0 && topAtar_Power == 0 && !isSkillAnimationOn)
            {
                cannon_is_bussy_with_default_bullet = true;
                print("RELOADING ANIM CALISTIR");
                // Turtle owners alternate between two reload animations through reloadingTimes;
                // other owners use "Reloading".
                if (turretOwner.name.Contains("Turtle"))
                {
                    if (reloadingTimes > 2)
                    {
                        reloadingTimes = 1;
                    }
                    StartCoroutine(turtleRelaodingAnimation(reloadingTimes));
                    reloadingTimes++;
                }
                else
                {
                    turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("Reloading", "1", "");
                }
                bullet_size += bullet_size_rate;
                bullet_size_counter++;
                WarManagerAI.Instance.playerUser_Value.ammo--;

                print("XXXXX1111111 bullet_size_counter = " + bullet_size_counter + " :: " + bullet_size);

                // Runs after the ammo decrement so the ammo pile's texture reflects the new count.
                Ammo_Texture_check("Turret1");

                StartCoroutine(GameManagerAI.Instance.SetSliders(bullet_size_counter, "Size"));
                GameManagerAI.Instance.AmmoUI(true, false);
                turretOwner.GetComponent<AIHeroManager>().SoundController("23");
            }
            // At the maximum load count the size slider is set to 100.
            if (bullet_size_counter == max_bullet_size)
            {
                StartCoroutine(GameManagerAI.Instance.SetSliders(100, "Size"));
            }
        }
    }
    /// <summary>
    /// isFire stays true for the 0.1 s wait before the bullet spawns, then clears. Stopping the
    /// coroutine during the wait would leave it set.
    /// </summary>
    public IEnumerator CheckFireSystem(GameObject _bullet, float bullet_force, float bullet_size)
    {
        isFire = true;
        yield return new WaitForSeconds(0.1f);
        print("CHECK FIRE SYSTEM : " + _bullet.name);
        FireTheBullet(_bullet, bullet_force, bullet_size, tag);
        isFire = false;
    }
    /// <summary>
    /// Spawns the bullet at namlu, then configures it. Default bullets get size, mass, speed,
    /// damage and owner; skill bullets get speed, a fixed mass and skill data. A size of 0 or less
    /// spawns nothing, yet the swing back is still triggered.
    /// </summary>
    private void FireTheBullet(GameObject bullet, float bulletForce, float bulletSize, string bulletOwner)
    {
        print("FireTheBullet : " + bullet.name + " :: " + isSkillAnimationOn);
        if (bulletSize > 0)
        {
            RPCCannonAnimation("Shoot");
            var ex = Instantiate(bullet, namlu.transform.position, namlu.transform.rotation);
            // Four named clones are renamed so they take the default-bullet branch below.
            if (ex.name == "bullet_FireballMissileBlue_penguin_local(Clone)" || ex.name == "bullet_FireballMissileFire_monkey_local(Clone)" || ex.name == "bullet_FireballMissileGreen_turtle_local(Clone)" || ex.name == "bullet_FireballMissilePink_ostrich_local(Clone)")
            {
                ex.name = "bullet_default_AI(Clone)";
            }
            if (ex.name.Contains("bullet_default"))
            {
                // While UnstoppableBullet is on, the first five default bullets go on layer 10;
                // after the fifth the flag and counter reset.
                if (UnstoppableBullet)
                {
                    if (UnstoppableBulletCounter < 5)
                    {
                        ex.layer = 10;
                        UnstoppableBulletCounter++;
                        if (UnstoppableBulletCounter >= 5)
                        {
                            UnstoppableBullet = false;
                            UnstoppableBulletCounter = 0;
                        }
                    }
                }
                print(" JJJJJJJJJJJJJJJJJJJJJJJJJ OOOOOO KKEEEEEE 11111111: " + ex.transform.localScale + " :: " + bulletSize);
                // Scale becomes uniform bulletSize + 4, whatever the prefab scale was; size 2.5
                // gives 6.5.
                ex.transform.localScale = new Vector3(0, 0, 0);
                ex.transform.localScale += new Vector3((bulletSize + 4), (bulletSize + 4), (bulletSize + 4));
                // Mass is multiplied by (2.5 + (bulletSize + 4) / 0.5 / 2) × 0.75. Size 2.5 gives
                // (2.5 + 6.5) × 0.75 = 6.75, and size 0.5 gives 5.25.
                ex.GetComponent<Rigidbody>().mass *= (2.5f + ((bulletSize + 4) / bullet_size_rate / 2)) * 0.75f;
                // Launch speed is 1.2 × the charge along the barrel's forward, so full power 80
                // gives 96 units per second.
                ex.GetComponent<Rigidbody>().velocity = ex.transform.forward * bulletForce * (1.2f);
                Debug.Log("*************VELOCITY:" + ex.GetComponent<Rigidbody>().velocity);
                print(" JJJJJJJJJJJJJJJJJJJJJJJJJ OOOOOO KKEEEEEE 22222222222: " + ex.transform.localScale);
                // bulletSize / bullet_size_rate gives back the number of loads, e.g. 2.5 / 0.5 =
                // 5.
                StartCoroutine(ex.GetComponent<AIBulletManager>().default_bullet_damage_set(bulletSize / bullet_size_rate));
                // The owner is the turret's tag, e.g. "Turret1" or "AITurret".
                ex.GetComponent<AIBulletManager>().owner = bulletOwner;
            }
            else
            {
                print("SKILL BULLETE GIRDI MI ");
                ex.GetComponent<Rigidbody>().velocity = ex.transform.forward * bulletForce * (1.2f);
                ex.GetComponent<AIBulletManager>().owner = bulletOwner;
                Debug.Log("MASSSSSSSSSSSSSSSSSSSSSSSS->" + ex.GetComponent<Rigidbody>().mass);
                // Skill bullets get a fixed mass of 6.75 whatever their size.
                ex.GetComponent<Rigidbody>().mass = 2.5f*2.7f;
                ex.GetComponent<AIBulletManager>().skill_name = skill_skill_name;
                if (!ex.name.Contains("bullet_kusunKendisi_Local"))
                {
                    // Every skill bullet except the one named "bullet_kusunKendisi_Local" starts
                    // the button deactivation with that skill's cooldown.
                    StartCoroutine(turretOwner.GetComponent<PlayerSkillsAI>().Button_active_deactive(skill_skill_name, turretOwner.GetComponent<PlayerInputAI>().skillsDictionary[skill_skill_name].coolDown));
                }
                if (ex.name.Contains("OrtakDoubleShot"))
                {
                    // The shared double-shot bullet takes its skill data from the "Player1"
                    // object's dictionary, not from turretOwner.
                    ex.GetComponent<Bullet_Multi_AI>().skillValueInfo = GameObject.FindWithTag("Player1").GetComponent<PlayerInputAI>().skillsDictionary[skill_skill_name];
                }
                else if (ex.name.Contains("bullet_kusunKendisi_Local"))
                {
                    // The bird-self bullet marks the skill as fired and reopens it. It hides
                    // namlu's first child and plays the owner's feather-explosion idle animation.
                    turretOwner.GetComponent<PlayerSkillsAI>().kus_kafasi_ateslendi = true;
                    turretOwner.GetComponent<PlayerSkillsAI>().ozel_durum_skill_geri_acma(turretOwner.GetComponent<PlayerInputAI>().skillsDictionary["KusKendiniTopaKoy"]);
                    namlu.transform.GetChild(0).gameObject.SetActive(false);
                    turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("Idle", "1", "anim_KusKendiniTopaKoy_FeatherExplosion");
                }
            }
        }
        // Set after every call, so Update starts the swing back even when nothing was spawned.
        atesleme_tepmesi = true;
    }
    private void Ammo_bullet_size_controller(int selected_bullet_size)
    {
        if (selected_bullet_size > WarManagerAI.Instance.playerUser_Value.ammo)
        {
            enough_Bullet = false;
            print("ENOUGH BULLET " + enough_Bullet);
        }
    }

    /// <summary>
    /// Takes ammo for a shot. If the requested size is covered, it is subtracted. If ammo is
    /// positive but short, ammo drops to 0. If ammo is 0 or less, it only clears enough_Bullet.
    /// </summary>
    private void AmmoKontrol(int selected_bullet_size)
    {
        if (selected_bullet_size > WarManagerAI.Instance.playerUser_Value.ammo)
        {
            if (WarManagerAI.Instance.playerUser_Value.ammo <= 0)
            {
                enough_Bullet = false;
                return;
            }
            else
            {
                selected_bullet_size = WarManagerAI.Instance.playerUser_Value.ammo;
                WarManagerAI.Instance.playerUser_Value.ammo = 0;   
            }
        }
        else
        {
            WarManagerAI.Instance.playerUser_Value.ammo -= selected_bullet_size;
            print(" Bu kadar dustuk :  " + selected_bullet_size + "bu kadar kaldi " + WarManagerAI.Instance.playerUser_Value.ammo);
        }

    }

    /// <summary>
    /// Updates an ammo pile's look from the remaining count. Counts 31–59 use texture index 1,
    /// counts 1–29 use index 2, and 0 or less hides the pile. Exactly 30 and 60 or more change
    /// nothing. The hero is found from the player object's name; the user side also resizes the
    /// collider.
    /// </summary>
    public void Ammo_Texture_check(string cannon)
    {
        if(cannon == "Turret1")
        {
            if (WarManagerAI.Instance.playerUser_Value.ammo < 60 && WarManagerAI.Instance.playerUser_Value.ammo > 30)
            {
                if (GameManagerAI.Instance.UserPlayer.name.Contains("Monkey"))
                {
                    GameManagerAI.Instance.UserAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Monkey"][1];
                    GameManagerAI.Instance.UserAmmo.transform.localScale = new Vector3(0, 8, 12);
                    GameManagerAI.Instance.UserAmmo.transform.position = new Vector3(-42, 4, GameManagerAI.Instance.UserAmmo.transform.position.z);
                    GameManagerAI.Instance.UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 1.5f, 1.1f);
                }
                else if (GameManagerAI.Instance.UserPlayer.name.Contains("Ostrich1"))
                {
                    GameManagerAI.Instance.UserAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Bird"][1];
                    GameManagerAI.Instance.UserAmmo.transform.localScale = new Vector3(0, 8, 12);
                    GameManagerAI.Instance.UserAmmo.transform.position = new Vector3(-42, 4, GameManagerAI.Instance.UserAmmo.transform.position.z);
                    GameManagerAI.Instance.UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 1.5f, 1.1f);
                }
                else if (GameManagerAI.Instance.UserPlayer.name.Contains("Penguin"))
                {
                    GameManagerAI.Instance.UserAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Penguin"][1];
                    GameManagerAI.Instance.UserAmmo.transform.localScale = new Vector3(0, 8, 12);
                    GameManagerAI.Instance.UserAmmo.transform.position = new Vector3(-42, 4, GameManagerAI.Instance.UserAmmo.transform.position.z);
                    GameManagerAI.Instance.UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 1.5f, 1.1f);
                }
                else if (GameManagerAI.Instance.UserPlayer.name.Contains("Turtle"))
                {
                    GameManagerAI.Instance.UserAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Turtle"][1];
                    GameManagerAI.Instance.UserAmmo.transform.localScale = new Vector3(0, 5, 8);
                    GameManagerAI.Instance.UserAmmo.transform.position = new Vector3(-43, 2.5f, GameManagerAI.Instance.UserAmmo.transform.position.z);
                    GameManagerAI.Instance.UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 3.1f, 2);
                }
            }
            else if (WarManagerAI.Instance.playerUser_Value.ammo > 0 && WarManagerAI.Instance.playerUser_Value.ammo < 30)
            {
                if (GameManagerAI.Instance.UserPlayer.name.Contains("Monkey"))
                {
                    GameManagerAI.Instance.UserAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Monkey"][2];
                    GameManagerAI.Instance.UserAmmo.transform.localScale = new Vector3(0, 6, 10);
                    GameManagerAI.Instance.UserAmmo.transform.position = new Vector3(-42, 3f, GameManagerAI.Instance.UserAmmo.transform.position.z);
                    GameManagerAI.Instance.UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 2.5f, 1.4f);
                }
                else if (GameManagerAI.Instance.UserPlayer.name.Contains("Ostrich1"))
                {
                    GameManagerAI.Instance.UserAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Bird"][2];
                    GameManagerAI.Instance.UserAmmo.transform.localScale = new Vector3(0, 6, 10);
                    GameManagerAI.Instance.UserAmmo.transform.position = new Vector3(-42, 3, GameManagerAI.Instance.UserAmmo.transform.position.z);
                    GameManagerAI.Instance.UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 2.5f, 1.4f);
                }
                else if (GameManagerAI.Instance.UserPlayer.name.Contains("Penguin"))
                {
                    GameManagerAI.Instance.UserAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Penguin"][2];
                    GameManagerAI.Instance.UserAmmo.transform.localScale = new Vector3(0, 6, 10);
                    GameManagerAI.Instance.UserAmmo.transform.position = new Vector3(-42, 3f, GameManagerAI.Instance.UserAmmo.transform.position.z);
                    GameManagerAI.Instance.UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 2.5f, 1.4f);
                }
                else if (GameManagerAI.Instance.UserPlayer.name.Contains("Turtle"))
                {
                    GameManagerAI.Instance.UserAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Turtle"][2];
                    GameManagerAI.Instance.UserAmmo.transform.localScale = new Vector3(0, 4, 6);
                    GameManagerAI.Instance.UserAmmo.transform.position = new Vector3(-43, 2f, GameManagerAI.Instance.UserAmmo.transform.position.z);
                    GameManagerAI.Instance.UserAmmo.GetComponent<BoxCollider>().size = new Vector3(0, 4.2f, 2.55f);
                }
            }
            else if (WarManagerAI.Instance.playerUser_Value.ammo <= 0)
            {
                GameManagerAI.Instance.UserAmmo.SetActive(false);
            }
        }
        else if(cannon == "AITurret")
        {
            if (WarManagerAI.Instance.playerAI_Value.ammo < 60 && WarManagerAI.Instance.playerAI_Value.ammo > 30)
            {
                if (GameManagerAI.Instance.AIPlayer.name.Contains("Monkey"))
                {
                    GameManagerAI.Instance.AIAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Monkey"][1];
                    GameManagerAI.Instance.AIAmmo.transform.localScale = new Vector3(0, 8, 12);
                    GameManagerAI.Instance.AIAmmo.transform.position = new Vector3(43, 4, GameManagerAI.Instance.AIAmmo.transform.position.z);
                }
                else if (GameManagerAI.Instance.AIPlayer.name.Contains("Ostrich1"))
                {
                    GameManagerAI.Instance.AIAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Bird"][1];
                    GameManagerAI.Instance.AIAmmo.transform.localScale = new Vector3(0, 8, 12);
                    GameManagerAI.Instance.AIAmmo.transform.position = new Vector3(43, 4, GameManagerAI.Instance.AIAmmo.transform.position.z);
                }
                else if (GameManagerAI.Instance.AIPlayer.name.Contains("Penguin"))
                {
                    GameManagerAI.Instance.AIAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Penguin"][1];
                    GameManagerAI.Instance.AIAmmo.transform.localScale = new Vector3(0, 8, 12);
                    GameManagerAI.Instance.AIAmmo.transform.position = new Vector3(43, 4, GameManagerAI.Instance.AIAmmo.transform.position.z);
                }
                else if (GameManagerAI.Instance.AIPlayer.name.Contains("Turtle"))
                {
                    GameManagerAI.Instance.AIAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Turtle"][1];
                    GameManagerAI.Instance.AIAmmo.transform.localScale = new Vector3(0, 5, 8);
                    GameManagerAI.Instance.AIAmmo.transform.position = new Vector3(43, 2.5f, GameManagerAI.Instance.AIAmmo.transform.position.z);
                }
            }
            else if (WarManagerAI.Instance.playerAI_Value.ammo > 0 && WarManagerAI.Instance.playerAI_Value.ammo < 30)
            {
                if (GameManagerAI.Instance.AIPlayer.name.Contains("Monkey"))
                {
                    GameManagerAI.Instance.AIAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Monkey"][2];
                    GameManagerAI.Instance.AIAmmo.transform.localScale = new Vector3(0, 6, 10);
                    GameManagerAI.Instance.AIAmmo.transform.position = new Vector3(43, 3f, GameManagerAI.Instance.AIAmmo.transform.position.z);
                }
                else if (GameManagerAI.Instance.AIPlayer.name.Contains("Ostrich1"))
                {
                    GameManagerAI.Instance.AIAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Bird"][2];
                    GameManagerAI.Instance.AIAmmo.transform.localScale = new Vector3(0, 6, 10);
                    GameManagerAI.Instance.AIAmmo.transform.position = new Vector3(43, 3, GameManagerAI.Instance.AIAmmo.transform.position.z);
                }
                else if (GameManagerAI.Instance.AIPlayer.name.Contains("Penguin"))
                {
                    GameManagerAI.Instance.AIAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Penguin"][2];
                    GameManagerAI.Instance.AIAmmo.transform.localScale = new Vector3(0, 6, 10);
                    GameManagerAI.Instance.AIAmmo.transform.position = new Vector3(43, 3f, GameManagerAI.Instance.AIAmmo.transform.position.z);
                }
                else if (GameManagerAI.Instance.AIPlayer.name.Contains("Turtle"))
                {
                    GameManagerAI.Instance.AIAmmo.GetComponent<Renderer>().material.mainTexture = GameManagerAI.Instance.AmmoTextureDict["Turtle"][2];
                    GameManagerAI.Instance.AIAmmo.transform.localScale = new Vector3(0, 4, 6);
                    GameManagerAI.Instance.AIAmmo.transform.position = new Vector3(43, 2f, GameManagerAI.Instance.AIAmmo.transform.position.z);
                }
            }
            else if (WarManagerAI.Instance.playerAI_Value.ammo <= 0)
            {
                print("AMMO BITTTIIII KAPAT!");
                GameManagerAI.Instance.AIAmmo.SetActive(false);
            }
        }
    }

    #endregion
    /// <summary>
    /// Makes the skill's button interactable again once the cooldown has passed.
    /// </summary>
    private IEnumerator skill_cooldowner(float cooldown, string skill)
    {
        yield return new WaitForSeconds(cooldown);
        turretOwner.GetComponent<PlayerInputAI>().buttonDict[skill].GetComponent<Button>().interactable = true;
    }
    #endregion
    #region Skill_And_Other_Attaches
    #region Functions
    /// <summary>
    /// Assigns turretOwner by tag after a 0.6 s delay; tags other than "Turret1" and "AITurret"
    /// leave it unset.
    /// </summary>
    private IEnumerator turretOwnerAssign()
    {
        yield return new WaitForSeconds(0.6f);
        if (tag == "Turret1")
        {
            turretOwner = GameObject.FindWithTag("Player1");
        }
        else if (tag == "AITurret")
        {
            turretOwner = GameObject.FindWithTag("PlayerAI");
        }
    }
    /// <summary>
    /// Returns loaded but unfired ammo to the user and clears the load. It leaves the size slider
    /// as it was.
    /// </summary>
    public void skillden_oturu_topatar_bosaltma()
    {
        if (bullet_size_counter > 0)
        {
            WarManagerAI.Instance.playerUser_Value.ammo += bullet_size_counter;
            bullet_size_counter = 0;
            bullet_size = 0;
            GameManagerAI.Instance.AmmoUI(true, false);
        }        

    }

    #region Cannon_RPC
    /// <summary>
    /// Fires the named trigger on both the cannon and holder animators if a cached clip's name
    /// contains the string, and returns that clip's length in seconds. It returns 0 when there is
    /// no match, the string is empty or an animator is missing.
    /// </summary>
    public float RPCCannonAnimation(string _animation)
    {
        if (!string.IsNullOrEmpty(_animation) && CannonAnimator && CannonHolderAnimator)
        {
            foreach (var animationClip in animationCannonClips)
            {
                if (animationClip.name.Contains(_animation))
                {
                    CannonAnimator.SetTrigger(_animation);
                    CannonHolderAnimator.SetTrigger(_animation);
                    return animationClip.length;
                }
            }
        }
        else
        {
            return 0f;
        }

        return 0f;
    }
    /// <summary>
    /// Builds the animation name from the counter, e.g. 2 gives "Reloading2", and plays it on the
    /// owner.
    /// </summary>
    public IEnumerator turtleRelaodingAnimation(int times)
    {
        string animString;
        animString = "Reloading" + times;
        turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation(animString, "1", "");
        yield return new WaitForSeconds(0.01f);
    }

    #endregion
    #region Skill_bullet_settings
    /// <summary>
    /// Drops any pending skill bullet so the next shot is a default one.
    /// </summary>
    public void skill_bullet_temizleme()
    {
        skill_bullet = bullet[0];
    }
    #endregion
    /// <summary>
    /// Resets a bar's alpha to 0. When activating, it then raises alpha by 0.1 every 0.02 s for 10
    /// steps, reaching full opacity after about 0.2 s.
    /// </summary>
    IEnumerator PowerColorUI(GameObject _powerUI, bool _isActive)
    {
        Color _alpha = _powerUI.GetComponent<Image>().color;
        _alpha.a = 0f;
        _powerUI.GetComponent<Image>().color = _alpha;


        if (_isActive)
        {
            for (int i = 0; i <10; i++)
            {
                _alpha.a = _alpha.a + 0.1f;
                _powerUI.GetComponent<Image>().color = _alpha;
                yield return new WaitForSeconds(0.02f);
            }
        }
    }
    #endregion
    #endregion
}
