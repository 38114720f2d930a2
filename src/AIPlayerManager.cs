/*
 * Drives a computer-controlled cannon. It searches launch angles and powers with arc ray casts,
 * picks a ball size, makes a few feint swings, reloads, rotates to the final angle with random
 * error, then moves a spawned ball along a precomputed path before recoiling. Update works as a
 * state machine over shared flags: a search runs when nextCheck has passed and busy_checking_angle
 * is clear, and the feint sweep then raises ready_to_shoot, which spends ammo and starts
 * top_dolum_animasyonu. That coroutine calls AIshoot, which arms fire_command_true_yapayim_mi so
 * the next completed turret rotation launches AIshoot_bullet_positioner. The recoil started by the
 * launch clears busy_checking_angle, and top_dolum_animasyonu pushes nextCheck check_frequency
 * seconds ahead. Skills run separately: after startup delays the owner's skills are copied, and
 * each cooldown-based skill gets its own endless coroutine that uses it when its condition holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public partial class AIPlayerManager: MonoBehaviour
{
    /// <summary>
    /// Point the ball is eased toward each frame while bullet_move is set;
    /// AIshoot_bullet_positioner advances it one path point at a time.
    /// </summary>
    Vector3 bullet_next_position;
    /// <summary>
    /// World points of the planned arc, built in AIshoot and handed to AIshoot_bullet_positioner
    /// when the armed shot fires.
    /// </summary>
    List<Vector3> topun_izleyecegi_pozisyonlar_listesi;
    //GameObject paths
    AITurretManager aITurretManager;
    public GameObject[] bullet_prefabs;
    GameObject bullet_prefab;
    /// <summary>
    /// Launch power for the debug cast in check_this_angles_ray; check_angles also writes it to
    /// launchArcRay first, but the sweeps overwrite dm before casting.
    /// </summary>
    public float Dm_debug = 4f;
    public float max_distance = 100;
    public float radius = 1f;
    public float bullet_force_parameter = 20;
    /// <summary>
    /// Seconds added to Time.time after each reload and shot; no new search starts before then.
    /// </summary>
    public float check_frequency = 10;
    /// <summary>
    /// Step between sampled powers in kirilmaz_ray_check, so a range such as 3.15 to 3.35 yields up
    /// to five samples.
    /// </summary>
    public float dm_sensitivity = 0.05f;
    /// <summary>
    /// Chooses the aim convention: true aims at 360 - angle and recoils to 357, false aims at 360 -
    /// (90 - angle) and recoils to 273.
    /// </summary>
    public bool AIsagda = true;
    public float bullet_speed = 0.2f;
    GameObject bullet;
    /// <summary>
    /// Lerp factor applied every frame; at 1 the ball jumps straight to each path point.
    /// </summary>
    public float bullet_move_Lerp_speed = 1;
    PlayerSkillsAI playerSkillsAI;
    public bool game_started;
    public bool skill_started;
    public bool stun_once;
    public bool change_obstacles;
    public bool send_ray;
    /// <summary>
    /// Scale per size unit: each axis becomes size * rate + 4, so size 1 gives 4.6 and size 5 gives
    /// 7.
    /// </summary>
    public float bullet_size_rate = 0.6f;
    public int bullet_size_index = 0;
    /// <summary>
    /// Skill names listed here are skipped by cooldown_bazli_skill_executer for as long as they
    /// stay in the list.
    /// </summary>
    public List<string> penguenSnipeSilencedSkillList = new List<string>();
    float nextCheck;
    LaunchArcRay launchArcRay;
    public bool bullet_move = false;
    bool son_hazirlik_ready = false;
    /// <summary>
    /// Set by AIshoot so that the next time the turret reaches its target, Update turns it into
    /// fire_command and launches in that same frame.
    /// </summary>
    bool fire_command_true_yapayim_mi = false;
    public bool isBlockSkillOn = false;
    bool skill_beklet = false;
    public bool fire_command = false;
    public bool isHitPortal = false;
    /// <summary>
    /// Ball size captured by AIshoot for the launch, so later changes to selected_bullet_size do
    /// not affect a shot already armed.
    /// </summary>
    private int bullet_size_g = 1;
    /// <summary>
    /// Base aim error in degrees, computed in Awake from the static buff plus rate times BotLevel.
    /// </summary>
    private float cannon_rotation_sapma_total = 0;
    private bool enough_Bullet = true;
    private int onceki_atis_angle = 0;
    private int onceki_atis_dm = 0;
    private int ayni_atis_sayisi = 1;
    /// <summary>
    /// Fraction of starting ammo below which ammo skills are used; with 20 at start, they are used
    /// below 16.
    /// </summary>
    public float ammoSkillPercentage = 0.8f;
    private bool can_break_better = false;
    public int BotLevel = 1;
    public float cannon_rotation_sapma_rate = 0.2f;
    public float cannon_rotation_sapma_static_buff = 5;
    /// <summary>
    /// Per-level half-range of the random power offset in AIshoot; at BotLevel 3 this is ±0.15.
    /// </summary>
    public float cannon_force_sapma_total = 0.05f;
    public float hazirlama_bekleme_suresi = 1f;
    /// <summary>
    /// Total width of the feint sweep in Update, split evenly over insanlastirma_counter_max steps.
    /// </summary>
    private float insanlastirma_sapma_acisi = 15f;
    /// <summary>
    /// Multiplier on the feint repetitions in atis_hazirlanma: 3 while reversedMove is on, reset to
    /// 1 when the routine ends.
    /// </summary>
    int reversed_mode_effect = 1;
    GameObject namlu;
    //int
    int selected_bullet_size;
    /// <summary>
    /// Chosen shot: selected_angle in degrees, selected_dm as power in hundredths (315 means 3.15)
    /// and selected_bullet_size from 1 to 5. They are written by check_angles or odul_ara_dik and
    /// read when shooting.
    /// </summary>
    public int selected_angle = 45;
    int selected_dm;
    //BOOLEAN
    public bool Odul_var_mi = false;
    private bool Odul_in_process = false;
    public GameObject Odul_object;
    public bool Cannon_move = false;
    private bool Cannon_ready_to_fire = false;
    //FLOAT
    float cannon_new_rotate_input; 
    //BOOLEAN
    private bool ready_to_shoot = true;
    private bool first_loop = true;
    /// <summary>
    /// Set when a search starts and cleared when recoil completes or a stun begins; while it is
    /// set, Update starts no new search.
    /// </summary>
    private bool busy_checking_angle = false;
    private bool atistan_once_son_rotate = false;
    /// <summary>
    /// While true, Update drives the turret toward atesleme_tepme_acisi instead of the aim target.
    /// </summary>
    private bool atesleme_tepme;
    bool son_atesleme_hazirlik = false;
    /// <summary>
    /// Feint sweep state: the counter counts targets reached during the sweep, and the max is the
    /// number of swings before ready_to_shoot.
    /// </summary>
    bool insanlastirma_hazirligi = false;
    int insanlastirma_counter = 0;
    int insanlastirma_counter_max = 0;
    private float atesleme_tepme_acisi = 0;
    //BOOLEAN
    public bool cooldown_bazli_skill = false;
    public bool health_bazli_skill = false;
    public bool ammo_bazli_skill = false;
    public bool oyun_suresi_bazli_skill = false;
    public bool block_skill = false;
    //
    List<GameObject> hit_obje_list = new List<GameObject>();
    //DICTIONARY
    Dictionary<int, List<float>> no_way_dict = new Dictionary<int, List<float>>();
    /// <summary>
    /// Candidate arcs for the ball size being tested; check_angles starts it as the obstacle-free
    /// set and replaces it with the previous size's top three.
    /// </summary>
    private Dictionary<int, List<float>> yes_way_dict = new Dictionary<int, List<float>>();
    /// <summary>
    /// Launch angle mapped to the powers whose arcs hit nothing with ObstacleDE in its name.
    /// </summary>
    private Dictionary<int, List<float>> kirilmazsiz_way_dict = new Dictionary<int, List<float>>();
    /// <summary>
    /// One list per ball size (index 0 is size 1) of up to three {angle, power in hundredths, hit
    /// count} entries, lowest hit count first.
    /// </summary>
    private List<List<List<int>>> bullet_size_results = new List<List<List<int>>>();
    private List<List<int>> bullet_size_1_aci_listesi = new List<List<int>>();
    //LİSTELER
    private List<float> Radius_list = new List<float> { 0.8f, 1.15f, 1.5f, 1.95f, 2.2f };
    /// <summary>
    /// Launch angle in degrees mapped to the {min, max} power range swept for it.
    /// </summary>
    private Dictionary<int, List<float>> powerDict = new Dictionary<int, List<float>>
        {
            {33, new List<float> { 3.6f, 3.7f }},
            {35, new List<float> { 3.35f, 3.6f }},
            {38, new List<float> {3.25f, 3.45f}},
            {40, new List<float> {3.2f, 3.45f}},
            {43, new List<float> {3.2f, 3.35f}},
            {45, new List<float> {3.15f, 3.35f}},
            {48, new List<float> {3.2f, 3.35f}},
            {50, new List<float> {3.2f, 3.4f}},
            {53, new List<float> {3.25f, 3.45f}},
            {55, new List<float> {3.35f, 3.55f}},
            {58, new List<float> {3.45f, 3.65f}},
            {60, new List<float> {3.6f, 3.75f}},
            {63, new List<float> {3.75f, 4.0f}}
        };
    /// <summary>
    /// Skills copied from the owner by selectedSkillsCollecter and classified by skillHandler.
    /// </summary>
    private List<SkillValue> AISelectedSkills = new List<SkillValue>();
    /// <summary>
    /// Base seconds skillHandler waits, plus 0 or 1.
    /// </summary>
    private float skill_start_delay = 3;
    
    private void Awake()
    {
        // Tutorial scenes skip the skill timer and skill assignment; check_starter also leaves
        // game_started false there.
        if (!SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
        {
            StartCoroutine(skill_starter());
        }

        StartCoroutine(check_starter());
        //content gameobject de mantık script i mevcut
        launchArcRay = transform.GetChild(1).GetChild(0).gameObject.GetComponent<LaunchArcRay>();
        // These lookups depend on the hierarchy: the turret manager sits on the parent, and the
        // muzzle on child 0's first child.
        aITurretManager = transform.parent.gameObject.GetComponent<AITurretManager>();
        namlu = transform.GetChild(0).GetChild(0).gameObject;
        // With the defaults, 5 + 0.2 * 1 gives 5.2 degrees at BotLevel 1.
        cannon_rotation_sapma_total = cannon_rotation_sapma_static_buff + cannon_rotation_sapma_rate * BotLevel;
        print(" KKKKKKKKKKKK " + cannon_rotation_sapma_total.ToString());
        if (!SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
        {
            StartCoroutine(assign_playerSkillsAI());
        }
        // The prefab index comes from GameManagerAI.Instance.random_for_hero, so the array needs
        // an entry for every value it can take.
        bullet_prefab = bullet_prefabs[GameManagerAI.Instance.random_for_hero];
        
        
    }


    // Insanlastirma kısmı Update içinde en tepede biyerde 


    // Update is called once per frame
    void Update()
    {
        // Feint sweep. Whenever the turret is idle, a new target is set around selected_angle;
        // sides alternate and the offset shrinks. With max 3 and selected_angle 45, counter 0
        // gives 360 - (45 + 15) = 300, counter 1 gives 325, counter 2 gives 310 and counter 3
        // gives 315, the real aim.
        if (insanlastirma_hazirligi)
        {
            // The block goes on after this, so the last step still sets the exact aim while
            // ready_to_shoot is raised.
            if (insanlastirma_counter >= insanlastirma_counter_max)
            {
                insanlastirma_hazirligi = false;
                ready_to_shoot = true;
            }
            if (!Cannon_move)
            {
                if (insanlastirma_counter % 2 == 1)
                {
                    cannon_new_rotate_input = 360f - (selected_angle - (insanlastirma_sapma_acisi / insanlastirma_counter_max) 
                        * (insanlastirma_counter_max - insanlastirma_counter));                            
                }
                else
                {
                    cannon_new_rotate_input = 360f - (selected_angle + (insanlastirma_sapma_acisi / insanlastirma_counter_max) 
                        * (insanlastirma_counter_max - insanlastirma_counter));
                }
                Cannon_move = true;
            }
            
            
        }
        //TOPPPP
        if (bullet_move)
        {
            if(bullet!=null)
            {
                bullet.transform.position = Vector3.Lerp(bullet.transform.position, bullet_next_position, bullet_move_Lerp_speed);
            }
            
        }

        //TURRET MOVE
        if (Cannon_move && game_started && !atesleme_tepme)
        {

            // Rotation speed is re-rolled every frame, between half and full rotate_speed.
            aITurretManager.turret_rotator(cannon_new_rotate_input, UnityEngine.Random.Range(aITurretManager.rotate_speed / 2f, aITurretManager.rotate_speed));

            // The turret counts as arrived within ±1 degree, read as the parent's first child's x
            // Euler angle in Unity's 0 to 360 range; this is why targets are written as 360 minus
            // the angle.
            if (transform.parent.GetChild(0).eulerAngles.x <= cannon_new_rotate_input+1f && transform.parent.GetChild(0).eulerAngles.x >= cannon_new_rotate_input-1f)
            {
                Cannon_move = false;
                // The armed flag is promoted before fire_command is checked, so the launch starts
                // on this same arrival.
                if (fire_command_true_yapayim_mi)
                {
                    fire_command_true_yapayim_mi = false;
                    fire_command = true;
                }
                if (!son_hazirlik_ready)
                {
                    son_hazirlik_ready = true;
                }

                if (fire_command)
                {
                    fire_command = false;
                    //burada rotate tamam oldu
                    StartCoroutine(AIshoot_bullet_positioner(topun_izleyecegi_pozisyonlar_listesi, bullet_size_g));                   

                }
                // Only arrivals during the sweep advance the counter.
                if (insanlastirma_hazirligi)
                {
                    insanlastirma_counter++;
                }

            }
        }



        // A new search waits for the check_frequency delay, for the previous recoil to clear
        // busy_checking_angle, and for ammo.
        if (game_started && Time.time > nextCheck && !busy_checking_angle && enough_Bullet)
        {
            busy_checking_angle = true;
            // When a reward exists, only odul_ara_dik runs; if its cast does not confirm the
            // reward, the previous selection stays.
            if (Odul_var_mi && !Odul_in_process)
            {
                Odul_in_process = true;
                odul_ara_dik();
            }

            if (!Odul_var_mi)
            {
                check_angles();
            }

            insanlastirma_counter = 0;
            // Unity's integer Random.Range excludes the upper bound, so this yields 3.
            insanlastirma_counter_max = UnityEngine.Random.Range(3, 4);
            insanlastirma_hazirligi = true;
        }

        if (ready_to_shoot && game_started)
        {
            // Cleared at once so that this block runs once per completed sweep.
            ready_to_shoot = false;
            
            if (!Odul_in_process)
            {
                
                // Obstacle_breaker may raise selected_bullet_size before ammo is counted below.
                Obstacle_breaker(selected_angle, selected_dm, selected_bullet_size);
            }
            // May clamp the size to the remaining ammo or clear enough_Bullet; without ammo, no
            // reload or shot starts.
            bulletiAmmoyagorebelirleme();                     
            if (enough_Bullet && game_started)
            {
                StartCoroutine(top_dolum_animasyonu(selected_bullet_size));
            }
        }
        if (atesleme_tepme)
        {
            aITurretManager.turret_rotator(atesleme_tepme_acisi, UnityEngine.Random.Range(aITurretManager.rotate_speed / 2f, aITurretManager.rotate_speed));
            // Compares truncated integers against exactly one degree above or below the recoil
            // angle.
            if ((int) transform.parent.GetChild(0).eulerAngles.x==(int)atesleme_tepme_acisi+1 || (int)transform.parent.GetChild(0).eulerAngles.x == (int)atesleme_tepme_acisi-1)
            {
                atesleme_tepme = false;
                if (Odul_in_process)
                {
                    Odul_in_process = false;
                }
                // Ends the cycle; the next search can start once nextCheck has passed.
                busy_checking_angle = false;
            }
        }

        // One-shot actions set from outside: rebuilding obstacles and a single debug cast.
        if (change_obstacles)
        {
            
                change_obstacles_fonk();
                change_obstacles = false;
            
            
            
        }

        if (send_ray)
        {
            check_this_angles_ray();
            send_ray = false;
        }
    }

    /// <summary>
    /// Finds the best arc. Arcs through unbreakable obstacles are dropped, each ball size (radius
    /// 0.8, 1.15, 1.5, 1.95, 2.2 for sizes 1 to 5) ranks arcs by hit count, then size is traded
    /// against hits.
    /// </summary>
    private void check_angles()
    {
        bullet_size_results = new List<List<List<int>>>();
        launchArcRay.dm = Dm_debug;
        launchArcRay.maxDistance = max_distance;

        kirilmazsiz_way_dict = kirilmaz_ray_check(powerDict);
        // Size 1 is tested on every obstacle-free arc.
        bullet_size_1_aci_listesi = Radius_Ray_checker(kirilmazsiz_way_dict, Radius_list[0]);
        bullet_size_results.Add(bullet_size_1_aci_listesi);

        yes_way_dict = kirilmazsiz_way_dict;// yes wayy dict geçis katmak için
        
        // Size 2 still sees the full obstacle-free set, because yes_way_dict is only narrowed
        // after each test; sizes 3 to 5 test only the previous size's top three. Once a size
        // returns nothing the dictionary is empty, so larger sizes are skipped and index i stays
        // size i + 1.
        for (int i = 1; i < 5; i++)
        {
            if (yes_way_dict.Count > 0)
            {
                bullet_size_results.Add(Radius_Ray_checker(yes_way_dict, Radius_list[i]));
                yes_way_dict = yes_way_dict_creater(bullet_size_results[i]);// her bi sonraki büyük için ayrıca dolduruyor
            }
               
        }
        
        int counter_arr = 0;
        foreach (var item in bullet_size_results)
        {
            counter_arr++;
            foreach(var list in item)
            {
            }
            
        }

        // Start above any realistic hit count so the first ball size with results is always
        // selected. Sizes with no candidate are skipped.
        float best_hit_count = 100;
        // Score is the size's lowest hit count plus 0.5 per size below 3, minus 0.5 per size
        // above; lower wins and ties keep the smaller size. Size 1 with 2 hits scores 3, size 3
        // with 2 hits scores 2, and size 5 with 3 hits also scores 2, so size 3 is kept. With no
        // results, the previous selection stays.
        for (int i = 0; i < bullet_size_results.Count; i++)
        {
            if (bullet_size_results[i].Count > 0 && bullet_size_results[i][0][2] + ((i+1 - 3) * -0.5f) < best_hit_count)
            {
                best_hit_count = bullet_size_results[i][0][2] + ((i+1 - 3) * -0.5f);
                selected_angle = bullet_size_results[i][0][0];
                selected_bullet_size = i+1;
                selected_dm = bullet_size_results[i][0][1];
            }
        }


        
    }

    /// <summary>
    /// For each table angle, tilts this transform and samples powers. An arc is filed in the
    /// no_way_dict field if any hit name contains ObstacleDE, otherwise in the returned dictionary,
    /// so angles with no clear power are absent from the result.
    /// </summary>
    private Dictionary<int, List<float>> kirilmaz_ray_check(Dictionary<int, List<float>> powerDict)
    {
        Dictionary<int, List<float>> yes_way_dict = new Dictionary<int, List<float>>();
        foreach (var key in powerDict.Keys)
        {
            int angle = key;
            float angle_help = -angle;
            // The transform stays tilted afterwards; every later cast sets its own angle first.
            transform.eulerAngles = new Vector3(angle_help, transform.eulerAngles.y, transform.eulerAngles.z);

            // Float accumulation can push the last step a hair past the max, so that sample may be
            // skipped.
            for (float dm = powerDict[key][0]; dm <= powerDict[key][1]; dm += dm_sensitivity)
            {
                launchArcRay.dm = dm;
                hit_obje_list = launchArcRay.check_for_Obstacles();
                bool isBreakable = true; //First loop'da ki aga girmedigi icin true
                foreach (var Go in hit_obje_list)
                {
                    if (Go.name.Contains("ObstacleDE"))
                    {
                        isBreakable = false;
                    }
                }
                if (!isBreakable)
                {
                    if (!no_way_dict.ContainsKey(key))
                    {
                        no_way_dict[key] = new List<float>();
                    }
                    no_way_dict[key].Add(dm);
                }
                else
                {
                    if (!yes_way_dict.ContainsKey(key))
                    {
                        yes_way_dict[key] = new List<float>();

                    }
                    yes_way_dict[key].Add(dm);
                }
            }

        }
        
        return yes_way_dict;
    }

    

    /// <summary>
    /// Destroys every object tagged Obstacle and has GameManagerAI create the scene objects again
    /// locally.
    /// </summary>
    void change_obstacles_fonk()
    {
        foreach (var item in GameObject.FindGameObjectsWithTag("Obstacle"))
        {
            Destroy(item);
        }
        GameManagerAI.Instance.CreateSceneObjectsInLocal();
    }

    /// <summary>
    /// Polls every half second; in a Tutorial scene the condition never ends, so game_started is
    /// not set here.
    /// </summary>
    IEnumerator check_starter()
    {
        do
        {
            yield return new WaitForSeconds(0.5f);
        }
        while (!GameManagerAI.Instance.gamestarted || SceneManagerHelper.ActiveSceneName.Contains("Tutorial"));
        game_started = true;
    }

    /// <summary>
    /// A single cast using the inspector values Dm_debug, max_distance and radius.
    /// </summary>
    private void check_this_angles_ray()
    {
        launchArcRay.dm = Dm_debug;
        launchArcRay.maxDistance = max_distance;
        launchArcRay.radius = radius;
        hit_obje_list = launchArcRay.check_for_Obstacles();

        foreach (var item in hit_obje_list)
        {

        }
    }
    /// <summary>
    /// Inserts an {angle, power, hits} entry into a list kept in ascending hit order. The power is
    /// truncated to hundredths, so float error can turn 3.15 into 314.
    /// </summary>
    private List<List<int>> Angle_Positioner(List<List<int>> sort_l, int hit_c, int angle, float dm)
    {
        int dmT = (int)(dm * 100);
        if (sort_l.Count == 0)
        {
            sort_l.Add(new List<int> { angle, dmT, hit_c });
        }
        else
        {
            sort_l = recursive_positioner(sort_l, hit_c, angle, dmT, (sort_l.Count - 1));
        }
        return sort_l;
    }

    /// <summary>
    /// Walks from the end toward the front and inserts after the last entry with fewer hits, so
    /// equal hits go before existing equals. Hits [1,3,3] with a new 3 give [1, new 3, 3, 3].
    /// Recursion depth grows with list length.
    /// </summary>
    private List<List<int>> recursive_positioner(List<List<int>> sort_l, int hit_c, int angle, int dm, int index)
    {
        if (sort_l[index][2] < hit_c)
        {
            sort_l.Insert(index + 1, new List<int> { angle, dm, hit_c });
            return sort_l;
        }
        else if (index == 0)
        {
            sort_l.Insert(index, new List<int> { angle, dm, hit_c });
            return sort_l;
        }
        else
        {
            return recursive_positioner(sort_l, hit_c, angle, dm, index - 1);
        }
    }

    /// <summary>
    /// Sets the sweep radius for one ball size, casts every candidate angle and power, sorts them
    /// by hit count and returns at most the first three.
    /// </summary>
    private List<List<int>> Radius_Ray_checker(Dictionary<int, List<float>> yes_way_dict, float radius)
    {
        List<List<int>> sort_list = new List<List<int>>();
        List<List<int>> sort2_list = new List<List<int>>();
        launchArcRay.radius = radius;
        int obje_count;
        foreach (var key in yes_way_dict.Keys)
        {
            float angle_help = -key;
            transform.eulerAngles = new Vector3(angle_help, transform.eulerAngles.y, transform.eulerAngles.z);
            foreach (var dm in yes_way_dict[key])
            {

                launchArcRay.dm = dm;
                hit_obje_list = launchArcRay.check_for_Obstacles();
                obje_count = hit_obje_list.Count;
                sort_list = Angle_Positioner(sort_list, obje_count, key, dm);
            }
        }

        // Copies indices 0, 1 and 2, then stops.
        int count = 0;
        foreach (var item in sort_list)
        {
            sort2_list.Add(sort_list[count]);
            if (count == 2)
            {
                break;
            }
            count++;
        }

        return sort2_list;
    }


    /// <summary>
    /// Rebuilds the yes_way_dict field from a sorted list and returns it, dividing powers by 100
    /// back into launch units; repeated angles keep all their powers.
    /// </summary>
    private Dictionary<int, List<float>> yes_way_dict_creater(List<List<int>> sorted_list)
    {
        yes_way_dict = new Dictionary<int, List<float>>();
        foreach (var item in sorted_list)
        {
            if (!yes_way_dict.ContainsKey(item[0]))
            {
                yes_way_dict[item[0]] = new List<float>();
            }
            yes_way_dict[item[0]].Add((float)item[1] / 100);

        }

        return yes_way_dict;
    }

    /// <summary>
    /// Prepares the final shot: sets an offset power, sets the aim target with random error, arms
    /// firing for the turret's arrival and records the ball path.
    /// </summary>
    private void AIshoot(string bullet_name, int bullet_size, int angle, int dm)
    {
        float dm_float = (float)dm / 100;
        // BotLevel 2 with total 0.05 gives an offset in [-0.1, 0.1].
        launchArcRay.dm = dm_float + UnityEngine.Random.Range(-(BotLevel * cannon_force_sapma_total),BotLevel * cannon_force_sapma_total);
        float angle_help = -angle;
        transform.eulerAngles = new Vector3(angle_help, transform.eulerAngles.y, transform.eulerAngles.z);
        float atislar_arasi_sapma = 0;
        // Reward shots get no extra spread.
        if (!Odul_in_process)
        {
            atislar_arasi_sapma = Atis_ogrenme(angle, dm);
            print(" OGRENMEDEN GELEN SAPMA ROTATION : " + atislar_arasi_sapma);
        }
        atistan_once_son_rotate = true;

        // Both sides arm the shot the same way and differ only in target: angle 60 gives 300 when
        // AIsagda and 330 otherwise.
        if (AIsagda)
        {
            son_hazirlik_ready = false;
            fire_command_true_yapayim_mi = true;
            Atis_icin_AI_ve_Cannon_Boru_yon_degistirme(atislar_arasi_sapma, 360f - angle);
        }//snipe
        else//kolpa
        {
            son_hazirlik_ready = false;
            fire_command_true_yapayim_mi = true;
            Atis_icin_AI_ve_Cannon_Boru_yon_degistirme(atislar_arasi_sapma, 360f - (90f - angle));
        }
        // Built after the aim call has tilted the transform to the deviated angle and after dm got
        // its offset, so the path follows the spread shot.
        topun_izleyecegi_pozisyonlar_listesi = launchArcRay.ball_path_creater();
        // Kept for the launch coroutine and for Atis_ogrenme's repeat check on the next shot.
        bullet_size_g = bullet_size;
        onceki_atis_dm = dm;
        onceki_atis_angle = angle;

    }

    /// <summary>
    /// Plays the owner's shooting animation and its exit one second later.
    /// </summary>
    IEnumerator ShotExitAnim()
    {
        transform.parent.GetComponent<AITurretManager>().turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("ShootingStart", "1", "");
        yield return new WaitForSeconds(1);
        transform.parent.GetComponent<AITurretManager>().turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("ShootingExit", "1", "");
    }

    /// <summary>
    /// Waits a second, spawns the ball at the muzzle, scales and arms it, starts recoil, then sets
    /// bullet_next_position to each path point every bullet_speed seconds while Update eases the
    /// ball there.
    /// </summary>
    public IEnumerator AIshoot_bullet_positioner(List<Vector3> ball_path, int bullet_size)
    {
        yield return new WaitForSeconds(1f);
        int ball_path_counter = ball_path.Count;
        int v_counter = 1;
        float bullet_current_speed = bullet_speed;
        float bullet_size_rate_f = bullet_size * bullet_size_rate;

        // Outside Tutorial, a stun between arming and launch leaves game_started false and drops
        // the shot.
        if (game_started || SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
        {
            StartCoroutine(ShotExitAnim());
            
            aITurretManager.RPCCannonAnimation("Shoot");            
            bullet = Instantiate(bullet_prefab, namlu.transform.position, namlu.transform.rotation);
            bullet.name = "bullet_default_AI(Clone)";

            bullet.transform.localScale = new Vector3(0, 0, 0);

            bullet.transform.localScale = bullet.transform.localScale + new Vector3(bullet_size_rate_f+4, bullet_size_rate_f+4, bullet_size_rate_f+4);
            StartCoroutine(bullet.GetComponent<AIBulletManager>().default_bullet_damage_set(bullet_size));
            bullet.GetComponent<AIBulletManager>().owner = "AITurret";
            if (!SceneManagerHelper.ActiveSceneName.Contains("Tutorial"))
            {
                atesleme_tepme_fonk();
            }

            // Once isHitPortal is set, the remaining points are passed over without waiting, so
            // the walk ends at once.
            for (int i = 1; i < ball_path.Count; i++)
            {
                if (!isHitPortal)
                {
                    bullet_next_position = ball_path[i];
                    bullet_move = true;
                    yield return new WaitForSeconds(bullet_current_speed);
                    v_counter++;
                }               
            }
            

            // Resets movement and the portal flag for the next shot.
            bullet_current_speed = bullet_speed;
            bullet_move = false;
            isHitPortal = false;

        }
    }

    //BASLICAKTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTT
    private void Obstacle_breaker(int selected_angle, int selected_dm, int selected_bullet_size)
    {
        // Casts the chosen arc to learn the first object hit. The parameters shadow the fields, so
        // names without this refer to the values passed in.
        launchArcRay.dm = (float)selected_dm / 100;
        transform.eulerAngles = new Vector3(-selected_angle, transform.eulerAngles.y, transform.eulerAngles.z);
        List<GameObject> obje_list = launchArcRay.check_for_Obstacles();
        List<GameObject> obje_list_2 = new List<GameObject>();
        // For each size index above the chosen one, up to the number of sizes evaluated, casts the
        // same arc again. When both first hits share a name, the field selected_bullet_size
        // becomes that index, so the last match wins; a chosen size 2 with four sizes evaluated
        // tests 3 and 4.
        for (int i = selected_bullet_size+1; i <= bullet_size_results.Count; i++)
        {
            // Here the power converts the stored hundredths value back to launch power.
            launchArcRay.dm = (float)this.selected_dm / 100;
            transform.eulerAngles = new Vector3(-selected_angle, transform.eulerAngles.y, transform.eulerAngles.z);
            obje_list_2 = launchArcRay.check_for_Obstacles();

            if (obje_list.Count > 0 && obje_list_2.Count > 0)
            {
                if (obje_list[0].name == obje_list_2[0].name)
                {
                    can_break_better = true;
                    this.selected_bullet_size = i;
                }
            }
        }

    }

    /// <summary>
    /// Rolls a uniform error in ±sapma (none for reward shots), sets the turret target, and tilts
    /// this transform to the same angle so later casts and paths use it.
    /// </summary>
    private void Atis_icin_AI_ve_Cannon_Boru_yon_degistirme(float sapma, float aci_son)
    {
        float random_rotation = 0;
        if (!Odul_in_process)
        {
            print(" GELEN SAPMA " + sapma);
            random_rotation = UnityEngine.Random.Range(-sapma, sapma);
            print("SECILEN SAPMA : " + random_rotation);
        }
        cannon_new_rotate_input = aci_son + random_rotation;
        print("Atis_icin_AI_ve_Cannon_Boru_yon_degistirme : " +  aci_son.ToString() + " : : " + random_rotation.ToString()
            + " : : "+ cannon_new_rotate_input.ToString());
        transform.eulerAngles = new Vector3(aci_son + random_rotation, transform.eulerAngles.y, transform.eulerAngles.z);
        Cannon_move = true;

    }

    /// <summary>
    /// Feint routine: repeats deviated aims, then raises ready_to_shoot. The repeat bound
    /// Random.Range(1, BotLevel+1) times reversed_mode_effect is re-rolled at every loop test.
    /// </summary>
    private IEnumerator atis_hazirlanma(int angle)
    {
        if (WarManagerAI.Instance.playerAI_Value.reversedMove)
        {
            print("REVERSED ACTIVE !!! ");
            reversed_mode_effect = 3;
        }
        
        for (int i = 0; i < UnityEngine.Random.Range(1, BotLevel+1) * reversed_mode_effect; i++)
        {
            if (AIsagda)
            {
                if (!Cannon_move)
                {
                    print("ATIS HAZIRLAMA SAPMA : " + (cannon_rotation_sapma_total * (40 - i*10)));
                    // The spread shrinks each pass: with a total of 5.2, pass 0 allows ±208, pass
                    // 1 ±156, and pass 4 none.
                    Atis_icin_AI_ve_Cannon_Boru_yon_degistirme(cannon_rotation_sapma_total*(40-i*10), 360f - angle);
                }
                else
                {
                    // If the turret is still moving, this pass is used up waiting instead of
                    // setting a target.
                    yield return new WaitForSeconds(1f);
                }


            }//snipe

            else//kolpa
            {

                if (!Cannon_move)
                {
                    Atis_icin_AI_ve_Cannon_Boru_yon_degistirme(cannon_rotation_sapma_total * (40 - i*10), 360f - (90f - angle));
                }
                else
                {
                    yield return new WaitForSeconds(1f);
                }
            }
            // Pause between passes, from hazirlama_bekleme_suresi up to twice that.
            yield return new WaitForSeconds(UnityEngine.Random.Range(hazirlama_bekleme_suresi, hazirlama_bekleme_suresi * 2f));
        }
        reversed_mode_effect = 1;

        son_atesleme_hazirlik = true;
        yield return new WaitForSeconds(0.5f);
        ready_to_shoot = true;// tamamdır her şey store edildi atış için DEVAMM
       
    }

    /// <summary>
    /// Returns the base aim error, doubled with probability 3 in 10: integer Random.Range(0, 10)
    /// gives 0 to 9, and 0, 1 and 2 pass. It also counts in ayni_atis_sayisi shots that repeat the
    /// previous angle and power.
    /// </summary>
    private float Atis_ogrenme(int angle, int dm)
    {
        float atislar_arasi_sapma = cannon_rotation_sapma_total;

        if (UnityEngine.Random.Range(0, 10) <= 2)
        {
            atislar_arasi_sapma = atislar_arasi_sapma * 2;
        }
        if (onceki_atis_angle == angle && onceki_atis_dm == dm)
        {
            ayni_atis_sayisi++;
        }

        return atislar_arasi_sapma;
    }

    private List<int> odul_ara() //odul varsa list in 2 elemanı var  2 elemanlı, odul yoksa 1 elemanli 
    {
        List<GameObject> odul_list = new List<GameObject>();

        // Candidates are tried in ranking order, and the first whose first hit name contains Odul
        // is returned.
        foreach (var item in bullet_size_1_aci_listesi)
        {
            launchArcRay.dm = (float)item[1] / 100;
            transform.eulerAngles = new Vector3(-item[0], transform.eulerAngles.y, transform.eulerAngles.z);
            odul_list = launchArcRay.check_for_Obstacles();
            if (odul_list.Count > 0)
            {
                if (odul_list[0].name.Contains("Odul"))
                {
                    return new List<int> { item[0], item[1] };
                }
            }

        }

        return new List<int> { 0 };

    }

    /// <summary>
    /// Aims straight at the reward with power 10 and casts to confirm that the reward is the first
    /// thing hit. The angle comes from the slope between turret and reward in the x-y plane; 5 up
    /// and 5 across gives slope 1 and 45 degrees.
    /// </summary>
    private void odul_ara_dik()
    {


        if (Odul_object != null)
        {
            List<GameObject> odul_list = new List<GameObject>();
            float slope = 0;
            // Equal x positions make the float division infinite, so Atan gives 90 degrees, or NaN
            // when the heights match too.
            slope = (Odul_object.transform.position.y - transform.position.y) / (Odul_object.transform.position.x - transform.position.x);


            // 57.29578 is 180 divided by pi, converting radians to degrees.
            float angle_help = (float) ( 57.29578f * Mathf.Atan(slope) );

            launchArcRay.dm = 10;
            // This cast tilts by the positive angle, while the stored selected_angle is its
            // negation.
            transform.eulerAngles = new Vector3(angle_help, transform.eulerAngles.y, transform.eulerAngles.z);
            odul_list = launchArcRay.check_for_Obstacles();
            if (odul_list.Count>0)
            {
                if (odul_list[0].name.Contains("Odul"))
                {
                    selected_angle = ((-(int)angle_help));
                    // 1000 hundredths is power 10, the same as the confirming cast.
                    selected_dm = 1000;
                    selected_bullet_size = 1;
                }
            }
            
           

            
        }


    }

    /// <summary>
    /// Stops aiming and sets the recoil target; Update rotates there and then ends the cycle.
    /// </summary>
    private void atesleme_tepme_fonk()
    {
        Cannon_move = false;
        if (AIsagda)
        {
            atesleme_tepme_acisi = 357;
        }
        else
        {
            atesleme_tepme_acisi = 273;
        }        
        atesleme_tepme = true;
    }

    /// <summary>
    /// Spends ammo for the chosen size. A size larger than the ammo left is clamped to it, so size
    /// 4 with 2 ammo fires size 2; with no ammo, enough_Bullet is cleared and nothing is spent.
    /// </summary>
    private void bulletiAmmoyagorebelirleme()
    {
        if (selected_bullet_size>WarManagerAI.Instance.playerAI_Value.ammo)
        {
            if (WarManagerAI.Instance.playerAI_Value.ammo <= 0)
            {
                enough_Bullet = false;
            }
            else
            {
                selected_bullet_size = WarManagerAI.Instance.playerAI_Value.ammo;
                StartCoroutine(top_dolum_ammo_takibi_ve_UI(selected_bullet_size));
            }

        }
        else
        {
            StartCoroutine(top_dolum_ammo_takibi_ve_UI(selected_bullet_size));
        }


        // Refreshes the turret's ammo display right after the deduction coroutine starts.
        aITurretManager.GetComponent<AITurretManager>().Ammo_Texture_check("AITurret");

    }

    /// <summary>
    /// Freezes the AI for stun_duration. It clears game_started and the flow flags so searching,
    /// aiming and pending fire stop, plays the stun animation, then restores skill_started and
    /// game_started. Because busy_checking_angle is cleared, a new search can start afterwards once
    /// nextCheck has passed.
    /// </summary>
    public IEnumerator stunned(float stun_duration)
    {
        
        print("STUNNNED BASLATILDI ");
        game_started = false;
        Cannon_move = false;
        Cannon_ready_to_fire = false;
        ready_to_shoot = false;
        busy_checking_angle = false;
        atistan_once_son_rotate = false;
        son_atesleme_hazirlik = false;
        
        skill_started = false;
        transform.parent.GetComponent<AITurretManager>().turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("Stunned", "1", "anim_stun_FrostMissileBlue");

        yield return new WaitForSeconds(stun_duration);
        
        skill_started = true;
        transform.parent.GetComponent<AITurretManager>().turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("StunnedExit", "1", "anim_stun_FrostMissileBlue");
        game_started = true;
        
    }

    /// <summary>
    /// Marks the skill inactive for its cooldown, then active again.
    /// </summary>
    public IEnumerator cooldowner(SkillValue skill)
    {
        skill.IsActive = false;
        yield return new WaitForSeconds(skill.coolDown);
        print(skill.SkillName+" TEKrardan aktiflestirildi");
        skill.IsActive = true;

    }

    /// <summary>
    /// Waits half a second before looking up the PlayerAI object, then starts skill collection.
    /// </summary>
    private IEnumerator assign_playerSkillsAI()
    {
        yield return new WaitForSeconds(0.5f);
        playerSkillsAI = GameObject.FindWithTag("PlayerAI").GetComponent<PlayerSkillsAI>();
        StartCoroutine(selectedSkillsCollecter());
    }

    /// <summary>
    /// Skill executors stay idle until this sets skill_started, five seconds after Awake.
    /// </summary>
    private IEnumerator skill_starter()
    {
        yield return new WaitForSeconds(5f);
        skill_started = true;
    }
    /// <summary>
    /// Waits 3 or 4 seconds, since the integer range gives 0 or 1, then sets flags per skill; the
    /// first matching branch wins for each name.
    /// </summary>
    private IEnumerator skillHandler()
    {
        yield return new WaitForSeconds(skill_start_delay + UnityEngine.Random.Range(0, 2));
        foreach (SkillValue skill in AISelectedSkills)
        {
            if (skill.SkillName == "OrtakSureUzatici")
            {
                oyun_suresi_bazli_skill = true;
            }
            else if (skill.SkillName == "OrtakStun" || skill.SkillName == "OrtakFreeze" || skill.SkillName == "PenguenFrozenFish" || skill.SkillName == "OrtakBlock" || skill.SkillName == "KusYumyBomb" || skill.SkillName == "TurtleGeriTepme"
                || skill.SkillName == "TurtleMeditasyon" || skill.SkillName == "MonkeyGotcha" || skill.SkillName == "OrtakExtraAmmo" || skill.SkillName == "MonkeyBadGambe" || skill.SkillName == "KusYumurtlama")
            {
                cooldown_bazli_skill = true;

                yield return new WaitForSeconds(0.5f);
                // Each skill in the cooldown group gets its own executor, started half a second
                // apart.
                StartCoroutine(cooldown_bazli_skill_executer(skill));
            }
            else if (skill.SkillName == "OrtakExtraAmmo")
            {
                ammo_bazli_skill = true;
            }
            else if (skill.SkillName == "OrtakHeal")
            {
                health_bazli_skill = true;
            }
            else if (skill.SkillName == "OrtakBlock")
            {
                block_skill = true;
            }

        }
    }
    /// <summary>
    /// Endless per-skill loop checked once a second, acting only while the game and skills are
    /// started and the skill is not silenced; the name decides which of three rules applies.
    /// </summary>
    private IEnumerator cooldown_bazli_skill_executer(SkillValue skillC)
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (game_started)
            {
                if (skill_started)
                {
                    if (!penguenSnipeSilencedSkillList.Contains(skillC.SkillName))
                    {
                        if (skillC.SkillName == "OrtakStun" || skillC.SkillName == "OrtakFreeze" || skillC.SkillName == "PenguenFrozenFish")
                        {

                            // && binds tighter than ||, so this fires when the user is not
                            // stunned, or when Turret1's rotate_speed exceeds 2 and no stun-type
                            // skill is in effect; skill_beklet is shared by all stun-type
                            // executors.
                            if (!WarManagerAI.Instance.playerUser_Value.stunned || GameObject.FindWithTag("Turret1").GetComponent<AITurretManager>().rotate_speed > 2 && !skill_beklet)
                            {
                                skill_beklet = true;
                                print("SKILL KULLANILDI : " + skillC.SkillName);
                                playerSkillsAI.SkillManager(skillC.SkillName, false);
                                if (WarManagerAI.Instance.playerAI_Value.abletoSkill)
                                {
                                    StartCoroutine(Button_active_deactive(aITurretManager.turretOwner.GetComponent<PlayerInputAI>().AIskillContainer.transform.GetChild(aITurretManager.turretOwner.GetComponent<PlayerInputAI>().aISkillDict[skillC.SkillName]).gameObject, skillC.coolDown));
                                }
                                yield return new WaitForSeconds(skillC.effectDuration);
                                skill_beklet = false;
                                // The total wait is the effect plus the rest of the cooldown plus
                                // 0 to 2 seconds; cooldown 10 gives 10 to 12 seconds before the
                                // next chance.
                                yield return new WaitForSeconds(skillC.coolDown - skillC.effectDuration + UnityEngine.Random.Range(0, 3)); ;


                            }
                        }
                        if (skillC.SkillName == "OrtakBlock" || skillC.SkillName == "KusYumyBomb" || skillC.SkillName == "TurtleGeriTepme" || skillC.SkillName == "TurtleMeditasyon" || skillC.SkillName == "MonkeyGotcha")
                        {
                            // Block-type skills fire only while no block is on, then wait their
                            // cooldown plus 0 to 2 seconds.
                            if (!isBlockSkillOn)
                            {
                                playerSkillsAI.SkillManager(skillC.SkillName, false);
                                if (WarManagerAI.Instance.playerAI_Value.abletoSkill)
                                {
                                    StartCoroutine(Button_active_deactive(aITurretManager.turretOwner.GetComponent<PlayerInputAI>().AIskillContainer.transform.GetChild(aITurretManager.turretOwner.GetComponent<PlayerInputAI>().aISkillDict[skillC.SkillName]).gameObject, skillC.coolDown));
                                }
                                yield return new WaitForSeconds(skillC.coolDown + UnityEngine.Random.Range(0, 3));
                            }

                        }
                        if (skillC.SkillName == "OrtakExtraAmmo" || skillC.SkillName == "MonkeyBadGambe" || skillC.SkillName == "KusYumurtlama")
                        {
                            // Ammo-type skills fire once ammo drops below ammoSkillPercentage of
                            // the starting ammo.
                            if (WarManagerAI.Instance.playerAI_Value.ammo < WarManagerAI.Instance.playerAI_Value.ammoAtStart * ammoSkillPercentage)
                            {
                                playerSkillsAI.SkillManager(skillC.SkillName, false);
                                if (WarManagerAI.Instance.playerAI_Value.abletoSkill)
                                {
                                    StartCoroutine(Button_active_deactive(aITurretManager.turretOwner.GetComponent<PlayerInputAI>().AIskillContainer.transform.GetChild(aITurretManager.turretOwner.GetComponent<PlayerInputAI>().aISkillDict[skillC.SkillName]).gameObject, skillC.coolDown));
                                }
                                yield return new WaitForSeconds(skillC.coolDown + UnityEngine.Random.Range(0, 3));
                            }
                        }
                    }
                }

            }

        }
    }

    /// <summary>
    /// After 3.5 seconds, copies the owner's skill dictionary and starts skillHandler; on any
    /// exception it logs it and restarts itself, waiting again.
    /// </summary>
    private IEnumerator selectedSkillsCollecter()
    {
        yield return new WaitForSeconds(3.5f);
        try
        {
            print("SKILL COLLECTER :  " + transform.parent.GetComponent<AITurretManager>().turretOwner.GetComponent<PlayerInputAI>().skillsDictionary.Values.Count);
            foreach (var selectedskill in transform.parent.GetComponent<AITurretManager>().turretOwner.GetComponent<PlayerInputAI>().skillsDictionary.Values)
            {
                print("EKLENDIIII " + selectedskill.SkillName);
                AISelectedSkills.Add(selectedskill);
            }
            StartCoroutine(skillHandler());
        }
        catch (Exception e)
        {
            StartCoroutine(selectedSkillsCollecter());
            Debug.LogError("selectedSkillsCollecter->" + e);
        }
    }

    /// <summary>
    /// Deducts one ammo every 0.15 seconds and refreshes the UI, so size 3 finishes after 0.45
    /// seconds.
    /// </summary>
    public IEnumerator top_dolum_ammo_takibi_ve_UI(int dolumAdeti)
    {
        for (int i = 0; i < dolumAdeti; i++)
        {
            //burada sadece ammo dolum animasyonlarını ayarla chill
            yield return new WaitForSeconds(0.15f);
            WarManagerAI.Instance.playerAI_Value.ammo--;
            GameManagerAI.Instance.AmmoUI(false, true);
        }
    }
    /// <summary>
    /// Plays one reload animation per ball at 0.25 seconds each, with the turtle alternating
    /// arguments 0 and 1. Then it fires AIshoot and schedules the next search, so size 3 reloads
    /// for 0.75 seconds.
    /// </summary>
    public IEnumerator top_dolum_animasyonu(int dolumAdeti)
    {
        for (int i = 0; i < dolumAdeti; i++)
        {
            //burada sadece ammo dolum animasyonlarını ayarla chill
            
            if (GameObject.FindWithTag("PlayerAI").name.Contains("Turtle"))
            {
                StartCoroutine(aITurretManager.turtleRelaodingAnimation(i %2));
            }
            else
            {
                aITurretManager.turretOwner.GetComponent<AIHeroManager>().RPCHeroAnimation("Reloading", "1","");
            }

            yield return new WaitForSeconds(0.25f);
            
        }

        AIshoot("bullet_default", selected_bullet_size, selected_angle, selected_dm);
        nextCheck = Time.time + check_frequency;
    }

    /// <summary>
    /// Fills the skill button's nested image (child path 0, 0, 1, 0) from 0 to 1 in 120 steps over
    /// the cooldown; 12 seconds gives 0.1 seconds per step.
    /// </summary>
    public IEnumerator Button_active_deactive(GameObject button, float cooldown)
    {
        button.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
        for (int i = 0; i < 120; i++)
        {
            button.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount += (1f / 120f);
            yield return new WaitForSeconds(cooldown / 120);
        }
    }






}
