/*
 * Drives one networked hero in a two-player Photon match. It copies the owner's data into
 * GameManager, waits until both heroes exist, publishes its own data to the room, then sets up the
 * opponent's skill cards, cosmetic items and ammo packs. The master client always plays player 1:
 * tags Player1 and Turret1, the GameManager.player1 slot, and the ammo pack at negative x. The
 * other client plays player 2, so almost every method branches on PhotonNetwork.isMasterClient.
 * After setup, most behaviour arrives as [PunRPC] calls that start coroutines for animations,
 * effects, UI cards and sounds. State shared across calls includes _tempAnimationName, which gates
 * animator triggers, and the AmmoCountMaster and AmmoCountClient baselines that AmmoCheck compares
 * the current ammo against.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Filled by OnPhotonSerializeView on copies this client does not own. positionAtLastPacket is
    /// where this object stood when the latest packet arrived, and realPosition is the position
    /// that packet carried.
    /// </summary>
    Vector3 positionAtLastPacket, realPosition;
    #region RigPoints

    /// <summary>
    /// Ownership check used throughout. isMine marks the local player's own hero, and only that
    /// copy publishes room data and starts the setup sequence.
    /// </summary>
    public PhotonView photonView;

    [Header("Kaslar,Biyik, Kas ve Gozluk Takilacak Kisim")]
    [Header("Hero Rig Sisteminde OLusturulacak Item Objesi icin Parent Objeyi Belirle")]
    public Transform headRigPoint;
    [Header("Sakallar in Gelecegi Yer")]
    public Transform JawRigPoint;
    [Header("spine1RigPoint -> Belt Gibi Itemlarin Spawn Noktasi")]
    public Transform spine1RigPoint;
    [Header("spine4RigPoint -> Boyunluk Kismi")]
    public Transform spine4RigPoint;
    [Header("spine4RigPoint -> Hand Kismi -> Bullet Icin")]
    public Transform LWristJnt1RigPoint;
    #endregion

    #region Time
    [Header("Time")]
    public double currentTime;
    /// <summary>
    /// Photon timestamps of the latest and the previous packet. FixedUpdate stores their difference
    /// in timeToReachGoal.
    /// </summary>
    double currentPacketTime;
    double lastPacketTime;
    double timeToReachGoal;
    #endregion

    #region AmmoPack

    /// <summary>
    /// This player's turret, found by tag in INITPLAYER: Turret1 on the master, Turret2 otherwise.
    /// </summary>
    [HideInInspector] public GameObject myTurret;
    [Header("Tum Ammo Pack Materyalleri")]
    public Texture2D[] AmmoPack;
    /// <summary>
    /// Player 1's pack object, the clone of the Ammo1 resource spawned in Awake. AmmoCheck looks it
    /// up by its clone name when the field is unset.
    /// </summary>
    [HideInInspector] public GameObject Ammo;
    /// <summary>
    /// Player 2's pack object, the clone of the Ammo2 resource. It is looked up the same way.
    /// </summary>
    [HideInInspector] public GameObject Ammo2;
    /// <summary>
    /// Health of the slot this client plays, copied once in INITPLAYER.
    /// </summary>
    public float MyHealthOnStart;
    public int MyAmmo;
    /// <summary>
    /// Starting ammo of player 1 and player 2, recorded in INITPLAYER. AmmoCheck treats these
    /// values as 100% when it picks the 60% and 30% tiers.
    /// </summary>
    public int AmmoCountMaster;
    public int AmmoCountClient;

    #endregion
    /// <summary>
    /// Reassigned from this object's Animator in Start, which replaces any Inspector value.
    /// </summary>
    public Animator playerAnimator;
    /// <summary>
    /// Clips of the animator's controller, cached in Start. RPCHeroAnimation searches them by name
    /// and returns the matching clip's length.
    /// </summary>
    AnimationClip[] animationClips;


    [Header("Her Heronun Ortak FX Animasyon Sirasi Ayni Olmali -> 0:Death gibi")]
    public GameObject[] FX;
    /// <summary>
    /// Set once both Player1 and Player2 tagged objects exist, so Update starts INITPLAYER only one
    /// time.
    /// </summary>
    bool isStart;
    /// <summary>
    /// Guards GetEnemySkills so the opponent's skills are added to enemyskillsDictionary only once.
    /// </summary>
    bool checkEnemySkillData;

    #region Tag manag
    /// <summary>
    /// Tags of the master's turret and the other client's turret. INITPLAYER and
    /// CannonUISelectActive look turrets up by these tags.
    /// </summary>
    string tagTurret1 = "Turret1";
    string tagTurret2 = "Turret2";
    #endregion

    #region Scribe
    [Header("**************************************************************")]
    public PlayerInput playerInput;
    /// <summary>
    /// The opponent's skill string split on ';', filled by GetEnemySkills.
    /// </summary>
    string[] enemyskillsDataJson;
    #endregion

    /// <summary>
    /// Scene component found in Awake. Update waits for its isStart flag before it looks for both
    /// heroes.
    /// </summary>
    PhotonOnJoinedInstantiate photonOnJoinedInstantiate;
    public TurretManager turretManager;
    public TurretSkill turretSkill;
    /// <summary>
    /// Name of the last animator trigger fired by RPCHeroAnimation. The initial NO matches none of
    /// the names it is tested against, so the first animation outside the name-based branches fires
    /// only when the animator is in its Idle state.
    /// </summary>
    string _tempAnimationName = "NO";

    /// <summary>
    /// Runs on every copy, but only the owner acts. It copies the owner's PLAYERDATA JSON and the
    /// raw skill and item strings into GameManager: player1 on the master, player2 otherwise. It
    /// then spawns the two ammo pack objects locally.
    /// </summary>
    private void Awake()
    {
        // Needs an object named PhotonManager in the scene. Update reads this reference every
        // frame.
        photonOnJoinedInstantiate = GameObject.Find("PhotonManager").GetComponent<PhotonOnJoinedInstantiate>();

        if (photonView.isMine)
        {
            if (PhotonNetwork.isMasterClient)
            {
                // The skill and item strings are stored without parsing. GetEnemySkills,
                // EnemySkillButtons and CreateItemData split them on ';' later.
                string _playerData = (string)photonView.owner.CustomProperties["PLAYERDATA"];
                string _skillsData = (string)photonView.owner.CustomProperties["SKILLSDATA"];
                string _itemData = (string)photonView.owner.CustomProperties["ITEMSDATA"];

                // JsonUtility fills a new PlayerValue from the JSON text. Fields missing from the
                // text keep their defaults.
                GameManager.Instance.player1 = (PlayerValue)JsonUtility.FromJson<PlayerValue>(_playerData);
                GameManager.Instance.player1.skillData = _skillsData;
                GameManager.Instance.player1.itemData = _itemData;
            }
            else
            {
                string _playerData = (string)photonView.owner.CustomProperties["PLAYERDATA"];
                string _skillsData = (string)photonView.owner.CustomProperties["SKILLSDATA"];
                string _itemData = (string)photonView.owner.CustomProperties["ITEMSDATA"];

                GameManager.Instance.player2 = (PlayerValue)JsonUtility.FromJson<PlayerValue>(_playerData);
                GameManager.Instance.player2.skillData = _skillsData;
                GameManager.Instance.player2.itemData = _itemData;
            }

            // Both pack objects are created with plain Instantiate, not through Photon. AmmoCheck
            // later finds them by the names Ammo1(Clone) and Ammo2(Clone) that Instantiate gives
            // them.
            Instantiate(Resources.Load("Ammo1"), this.transform.localPosition, this.transform.localRotation);
            Instantiate(Resources.Load("Ammo2"), this.transform.localPosition, this.transform.localRotation);

        }
    }

    /// <summary>
    /// RPCHeroAnimation relies on this having run. Until then animationClips is null.
    /// </summary>
    private void Start()
    {
        playerAnimator = GetComponent<Animator>();

        animationClips = playerAnimator.runtimeAnimatorController.animationClips;
    }


    /// <summary>
    /// Per-frame driver on the owner's copy. It starts INITPLAYER once both heroes exist, keeps
    /// turret touch movement running once a turret is wired, and starts GetEnemySkills once both
    /// skill strings are present.
    /// </summary>
    private void Update()
    {
        // Remote copies stop here while connected. While disconnected the test lets every copy
        // through.
        if (!photonView.isMine && PhotonNetwork.connected)
            return;

        // Both must hold: the scene-wide start signal and this component's own one-shot flag.
        if (photonOnJoinedInstantiate.isStart && !isStart)
        {
            GameObject _player1Control = GameObject.FindGameObjectWithTag("Player1");
            GameObject _player2Control = GameObject.FindGameObjectWithTag("Player2");

            // Waits for both hero objects, because INITPLAYER and the item and ammo code look both
            // of them up by tag.
            if (_player1Control != null && _player2Control != null)
            {
                // Set before starting the coroutine, so later frames skip this block even while
                // INITPLAYER is still waiting.
                isStart = true;
                StartCoroutine(INITPLAYER());
            }
        }
        // turretManager stays null until INITPLAYER assigns it, at least 3 seconds later. From
        // then on, a new MovePlayerWithTouch coroutine is started every frame on either client.
        if (PhotonNetwork.isMasterClient)
        {
            if (turretManager != null)
                StartCoroutine(turretManager.MovePlayerWithTouch());
        }
        else
        {
            if (turretManager != null)
                StartCoroutine(turretManager.MovePlayerWithTouch());
        }

        //Scribe
        if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData) && !string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
        {
            // Reached only when both players' skill strings are non-empty. If either player has no
            // skills, the opponent dictionary is never filled.
            if (!checkEnemySkillData)
            {
                // The flag is set before the start, so the coroutine is launched a single time.
                checkEnemySkillData = true;
                StartCoroutine(GetEnemySkills());
            }
        }

    }
    /// <summary>
    /// Runs only on remote copies. It records the interval between the last two packets and
    /// advances currentTime. Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a
    /// 0.02 s step currentTime grows by 0.02 per physics tick until the next packet resets it.
    /// </summary>
    private void FixedUpdate()
    {
        if (!photonView.isMine)
        {
            timeToReachGoal = currentPacketTime - lastPacketTime;
            currentTime += Time.deltaTime;
        }
    }
    /// <summary>
    /// Owner-only setup, started once from Update. It waits 3 s, wires the turret, publishes its
    /// own data to the room, and waits another 3 s. It then builds the opponent's skill cards, the
    /// UI, the items and the ammo baselines, and calls GAMESTART. Other copies pass through without
    /// doing anything after the first wait.
    /// </summary>
    public IEnumerator INITPLAYER()
    {
        // Both waits are fixed delays rather than checks. Everything after them expects the
        // turrets and both players' GameManager values to be in place.
        yield return new WaitForSeconds(3f);
        if (photonView.isMine)
        {
            // Collects every room property this client sets, so they all go out in one
            // SetCustomProperties call.
            ExitGames.Client.Photon.Hashtable _playerVars = new ExitGames.Client.Photon.Hashtable();

            if (PhotonNetwork.isMasterClient)
            {
                // The master takes Turret1 and the player1 slot, and the other client takes
                // Turret2 and player2. If no object carries the tag, FindGameObjectWithTag returns
                // null, GetComponent on it throws, and the coroutine ends here.
                myTurret = GameObject.FindGameObjectWithTag(tagTurret1);
                turretManager = myTurret.GetComponent<TurretManager>();
                turretSkill = myTurret.GetComponent<TurretSkill>();
                // PlayerInput gets the same TurretManager, so input handling and this class drive
                // one turret.
                this.gameObject.GetComponent<PlayerInput>().turretManager = myTurret.GetComponent<TurretManager>();

                // Serialises the current player1 value, including the skill and item strings set
                // in Awake.
                string _playerData = JsonUtility.ToJson(GameManager.Instance.player1);
                _playerVars["PLAYER1DATA"] = _playerData;

                // Only the master publishes map data, and only when a saved obstacle string
                // exists. MAPDATA is copied along with it even if empty.
                if (!string.IsNullOrEmpty(PlayerPrefs.GetString("MapObstacleData")))
                {
                    string _ObstacleData = PlayerPrefs.GetString("MapObstacleData");

                    _playerVars["MAPOBSTACLEDATA"] = _ObstacleData;
                    _playerVars["MAPDATA"] = PlayerPrefs.GetString("MapData");
                }

                // The display name is always published. The score string is added under a
                // player-numbered key only when one is saved.
                _playerVars["PLAYER1DISPLAYNAME"] = PlayerPrefs.GetString("DisplayName");

                //** Player Statistics Score
                if (!string.IsNullOrEmpty(PlayerPrefs.GetString("MainSCORE")))
                {
                    _playerVars["PLAYER1STATS"] = PlayerPrefs.GetString("MainSCORE");
                }

            }

            else
            {
                // Mirror of the master branch, using player 2's tag, slot and keys.
                myTurret = GameObject.FindGameObjectWithTag(tagTurret2);
                turretManager = myTurret.GetComponent<TurretManager>();
                turretSkill = myTurret.GetComponent<TurretSkill>();
                this.gameObject.GetComponent<PlayerInput>().turretManager = myTurret.GetComponent<TurretManager>();

                string _playerData = JsonUtility.ToJson(GameManager.Instance.player2);
                _playerVars["PLAYER2DATA"] = _playerData;
                _playerVars["PLAYER2DISPLAYNAME"] = PlayerPrefs.GetString("DisplayName");

                //** Player Statistics Score
                if (!string.IsNullOrEmpty(PlayerPrefs.GetString("MainSCORE")))
                {
                    _playerVars["PLAYER2STATS"] = PlayerPrefs.GetString("MainSCORE");
                }

            }
            // Sends every key gathered above to the room in one call.
            PhotonNetwork.room.SetCustomProperties(_playerVars);

            yield return new WaitForSeconds(3f);
            // EnemySkillButtons reads the opponent's skillData from GameManager, so that value has
            // to be set by now. The UI lookup and item spawning follow in this order.
            EnemySkillButtons();//ScribeFunction

            GameManager.Instance.FindUIObject();//ScribeFunction
            // Spawns items on both heroes locally and asks the other clients to do the same.
            PrepareItemData();
            // Own health and ammo are taken from the slot this client plays.
            if (PhotonNetwork.isMasterClient)
            {
                MyHealthOnStart = GameManager.Instance.player1.currentHealth;
                MyAmmo = GameManager.Instance.player1.ammo;
            }
            else
            {
                MyHealthOnStart = GameManager.Instance.player2.currentHealth;
                MyAmmo = GameManager.Instance.player2.ammo;
            }

            // Baselines for AmmoCheck's tiers: both players' ammo at this moment counts as 100%.
            // Example: a start of 20 puts the tier borders at 12 (60%) and 6 (30%).
            AmmoCountMaster = GameManager.Instance.player1.ammo;
            AmmoCountClient = GameManager.Instance.player2.ammo;
            // Sent to every client, this one included, so the packs are drawn once setup is done.
            photonView.RPC("AmmoCheck", PhotonTargets.All);

            // Called last, after health, ammo and the baselines are set.
            GameManager.Instance.GAMESTART();//ScribeFunction
        }
    }
    /// <summary>
    /// Shorthand that saves the slot this client plays.
    /// </summary>
    public void SAVEPLAYERDATA() { SAVEPLAYERDATA(true, null); }
    public void SAVEPLAYERDATA(bool _isMine) { SAVEPLAYERDATA(_isMine, null); }
    /// <summary>
    /// Writes one player's serialised value to the room. With _isMine true it writes the slot this
    /// client plays (PLAYER1DATA on the master, PLAYER2DATA otherwise). With false it writes the
    /// opponent's slot. The value is always read from GameManager.
    /// </summary>
    public void SAVEPLAYERDATA(bool _isMine, PlayerValue _enemyData)
    {
        if (_isMine)
        {
            ExitGames.Client.Photon.Hashtable _playerVars = new ExitGames.Client.Photon.Hashtable();

            if (PhotonNetwork.isMasterClient)
            {
                string _playerData = JsonUtility.ToJson(GameManager.Instance.player1);
                _playerVars["PLAYER1DATA"] = _playerData;

            }

            else
            {
                string _playerData = JsonUtility.ToJson(GameManager.Instance.player2);
                _playerVars["PLAYER2DATA"] = _playerData;

            }

            PhotonNetwork.room.SetCustomProperties(_playerVars);
        }
        else
        {
            // Opponent slot: the master writes player2 and the other client writes player1, so
            // either client can push the opponent's current value to the room.
            ExitGames.Client.Photon.Hashtable _playerVars = new ExitGames.Client.Photon.Hashtable();

            if (PhotonNetwork.isMasterClient)
            {
                string _playerData = JsonUtility.ToJson(GameManager.Instance.player2);
                _playerVars["PLAYER2DATA"] = _playerData;
            }

            else
            {
                string _playerData = JsonUtility.ToJson(GameManager.Instance.player1);
                _playerVars["PLAYER1DATA"] = _playerData;
            }

            PhotonNetwork.room.SetCustomProperties(_playerVars);
        }
    }
    /// <summary>
    /// Runs CreateItemData here first. Only the owner then sends the RPC, so a non-owned copy only
    /// rebuilds locally.
    /// </summary>
    private void PrepareItemData()
    {
        StartCoroutine(CreateItemData());
        if (!GetComponent<PhotonView>().isMine) return;


        // OthersBuffered skips this client, which already started the coroutine above. It also
        // keeps the call in the room buffer, so clients that join later run it too.
        GetComponent<PhotonView>().RPC("CreateItemData", PhotonTargets.OthersBuffered);
    }
    /// <summary>
    /// Rebuilds cosmetic items on both heroes from player1.itemData and player2.itemData. Each
    /// ';'-separated item ID is sorted by substring into a head, jaw, neck or belt group. It is
    /// loaded from Resources as the ID plus '_' plus the hero name, parented to that hero's
    /// matching rig point and scaled, with per-hero position and scale adjustments for some items.
    /// The routine restarts itself every 2 s while a hero is missing or its type cannot be read
    /// from its name.
    /// </summary>
    [PunRPC]
    IEnumerator CreateItemData()
    {
        GameObject _player1;
        GameObject _player2;
        _player1 = GameObject.FindGameObjectWithTag("Player1");
        _player2 = GameObject.FindGameObjectWithTag("Player2");
        // Old items are removed first, so repeated calls do not stack copies. Destroy takes effect
        // at the end of the frame.
        if (_player1 != null && _player2 != null)
            ItemSpawnObjectDestroy(_player1, _player2);
        yield return new WaitForSeconds(2);
        // Both references were taken before the wait. If either was null, the routine starts over,
        // so it keeps retrying every 2 s until both heroes exist.
        if (_player1 == null || _player2 == null)
        {
            StartCoroutine(CreateItemData());
            yield break;
        }

        if (!string.IsNullOrEmpty(GameManager.Instance.player1.itemData))
        {

            // Empty entries, such as the one after a trailing ';', are skipped in the loop below.
            string[] itemsID = GameManager.Instance.player1.itemData.Split(';');

            string heroForItem = null;

            // The hero type comes from the object name, and the suffix becomes part of every
            // resource name. Example: item_CowboyHat on a Turtle loads item_CowboyHat_hero_Turtle.
            if (_player1.name.Contains("Turtle")) heroForItem = "hero_Turtle";

            else if (_player1.name.Contains("Penguin")) heroForItem = "hero_Penguin";

            else if (_player1.name.Contains("Ostrich")) heroForItem = "hero_Ostrich";

            else if (_player1.name.Contains("Monkey")) heroForItem = "hero_Monkey";
            // An unrecognised name restarts the routine before player 2 is handled, so neither
            // hero gets new items until player 1's name matches.
            if (string.IsNullOrEmpty(heroForItem))
            {
                StartCoroutine(CreateItemData());
                yield break;
            }


            for (int i = 0; i < itemsID.Length; i++)
            {

                Debug.Log($"*******************item1->{itemsID[i]}");

                // Head group. Matching uses Contains, so an ID with extra text around a listed
                // name still matches. An ID in none of the four groups is skipped.
                if (!string.IsNullOrEmpty(itemsID[i]))
                {

                    if (itemsID[i].Contains("item_CowboyHat") || itemsID[i].Contains("item_ImamCap") || itemsID[i].Contains("item_IndianHat")
                       || itemsID[i].Contains("item_MexicanHat") || itemsID[i].Contains("item_PirateEyePatch") || itemsID[i].Contains("item_PirateHat") || itemsID[i].Contains("item_RowdyEyebrow")
                       || itemsID[i].Contains("item_RowdyHat") || itemsID[i].Contains("item_SoldierGlass") || itemsID[i].Contains("item_SoldierHelmet") || itemsID[i].Contains("item_StreamerHead")
                       || itemsID[i].Contains("item_StreamerMic") || itemsID[i].Contains("item_VikingHelmet") || itemsID[i].Contains("item_WizardGlass") || itemsID[i].Contains("item_WizardHat"))
                    {
                        // Player 1's items spawn with a Y rotation of 270, player 2's with 90.
                        // SetParent keeps the world position, so the item starts at the rig point.
                        // The branches below then set local scale and sometimes local position or
                        // rotation.
                        GameObject _playerItem = Instantiate(Resources.Load(itemsID[i] + "_" + heroForItem), _player1.GetComponent<PlayerManager>().headRigPoint.position, Quaternion.Euler(0, 270f, 0)) as GameObject;
                        _playerItem.transform.SetParent(_player1.GetComponent<PlayerManager>().headRigPoint);

                        // Per-hero adjustments; every case not listed gets local scale 0.07. On
                        // Monkey, PirateHat and PirateEyePatch use much smaller scales, and
                        // RowdyHat gets its own position, scale and rotation.
                        if (heroForItem.Contains("Monkey"))
                        {
                            if (itemsID[i].Contains("item_PirateHat"))
                                _playerItem.transform.localScale = new Vector3(0.0058F, 0.0058F, 0.0058F);



                            else if (itemsID[i].Contains("item_RowdyHat"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0.463F, -0.316F, 0.012F);
                                _playerItem.transform.localScale = new Vector3(0.067F, 0.067F, 0.067F);
                                _playerItem.transform.localRotation = Quaternion.Euler(-47.061F, 89.94801F, -1.165F);
                            }

                            else if (itemsID[i].Contains("item_PirateEyePatch"))
                                _playerItem.transform.localScale = new Vector3(0.0060F, 0.0060F, 0.0060F);



                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else if (heroForItem.Contains("Ostrich"))
                        {
                            // On Ostrich, SoldierHelmet is moved and scaled to 0.075, while
                            // WizardGlass and everything else use 0.07.
                            if (itemsID[i].Contains("item_SoldierHelmet"))
                            {
                                _playerItem.transform.localPosition = new Vector3(-0.031F, 0.025F, 0.001F);
                                _playerItem.transform.localScale = new Vector3(0.075F, 0.075F, 0.075F);
                            }


                            else if (itemsID[i].Contains("item_WizardGlass"))
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);



                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);

                        }
                        else if (heroForItem.Contains("Turtle"))
                        {
                            // On Turtle, only IndianHat gets a position offset; the scale is 0.07
                            // either way.
                            if (itemsID[i].Contains("item_IndianHat"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0.009F, -0.007F, 0F);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }


                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);

                        }
                        else if (heroForItem.Contains("Penguin"))
                        {
                            // On Penguin, RowdyHat and RowdyEyebrow each get their own local
                            // position.
                            if (itemsID[i].Contains("item_RowdyHat"))
                            {
                                _playerItem.transform.localPosition = new Vector3(-0.1145F, 0.0978F, 0.0113F);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }
                            else if (itemsID[i].Contains("item_RowdyEyebrow"))
                            {
                                _playerItem.transform.localPosition = new Vector3(-0.0506F, 0.0157F, 0F);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }

                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else
                            _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                    }
                    else if (itemsID[i].Contains("item_ImamBeard") || itemsID[i].Contains("item_VikingBeard"))
                    {

                        // Beards hang from the jaw rig point and add a second piece on the head
                        // rig point. ImamBeard adds item_ImamEyebrow and VikingBeard adds
                        // item_VikingMustache, each with the same hero suffix.
                        GameObject _playerBeard = Instantiate(Resources.Load(itemsID[i] + "_" + heroForItem), _player1.GetComponent<PlayerManager>().JawRigPoint.position, Quaternion.Euler(0, 270f, 0)) as GameObject;
                        _playerBeard.transform.SetParent(_player1.GetComponent<PlayerManager>().JawRigPoint);
                        _playerBeard.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);

                        if (itemsID[i].Contains("item_ImamBeard"))
                        {
                            GameObject _playerEyebrow = Instantiate(Resources.Load("item_ImamEyebrow" + "_" + heroForItem), _player1.GetComponent<PlayerManager>().headRigPoint.position, Quaternion.Euler(0, 270f, 0)) as GameObject;
                            _playerEyebrow.transform.SetParent(_player1.GetComponent<PlayerManager>().headRigPoint);
                            _playerEyebrow.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }

                        if (itemsID[i].Contains("item_VikingBeard"))
                        {
                            GameObject _playerMustache = Instantiate(Resources.Load("item_VikingMustache" + "_" + heroForItem), _player1.GetComponent<PlayerManager>().headRigPoint.position, Quaternion.Euler(0, 270f, 0)) as GameObject;
                            _playerMustache.transform.SetParent(_player1.GetComponent<PlayerManager>().headRigPoint);
                            _playerMustache.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }

                    }
                    else if (itemsID[i].Contains("item_CowboyNeck") || itemsID[i].Contains("item_IndianNeckless") || itemsID[i].Contains("item_SoldierName")
                          || itemsID[i].Contains("item_StreamerNeckless") || itemsID[i].Contains("item_MexicanScarf"))
                    {
                        // Neck group on spine4. Only StreamerNeckless on Turtle gets a position
                        // offset.
                        GameObject _playerItem = Instantiate(Resources.Load(itemsID[i] + "_" + heroForItem), _player1.GetComponent<PlayerManager>().spine4RigPoint.position, Quaternion.Euler(0, 270f, 0)) as GameObject;
                        _playerItem.transform.SetParent(_player1.GetComponent<PlayerManager>().spine4RigPoint);
                        if (heroForItem.Contains("Turtle"))
                        {
                            if (itemsID[i].Contains("item_StreamerNeckless"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0.044F, -0.006F, 0);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }
                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else
                            _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                    }
                    else if (itemsID[i].Contains("item_CowboyBelt") || itemsID[i].Contains("item_ImamBelt") || itemsID[i].Contains("item_IndianAxe")
                        || itemsID[i].Contains("item_MexicanBelt") || itemsID[i].Contains("item_PirateAxe") || itemsID[i].Contains("item_RowdyBelt")
                        || itemsID[i].Contains("item_ImamBelt") || itemsID[i].Contains("item_VikingAxe") || itemsID[i].Contains("item_WizardBelt"))
                    {
                        // Belt and axe group on spine1. Only RowdyBelt on Penguin or Monkey gets a
                        // position offset.
                        GameObject _playerItem = Instantiate(Resources.Load(itemsID[i] + "_" + heroForItem), _player1.GetComponent<PlayerManager>().spine1RigPoint.position, Quaternion.Euler(0, 270f, 0)) as GameObject;
                        _playerItem.transform.SetParent(_player1.GetComponent<PlayerManager>().spine1RigPoint);
                        if (heroForItem.Contains("Penguin"))
                        {
                            if (itemsID[i].Contains("item_RowdyBelt"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0F, 0.001F, -0.025f);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }
                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else if (heroForItem.Contains("Monkey"))
                        {
                            if (itemsID[i].Contains("item_RowdyBelt"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0F, 0.011F, -0.007f);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }
                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else
                            _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                    }



                }
            }
        }
        // Player 2 follows the same rules, with a Y rotation of 90 and its own rig points.
        if (!string.IsNullOrEmpty(GameManager.Instance.player2.itemData))
        {
            string[] itemsID = GameManager.Instance.player2.itemData.Split(';');

            string heroForItem = null;
            if (_player2.name.Contains("Turtle")) heroForItem = "hero_Turtle";

            else if (_player2.name.Contains("Penguin")) heroForItem = "hero_Penguin";

            else if (_player2.name.Contains("Ostrich")) heroForItem = "hero_Ostrich";

            else if (_player2.name.Contains("Monkey")) heroForItem = "hero_Monkey";

            // Here a failed match restarts the routine after player 1's items were already
            // spawned. The restart removes them first and then rebuilds them.
            if (string.IsNullOrEmpty(heroForItem))
            {
                StartCoroutine(CreateItemData());
                yield break;
            }

            for (int i = 0; i < itemsID.Length; i++)
            {
                if (!string.IsNullOrEmpty(itemsID[i]))
                {

                    if (itemsID[i].Contains("item_CowboyHat") || itemsID[i].Contains("item_ImamCap") || itemsID[i].Contains("item_IndianHat")
                       || itemsID[i].Contains("item_MexicanHat") || itemsID[i].Contains("item_PirateEyePatch") || itemsID[i].Contains("item_PirateHat") || itemsID[i].Contains("item_RowdyEyebrow")
                       || itemsID[i].Contains("item_RowdyHat") || itemsID[i].Contains("item_SoldierGlass") || itemsID[i].Contains("item_SoldierHelmet") || itemsID[i].Contains("item_StreamerHead")
                       || itemsID[i].Contains("item_StreamerMic") || itemsID[i].Contains("item_VikingHelmet") || itemsID[i].Contains("item_WizardGlass") || itemsID[i].Contains("item_WizardHat"))
                    {
                        // Same placement and scale rules as player 1's head group, facing the
                        // other way.
                        GameObject _playerItem = Instantiate(Resources.Load(itemsID[i] + "_" + heroForItem), _player2.GetComponent<PlayerManager>().headRigPoint.position, Quaternion.Euler(0, 90f, 0)) as GameObject;
                        _playerItem.transform.SetParent(_player2.GetComponent<PlayerManager>().headRigPoint);

                        if (heroForItem.Contains("Monkey"))
                        {
                            if (itemsID[i].Contains("item_PirateHat"))
                                _playerItem.transform.localScale = new Vector3(0.0058F, 0.0058F, 0.0058F);



                            else if (itemsID[i].Contains("item_RowdyHat"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0.463F, -0.316f, 0.012F);
                                _playerItem.transform.localScale = new Vector3(0.067F, 0.067F, 0.067F);
                                _playerItem.transform.localRotation = Quaternion.Euler(-47.061F, 89.94801F, -1.165F);
                            }

                            else if (itemsID[i].Contains("item_PirateEyePatch"))
                                _playerItem.transform.localScale = new Vector3(0.006F, 0.006F, 0.006F);



                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else if (heroForItem.Contains("Ostrich"))
                        {
                            if (itemsID[i].Contains("item_SoldierHelmet"))
                            {
                                _playerItem.transform.localPosition = new Vector3(-0.031F, 0.025F, 0.001f);
                                _playerItem.transform.localScale = new Vector3(0.075F, 0.075F, 0.075F);
                            }


                            else if (itemsID[i].Contains("item_WizardGlass"))
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);



                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);

                        }
                        else if (heroForItem.Contains("Turtle"))
                        {
                            if (itemsID[i].Contains("item_IndianHat"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0.009F, -0.007F, 0F);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }


                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);

                        }
                        else if (heroForItem.Contains("Penguin"))
                        {
                            if (itemsID[i].Contains("item_RowdyHat"))
                            {
                                _playerItem.transform.localPosition = new Vector3(-0.1145F, 0.0978F, 0.0113F);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }

                            else if (itemsID[i].Contains("item_RowdyEyebrow"))
                            {
                                _playerItem.transform.localPosition = new Vector3(-0.0506F, 0.0157F, 0F);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }

                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else
                            _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                    }
                    else if (itemsID[i].Contains("item_ImamBeard") || itemsID[i].Contains("item_VikingBeard"))
                    {

                        // The beard and its companion eyebrow or mustache work as for player 1.
                        GameObject _playerBeard = Instantiate(Resources.Load(itemsID[i] + "_" + heroForItem), _player2.GetComponent<PlayerManager>().JawRigPoint.position, Quaternion.Euler(0, 90f, 0)) as GameObject;
                        _playerBeard.transform.SetParent(_player2.GetComponent<PlayerManager>().JawRigPoint);
                        _playerBeard.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);

                        if (itemsID[i].Contains("item_ImamBeard"))
                        {
                            GameObject _playerEyebrow = Instantiate(Resources.Load("item_ImamEyebrow" + "_" + heroForItem), _player2.GetComponent<PlayerManager>().headRigPoint.position, Quaternion.Euler(0, 90f, 0)) as GameObject;
                            _playerEyebrow.transform.SetParent(_player2.GetComponent<PlayerManager>().headRigPoint);
                            _playerEyebrow.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }

                        if (itemsID[i].Contains("item_VikingBeard"))
                        {
                            GameObject _playerMustache = Instantiate(Resources.Load("item_VikingMustache" + "_" + heroForItem), _player2.GetComponent<PlayerManager>().headRigPoint.position, Quaternion.Euler(0, 90f, 0)) as GameObject;
                            _playerMustache.transform.SetParent(_player2.GetComponent<PlayerManager>().headRigPoint);
                            _playerMustache.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }

                    }
                    else if (itemsID[i].Contains("item_CowboyNeck") || itemsID[i].Contains("item_IndianNeckless") || itemsID[i].Contains("item_SoldierName")
                          || itemsID[i].Contains("item_StreamerNeckless") || itemsID[i].Contains("item_MexicanScarf"))
                    {
                        GameObject _playerItem = Instantiate(Resources.Load(itemsID[i] + "_" + heroForItem), _player2.GetComponent<PlayerManager>().spine4RigPoint.position, Quaternion.Euler(0, 90f, 0)) as GameObject;
                        _playerItem.transform.SetParent(_player2.GetComponent<PlayerManager>().spine4RigPoint);
                        if (heroForItem.Contains("Turtle"))
                        {
                            if (itemsID[i].Contains("item_StreamerNeckless"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0.044F, -0.006f, 0);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }

                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else
                            _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                    }
                    else if (itemsID[i].Contains("item_CowboyBelt") || itemsID[i].Contains("item_ImamBelt") || itemsID[i].Contains("item_IndianAxe")
                        || itemsID[i].Contains("item_MexicanBelt") || itemsID[i].Contains("item_PirateAxe") || itemsID[i].Contains("item_RowdyBelt")
                        || itemsID[i].Contains("item_ImamBelt") || itemsID[i].Contains("item_VikingAxe") || itemsID[i].Contains("item_WizardBelt"))
                    {
                        GameObject _playerItem = Instantiate(Resources.Load(itemsID[i] + "_" + heroForItem), _player2.GetComponent<PlayerManager>().spine1RigPoint.position, Quaternion.Euler(0, 90f, 0)) as GameObject;
                        _playerItem.transform.SetParent(_player2.GetComponent<PlayerManager>().spine1RigPoint);
                        if (heroForItem.Contains("Penguin"))
                        {
                            if (itemsID[i].Contains("item_RowdyBelt"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0F, 0.001F, -0.025f);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }
                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else if (heroForItem.Contains("Monkey"))
                        {
                            if (itemsID[i].Contains("item_RowdyBelt"))
                            {
                                _playerItem.transform.localPosition = new Vector3(0F, 0.011F, -0.007f);
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                            }
                            else
                                _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                        }
                        else
                            _playerItem.transform.localScale = new Vector3(0.07F, 0.07F, 0.07F);
                    }



                }
            }


        }


    }

    /// <summary>
    /// Destroys every child whose name contains "item" under the four rig points of both heroes.
    /// Spawned items match because their resource names start with item_ and instantiated clones
    /// keep that name. Other children stay unless their names also contain "item".
    /// </summary>
    private void ItemSpawnObjectDestroy(GameObject _player1, GameObject _player2)
    {
        foreach (Transform spawnObject in _player1.GetComponent<PlayerManager>().headRigPoint)
        {
            if (spawnObject.name.Contains("item"))
                Destroy(spawnObject.gameObject);
        }
        foreach (Transform spawnObject in _player1.GetComponent<PlayerManager>().JawRigPoint)
        {
            if (spawnObject.name.Contains("item"))
                Destroy(spawnObject.gameObject);
        }
        foreach (Transform spawnObject in _player1.GetComponent<PlayerManager>().spine4RigPoint)
        {
            if (spawnObject.name.Contains("item"))
                Destroy(spawnObject.gameObject);
        }
        foreach (Transform spawnObject in _player1.GetComponent<PlayerManager>().spine1RigPoint)
        {
            if (spawnObject.name.Contains("item"))
                Destroy(spawnObject.gameObject);
        }


        foreach (Transform spawnObject in _player2.GetComponent<PlayerManager>().headRigPoint)
        {
            if (spawnObject.name.Contains("item"))
                Destroy(spawnObject.gameObject);
        }
        foreach (Transform spawnObject in _player2.GetComponent<PlayerManager>().JawRigPoint)
        {
            if (spawnObject.name.Contains("item"))
                Destroy(spawnObject.gameObject);
        }
        foreach (Transform spawnObject in _player2.GetComponent<PlayerManager>().spine4RigPoint)
        {
            if (spawnObject.name.Contains("item"))
                Destroy(spawnObject.gameObject);
        }
        foreach (Transform spawnObject in _player2.GetComponent<PlayerManager>().spine1RigPoint)
        {
            if (spawnObject.name.Contains("item"))
                Destroy(spawnObject.gameObject);
        }
    }
    /// <summary>
    /// Shows or hides this hero's own spawned items with the same "item" name test. It touches no
    /// other hero, and rig points with no children are simply passed over.
    /// </summary>
    public void ItemSpawnObjectActiveSelect(bool _setActive)
    {
        foreach (Transform spawnObject in headRigPoint)
        {
            if (spawnObject.name.Contains("item"))
                spawnObject.gameObject.SetActive(_setActive);
        }
        foreach (Transform spawnObject in JawRigPoint)
        {
            if (spawnObject.name.Contains("item"))
                spawnObject.gameObject.SetActive(_setActive);
        }
        foreach (Transform spawnObject in spine4RigPoint)
        {
            if (spawnObject.name.Contains("item"))
                spawnObject.gameObject.SetActive(_setActive);

        }
        foreach (Transform spawnObject in spine1RigPoint)
        {
            if (spawnObject.name.Contains("item"))
                spawnObject.gameObject.SetActive(_setActive);
        }
    }

    /// <summary>
    /// Plays a named animation and its effect on this hero. It returns the length in seconds of the
    /// first cached clip whose name contains _animation. It returns 0 when both names are empty,
    /// when a special name is handled, or when no clip matches. The trigger fires only when the
    /// checks below allow it, but SelectFX runs for every matched clip.
    /// </summary>
    [PunRPC]
    public float RPCHeroAnimation(string _animation, string _skillUsed, string _FXName)
    {
        bool find = false;
        // Nothing to do when both names are empty.
        if (string.IsNullOrEmpty(_animation) && string.IsNullOrEmpty(_FXName)) return 0;
        // Two names bypass the animator. The first plays its effect with a fixed time of 10 s; the
        // second runs the shark sequence.
        if (_animation.Contains("PenguenKokmusBalik"))
        {

            SelectFX(_animation, "10", _skillUsed, _FXName);

            return 0;

        }
        else if (_animation.Contains("PenguenKopekbaligi"))
        {

            StartCoroutine(CreateSharkAnim());

            return 0;
        }
        // Without an Animator the method returns 0 and plays no effect.
        if (!string.IsNullOrEmpty(_animation) && playerAnimator)
        {

            // The first matching clip wins. Because the test is Contains, a short name such as
            // Damage can match a longer clip name.
            foreach (AnimationClip animation in animationClips)
            {
                if (animation.name.Contains(_animation))
                {
                    #region SpeedAnimTime

                    // Speed is reset to 1 for every matched animation, then set to 1.5 for
                    // Reloading and 2 for Damage.
                    playerAnimator.speed = 1;
                    if (_animation.Contains("Reloading")) playerAnimator.speed = 1.5f;
                    if (_animation.Contains("Damage"))
                        playerAnimator.speed = 2;

                    else if (_animation.Contains("Victory") || _animation.Contains("Death"))
                        playerAnimator.speed = 1f;

                    #endregion

                    // isExecute becomes true, tested top to bottom, when: the last trigger was
                    // ShootingStart and this is ShootingExit; the name contains ShootingStart,
                    // Meditation or DivineProtection; an exit follows its Stunned,
                    // DivineProtection or IdioticPrepare start; the name contains Stunned; or the
                    // last trigger or the current base-layer state is Idle. With Contains,
                    // DivineProtectionExit and StunnedExit also pass the broader DivineProtection
                    // and Stunned tests.
                    bool isExecute = false;


                    if (_tempAnimationName.Contains("ShootingStart") && _animation.Contains("ShootingExit"))
                    {
                        isExecute = true;
                    }
                    else if (_animation.Contains("ShootingStart") || _animation.Contains("Meditation") || _animation.Contains("DivineProtection"))
                    {
                        isExecute = true;
                    }
                    else if (_tempAnimationName.Contains("Stunned") && _animation.Contains("StunnedExit"))
                    {
                        isExecute = true;
                    }
                    else if (_tempAnimationName.Contains("DivineProtection") && _animation.Contains("DivineProtectionExit"))
                    {
                        isExecute = true;
                    }
                    else if (_tempAnimationName.Contains("IdioticPrepare") && _animation.Contains("IdioticPrepareExit"))
                    {
                        isExecute = true;
                    }
                    else if (_animation.Contains("Stunned"))
                    {

                        // While KusKendiniTopaKoyFLAG is set on PlayerSkills, the stun clears its
                        // stunned flag and sends KusKendiniTopaKoyDestroyCannonBullet to all
                        // clients, with 1 from the master and 0 from the other client.
                        isExecute = true;

                        //Ä°Ă§in aptali uygulanamasĂ˝n diye public a cevirdim.
                        if (this.gameObject.GetComponent<PlayerSkills>().KusKendiniTopaKoyFLAG)
                        {
                            this.gameObject.GetComponent<PlayerSkills>().KusKendiniTopaKoyIfWhenStunnedFLAG = false;
                            if (PhotonNetwork.isMasterClient)
                                photonView.RPC("KusKendiniTopaKoyDestroyCannonBullet", PhotonTargets.All, "1");
                            else
                                photonView.RPC("KusKendiniTopaKoyDestroyCannonBullet", PhotonTargets.All, "0");
                        }

                    }

                    else if (_tempAnimationName.Contains("Idle") || playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    {

                        isExecute = true;

                    }
                    // Overrides applied after the checks above. The same animation twice in a row
                    // is blocked unless it is Reloading, and Damage is blocked right after
                    // CheatingDeath. Example: last Damage, new Damage, animator in Idle; the Idle
                    // branch sets true, then this line clears it.
                    if (_tempAnimationName == _animation && !_animation.Contains("Reloading")) isExecute = false;
                    else if (_tempAnimationName.Contains("CheatingDeath") && _animation.Contains("Damage")) isExecute = false;


                    if (isExecute)
                    {

                        // The name is recorded only when the trigger fires, so later checks
                        // compare against what the animator actually received.
                        playerAnimator.SetTrigger(_animation);
                        _tempAnimationName = _animation;
                    }
                    find = true;

                    #region FX_WHEN_TRIGGER_SKILL
                    // The clip length is passed as text. FXPlayAnim parses it back and adds the
                    // effect's extra time.
                    SelectFX(_animation, animation.length.ToString(), _skillUsed, _FXName);

                    #endregion

                    return animation.length;

                }
            }
            // With no matching clip, an effect still plays with time 0 while either copy-skill
            // flag on PlayerSkills is set.
            if (!find)
            {
                if (this.gameObject.GetComponent<PlayerSkills>().MaymunThiefCopySkillFLAG || this.gameObject.GetComponent<PlayerSkills>().TurtleAnchientWisdomCopySkillFLAG)
                {
                    SelectFX(_animation, "0", _skillUsed, _FXName);
                }

            }
        }
        else
            return 0;

        return 0;
    }

    #region FXAnimation
    /// <summary>
    /// Starts FXPlayAnim only when _animName exactly equals one of the listed names; a switch
    /// compares whole strings, unlike the Contains tests elsewhere. Damage also needs a non-empty
    /// _skillUsed. Any other name plays nothing.
    /// </summary>
    private void SelectFX(string _animName, string _time, string _skillUsed, string _FXName)
    {
        switch (_animName)
        {
            case "Death":
                StartCoroutine(FXPlayAnim(_time, _FXName));

                break;
            case "Meditation":
                StartCoroutine(FXPlayAnim(_time, _FXName));

                break;
            case "Damage":
                if (!string.IsNullOrEmpty(_skillUsed))
                {
                    // Burda degisiklik yapildi, Scribe tarafindan uygulanan rule -> HurtDamage Sounds
                    StartCoroutine(FXPlayAnim(_time, _FXName));
                }
                break;
            case "DivineProtection":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
            case "PenguenKokmusBalik":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
            case "Stunned":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
            case "AvatarMode":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
            case "HitYourself":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
            case "CheatingDeath":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
            case "YummyBomb":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
            case "AnchientWisdom":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
            case "Idle":
                StartCoroutine(FXPlayAnim(_time, _FXName));
                break;
        }
    }
    /// <summary>
    /// Spawns effect _FXName from Resources, shifts it by per-effect offsets, waits the animation
    /// time plus a per-effect extra time, and destroys it. The first chain only sets offsets and
    /// _fxTime; the second decides where the object spawns. A frost missile stun also ends the stun
    /// after the wait.
    /// </summary>
    [PunRPC]
    IEnumerator FXPlayAnim(string _time, string _FXName)
    {
        // Offsets and extra time default to 0, so an effect not listed spawns at the hero's
        // position and lasts exactly _time seconds.
        float xPosFix = 0;
        float yPosFix = 0;
        float zPosFix = 0;
        float xRotFix = 0;
        float yRotFix = 0;
        float zRotFix = 0;
        float _fxTime = 0;
        GameObject _spawnObjFX = null;


        if (_FXName.Contains("anim_turtleMeditasyon_ShieldGreen"))
        {
            yPosFix = 5;
            _fxTime = 2;

        }
        else if (_FXName.Contains("anim_TurtleLittleTurtle_CartoonyPunchHeavy"))
        {
            xPosFix = 3;
            yPosFix = 5;
            zPosFix = -4;

        }

        else if (_FXName.Contains("anim_TurtleGeriTepme_SimplePortalGreen"))
        {
            xPosFix = 5;
            yPosFix = 10;
            xRotFix = -5;
            zRotFix = -46;
            _fxTime = 10;
        }

        else if (_FXName.Contains("anim_penguin_SwordSpinBlue"))
        {
            xRotFix = 180;
        }
        else if (_FXName.Contains("anim_TurtleAvatarMode_CartoonyBodySlam") || _FXName.Contains("anim_TurtleAvatarMode_Effect16"))
        {
            yPosFix = 1;
            _fxTime = 20;
        }
        else if (_FXName.Contains("anim_PenguenSpecialOps_Effect5"))
        {
            _fxTime = 60;
        }

        else if (_FXName.Contains("anim_MaymunGotcha_MagicSphereYellow") || _FXName.Contains("anim_MonkeyCheatingDeath_MagicEnchantYellow") || _FXName.Contains("anim_OrtakHeal_HealStream3"))
        {

            yPosFix = 5;
            if (_FXName.Contains("anim_OrtakHeal_HealStream3"))
                _fxTime = 4;
        }
        else if (_FXName.Contains("anim_PenguenKokmusBalik_MagicEnchantGreen") || _FXName.Contains("anim_KusKendiniTopaKoy_FeatherExplosion"))
        {
            xPosFix = 5;
            yPosFix = 5;
        }
        else if (_FXName.Contains("anim_block_ShieldBlue_SwordHitBlueCritical") || _FXName.Contains("anim_block_ShieldBlue"))
        {
            yPosFix = 5;
            _fxTime = 10;
        }
        else if (_FXName.Contains("anim_HealStream2_yumpBomb"))
        {
            _fxTime = 5;
        }
        else if (_FXName.Contains("anim_TurtleAnchientWisdom_BasicZoneGreen"))
        {
            yPosFix = (float)0.14;
            _fxTime = 7;

        }
        else if (_FXName.Contains("STUNSONRASI"))
        {
            // The STUNSONRASI marker spawns nothing; this only waits one frame.
            yield return null;
        }
        // These effects spawn at the head rig point with its rotation. The frost missile also
        // lasts 4.5 s beyond _time.
        if (_FXName.Contains("anim_penguin_SwordSpinBlue") || _FXName.Contains("anim_stun_FrostMissileBlue") || _FXName.Contains("anim_PenguenSnipe_StarExplosionBlue") || _FXName.Contains("anim_OrtakBlind_StarExplosionOrange"))
        {

            if (_FXName.Contains("anim_stun_FrostMissileBlue"))
                _fxTime = (float)4.5;
            _spawnObjFX = Instantiate(Resources.Load(_FXName), this.headRigPoint.position, headRigPoint.rotation) as GameObject;

        }
        else if (_FXName.Contains("anim_PenguenFrozenFish_PowerOrbStormElemental"))
        {

            // Placed 3 units above the head rig point, with its rotation.
            _spawnObjFX = Instantiate(Resources.Load(_FXName), new Vector3(this.headRigPoint.position.x, this.headRigPoint.position.y + 3, this.headRigPoint.position.z), headRigPoint.rotation) as GameObject;

        }

        else if (_FXName.Contains("anim_TurtleAvatarMode_Effect16"))
        {
            // Mesh effects are parented to a fixed child of this hero and bound to that mesh: the
            // third child's first child here, the second child's first child below. They depend on
            // the order of the hero's hierarchy.
            _spawnObjFX = Instantiate(Resources.Load(_FXName)) as GameObject;
            _spawnObjFX.transform.parent = this.gameObject.transform.GetChild(2).transform.GetChild(0).transform;
            _spawnObjFX.transform.localPosition = Vector3.zero;
            _spawnObjFX.transform.localRotation = new Quaternion();
            _spawnObjFX.GetComponent<PSMeshRendererUpdater>().UpdateMeshEffect(this.gameObject.transform.GetChild(2).transform.GetChild(0).gameObject);

        }
        else if (_FXName.Contains("anim_PenguenSpecialOps_Effect5"))
        {
            _spawnObjFX = Instantiate(Resources.Load(_FXName)) as GameObject;
            _spawnObjFX.transform.parent = this.gameObject.transform.GetChild(1).transform.GetChild(0).transform;
            _spawnObjFX.transform.localPosition = Vector3.zero;
            _spawnObjFX.transform.localRotation = new Quaternion();
            PSMeshRendererUpdater _meshFX = _spawnObjFX.GetComponent<PSMeshRendererUpdater>();
            _meshFX.UpdateMeshEffect(this.gameObject.transform.GetChild(1).transform.GetChild(0).gameObject);
            // The colour value is the ratio 4.6 / 7.2, about 0.639.
            _meshFX.UpdateColor((float)4.6 / (float)7.2);


        }
        else if (!string.IsNullOrEmpty(_FXName) && !_FXName.Contains("STUNSONRASI"))
            _spawnObjFX = Instantiate(Resources.Load(_FXName), this.transform.position, this.transform.rotation) as GameObject;

        // Offsets are mirrored by side. At negative x the x offset is added; at zero or positive x
        // it is subtracted and the z rotation offset is negated. Example: xPosFix 5 moves an
        // effect at x = -40 to -35 and one at x = 40 to 35, both toward the middle.
        if (_spawnObjFX)
        {
            if (_spawnObjFX.transform.position.x < 0)
            {

                _spawnObjFX.transform.position = new Vector3(_spawnObjFX.transform.position.x + xPosFix, _spawnObjFX.transform.position.y + yPosFix, _spawnObjFX.transform.position.z + zPosFix);
                _spawnObjFX.transform.rotation = Quaternion.Euler(_spawnObjFX.transform.eulerAngles.x + xRotFix, _spawnObjFX.transform.eulerAngles.y + yRotFix, _spawnObjFX.transform.eulerAngles.z + zRotFix);

            }
            else
            {
                _spawnObjFX.transform.position = new Vector3(_spawnObjFX.transform.position.x - xPosFix, _spawnObjFX.transform.position.y + yPosFix, _spawnObjFX.transform.position.z + zPosFix);
                _spawnObjFX.transform.rotation = Quaternion.Euler(_spawnObjFX.transform.eulerAngles.x + xRotFix, _spawnObjFX.transform.eulerAngles.y + yRotFix, _spawnObjFX.transform.eulerAngles.z - zRotFix);
            }
        }

        // An empty _time skips the wait and the effect is destroyed at once. Example: Meditation
        // with a clip length of 1.5 and anim_turtleMeditasyon_ShieldGreen waits 1.5 + 2 = 3.5 s.
        // float.Parse throws on text it cannot read.
        if (!string.IsNullOrEmpty(_time))
        {
            yield return new WaitForSeconds(float.Parse(_time) + _fxTime);
        }
        // After a frost missile stun, the owner sends StunnedExit to all clients. If PlayerSkills
        // flagged KusKendiniTopaKoy during the stun, that skill is restarted with its active state
        // and cooldown from playerInput.skillsDictionary.
        if (_FXName.Contains("anim_stun_FrostMissileBlue"))
        {
            if (this.photonView.isMine)
                this.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "StunnedExit", "", "STUNSONRASI");
            if (this.gameObject.GetComponent<PlayerSkills>().KusKendiniTopaKoyIfWhenStunnedFLAG)
            {

                this.gameObject.GetComponent<PlayerSkills>().KusKendiniTopaKoyIfWhenStunnedFLAG = false;
                StartCoroutine(this.gameObject.GetComponent<PlayerSkills>().KusKendiniTopaKoy(playerInput.skillsDictionary["KusKendiniTopaKoy"].IsActive, playerInput.skillsDictionary["KusKendiniTopaKoy"].coolDown));

            }
        }
        Destroy(_spawnObjFX);
    }
    /// <summary>
    /// RPC entry for the totem sequence; both arguments are numbers sent as text.
    /// </summary>
    [PunRPC]
    public void TotemAnimationObject(string _xPos, string _effectDuration)
    {
        StartCoroutine(TotemAnim(_xPos, _effectDuration));

    }
    /// <summary>
    /// Spawns the totem 2 units further from the centre than _xPos, sets its scale to 15 and plays
    /// TotemStart if the controller has that clip. It waits _effectDuratio seconds, plays TotemExit
    /// the same way, and destroys the totem 2 s later.
    /// </summary>
    IEnumerator TotemAnim(string _xPos, string _effectDuratio)
    {
        float _xpPos = float.Parse(_xPos);
        // Positive x moves right and anything else moves left. Example: 10 becomes 12, while -10
        // becomes -12 and 0 becomes -2.
        float tempXposFixer = _xpPos > 0 ? 2 : -2;


        GameObject animObject;

        animObject = Instantiate(Resources.Load("anim_Totem"), new Vector3(_xpPos + tempXposFixer, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

        AnimationClip[] animationClips = animObject.GetComponent<Animator>().runtimeAnimatorController.animationClips;

        Debug.Log($"*****************TotemAnimationObject:{animObject}");
        Debug.Log($"*****************TotemAnimationObject:{animObject.transform.position.x}");


        foreach (AnimationClip animationClip in animationClips)
        {
            if (animationClip.name.Contains("TotemStart"))
            {
                animObject.GetComponent<Animator>().SetTrigger("TotemStart");

            }
        }
        // The position is set again after scaling, with y and z at zero.
        animObject.transform.localScale = new Vector3(15, 15, 15);
        animObject.transform.position = new Vector3(_xpPos + tempXposFixer, 0, 0);

        yield return new WaitForSeconds(float.Parse(_effectDuratio));

        foreach (AnimationClip animationClip in animationClips)
        {
            if (animationClip.name.Contains("TotemExit"))
            {
                animObject.GetComponent<Animator>().SetTrigger("TotemExit");
            }
        }
        yield return new WaitForSeconds(2f);

        Destroy(animObject);


    }
    /// <summary>
    /// Shark sequence at a fixed scene point. The wait lasts the SharkStart clip length minus 0.3
    /// s, or 1.7 s if the controller has no such clip. Then sound 28 is requested on all clients,
    /// buffered, and the object is destroyed.
    /// </summary>
    IEnumerator CreateSharkAnim()
    {
        float _animClipTime = 2;
        GameObject _animationSharkObject;

        _animationSharkObject = Instantiate(Resources.Load("anim_Shark"), new Vector3(0, -0.6f, -16.7f), this.transform.rotation) as GameObject;
        foreach (AnimationClip _animationClip in _animationSharkObject.GetComponent<Animator>().runtimeAnimatorController.animationClips)
        {
            if (_animationClip.name.Contains("SharkStart"))
            {
                _animationSharkObject.GetComponent<Animator>().SetTrigger("SharkStart");
                _animClipTime = _animationClip.length;
            }
        }
        yield return new WaitForSeconds(_animClipTime - 0.3f);
        GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "28");
        Destroy(_animationSharkObject);

    }

    /// <summary>
    /// Waits _time seconds, then shows or hides the mesh on this hero's first child's first child.
    /// </summary>
    IEnumerator OstrichKendiniTopaKoy(bool _isActive, float _time)
    {
        Debug.Log($"***********************myHeroFind:OstrichKendiniTopaKoy:{_isActive}");

        yield return new WaitForSeconds(_time);
        this.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = _isActive;
    }
    #endregion


    /// <summary>
    /// RPC entry for the shot animation and the ammo refresh that follows it.
    /// </summary>
    [PunRPC]
    public void BulletCreate(string bulletName, string result, string justAmmoChechActive)
    {
        StartCoroutine(BulletAnim(bulletName, result, justAmmoChechActive));
    }
    /// <summary>
    /// RPC entry for the extra-ammo burst. _number 1 plays it on the left side; anything else plays
    /// it on the right.
    /// </summary>
    [PunRPC]
    public void ExtraAmmoAnimation(string _bulletName, string _number)
    {
        StartCoroutine(CreateAddAmmoSkillAanimation(_bulletName, _number));
    }
    /// <summary>
    /// Spawns FX_ plus _bulletName in bursts at half scale. Integer Random.Range excludes the
    /// maximum, so there are 4 or 5 bursts of 2 or 3 objects, 0.3 s apart. Example: 5 bursts of 3
    /// spawn 15 objects over 1.5 s.
    /// </summary>
    private IEnumerator CreateAddAmmoSkillAanimation(string _bulletName, string _number)
    {
        int _playCount = UnityEngine.Random.Range(4, 6);
        if (_number == "1")
        {
            int _rand;
            for (int i = 0; i < _playCount; i++)
            {
                _rand = UnityEngine.Random.Range(2, 4);
                for (int j = 0; j < _rand; j++)
                {
                    GameObject _ammoObj;

                    // Left side at negative x. y is 13 or 14, z is 7, and the Y rotation is 30 to
                    // 49 degrees.
                    _ammoObj = Instantiate(Resources.Load("FX_" + _bulletName), new Vector3(UnityEngine.Random.Range(-43, -48), UnityEngine.Random.Range(13, 15), 7), Quaternion.Euler(0, UnityEngine.Random.Range(30, 50), 0)) as GameObject;
                    _ammoObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);


                }

                yield return new WaitForSeconds(0.3f);

            }
        }
        else
        {
            int _rand;
            for (int i = 0; i < _playCount; i++)
            {
                _rand = UnityEngine.Random.Range(2, 4);
                for (int j = 0; j < _rand; j++)
                {
                    GameObject _ammoObj;

                    // Right side at positive x, otherwise the same as the left side.
                    _ammoObj = Instantiate(Resources.Load("FX_" + _bulletName), new Vector3(UnityEngine.Random.Range(43, 48), UnityEngine.Random.Range(13, 15), 7), Quaternion.Euler(0, UnityEngine.Random.Range(30, 50), 0)) as GameObject;
                    _ammoObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);


                }

                yield return new WaitForSeconds(0.3f);

            }
        }

    }

    /// <summary>
    /// When justAmmoChechActive is 0, shows a short networked shot animation. In every case it then
    /// refreshes the ammo packs locally and on the other client. With result 1, player 1 fired and
    /// the hero comes from this client's saved selectedHeroForBattle. Otherwise player 2's hero is
    /// read from its object name.
    /// </summary>
    IEnumerator BulletAnim(string bulletName, string result, string justAmmoChechActive)
    {
        GameObject _obj;
        GameObject _player1;
        GameObject _player2;
        _player1 = GameObject.FindWithTag("Player1");
        _player2 = GameObject.FindWithTag("Player2");

        if (justAmmoChechActive == "0")
        {
            if (result == "1")
            {


                // Turtle's shot plays at the fixed point (0, 0, -7) facing 90 degrees for 0.2 s;
                // player 2's Turtle uses 270.
                if (PlayerPrefs.GetString("selectedHeroForBattle") == "hero_Turtle")
                {

                    _obj = PhotonNetwork.InstantiateSceneObject(bulletName + "_anim", new Vector3(0, 0, -7), Quaternion.Euler(0, 90f, 0), 0, null);
                    yield return new WaitForSeconds(0.2f);
                    PhotonNetwork.Destroy(_obj);

                    _obj = null;

                }
                else if (PlayerPrefs.GetString("selectedHeroForBattle").Contains("hero_Ostrich"))
                {
                    // Ostrich: 1.5 units below the wrist and parented to it, so it follows the
                    // hand for 0.4 s before it is destroyed.
                    _obj = PhotonNetwork.InstantiateSceneObject(bulletName + "_anim", new Vector3(_player1.GetComponent<PlayerManager>().LWristJnt1RigPoint.position.x, _player1.GetComponent<PlayerManager>().LWristJnt1RigPoint.position.y - 1.5f, _player1.GetComponent<PlayerManager>().LWristJnt1RigPoint.position.z), _player1.GetComponent<PlayerManager>().LWristJnt1RigPoint.rotation, 0, null);
                    _obj.transform.parent = _player1.GetComponent<PlayerManager>().LWristJnt1RigPoint;
                    yield return new WaitForSeconds(0.4f);
                    PhotonNetwork.Destroy(_obj);

                    _obj = null;
                }
                else
                {
                    // Other heroes: at the wrist, parented to it, for 0.4 s.
                    _obj = PhotonNetwork.InstantiateSceneObject(bulletName + "_anim", _player1.GetComponent<PlayerManager>().LWristJnt1RigPoint.position, _player1.GetComponent<PlayerManager>().LWristJnt1RigPoint.rotation, 0, null);
                    _obj.transform.parent = _player1.GetComponent<PlayerManager>().LWristJnt1RigPoint;
                    yield return new WaitForSeconds(0.4f);
                    PhotonNetwork.Destroy(_obj);

                    _obj = null;
                }
            }
            else
            {
                // Player 2's hero is detected from the hero_ name inside its object name.
                if (_player2.name.Contains("hero_Turtle"))
                {
                    _obj = PhotonNetwork.InstantiateSceneObject(bulletName + "_anim", new Vector3(0, 0, -7), Quaternion.Euler(0, 270f, 0), 0, null);
                    yield return new WaitForSeconds(0.2f);
                    PhotonNetwork.Destroy(_obj);

                    _obj = null;
                }
                else
                {
                    if (_player2.name.Contains("hero_Ostrich"))
                    {
                        _obj = PhotonNetwork.InstantiateSceneObject(bulletName + "_anim", new Vector3(_player2.GetComponent<PlayerManager>().LWristJnt1RigPoint.position.x, _player2.GetComponent<PlayerManager>().LWristJnt1RigPoint.position.y - 1.5f, _player2.GetComponent<PlayerManager>().LWristJnt1RigPoint.position.z), _player2.GetComponent<PlayerManager>().LWristJnt1RigPoint.rotation, 0, null);
                        _obj.transform.parent = _player2.GetComponent<PlayerManager>().LWristJnt1RigPoint;
                        yield return new WaitForSeconds(0.4f);
                        PhotonNetwork.Destroy(_obj);

                        _obj = null;
                    }
                    else
                    {
                        _obj = PhotonNetwork.InstantiateSceneObject(bulletName + "_anim", _player2.GetComponent<PlayerManager>().LWristJnt1RigPoint.position, _player2.GetComponent<PlayerManager>().LWristJnt1RigPoint.rotation, 0, null);
                        _obj.transform.parent = _player2.GetComponent<PlayerManager>().LWristJnt1RigPoint;
                        yield return new WaitForSeconds(0.4f);
                        PhotonNetwork.Destroy(_obj);

                        _obj = null;
                    }
                }
            }
        }

        // After a short wait, this client redraws both packs and sends AmmoCheck, buffered, to the
        // other player's view on the other clients.
        yield return new WaitForSeconds(0.01f);
        if (PhotonNetwork.isMasterClient)
        {
            AmmoCheck();
            GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>().photonView.RPC("AmmoCheck", PhotonTargets.OthersBuffered);
        }
        else
        {
            AmmoCheck();
            GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerManager>().photonView.RPC("AmmoCheck", PhotonTargets.OthersBuffered);
        }
    }
    /// <summary>
    /// Redraws both ammo packs from the current ammo. Ammo is always player 1's pack at x = -45 and
    /// Ammo2 is player 2's pack at x = 45. Each pack gets a texture tier from its share of the
    /// starting ammo, plus a per-hero scale and height. Any exception is caught and logged, for
    /// example when a pack clone is missing.
    /// </summary>
    [PunRPC]
    private void AmmoCheck()
    {
        try
        {
            // Lazy lookup by clone name; Ammo1 and Ammo2 were spawned in Awake by the owner.
            if (!Ammo)
            {
                Ammo = GameObject.Find("Ammo1(Clone)");
            }
            if (!Ammo2)
            {
                Ammo2 = GameObject.Find("Ammo2(Clone)");
            }
            // Both packs are shown first; an empty pack is hidden again below.
            Ammo.SetActive(true);
            Ammo2.SetActive(true);
            // Horizontal distance of each pack from x = 0.
            float _setPoint = 45;
            string _packFunctionName1 = null;
            string _packFunctionName2 = null;

            // The own hero comes from the saved selection. An unknown value leaves the prefix
            // null, and null plus a digit is just the digit, so any texture whose name contains
            // that digit can match.
            switch (PlayerPrefs.GetString("selectedHeroForBattle"))
            {
                case "hero_Monkey":
                    _packFunctionName1 = "Ammo_Monkey";



                    break;
                case "hero_Ostrich":
                    _packFunctionName1 = "Ammo_Ostrich";

                    break;
                case "hero_Penguin":
                    _packFunctionName1 = "Ammo_Penguin";

                    break;
                case "hero_Turtle":
                    _packFunctionName1 = "Ammo_Turtle";

                    break;
                default:
                    break;
            }


            // Master: the own pack is Ammo (player 1), and the opponent's hero is read from the
            // Player2 object.
            if (PhotonNetwork.isMasterClient)
            {
                GameObject _p2Control;
                _p2Control = GameObject.FindGameObjectWithTag("Player2");
                if (_p2Control.name.Contains("Monkey"))
                {
                    _packFunctionName2 = "Ammo_Monkey";


                }
                else if (_p2Control.name.Contains("Ostrich"))
                {
                    _packFunctionName2 = "Ammo_Ostrich";


                }
                else if (_p2Control.name.Contains("Penguin"))
                {
                    _packFunctionName2 = "Ammo_Penguin";


                }
                else if (_p2Control.name.Contains("Turtle"))
                {
                    _packFunctionName2 = "Ammo_Turtle";



                }
                // Tiers against the starting ammo: above 60% uses texture tier 1, strictly between
                // 30% and 60% tier 2, above 0 and below 30% tier 3, and 0 or less hides the pack.
                // A value exactly at 60% or 30% matches no branch and the pack keeps its last
                // look. Example with a start of 20: 13 gives tier 1, 12 leaves it unchanged, 7
                // gives tier 2, 3 gives tier 3, and 0 hides it.
                if (GameManager.Instance.player1.ammo > AmmoCountMaster * 0.6)
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        // Texture names are a hero prefix plus the tier digit, such as
                        // Ammo_Penguin1. Every matching texture is applied in turn, so the last
                        // match in the array stays.
                        if (AmmoPack[i].name.Contains(_packFunctionName1 + "1"))
                        {
                            Ammo.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            // The scale is rewritten only when AmmoScaleControl finds that the
                            // rounded-up height differs from the given integer. An x scale of 0
                            // keeps the pack flat.
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo, 8))
                            {
                                Ammo.transform.localScale = new Vector3(0, 8.4f, 13f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich") && AmmoScaleControl(Ammo, 9))
                            {
                                Ammo.transform.localScale = new Vector3(0, 9.3f, 13f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin") && AmmoScaleControl(Ammo, 10))
                            {
                                Ammo.transform.localScale = new Vector3(0, 10f, 14f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo, 10))
                                    Ammo.transform.localScale = new Vector3(0, 10f, 14f);
                            }

                            // Height per hero for tier 1; the left pack sits at -45.
                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 4.26f, Ammo.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 4.77f, Ammo.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 5f, Ammo.transform.position.z);
                            }
                            else
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3.5f, Ammo.transform.position.z);
                            }
                        }

                    }
                }
                else if ((GameManager.Instance.player1.ammo < AmmoCountMaster * 0.6) && (GameManager.Instance.player1.ammo > AmmoCountMaster * 0.3))
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName1 + "2"))
                        {
                            Ammo.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];

                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo, 6))
                            {
                                Ammo.transform.localScale = new Vector3(0, 6.8f, 12.2f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin") && AmmoScaleControl(Ammo, 10))
                            {
                                Ammo.transform.localScale = new Vector3(0, 10f, 14);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich") && AmmoScaleControl(Ammo, 7))
                            {
                                Ammo.transform.localScale = new Vector3(0, 7.3f, 11);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo, 8))
                                    Ammo.transform.localScale = new Vector3(0, 8f, 12);
                            }

                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3.41f, Ammo.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 4, Ammo.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3.72f, Ammo.transform.position.z);
                            }
                            else
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 4f, Ammo.transform.position.z);
                            }
                        }
                    }
                }
                else if (GameManager.Instance.player1.ammo < AmmoCountMaster * 0.3 && GameManager.Instance.player1.ammo > 0)
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName1 + "3"))
                        {
                            Ammo.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo, 6))
                            {
                                Ammo.transform.localScale = new Vector3(0, 6.5f, 11.1f);
                            }

                            if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                if (AmmoScaleControl(Ammo, 5))
                                    Ammo.transform.localScale = new Vector3(0, 5.28f, 8.8f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo, 6))
                                    Ammo.transform.localScale = new Vector3(0, 6f, 10f);
                            }

                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3.27f, Ammo.transform.position.z);
                            }
                            if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 2.62f, Ammo.transform.position.z);
                            }
                            else
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3f, Ammo.transform.position.z);

                            }
                        }
                    }
                }
                else if (GameManager.Instance.player1.ammo <= 0)
                {

                    Ammo.SetActive(false);

                }
                // Player 2's pack on the right at +45, textured from the opponent's prefix with
                // the same tier rules.
                if (GameManager.Instance.player2.ammo > AmmoCountClient * 0.6)
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName2 + "1"))
                        {
                            Ammo2.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo2, 8))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 8.4f, 13f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich") && AmmoScaleControl(Ammo2, 9))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 9.3f, 13f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin") && AmmoScaleControl(Ammo2, 10))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 10f, 14f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo2, 10))
                                    Ammo2.transform.localScale = new Vector3(0, 10f, 14f);
                            }

                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 4.26f, Ammo2.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 4.77f, Ammo2.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 5f, Ammo2.transform.position.z);
                            }
                            else
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3.5f, Ammo2.transform.position.z);
                            }
                        }

                    }
                }
                else if ((GameManager.Instance.player2.ammo < AmmoCountClient * 0.6) && (GameManager.Instance.player2.ammo > AmmoCountClient * 0.3))
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName2 + "2"))
                        {
                            Ammo2.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo2, 6))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 6.8f, 12.2f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin") && AmmoScaleControl(Ammo2, 10))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 10f, 14f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich") && AmmoScaleControl(Ammo2, 7))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 7.3f, 11f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo2, 8))
                                    Ammo2.transform.localScale = new Vector3(0, 8f, 12f);
                            }
                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3.41f, Ammo2.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 4, Ammo2.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3.72f, Ammo2.transform.position.z);
                            }
                            else
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 4f, Ammo2.transform.position.z);
                            }
                        }
                    }
                }
                else if (GameManager.Instance.player2.ammo < AmmoCountClient * 0.3 && GameManager.Instance.player2.ammo > 0)
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName2 + "3"))
                        {
                            Ammo2.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo2, 6))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 6.5f, 11.1f);
                            }


                            if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                if (AmmoScaleControl(Ammo2, 5))
                                    Ammo2.transform.localScale = new Vector3(0, 5.28f, 8.8f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo2, 6))
                                    Ammo2.transform.localScale = new Vector3(0, 6f, 10f);
                            }


                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3.27f, Ammo2.transform.position.z);
                            }
                            if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 2.62f, Ammo2.transform.position.z);
                            }
                            else
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3f, Ammo2.transform.position.z);

                            }
                        }
                    }
                }
                else if (GameManager.Instance.player2.ammo <= 0)
                {

                    Ammo2.SetActive(false);
                    
                }
            }
            else
            {
                // Other client: the own pack is Ammo2 (player 2) with the saved hero, and the
                // opponent's pack is Ammo with player 1's object name. The thresholds again use
                // AmmoCountClient for player 2 and AmmoCountMaster for player 1.
                GameObject _p1Control;
                _p1Control = GameObject.FindGameObjectWithTag("Player1");
                if (_p1Control.name.Contains("Monkey"))
                {
                    _packFunctionName2 = "Ammo_Monkey";

                }
                else if (_p1Control.name.Contains("Ostrich"))
                {
                    _packFunctionName2 = "Ammo_Ostrich";

                }
                else if (_p1Control.name.Contains("Penguin"))
                {
                    _packFunctionName2 = "Ammo_Penguin";

                }
                else if (_p1Control.name.Contains("Turtle"))
                {
                    _packFunctionName2 = "Ammo_Turtle";

                }

                if (GameManager.Instance.player2.ammo > AmmoCountClient * 0.6)
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName1 + "1"))
                        {
                            Ammo2.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo2, 8))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 8.4f, 13f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich") && AmmoScaleControl(Ammo2, 9))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 9.3f, 13f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin") && AmmoScaleControl(Ammo2, 10))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 10f, 14f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo2, 10))
                                    Ammo2.transform.localScale = new Vector3(0, 10f, 14f);
                            }

                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 4.26f, Ammo2.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 4.77f, Ammo2.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 5f, Ammo2.transform.position.z);
                            }
                            else
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3.5f, Ammo2.transform.position.z);
                            }
                        }

                    }
                }
                else if ((GameManager.Instance.player2.ammo < AmmoCountClient * 0.6) && (GameManager.Instance.player2.ammo > AmmoCountClient * 0.3))
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName1 + "2"))
                        {
                            Ammo2.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo2, 6))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 6.8f, 12.2f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin") && AmmoScaleControl(Ammo2, 10))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 10f, 14f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich") && AmmoScaleControl(Ammo2, 7))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 7.3f, 11f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo2, 8))
                                    Ammo2.transform.localScale = new Vector3(0, 8f, 12f);
                            }
                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3.41f, Ammo2.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 4, Ammo2.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3.72f, Ammo2.transform.position.z);
                            }
                            else
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 4f, Ammo2.transform.position.z);
                            }
                        }
                    }
                }
                else if (GameManager.Instance.player2.ammo < AmmoCountClient * 0.3 && GameManager.Instance.player2.ammo > 0)
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName1 + "3"))
                        {
                            Ammo2.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo2, 6))
                            {
                                Ammo2.transform.localScale = new Vector3(0, 6.5f, 11.1f);
                            }

                            if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                if (AmmoScaleControl(Ammo2, 5))
                                    Ammo2.transform.localScale = new Vector3(0, 5.28f, 8.8f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo2, 6))
                                    Ammo2.transform.localScale = new Vector3(0, 6f, 10f);
                            }


                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3.27f, Ammo2.transform.position.z);
                            }
                            if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 2.62f, Ammo2.transform.position.z);
                            }
                            else
                            {
                                Ammo2.transform.position = new Vector3(_setPoint, 3f, Ammo2.transform.position.z);

                            }
                        }
                    }
                }
                else if (GameManager.Instance.player2.ammo <= 0)
                {

                    Ammo2.SetActive(false);
                    
                }
                if (GameManager.Instance.player1.ammo > AmmoCountMaster * 0.6)
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName2 + "1"))
                        {
                            Ammo.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo, 8))
                            {
                                Ammo.transform.localScale = new Vector3(0, 8.4f, 13f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich") && AmmoScaleControl(Ammo, 9))
                            {
                                Ammo.transform.localScale = new Vector3(0, 9.3f, 13f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin") && AmmoScaleControl(Ammo, 10))
                            {
                                Ammo.transform.localScale = new Vector3(0, 10f, 14f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo, 10))
                                    Ammo.transform.localScale = new Vector3(0, 10f, 14f);
                            }

                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 4.26f, Ammo.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 4.77f, Ammo.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 5f, Ammo.transform.position.z);
                            }
                            else
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3.5f, Ammo.transform.position.z);
                            }
                        }

                    }
                }
                else if ((GameManager.Instance.player1.ammo < AmmoCountMaster * 0.6) && (GameManager.Instance.player1.ammo > AmmoCountMaster * 0.3))
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName2 + "2"))
                        {
                            Ammo.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo, 6))
                            {
                                Ammo.transform.localScale = new Vector3(0, 6.8f, 12.2f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin") && AmmoScaleControl(Ammo, 10))
                            {
                                Ammo.transform.localScale = new Vector3(0, 10f, 14f);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich") && AmmoScaleControl(Ammo, 7))
                            {
                                Ammo.transform.localScale = new Vector3(0, 7.3f, 11f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo, 8))
                                    Ammo.transform.localScale = new Vector3(0, 8f, 12f);
                            }

                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3.41f, Ammo.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Penguin"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 4, Ammo.transform.position.z);
                            }
                            else if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3.72f, Ammo.transform.position.z);
                            }
                            else
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 4f, Ammo.transform.position.z);
                            }
                        }
                    }
                }
                else if (GameManager.Instance.player1.ammo < AmmoCountMaster * 0.3 && GameManager.Instance.player1.ammo > 0)
                {
                    for (int i = 0; i < AmmoPack.Length; i++)
                    {
                        if (AmmoPack[i].name.Contains(_packFunctionName2 + "3"))
                        {
                            Ammo.GetComponent<Renderer>().material.mainTexture = AmmoPack[i];
                            if (_packFunctionName1.Contains("Ammo_Turtle") && AmmoScaleControl(Ammo, 6))
                            {
                                Ammo.transform.localScale = new Vector3(0, 6.5f, 11.1f);
                            }

                            if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                if (AmmoScaleControl(Ammo, 5))
                                    Ammo.transform.localScale = new Vector3(0, 5.28f, 8.8f);
                            }
                            else
                            {
                                if (AmmoScaleControl(Ammo, 6))
                                    Ammo.transform.localScale = new Vector3(0, 6f, 10f);
                            }


                            if (_packFunctionName1.Contains("Ammo_Turtle"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3.27f, Ammo.transform.position.z);
                            }
                            if (_packFunctionName1.Contains("Ammo_Ostrich"))
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 2.62f, Ammo.transform.position.z);
                            }
                            else
                            {
                                Ammo.transform.position = new Vector3(-_setPoint, 3f, Ammo.transform.position.z);

                            }
                        }
                    }
                }
                else if (GameManager.Instance.player1.ammo <= 0)
                {

                    Ammo.SetActive(false);
                }
            }
        }
        catch (Exception ex)
        {
            // Catches errors such as a missing pack object or hero tag. Steps after the failing
            // one are not run.
            Debug.Log("AmmoCheck ERR:" + ex);
        }


    }
    /// <summary>
    /// Returns true when the pack's local y scale, rounded up, differs from scaleY. Example: y = 10
    /// with scaleY 10 gives false and the scale is left alone. y = 9.3 with scaleY 9 rounds to 10
    /// and gives true, so that pack is rescaled on every call.
    /// </summary>
    bool AmmoScaleControl(GameObject _ammo, int scaleY)
    {
        if (Mathf.Ceil(_ammo.transform.localScale.y) != scaleY)
        {
            return true;
        }
        else return false;
    }

    #region RPCAnimCalls
    /// <summary>
    /// RPC entry. _time must be an integer string, because int.Parse throws on anything else, such
    /// as 2.5.
    /// </summary>
    [PunRPC]
    public void StartSkillButtonAnim(string _skillName, string _time, string whoIs)
    {
        Debug.Log("***_skillName:" + _skillName + "***_time:" + _time + "***whoIs:" + whoIs);
        StartCoroutine(SkillButtonAnimation(_skillName, int.Parse(_time), whoIs));
    }

    #endregion
    #region SkillCardTimeAnimation

    /// <summary>
    /// Cooldown display for one skill card in Skill{whoIs}Container. It acts only when the card's
    /// fill image is exactly 1, so a call during a running cooldown does nothing. It disables the
    /// button, shows its overlay, fills in whole-second steps, then restores fill 1 and
    /// interactability. Example: _time 4 shows 0, 0.25, 0.5 and 0.75 one second apart, then 1 after
    /// 4 s.
    /// </summary>
    public IEnumerator SkillButtonAnimation(string _skillName, int _time, string whoIs)
    {
        Debug.Log($"*******SkillButtonAnimation:{_skillName} ->time:{_time}");
        GameObject skillScrollContainer;

        skillScrollContainer = GameObject.Find($"Skill{whoIs}Container");
        GameObject usedSkill = null;
        // The last child whose name contains _skillName wins. With no match, usedSkill stays null
        // and the next access throws.
        foreach (Transform item in skillScrollContainer.transform)
        {
            if (item.gameObject.name.Contains(_skillName))
                usedSkill = item.gameObject;


        }

        Debug.Log("*************************************2_skillName:" + _skillName);

        // The fill image sits at a fixed child path inside the card, and the overlay is child 2 of
        // the same parent as the fill's container.
        if (usedSkill.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount == 1)
        {
            Debug.Log("*************************************_skillName:" + _skillName);
            usedSkill.GetComponent<Button>().interactable = false;
            usedSkill.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(true);
            usedSkill.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
            for (int i = 0; i < _time; i++)
            {
                usedSkill.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = (float)i / _time;
                yield return new WaitForSeconds(1);
            }
            // While a skill is active the overlay stays on; DeactiveSkillCardWhenSKILLACTIVE
            // handles the other cards' overlays.
            if (!this.gameObject.GetComponent<PlayerSkills>().SKILLACTIVE)
                usedSkill.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);


            usedSkill.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
            usedSkill.GetComponent<Button>().interactable = true;


        }


    }



    #endregion

    #region Button_Toggle_Verticle_Anim

    /// <summary>
    /// RPC entry for shaking a skill card.
    /// </summary>
    [PunRPC]
    public void StartSkillButtonShakeAnim(string _skillName, string _whoIs)
    {
        StartCoroutine(StartSkillButtonShakeAnimation(_skillName, _whoIs));
    }
    /// <summary>
    /// Shakes every child of Skill{_whoIs}Container whose name contains _skillName and that has an
    /// AnimationForUI, then yields once.
    /// </summary>
    public IEnumerator StartSkillButtonShakeAnimation(string _skillName, string _whoIs)
    {
        GameObject skillScrollContainer;

        skillScrollContainer = GameObject.Find($"Skill{_whoIs}Container");
        foreach (Transform item in skillScrollContainer.transform)
        {
            if (item.gameObject.name.Contains(_skillName) && item.gameObject.GetComponent<AnimationForUI>())
                item.gameObject.GetComponent<AnimationForUI>().Shake();

        }

        yield return new WaitForSeconds(0.0001f);
    }

    #endregion

    #region Skill_Card_Verticle_Anim
    /// <summary>
    /// Shows or hides the overlay on the other usable cards in this client's own container: Skill1
    /// on the master, Skill2 otherwise. Cards named like the active skill, Space placeholders and
    /// non-interactable cards, such as those cooling down in SkillButtonAnimation, are skipped. A
    /// child without a Button that is not a Space entry makes the interactable test throw.
    /// </summary>
    public void DeactiveSkillCardWhenSKILLACTIVE(string _ActiveSkillName, bool _isOpen)
    {
        GameObject skillScrollContainer = null;
        if (PhotonNetwork.isMasterClient)
        {
            skillScrollContainer = GameObject.Find($"Skill1Container");
        }
        else
        {
            skillScrollContainer = GameObject.Find($"Skill2Container");
        }
        foreach (Transform item in skillScrollContainer.transform)
        {
            if (!item.gameObject.name.Contains(_ActiveSkillName) && !item.gameObject.name.Contains("Space") && item.gameObject.GetComponent<Button>().interactable)
            {
                item.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(_isOpen);
            }

        }
    }
    #endregion

    #region Skill_Info_Card_Horizontal_Anim

    /// <summary>
    /// RPC entry for the floating skill message.
    /// </summary>
    [PunRPC]
    public void SkillInfoTextAnim(string _textMessage, string _whoIs)
    {
        StartCoroutine(SkillInfoTextAnimation(_textMessage, _whoIs));
    }
    /// <summary>
    /// Shows _textMessage on Skill{_whoIs}InfoAnimationText at full opacity and runs the optional
    /// punch, waiting its time. It then raises the text 5 units per step for 40 steps 0.02 s apart,
    /// fades it in 10 steps of 0.1 alpha, and returns it to its start position. Example: without a
    /// punch, the sequence takes about 50 steps × 0.02 s = 1 s.
    /// </summary>
    public IEnumerator SkillInfoTextAnimation(string _textMessage, string _whoIs)
    {
        GameObject skillScrollContainer;

        skillScrollContainer = GameObject.Find($"Skill{_whoIs}InfoAnimationText");
        Vector3 _firtPos = skillScrollContainer.transform.position;
        Color _textColor = skillScrollContainer.GetComponent<UnityEngine.UI.Text>().color;
        _textColor.a = 1;
        skillScrollContainer.GetComponent<UnityEngine.UI.Text>().color = _textColor;
        skillScrollContainer.GetComponent<UnityEngine.UI.Text>().text = _textMessage;
        if (skillScrollContainer.GetComponent<AnimationPunchForUI>())
        {
            skillScrollContainer.GetComponent<AnimationPunchForUI>().PunchStart();
            yield return new WaitForSeconds(skillScrollContainer.GetComponent<AnimationPunchForUI>().time);
        }
        for (int i = 0; i < 40; i++)
        {
            // x and z stay pinned to the start, so only y moves, 200 units in total.
            skillScrollContainer.transform.position = new Vector3(_firtPos.x, skillScrollContainer.transform.position.y + 5, _firtPos.z);
            yield return new WaitForSeconds(0.02f);



        }
        for (int i = 0; i < 10; i++)
        {
            _textColor.a -= 0.1f;

            skillScrollContainer.GetComponent<UnityEngine.UI.Text>().color = _textColor;
            yield return new WaitForSeconds(0.02f);



        }
        // Putting the text back lets the next call start from the same place.
        skillScrollContainer.transform.position = _firtPos;

    }


    #endregion

    #region Skill_Bullet_Info_Card_Horizontal_Anim

    /// <summary>
    /// RPC entry for the floating bullet message.
    /// </summary>
    [PunRPC]
    public void SkillBulletInfoTextAnim(string _textMessage, string _whoIs)
    {
        StartCoroutine(SkillBulletInfoTextAnimation(_textMessage, _whoIs));
    }
    /// <summary>
    /// Same rise-and-fade as the skill message, but it also fades the child image. Text and image
    /// start white, and a message containing '-', such as -3, turns the text red.
    /// </summary>
    public IEnumerator SkillBulletInfoTextAnimation(string _textMessage, string _whoIs)
    {
        GameObject skillScrollContainer;

        skillScrollContainer = GameObject.Find($"Skill{_whoIs}BulletInfoAnimationText");
        Vector3 _firtPos = skillScrollContainer.transform.position;

        skillScrollContainer.GetComponent<UnityEngine.UI.Text>().color = Color.white;
        skillScrollContainer.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Color.white;

        if (_textMessage.Contains("-"))
            skillScrollContainer.GetComponent<UnityEngine.UI.Text>().color = Color.red;

        Color _textColor = skillScrollContainer.GetComponent<UnityEngine.UI.Text>().color;
        _textColor.a = 1;
        skillScrollContainer.GetComponent<UnityEngine.UI.Text>().color = _textColor;

        Color _textColor2 = skillScrollContainer.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color;
        _textColor2.a = 1;
        skillScrollContainer.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = _textColor2;

        skillScrollContainer.GetComponent<UnityEngine.UI.Text>().text = _textMessage;
        if (skillScrollContainer.GetComponent<AnimationPunchForUI>())
        {
            skillScrollContainer.GetComponent<AnimationPunchForUI>().PunchStart();
            yield return new WaitForSeconds(skillScrollContainer.GetComponent<AnimationPunchForUI>().time);
        }
        for (int i = 0; i < 40; i++)
        {
            skillScrollContainer.transform.position = new Vector3(_firtPos.x, skillScrollContainer.transform.position.y + 5, _firtPos.z);
            yield return new WaitForSeconds(0.02f);



        }
        for (int i = 0; i < 10; i++)
        {
            _textColor.a -= 0.1f;
            _textColor2.a -= 0.1f;
            skillScrollContainer.GetComponent<UnityEngine.UI.Text>().color = _textColor;
            skillScrollContainer.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = _textColor2;

            yield return new WaitForSeconds(0.02f);



        }
        skillScrollContainer.transform.position = _firtPos;

    }



    #endregion



    #region StunnedFromTypeAnimation
    /// <summary>
    /// RPC entry that forwards to PlayerSkills on this hero.
    /// </summary>
    [PunRPC]
    public void CheckFromOtherPlayerSpecialOpsOrShildActive()//CallRPC
    {
        this.gameObject.GetComponent<PlayerSkills>().CheckUseSkillForSpecialOpsAndShield();

    }
    #endregion

    #region Skill_Usable_Animation_With_The_UI

    /// <summary>
    /// Shows or hides one turret's aiming UI. _setActive containing 1 means show. _whoIs containing
    /// 1 picks Turret1; anything else picks Turret2. Both the turret's third child and its
    /// TurretManager.cannonNisangahUI are set. An empty _setActive does nothing.
    /// </summary>
    [PunRPC]
    public void CannonUISelectActive(string _setActive, string _whoIs)
    {
        if (string.IsNullOrEmpty(_setActive)) return;
        TurretManager player;
        bool _currBool = _setActive.Contains("1") ? true : false;
        if (_whoIs.Contains("1"))
        {
            GameObject _player1;
            _player1 = GameObject.FindGameObjectWithTag(tagTurret1);
            player = _player1.GetComponent<TurretManager>();
            _player1.transform.GetChild(2).gameObject.SetActive(_currBool);
            player.cannonNisangahUI.SetActive(_currBool);
            Debug.Log($"****************CannonUISelectActive:{_currBool}");


        }
        else
        {
            GameObject _player2;
            _player2 = GameObject.FindGameObjectWithTag(tagTurret2);
            player = _player2.GetComponent<TurretManager>();
            _player2.transform.GetChild(2).gameObject.SetActive(_currBool);
            player.cannonNisangahUI.SetActive(_currBool);
            Debug.Log($"****************CannonUISelectActive:{_currBool}");

        }

    }
    #endregion

    #region Sesler

    /// <summary>
    /// Plays the skill sound with the given index, which must be an integer string.
    /// </summary>
    [PunRPC]
    public void SoundController(string _soundIndex)
    {
        SoundManager.Instance.PlaySkillSoundIndex(int.Parse(_soundIndex));
    }

    #endregion
    /// <summary>
    /// The owner writes position and rotation each serialisation. A receiving copy resets
    /// currentTime, remembers where it stood, stores the received position in realPosition, and
    /// shifts the packet timestamps.
    /// </summary>
    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
        }
        else
        {
            currentTime = 0;
            positionAtLastPacket = transform.position;

            realPosition = (Vector3)stream.ReceiveNext();
            // The previous timestamp is kept so FixedUpdate can compute the interval between the
            // last two packets.
            lastPacketTime = currentPacketTime;
            currentPacketTime = info.timestamp;

        }

    }


    #region Scribe

    /// <summary>
    /// After 1 s, parses the opponent's skill string (player2 on the master, player1 otherwise)
    /// into playerInput.enemyskillsDictionary, keyed by SkillName. The loop stops before the last
    /// ';' segment, which is empty for a string ending in ';'.
    /// </summary>
    IEnumerator GetEnemySkills()
    {
        yield return new WaitForSeconds(1);
        try
        {
            if (PhotonNetwork.isMasterClient)
            {

                enemyskillsDataJson = GameManager.Instance.player2.skillData.Split(';');

                for (int i = 0; i < enemyskillsDataJson.Length - 1; i++)
                {
                    // When a segment has text before its first '{', the substring keeps from that
                    // brace and drops one trailing character. Example: a 12-character segment with
                    // '{' at index 2 becomes Substring(2, 9), characters 2 to 10. A segment
                    // starting with '{' is used unchanged.
                    int _firstChar = enemyskillsDataJson[i].IndexOf("{");
                    if (_firstChar > 0)
                    {
                        enemyskillsDataJson[i] = enemyskillsDataJson[i].Substring(_firstChar, (enemyskillsDataJson[i].Length - _firstChar) - 1);
                    }
                    SkillValue skillstemp = JsonUtility.FromJson<SkillValue>(enemyskillsDataJson[i]);
                    // Add throws on a duplicate SkillName. The catch rethrows, which ends the
                    // coroutine and leaves out the skills after the duplicate.
                    playerInput.enemyskillsDictionary.Add(skillstemp.SkillName, skillstemp);
                }


            }
            else
            {
                // Mirror of the master branch, reading player 1's skills.
                enemyskillsDataJson = GameManager.Instance.player1.skillData.Split(';');

                for (int i = 0; i < enemyskillsDataJson.Length - 1; i++)
                {
                    int _firstChar = enemyskillsDataJson[i].IndexOf("{");
                    if (_firstChar > 0)
                    {
                        enemyskillsDataJson[i] = enemyskillsDataJson[i].Substring(_firstChar, (enemyskillsDataJson[i].Length - _firstChar) - 1);
                    }
                    SkillValue skillstemp = JsonUtility.FromJson<SkillValue>(enemyskillsDataJson[i]);
                    playerInput.enemyskillsDictionary.Add(skillstemp.SkillName, skillstemp);
                }
            }
        }
        catch (Exception)
        {

            throw;
        }
    }

    /// <summary>
    /// Builds the opponent's row of skill cards. It hides and disables every card in the opponent's
    /// container: Skill2Container on the master, Skill1Container otherwise. It then shows each card
    /// whose name contains one of the opponent's SkillName values and fills empty slots with the
    /// Space0, Space1 and Space2 placeholders. The cards stay non-interactable, and errors are
    /// logged rather than thrown.
    /// </summary>
    public void EnemySkillButtons()
    {
        string[] mySkillsData = null;
        GameObject _activeSkillContainer;

        GameObject space1 = null;
        GameObject space2 = null;
        GameObject space3 = null;
        if (PhotonNetwork.isMasterClient)
        {

            if (!string.IsNullOrEmpty(GameManager.Instance.player2.skillData))
            {
                // RemoveEmptyEntries drops the empty segment after a trailing ';', so the array
                // length equals the skill count.
                mySkillsData = GameManager.Instance.player2.skillData.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
            _activeSkillContainer = GameObject.Find("Skill2Container");
            foreach (Transform _skillButton in _activeSkillContainer.transform)
            {
                if (_skillButton.gameObject.GetComponent<Button>())
                    _skillButton.gameObject.GetComponent<Button>().interactable = false;
                _skillButton.gameObject.SetActive(false);
            }
        }

        else
        {
            if (!string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
            {
                mySkillsData = GameManager.Instance.player1.skillData.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
            _activeSkillContainer = GameObject.Find("Skill1Container");
            foreach (Transform _skillButton in _activeSkillContainer.transform)
            {
                if (_skillButton.gameObject.GetComponent<Button>())
                    _skillButton.gameObject.GetComponent<Button>().interactable = false;
                _skillButton.gameObject.SetActive(false);
            }
        }
        try
        {
            // Placeholders are found by name among the same children.
            foreach (Transform _skills in _activeSkillContainer.transform)
            {
                if (_skills.gameObject.name.Contains("Space0"))
                {
                    space1 = _skills.gameObject;
                }
                if (_skills.gameObject.name.Contains("Space1"))
                {
                    space2 = _skills.gameObject;

                }
                if (_skills.gameObject.name.Contains("Space2"))
                {
                    space3 = _skills.gameObject;

                }
            }


            if (PhotonNetwork.isMasterClient ? !string.IsNullOrEmpty(GameManager.Instance.player2.skillData) : !string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
            {
                Debug.Log("/*************MASTER1:" + mySkillsData.Length);

                // Each entry is parsed from JSON, and a card is shown when its name contains that
                // SkillName.
                for (int i = 0; i < mySkillsData.Length; i++)
                {
                    SkillValue tempSkill;
                    tempSkill = JsonUtility.FromJson<SkillValue>(mySkillsData[i]);
                    Debug.Log("*************Enemy Skills ->" + JsonUtility.FromJson<SkillValue>(mySkillsData[i]).SkillName);
                    foreach (Transform _skillButton in _activeSkillContainer.transform)
                    {
                        if (_skillButton.gameObject.name.Contains(JsonUtility.FromJson<SkillValue>(mySkillsData[i]).SkillName))
                        {
                            _skillButton.gameObject.SetActive(true);
                        }
                    }
                }
                // Placeholders fill up to 3 slots. Two skills show Space0 only, one skill shows
                // Space0 and Space1, and 3 or more show none.
                for (int i = 0; i < 3 - mySkillsData.Length; i++)
                {
                    if (i == 0)
                        space1.SetActive(true);
                    else if (i == 1)
                        space2.SetActive(true);
                    else if (i == 2)
                        space3.SetActive(true);
                }
            }
            else if (PhotonNetwork.isMasterClient ? string.IsNullOrEmpty(GameManager.Instance.player2.skillData) : string.IsNullOrEmpty(GameManager.Instance.player1.skillData))
            {
                // No opponent skills: all three placeholders are shown.
                space1.SetActive(true);
                space2.SetActive(true);
                space3.SetActive(true);
            }

        }
        catch (Exception ex)
        {
            // A missing placeholder or skill JSON that cannot be parsed ends up here and is
            // logged.
            Debug.Log("MANAFER ERR -> " + ex);
        }

    }



    #endregion
}
