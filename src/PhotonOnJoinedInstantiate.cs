/*
 * Reads the chosen hero and the player's saved game data, then spawns that player's networked hero
 * and cannon once a Photon room is joined. Joining starts a coroutine that waits, loads all
 * PlayFab user data and retries on any error. The data is then reduced to stat-boosted player JSON
 * plus ';'-joined skill and item lists, which are published as Photon player properties before the
 * hero is created. The master client also builds a randomized obstacle layout and saves it to
 * PlayerPrefs. Each frame, Update tracks a smoothed frame rate and, once the room holds
 * maxNumPlayers, switches the loading canvas to the prepare canvas and closes the room.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhotonOnJoinedInstantiate : MonoBehaviour
{
    /// <summary>
    /// Static handle to the most recent instance; Awake overwrites it, so the last component to
    /// wake wins.
    /// </summary>
    public static PhotonOnJoinedInstantiate Instance;
    /// <summary>
    /// Fetched in Awake from this same GameObject; StartTime depends on it being present.
    /// </summary>
    PhotonInRoomRoundTimer photonInRoomRoundTimer;

    /// <summary>
    /// Read only by CreateSceneObjects; each entry gets an 80% roll, and at most two of the rolls
    /// place an obstacle.
    /// </summary>
    [HeaderAttribute("Cannonlarin Onundeki Engel Noktalari")]
    public GameObject[] criticalObstacleSpawnPoint;

    [HeaderAttribute("Oyunda Randomsal Olusturulacak Engel Noktalari")]
    public GameObject[] obstacleSpawnPoint;

    /// <summary>
    /// Read only by CreateSceneObjectsInLocal: entries at index 0–15 count as the left side, later
    /// ones as the right. An entry is sorted by whether its name contains "critical" or "normal",
    /// and a name containing both lands in both lists.
    /// </summary>
    [HeaderAttribute("YENI YAPIDA -> Oyunda Randomsal Olusturulacak Engel Noktalari")]
    public GameObject[] TotalObstacleSpawnPoint;

    string selectedHero;
    string selectedCannon;

    /// <summary>
    /// Compared with room.PlayerCount in Update; reaching it starts the match once and closes the
    /// room.
    /// </summary>
    public int maxNumPlayers = 2;
    public bool player1Active = false, player2Active = false;

    /// <summary>
    /// PLAYERDATA holds the hero JSON. The two VALUE strings build up ';'-joined lists across loops
    /// and are not cleared between calls.
    /// </summary>
    string PLAYERDATA, SKILLSDATAVALUE, ITEMSNAMEVALUE;
    string[] SKILLSDATA, ITEMSDATA;
    /// <summary>
    /// Fixed at three slots: a fourth non-cannon item throws IndexOutOfRange, and the catch in
    /// ProcessHeroData then restarts loading.
    /// </summary>
    string[] ITEMSNAME = new string[3];
    /// <summary>
    /// Horizontal gap between hero and cannon spawn, 5 by default and 8 when the hero name contains
    /// "hero_Ostrich".
    /// </summary>
    float connonCharacterDistanceX = 5;
    /// <summary>
    /// Not assigned in the shown code, so it stays 0 and the cannon spawns at the hero's height.
    /// </summary>
    float connonCharacterDistanceY;
    public bool isStart = false;
    int numberPlayers;
    [SerializeField]
    private Transform[] spawnPoint;

    /// <summary>
    /// Replaced wholesale by the PlayFab result; ProcessHeroData looks up the hero, skill and item
    /// keys in it.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, PlayFab.ClientModels.UserDataRecord> DATA = new System.Collections.Generic.Dictionary<string, PlayFab.ClientModels.UserDataRecord>();
    private void Awake()
    {
        Instance = this;

        photonInRoomRoundTimer = GetComponent<PhotonInRoomRoundTimer>();

        // GetString returns an empty string when the key is absent, so selectedHero is never null
        // here.
        selectedHero = PlayerPrefs.GetString("selectedHeroForBattle");
        if (selectedHero.Contains("hero_Ostrich"))
        {
            connonCharacterDistanceX = 8;
        }
        // Default cannon base name; an item whose name contains "Cannon" replaces it. With no such
        // item, CreatePlayer spawns "Cannon11" or "Cannon12".
        selectedCannon = "Cannon1";


    }
    float deltaTime;
    int countFPS = 0;
    private void Update()
    {
        
        // Exponential moving average, weight 0.1. Example: average 0.016 s and a 0.1 s frame give
        // 0.016 + 0.0084 = 0.0244 s, about 41 fps.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        // Counts slow frames (under 5 fps) only while the game is not finished; the counter is
        // never reset here.
        if (fps < 5 && !GameManager.Instance.gameFinishFlag)
        {
            countFPS++;
        }
        if (PhotonNetwork.room != null)
        {
            // isStart makes this run once per room: the canvases swap and the room is hidden and
            // closed so no further player can join.
            if (PhotonNetwork.room.PlayerCount == maxNumPlayers && (!isStart))
            {
                isStart = true;
                GameManager.Instance.LOADINGCANVAS.SetActive(false);
                GameManager.Instance.PREPARYCANVAS.SetActive(true);
                PhotonNetwork.room.visible = false;
                PhotonNetwork.room.open = false;
            }
        }

    }

    public void OnJoinedRoom()
    {
        // Photon callback: loading runs as a coroutine so its initial delay and retries don't
        // block the frame.
        StartCoroutine(LOADPLAYERDATA());


    }

    public void OnMasterClientSwitched(PhotonPlayer player)
    {

        Debug.Log("OnMasterClientSwitched: " + player);
        // Starts GameManager's AI start check with a 1 second argument whenever the master role
        // moves.
        StartCoroutine(GameManager.Instance.CheckGameStartForAI(1.0f));
    }

    private IEnumerator LOADPLAYERDATA()
    {
        // Each attempt, including every retry, waits 2 seconds first, so failures repeat at least
        // 2 seconds apart with no retry limit.
        yield return new WaitForSeconds(2f);

        try
        {

            // Keys = null requests every user-data key, because hero, skill and item records are
            // all looked up by name later.
            var request = new PlayFab.ClientModels.GetUserDataRequest()
            {
                PlayFabId = PlayerPrefs.GetString("PlayfabID"),
                Keys = null
            };
            PlayFab.PlayFabClientAPI.GetUserData(request, (result) =>
            {
                Debug.Log("Got user data PhotonOnJoinedInstantiate:");
                // A result with null Data is dropped without a retry, so the player is never
                // created in that case.
                if (result.Data != null)
                {
                    DATA = result.Data;
                    ProcessHeroData();
                }
            }, (error) =>
            {
                Debug.Log("Got error retrieving user data:");
                Debug.Log(error.GenerateErrorReport());
                // Request errors start a fresh attempt, which again waits 2 seconds.
                StartCoroutine(LOADPLAYERDATA());

            });

        }
        catch (System.Exception wE)
        {
            Debug.Log("!!!! ****************** ERROR1:" + wE);
            // Catches only exceptions thrown while the request is being sent.
            StartCoroutine(LOADPLAYERDATA());
        }
    }
    void ProcessHeroData()
    {
        float bonusHealth = 0f;
        float bonusDamage = 0f;
        int bonusAmmo = 0;
        try
        {
            PlayFab.ClientModels.UserDataRecord rec;
            ExitGames.Client.Photon.Hashtable playerCustomProperties =
          new ExitGames.Client.Photon.Hashtable();
            //LOAD HERO DATA
            if (DATA != null)
            {


                // Throws KeyNotFoundException when the hero key is missing; the catch below then
                // restarts loading.
                PLAYERDATA = DATA[selectedHero].Value;
                // Both lists are split on ';'; a missing key leaves the list null and its loop is
                // skipped.
                SKILLSDATA = DATA.TryGetValue("SKILLSDATA_" + selectedHero, out rec) ? DATA["SKILLSDATA_" + selectedHero].Value.Split(char.Parse(";")) : null;
                ITEMSDATA = DATA.TryGetValue("ITEMSDATA_" + selectedHero, out rec) ? DATA["ITEMSDATA_" + selectedHero].Value.Split(char.Parse(";")) : null;
                //LOAD ITEMS DATA
                if (ITEMSDATA!=null)
                {
                    int j = 0;

                    // Index 0 of the split is skipped; only entries from index 1 are treated as
                    // item references.
                    for (int i = 1; i < ITEMSDATA.Length; i++)
                    {
                         // Keeps the text after the first space and drops the final character.
                         // Example: "a b]" has its space at 1, so lastIndex is 2 and Substring(2,
                         // 4-2-1) yields "b". With no space, IndexOf gives -1 and only the last
                         // character is cut.
                         int lastIndex = ITEMSDATA[i].IndexOf(" ");
                        lastIndex = lastIndex + 1;
                        ITEMSDATA[i] = ITEMSDATA[i].Substring(lastIndex, ITEMSDATA[i].Length - lastIndex - 1);
                        // The extracted text is itself a DATA key, and its value is the item's
                        // JSON; an unknown key throws and restarts loading.
                        ITEMSDATA[i] = DATA[ITEMSDATA[i]].Value;    
                        ItemValue ITEMVALUE = JsonUtility.FromJson<ItemValue>(ITEMSDATA[i]);
                        bonusHealth += ITEMVALUE.statsHealth;
                        bonusDamage += ITEMVALUE.statsDamage;
                        bonusAmmo += ITEMVALUE.statsAmmo;


                        // Cannon items choose the cannon prefab, and the last one wins. Every
                        // other item is recorded as a name.
                        if (ITEMVALUE.ItemName.Contains("Cannon"))
                        {
                            selectedCannon = ITEMVALUE.ItemName;
                        }
                        else
                        {
                            ITEMSNAME[j] = ITEMVALUE.ItemName;
                            // The first name is stored alone, and later names are appended with a
                            // ';' separator, e.g. "A" then "A;B".
                            if (string.IsNullOrEmpty(ITEMSNAMEVALUE))
                            {
                                ITEMSNAMEVALUE += ITEMSNAME[j];
                            }
                            else
                            {
                                ITEMSNAMEVALUE = ITEMSNAMEVALUE + ";" + ITEMSNAME[j];
                            }
                            j++;
                        }

                    }
                    Debug.Log("*************************ITEM->" + ITEMSNAMEVALUE);

                }
                //LOAD SKILLS DATA
                if (SKILLSDATA != null)
                {
                    // Same parsing as the item loop; each resolved skill value is ';'-joined into
                    // SKILLSDATAVALUE unparsed.
                    for (int i = 1; i < SKILLSDATA.Length; i++)
                    {
                        
                        
                        int lastIndex = SKILLSDATA[i].IndexOf(" ");

                        lastIndex = lastIndex + 1;
                        SKILLSDATA[i] = SKILLSDATA[i].Substring(lastIndex, SKILLSDATA[i].Length - lastIndex - 1);

                        SKILLSDATA[i] = DATA[SKILLSDATA[i]].Value;
                        if (string.IsNullOrEmpty(SKILLSDATAVALUE))
                        {
                            SKILLSDATAVALUE += SKILLSDATA[i];
                        }
                        else
                        {
                            SKILLSDATAVALUE = SKILLSDATAVALUE + ";" + SKILLSDATA[i];
                        }

                    }
                }

                PlayerValue PLAYER = JsonUtility.FromJson<PlayerValue>(PLAYERDATA);

                // Stat points scale the base values: statHealth 4 adds 20 health and statAmmo 3
                // adds 15 ammo, while statDamage 3 adds 1.5 bullet damage. Current health and
                // starting ammo are then reset to the boosted totals.
                PLAYER.playerHealth += (PLAYER.statHealth) * 5;
                PLAYER.currentHealth = PLAYER.playerHealth;
                PLAYER.default_bullet_damage += (PLAYER.statDamage) / 2f;
                PLAYER.ammo += (PLAYER.statAmmo) * 5;
                PLAYER.ammoAtStart = PLAYER.ammo;

                // The boosted stats are serialized back to JSON, so other clients read the final
                // values from the "PLAYERDATA" property.
                PLAYERDATA = JsonUtility.ToJson(PLAYER);
                playerCustomProperties.Add("PLAYERDATA", PLAYERDATA);
                // Empty lists are left out, so the "SKILLSDATA" and "ITEMSDATA" keys exist only
                // when something was found.
                if (!string.IsNullOrEmpty(SKILLSDATAVALUE))
                    playerCustomProperties.Add("SKILLSDATA", SKILLSDATAVALUE);
                if (!string.IsNullOrEmpty(ITEMSNAMEVALUE))
                    playerCustomProperties.Add("ITEMSDATA", ITEMSNAMEVALUE);
            }

            // Properties are set before the hero is spawned, so they are published first.
            PhotonNetwork.player.SetCustomProperties(playerCustomProperties);

            CreatePlayer();
        }
        catch (System.Exception wE)
        {
            // Any failure in parsing or spawning restarts the whole load from PlayFab after the 2
            // second wait.
            Debug.Log("!!!! ****************** ERROR2:" + wE);
            StartCoroutine(LOADPLAYERDATA());
        }

    }
    void CreatePlayer()
    {
        //for master
        if (selectedHero != null && selectedCannon != null)
        {
            // The master client takes slot 1 and spawnPoint[0], and every other client takes slot
            // 2 and spawnPoint[1]; the prefab name is the base name plus the slot digit.
            if (PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.Instantiate(selectedHero + "1",
             spawnPoint[0].position,
             Quaternion.Euler(0, 90, 0), 0);


                // The cannon faces the hero from the +X side. Example: with the hero at (-10,0,0)
                // and a gap of 5, the cannon spawns at (-5,0,0), and at (-2,0,0) with a gap of 8.
                PhotonNetwork.Instantiate(selectedCannon + "1",
                    new Vector3(spawnPoint[0].position.x + connonCharacterDistanceX,
                    spawnPoint[0].position.y - connonCharacterDistanceY,
                    spawnPoint[0].position.z),
                Quaternion.Euler(0, 270, 0), 0);

                player1Active = true;
                // Only the master client builds the obstacle layout, and it does so after its own
                // hero and cannon exist.
                CreateSceneObjectsInLocal();
            }
            else
            {
                PhotonNetwork.Instantiate(selectedHero + "2",
             spawnPoint[1].position,
             Quaternion.Euler(0, 270, 0), 0);

                // Mirror of the master branch: the cannon is offset toward -X and the two
                // rotations are swapped.
                PhotonNetwork.Instantiate(selectedCannon + "2",
                  new Vector3(spawnPoint[1].position.x - connonCharacterDistanceX,
                    spawnPoint[1].position.y - connonCharacterDistanceY,
                    spawnPoint[1].position.z),
                Quaternion.Euler(0, 90, 0), 0);

                player2Active = true;
            }
        }
       SetRoomProperties();
        // A plain local Instantiate, not a network one, so every client creates its own copy of
        // the middle obstacle.
        Instantiate(Resources.Load("MiddleObstacle"), new Vector3(0f, 0f, -2.8f), Quaternion.Euler(0, 0, 0));
        CheckPlayers();
    }
    private void SetRoomProperties()
    {

    }

    void CreateSceneObjects()
    {
        // Only the master creates these as Photon scene objects, which the room owns instead of a
        // player.
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }
        PhotonNetwork.InstantiateSceneObject("MiddleObstacle",
            new Vector3(0f, 0f, -2.8f), Quaternion.Euler(0, 0, 0), 0, null);



        // Integer Random.Range excludes its maximum, so 0–3 obstacles of the "ObstacleDE" kind and
        // 4–7 plain ones are available.
        int deObstacleNumber = Random.Range(0, 4);
        int obstacleNumber = Random.Range(4, 8);
        int uniqueNumberSpawn = 0;
        int max_unique = 3;
        for (int i = 0; i < criticalObstacleSpawnPoint.Length; i++)
        {

            int checkInt = Random.Range(0, 100);

            // An 80% roll per critical point. Every hit counts toward the limit, and only hits
            // that keep the count under 3 place anything, so at most two placements happen here.
            if (checkInt < 80)
            {
                uniqueNumberSpawn++;
                if (uniqueNumberSpawn < max_unique)
                {

                    // The spawn point is drawn at random and can repeat, so two obstacles may
                    // share a position.
                    int randomNumber = Random.Range(0, criticalObstacleSpawnPoint.Length);
                    bool deObstacleCreated = false;
                    if (deObstacleNumber > 0)
                    {
                        deObstacleNumber--;
                        GameObject obje = PhotonNetwork.InstantiateSceneObject("ObstacleDE", criticalObstacleSpawnPoint[randomNumber].transform.position, Quaternion.Euler(0, 0, 0), 0, null);
                        // Integer ranges give x 4–5 and y 3–4 for "ObstacleDE", and x 6–9 and y
                        // 4–7 for plain obstacles; z is always 5.
                        obje.transform.localScale = new Vector3(Random.Range(4, 6),
                            Random.Range(3, 5), 5);
                        deObstacleCreated = true;

                    }
                    if (obstacleNumber > 0 && !deObstacleCreated)
                    {
                        obstacleNumber--;
                        GameObject obje = PhotonNetwork.InstantiateSceneObject("Obstacle", criticalObstacleSpawnPoint[randomNumber].transform.position, Quaternion.Euler(0, 0, 0), 0, null);
                        obje.transform.localScale = new Vector3(Random.Range(6, 10),
                            Random.Range(4, 8), 5);
                    }
                }
            }
        }

        // The second pass has no chance roll and places one obstacle per point until both quotas
        // run out, with "ObstacleDE" taking priority.
        for (int i = 0; i < obstacleSpawnPoint.Length; i++)
        {
            int randomNumber = Random.Range(0, obstacleSpawnPoint.Length);
            bool deObstacleCreated = false;
            if (deObstacleNumber > 0)
            {
                deObstacleNumber--;
                GameObject obje = PhotonNetwork.InstantiateSceneObject("ObstacleDE", obstacleSpawnPoint[randomNumber].transform.position, Quaternion.Euler(0, 0, 0), 0, null);
                obje.transform.localScale = new Vector3(Random.Range(4, 6),
                    Random.Range(3, 5), 5);
                deObstacleCreated = true;


            }
            if (obstacleNumber > 0 && !deObstacleCreated)
            {
                obstacleNumber--;
                GameObject obje = PhotonNetwork.InstantiateSceneObject("Obstacle", obstacleSpawnPoint[randomNumber].transform.position, Quaternion.Euler(0, 0, 0), 0, null);
                obje.transform.localScale = new Vector3(Random.Range(6, 10),
                    Random.Range(4, 8), 5);
            }

        }

    }

    void CreateSceneObjectsInLocal()
    {

        // The local layout is smaller: 0 or 1 obstacle marked indestructible and 2 or 3 plain
        // ones, 2 to 4 in all.
        int deObstacleNumber = Random.Range(0, 2);
        int obstacleNumber = Random.Range(2, 4);
        int scanObstacleCount = 0;
       
        int max_unique = 3;
        int totalObstacle = deObstacleNumber+obstacleNumber;
         // Twelve slots exceed the maximum of four placements, because every placement uses up one
         // line quota and the two quotas add up to the total. Unfilled slots stay null.
         ObstacleData[] obstacleData = new ObstacleData[12]; 
        int indexObstacleData = -1;

        // Integer division splits the total across two lines. Example: a total of 3 gives 1 to the
        // first line and 2 to the second; the left side fills the second line and the right side
        // the first.
        int first_line_total_obstacle = totalObstacle / 2;
        int second_line_total_obstacle = totalObstacle - first_line_total_obstacle;
        int first_line_scan_count = 0;
        int second_line_scan_count = 0;
        bool deObstacleLeft = false;
        bool deObstacleRight = false;
        List<Transform> criticalPointsLeft = new List<Transform>();
        List<Transform> obstaclesPointsLeft = new List<Transform>();
        List<Transform> criticalPointsRight = new List<Transform>();
        List<Transform> obstaclesPointsRight = new List<Transform>();
        // This pass only builds the candidate lists. The placement loop below removes each point
        // once it is used, so a point is not used twice.
        for (int i = 0; i < TotalObstacleSpawnPoint.Length; i++)
        {
            if (i < 16)
            {
                if (TotalObstacleSpawnPoint[i].name.Contains("critical"))
                {
                    criticalPointsLeft.Add(TotalObstacleSpawnPoint[i].transform);
                   
                }
                if (TotalObstacleSpawnPoint[i].name.Contains("normal"))
                {
                    obstaclesPointsLeft.Add(TotalObstacleSpawnPoint[i].transform);
                }
            }
            else
            {
                if (TotalObstacleSpawnPoint[i].name.Contains("critical"))
                {
                    criticalPointsRight.Add(TotalObstacleSpawnPoint[i].transform);
                }
                if (TotalObstacleSpawnPoint[i].name.Contains("normal"))
                {
                    obstaclesPointsRight.Add(TotalObstacleSpawnPoint[i].transform);
                }
            }
        }

        try
        {
            for (int i = 0; i < TotalObstacleSpawnPoint.Length; i++)
            {

                // The roll gates only the critical branches; "normal" points try to place an
                // obstacle on every pass.
                int checkInt = Random.Range(0, 100);

                if (i < 16)
                {
                    if (checkInt < 80)
                    {
                        if (TotalObstacleSpawnPoint[i].name.Contains("critical"))
                        {


                            // scanObstacleCount is shared by both sides, so at most three
                            // critical-point visits take part in placement.
                            if (scanObstacleCount < max_unique)
                            {
                                scanObstacleCount++;
                                int randomPositionLeft = Random.Range(0, criticalPointsLeft.Count);

                                int randomObstaclePositionLeft = Random.Range(0, obstaclesPointsLeft.Count);
                                int leftOrRighter = Random.Range(0, 2);
                                // deObstacleLeft allows at most one indestructible placement from
                                // left critical points. Its position comes from
                                // criticalPointsLeft, while plain obstacles use
                                // obstaclesPointsLeft.
                                if (deObstacleNumber > 0 && second_line_scan_count < second_line_total_obstacle &&!deObstacleLeft)
                                {
                                    deObstacleLeft = true;
                                    deObstacleNumber--;
                                    second_line_scan_count++;

                                    indexObstacleData += 1;
                                    obstacleData[indexObstacleData] = new ObstacleData
                                    {
                                        obstacleName = "ObstacleDE",
                                        isIndestructibleObstacle = true,
                                        transformPos = criticalPointsLeft[randomPositionLeft].transform.position,
                                        transformScale = new Vector3(Random.Range(4, 6),
                             Random.Range(3, 5), 5)
                                    };
                                    // The used point is removed, so the next Random.Range draws
                                    // from what is left. On an empty list the index 0 throws, and
                                    // the catch reruns the layout.
                                    criticalPointsLeft.Remove(criticalPointsLeft[randomPositionLeft]);





                                }
                                if (obstacleNumber > 0 && second_line_scan_count < second_line_total_obstacle)
                                {

                                    obstacleNumber--;
                                    second_line_scan_count++;

                                    indexObstacleData += 1;
                                    obstacleData[indexObstacleData] = new ObstacleData
                                    {
                                        obstacleName = "Obstacle",
                                        isIndestructibleObstacle = false,
                                        transformPos = obstaclesPointsLeft[randomObstaclePositionLeft].transform.position,
                                        transformScale = new Vector3(Random.Range(6, 10),
                                 Random.Range(4, 8), 5f)
                                    };
                                    obstaclesPointsLeft.Remove(obstaclesPointsLeft[randomObstaclePositionLeft]);

                                }



                            }
                        }
                    }

                    // Left "normal" points still take indestructible positions from
                    // criticalPointsLeft; deObstacleRight allows one such placement from this
                    // branch.
                    if (TotalObstacleSpawnPoint[i].name.Contains("normal"))
                    {
                        

                        int randomPositionLeft = Random.Range(0, criticalPointsLeft.Count);
                        int randomObstaclePositionLeft = Random.Range(0, obstaclesPointsLeft.Count);
                        int leftOrRighter = Random.Range(0, 2);
                        if (deObstacleNumber > 0 && second_line_scan_count < second_line_total_obstacle && !deObstacleRight)
                        {
                            deObstacleRight = true;
                            deObstacleNumber--;
                            second_line_scan_count++;

                            indexObstacleData += 1;
                            obstacleData[indexObstacleData] = new ObstacleData
                            {
                                obstacleName = "ObstacleDE",
                                isIndestructibleObstacle = true,
                                transformPos = criticalPointsLeft[randomPositionLeft].transform.position,
                                transformScale = new Vector3(Random.Range(4, 6),
                     Random.Range(3, 5), 5)
                            };



                            criticalPointsLeft.Remove(criticalPointsLeft[randomPositionLeft]);


                        }
                        if (obstacleNumber > 0 && second_line_scan_count < second_line_total_obstacle)
                        {

                            obstacleNumber--;
                            second_line_scan_count++;

                            indexObstacleData += 1;
                            obstacleData[indexObstacleData] = new ObstacleData
                            {
                                obstacleName = "Obstacle",
                                isIndestructibleObstacle = false,
                                transformPos = obstaclesPointsLeft[randomObstaclePositionLeft].transform.position,
                                transformScale = new Vector3(Random.Range(6, 10),
                         Random.Range(4, 8), 5f)
                            };
                            obstaclesPointsLeft.Remove(obstaclesPointsLeft[randomObstaclePositionLeft]);
                        }
                    }
                }
                else
                {
                    // The right side has no per-branch flag; the indestructible count itself, at
                    // most 1, keeps it to one.
                    if (checkInt < 80)
                    {
                        if (TotalObstacleSpawnPoint[i].name.Contains("critical"))
                        {
                            
                            if (scanObstacleCount < max_unique)
                            {
                                scanObstacleCount++;
                                int randomPositionRight = Random.Range(0, criticalPointsRight.Count);
                                int randomObstaclePositionRight = Random.Range(0, obstaclesPointsRight.Count);
                                int leftOrRighter = Random.Range(0, 1);
                                // Right-side placements draw on the first line quota.
                                if (deObstacleNumber > 0 && first_line_scan_count < first_line_total_obstacle)
                                {
                                    deObstacleNumber--;
                                    first_line_scan_count++;

                                    indexObstacleData += 1;
                                    obstacleData[indexObstacleData] = new ObstacleData
                                    {
                                        obstacleName = "ObstacleDE",
                                        isIndestructibleObstacle = true,
                                        transformPos = criticalPointsRight[randomPositionRight].transform.position,
                                        transformScale = new Vector3(Random.Range(4, 6),
                             Random.Range(3, 5), 5)
                                    };
                                    criticalPointsRight.Remove(criticalPointsRight[randomPositionRight]);


                                }
                                if (obstacleNumber > 0 && first_line_scan_count < first_line_total_obstacle)
                                {
                                    obstacleNumber--;
                                    first_line_scan_count++;


                                    indexObstacleData += 1;
                                    obstacleData[indexObstacleData] = new ObstacleData
                                    {
                                        obstacleName = "Obstacle",
                                        isIndestructibleObstacle = false,

                                        transformPos = obstaclesPointsRight[randomObstaclePositionRight].transform.position,
                                        transformScale = new Vector3(Random.Range(6, 10),
                                 Random.Range(4, 8), 5)
                                    };
                                    obstaclesPointsRight.Remove(obstaclesPointsRight[randomObstaclePositionRight]);
                                }


                            }
                        }
                    }
                    // Like the left "normal" branch, indestructible positions here come from the
                    // critical list.
                    if (TotalObstacleSpawnPoint[i].name.Contains("normal"))
                    {
                         int randomPositionRight = Random.Range(0, criticalPointsRight.Count);
                            int randomObstaclePositionRight = Random.Range(0, obstaclesPointsRight.Count);
                        if (deObstacleNumber > 0 && first_line_scan_count < first_line_total_obstacle)
                        {
                            deObstacleNumber--;
                            first_line_scan_count++;


                            indexObstacleData += 1;
                            obstacleData[indexObstacleData] = new ObstacleData
                            {
                                obstacleName = "ObstacleDE",
                                isIndestructibleObstacle = true,
                                transformPos = criticalPointsRight[randomPositionRight].transform.position,
                                transformScale = new Vector3(Random.Range(4, 6),
                     Random.Range(3, 5), 5)
                            };

                            criticalPointsRight.Remove(criticalPointsRight[randomPositionRight]);
                        }
                        if (obstacleNumber > 0 && first_line_scan_count < first_line_total_obstacle)
                        {
                            obstacleNumber--;
                            first_line_scan_count++;


                            indexObstacleData += 1;
                            obstacleData[indexObstacleData] = new ObstacleData
                            {
                                obstacleName = "Obstacle",
                                isIndestructibleObstacle = false,
                                transformPos = obstaclesPointsRight[randomObstaclePositionRight].transform.position,
                                transformScale = new Vector3(Random.Range(6, 10),
                         Random.Range(4, 8), 5)
                            };
                            obstaclesPointsRight.Remove(obstaclesPointsRight[randomObstaclePositionRight]);
                        }
                    }
                }
            }

            // The layout is only stored, not spawned; it goes to PlayerPrefs as JSON under
            // "MapObstacleData".
            string obsObject = JsonHelper.ToJson<ObstacleData>(obstacleData);
            PlayerPrefs.SetString("MapObstacleData", obsObject);
            // Random.Range(1, 2) excludes 2, so "MapData" is always "1".
            PlayerPrefs.SetString("MapData", Random.Range(1, 2).ToString());
            Debug.Log("********MAPDATA:"+ PlayerPrefs.GetString("MapData"));
        }
        catch (System.Exception wE)
        {
            Debug.LogError("err object create -> " + wE);
            // A failure anywhere reruns the whole method with fresh random values, because all of
            // its state is local.
            CreateSceneObjectsInLocal();
        }
    }


    void StartTime()
    {
        // Uses the timer component cached in Awake.
        photonInRoomRoundTimer.StartRoundNow();
    }

    void CheckPlayers()
    {
        // PhotonNetwork.countOfPlayers counts players across the application, while Update checks
        // room.PlayerCount.
        numberPlayers = PhotonNetwork.countOfPlayers;
        Debug.Log("Room Player Counts: " + numberPlayers);
    }
}
