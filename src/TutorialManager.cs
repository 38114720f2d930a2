/*
 * Runs a scripted tutorial against an AI opponent, one step at a time, tracked by the current_task
 * number. Start shows the skip button after skipButtonActiveTime; five seconds in,
 * Instantiate_The_Hand finds the scene objects by tag and name and starts the first step. Each
 * gorev coroutine sets up a step by changing limits and block flags on the user's AITurretManager,
 * the task texts and which Oklar arrow children are active. Update, yukari_asagi_check, gorev3 and
 * AIAttacks watch the game state and advance current_task. LateUpdate spawns a hand marker and
 * steers it to the active arrow, and SkipTutorial loads scene 0 behind a progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TutorialManager : MonoBehaviour {
    Vector3 handNewCoordinate;

    bool tutorial_started;


    public GameObject handPrefab;
    GameObject hand;
    GameObject userCannon;
    GameObject userHero;
    GameObject aICannon;
    GameObject Oklar;
    GameObject midObstacle;

    bool moveHand;
    bool moveCannon;
    float cannonNewXCoordinate;
    bool task_in_process;
    bool gorev_2_do;
    float mid_obs_current_health;


    LaunchArcRay launchArcRay;

    float move_speed = 4;
    /// <summary>
    /// Steps run 1 to 9; Update keys its checks on this value, and it is advanced from Update,
    /// gorev3, gorev8, gorev9, AIAttacks and yukari_asagi_check.
    /// </summary>
    public int current_task=1;

    bool task_6_ileri, task_6_geri;
    bool tutorial_is_completed;

    public bool yukari_hareket_etti,asagi_hareket_etti;
    float topatar_ilk_pozisyon;

	public RoomTimerAI roomTimerAI;

    [Header("Task Text Objects")]
    public Text taskMainText;
    public Text taskLastText;

	public Text skipTutorialText;
	public GameObject skipButton;
    /// <summary>
    /// Keeps the task 7 check from starting gorev7 more than once while current_task stays at 7.
    /// </summary>
    public bool bir_kere=true;
    public float shotDelayAI=3;
    public float skipButtonActiveTime=1;

    void Start()
    {
		//Skip TUtorial Button
		skipButton.SetActive(false);
		StartCoroutine(SkipButtonActive());
		skipTutorialText.text = LanguageManager.Instance.skipTutorialText;
		
        StartCoroutine(Instantiate_The_Hand());
    }

    void Update()
    {
        if (moveHand)
        {
            handMover();
        }
        // userCannon and tutorial_started are checked because Update runs from the first frame.
        // The scene objects are found only after the five second wait, and tutorial_started is set
        // at the end of gorev1.
        if (current_task == 1 && userCannon != null && tutorial_started && userCannon.GetComponent<AITurretManager>().bullet_size_counter >= 1)
        {
            current_task += 1;
            StartCoroutine(gorev2());
        }

        if (current_task == 2 && tutorial_started)
        {
            UnityEngine.MonoBehaviour.print("CURRENT TASK == 222");
            // gorev2 raised max_bullet_size to 5, so this waits for the counter to reach that cap
            // exactly.
            if (userCannon.GetComponent<AITurretManager>().bullet_size_counter == 5)
            {
                UnityEngine.MonoBehaviour.print("BULLET SIZE 5 ");
                current_task += 1;
                Oklar.transform.GetChild(6).gameObject.SetActive(false);
                StartCoroutine(gorev3());
            }
        }
        else
        if (current_task == 5 && tutorial_started)
            if (mid_obs_current_health > midObstacle.GetComponent<ObstacleAI>().current_healthObstacle + 1)
            {
                // The obstacle must have lost more than 1 health since yukari_asagi_check recorded
                // it; e.g. a recorded 100 passes once current health drops below 99.
                UnityEngine.MonoBehaviour.print("TASK 5 bitise GIRDI !!!");
                StartCoroutine(midObsPos());
                current_task += 1;
                task_in_process = false;
                Oklar.transform.GetChild(9).gameObject.SetActive(false);
                StartCoroutine(gorev6());
            }

        //Bu gorevde oyuncu kendi heal kosunu basiyor 
        if (current_task == 7 && tutorial_started)
        {

            // Triggers once the user's health is below 80 percent of playerHealth, e.g. under 80
            // of 100.
            if (WarManagerAI.Instance.playerUser_Value.currentHealth < 0.8 * WarManagerAI.Instance.playerUser_Value.playerHealth && bir_kere)
            {
                bir_kere = false;
                StartCoroutine(gorev7());
            }
        }
        else
        if (current_task == 8 && tutorial_started)
        {
            // Task 8 is entered through the public gorev8; any ammo loaded after that moves on to
            // task 9.
            if (userCannon.GetComponent<AITurretManager>().bullet_size_counter > 0)
            {
                current_task += 1;
                Oklar.transform.GetChild(6).gameObject.SetActive(false);
                StartCoroutine(gorev9());
            }
        }
        else
        if (current_task == 9 && tutorial_started && WarManagerAI.Instance.playerAI_Value.currentHealth < WarManagerAI.Instance.playerAI_Value.playerHealth)
        {
            // Task 9 ends when the AI player has taken any damage; this branch keeps running every
            // later frame because current_task stays 9.
            Oklar.transform.GetChild(3).gameObject.SetActive(false);
            tutorial_is_completed = true;
        }
    }
	
	public void SkipTutorial(){
		StartCoroutine(OpenMenuScene());
	}
	
	public IEnumerator OpenMenuScene(){ 
        GameManagerAI.Instance.PREPARYCANVAS.SetActive(true);
		// Loads build index 0 in the background while the loading canvas is shown.
		AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(0);

		GameManagerAI.Instance.loadingSlider.value = 0;
		
		while (!operation.isDone)
		{
			//Output the current progress
			float progress = Mathf.Clamp01(operation.progress / .9f);
			// AsyncOperation.progress stops at 0.9 until the scene activates, so dividing by 0.9
			// maps loading to 0..1; e.g. 0.45 becomes 0.5, shown as 50 and "50 %".
			Debug.Log(progress);
			GameManagerAI.Instance.loadingSlider.value = progress*100;
			GameManagerAI.Instance.loadingText.text = (int)(progress*100)+ " %";
			yield return null;
		}
		
	}

    IEnumerator Instantiate_The_Hand()
    {

        // The lookups run once, after five seconds, and every later step reuses the references
        // found here.
        yield return new WaitForSeconds(5);
        userCannon = GameObject.FindWithTag("Turret1");
        userHero = GameObject.FindWithTag("Player1");
        aICannon = GameObject.FindWithTag("AITurret");
        Oklar = GameObject.Find("Oklar");
        midObstacle = GameObject.Find("MiddleObstacle_Local(Clone)");
        // The AI turret's arc helper sits at the fixed child path 2/1/0; AIAttacks uses it to
        // build the shot path.
        launchArcRay = GameObject.FindWithTag("AITurret").transform.GetChild(2).GetChild(1).GetChild(0).gameObject.GetComponent<LaunchArcRay>();
        StartCoroutine(gorev1());

    }

    void move_the_hand(Vector3 newPosition)
    {
        hand.transform.position = newPosition;
    }


    
    IEnumerator gorev1()
    {
        // Step 1 caps loading at one size unit and sets both block flags. It also disables the
        // heal skill button and shows its child overlay, both reversed in gorev7.
        userCannon.GetComponent<AITurretManager>().max_bullet_size = 1;
        userCannon.GetComponent<AITurretManager>().tutorial_block = true;
        userCannon.GetComponent<AITurretManager>().tutorial_block_atesleme = true;
        //    User Hero Skills must be closed
        userHero.GetComponent<PlayerInputAI>().buttonDict["OrtakHeal"].GetComponent<Button>().interactable = false;
        userHero.GetComponent<PlayerInputAI>().buttonDict["OrtakHeal"].transform.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);

        TaskUISet(LanguageManager.Instance.ammoReloadText,null);
        yield return new WaitForSeconds(0.5f);
        UnityEngine.MonoBehaviour.print("CEPHANE ELI AKTIIIIIFFF ! ");
        Oklar.transform.GetChild(6).gameObject.SetActive(true);
        // Set last, so Update does not check task 1 until the setup above is done.
        tutorial_started = true;
    }

    IEnumerator gorev2()
    {
        userCannon.GetComponent<AITurretManager>().max_bullet_size = 5;
        TaskUISet(LanguageManager.Instance.MoreDamageText,null);

        yield return new WaitForSeconds(0.1f);

    }

    IEnumerator gorev3()
    {
        TaskUISet(LanguageManager.Instance.checkReloadAmmoText,null);
        Oklar.transform.GetChild(7).gameObject.SetActive(true);
        // Arrow 7 stays visible for four seconds, then the tutorial moves on without any player
        // action.
        yield return new WaitForSeconds(4);
        Oklar.transform.GetChild(7).gameObject.SetActive(false);
        current_task++;
        StartCoroutine(gorev4());
    }

    //bu görevde oyuncunun toputarı hareket ettirmesini sağlayacağız
    IEnumerator gorev4()
    {
        TaskUISet(LanguageManager.Instance.cannonMoveText,null);
        // Baseline pitch of the user's cannon child 0, which yukari_asagi_check compares against.
        topatar_ilk_pozisyon = userCannon.transform.GetChild(0).transform.eulerAngles.x;
        Oklar.transform.GetChild(0).gameObject.SetActive(true);
        Oklar.transform.GetChild(1).gameObject.SetActive(true);
        Oklar.transform.GetChild(8).gameObject.SetActive(true);
        // Clears tutorial_block; tutorial_block_atesleme stays set until gorev5.
        userCannon.GetComponent<AITurretManager>().tutorial_block = false;
        StartCoroutine(yukari_asagi_check());

        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator gorev5()
    {
        TaskUISet(LanguageManager.Instance.aimObstacleText,null);
        UnityEngine.MonoBehaviour.print("CURRENT TASK IS : " + current_task);
        Oklar.transform.GetChild(8).gameObject.SetActive(false);
        Oklar.transform.GetChild(9).gameObject.SetActive(true);
        Oklar.transform.GetChild(2).gameObject.SetActive(true);
        userCannon.GetComponent<AITurretManager>().tutorial_block_atesleme = false;
        yield return new WaitForSeconds(2f);
        // After two seconds the secondary line is added under the same main text.
        TaskUISet(LanguageManager.Instance.aimObstacleText, LanguageManager.Instance.fireForTouchCannonText);

    }

    IEnumerator gorev6()
    {
        Oklar.transform.GetChild(2).gameObject.SetActive(false);
        StartCoroutine(AIAttacks());
        yield return new WaitForSeconds(0.01f);
    }

    IEnumerator gorev7()
    {
        TaskUISet(LanguageManager.Instance.useSkillText,null);
        // All three block flags are set while the heal button is unlocked; gorev8 clears
        // tutorial_block_cephane, and gorev9 clears the other two.
        userCannon.GetComponent<AITurretManager>().tutorial_block = true;
        userCannon.GetComponent<AITurretManager>().tutorial_block_atesleme = true;
        userCannon.GetComponent<AITurretManager>().tutorial_block_cephane = true;
        userHero.GetComponent<PlayerInputAI>().buttonDict["OrtakHeal"].GetComponent<Button>().interactable = true;
        userHero.GetComponent<PlayerInputAI>().buttonDict["OrtakHeal"].transform.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);

        Oklar.transform.GetChild(5).gameObject.SetActive(true);

        yield return new WaitForSeconds(0.01f);

    }

    public IEnumerator gorev8()
    {
        TaskUISet(LanguageManager.Instance.KillTheEnemyText,null);
        // Moves 7 to 8 and switches arrow 5 off and arrow 6 on; Update then watches
        // bullet_size_counter.
        current_task++;
        userCannon.GetComponent<AITurretManager>().tutorial_block_cephane = false;
        Oklar.transform.GetChild(5).gameObject.SetActive(false);
        Oklar.transform.GetChild(6).gameObject.SetActive(true);

        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator gorev9()
    {
        userCannon.GetComponent<AITurretManager>().tutorial_block = false;
        userCannon.GetComponent<AITurretManager>().tutorial_block_atesleme = false;
        // Already 9 after Update's increment; the assignment only pins it.
        current_task = 9;
        Oklar.transform.GetChild(3).gameObject.SetActive(true);

        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator yukari_asagi_check()
    {
        // Polls every 0.1 s until the barrel has moved both ways. A rise of more than 10 degrees
        // in euler x sets asagi_hareket_etti, a drop sets yukari_hareket_etti, and each move
        // resets the baseline. E.g. from baseline 20, a pitch of 31 sets the first; a later pitch
        // of 20 is below 21 and sets the second.
        while (!yukari_hareket_etti || !asagi_hareket_etti)
        {
            
            if (userCannon.transform.GetChild(0).eulerAngles.x > topatar_ilk_pozisyon + 10)
            {
                asagi_hareket_etti = true;
                topatar_ilk_pozisyon = userCannon.transform.GetChild(0).eulerAngles.x;
            }
            if (userCannon.transform.GetChild(0).eulerAngles.x < topatar_ilk_pozisyon - 10)
            {
                yukari_hareket_etti = true;
                topatar_ilk_pozisyon = userCannon.transform.GetChild(0).eulerAngles.x;
            }
            yield return new WaitForSeconds(0.1f);
        }
        Oklar.transform.GetChild(0).gameObject.SetActive(false);
        Oklar.transform.GetChild(1).gameObject.SetActive(false);
        current_task++;
        // Snapshot that Update's task 5 check compares the obstacle's health against.
        mid_obs_current_health = midObstacle.GetComponent<ObstacleAI>().current_healthObstacle;
        StartCoroutine(gorev5());
    }

    void clean_gorev_2_stuff()
    {
        GameObject.Find("Oklar").transform.GetChild(0).gameObject.SetActive(false);
        userCannon.transform.GetChild(2).gameObject.SetActive(false);
    }

    void handMover()
    {
        // Moves a share of the remaining distance each frame, Time.deltaTime * 4, about 0.067 at
        // 60 fps, so the hand slows as it nears the target.
        hand.transform.position = Vector3.Lerp(hand.transform.position, handNewCoordinate, Time.deltaTime * move_speed);
        if (moveCannon)
            userCannon.transform.GetChild(2).transform.eulerAngles = Vector3.Lerp(userCannon.transform.GetChild(2).transform.eulerAngles, new Vector3(cannonNewXCoordinate, userCannon.transform.GetChild(2).transform.eulerAngles.y, 0), Time.deltaTime * move_speed);


    }

    IEnumerator AIAttacks()
    {
        // The pitch is set to 302 degrees before the path is built; the launch arc object sits
        // under this same child, so the path follows that aim.
        aICannon.transform.GetChild(2).transform.eulerAngles = new Vector3(302, aICannon.transform.GetChild(2).transform.eulerAngles.y, aICannon.transform.GetChild(2).transform.eulerAngles.z);
        var topun_izleyecegi_pozisyonlar_listesi = launchArcRay.ball_path_creater();
        StartCoroutine(aICannon.transform.GetChild(2).GetComponent<AIPlayerManager>().AIshoot_bullet_positioner(topun_izleyecegi_pozisyonlar_listesi,5));
        yield return new WaitForSeconds(0.01f);
        // Moves 6 to 7 after a short wait, which opens the health check in Update.
        current_task += 1;
    }

    IEnumerator midObsPos()
    {
        yield return new WaitForSeconds(0.3f);
        // Moves the obstacle to y = -14 0.3 s after task 5 completes.
        GameObject.Find("MiddleObstacle_Local(Clone)").transform.position = new Vector3(0, -14, 0);
    }
    private void TaskUISet(string _taskMainText, string _taskLastText)
    {
        taskMainText.text = _taskMainText;
        // Callers pass null when there is no secondary line.
        taskLastText.text = _taskLastText;
    }

	IEnumerator SkipButtonActive(){
		yield return new WaitForSeconds(skipButtonActiveTime);
		skipButton.SetActive(true);
	}

    //el, o an acik olan gorev okunun (Oklar) ustune gider
    void LateUpdate()
    {
        // Oklar is null until Instantiate_The_Hand finds it, so no hand appears before then.
        if (Oklar == null || handPrefab == null) return;
        if (hand == null)
        {
            // Created once; setting moveHand lets Update call handMover from then on.
            hand = Instantiate(handPrefab);
            moveHand = true;
        }
        // The loop keeps the last active child, so with several arrows on, the highest-indexed one
        // wins; with none active, the previous target stays.
        for (int i = 0; i < Oklar.transform.childCount; i++)
            if (Oklar.transform.GetChild(i).gameObject.activeSelf)
                handNewCoordinate = Oklar.transform.GetChild(i).position;
    }
}
