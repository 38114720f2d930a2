/*
 * Sets up the skill buttons for one side of a match and handles the two skills that reach into the
 * other side's buttons. Awake starts InitiatePlayerInput, which waits 0.5 s. For the "Player1" tag
 * it builds buttonDict, rebinds each entry to the scene object for its screen side and hides it,
 * then starts SetSkills, which waits a further skill_set_delay. SetSkills either parses the
 * player's chosen skills from GameManagerAI or, for "PlayerAI", runs AISkillSelection to pick
 * random skills into Skill2Container. The later public methods rewire that container's buttons so
 * the other side can silence (PenguenSnipe) or steal (MonkeyThief) one of this side's skills.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInputAI : MonoBehaviour
{
    /// <summary>
    /// Inspector-hidden button references that InitiatePlayerInput copies into buttonDict;
    /// ButonAtamalari then replaces every entry with a scene lookup, so these fields only decide
    /// which keys exist.
    /// </summary>
    [HideInInspector] public GameObject turtleMeditasyonButton,
        turtleLittleTurtleButton,
        turtleGeriTepmeButton,
        turtleTotemButton,
        turtleAnchientWisdomButton,
        turtleAvatarModeButton,
        turtleSpiritShieldButton,
        penguenKokmusBalikButton,
        penguenKopekbaligiButton,
        penguenSpecialOpsButton,
        penguenSnipeButton,
        penguenDeathShotButton,
        penguenMissileBombButton,
        penguenFrozenFishButton,
        kusCiftYumurtaButton,
        kusKendiniTopaKoyButton,
        kusYumurtlamaButton,
        kusYumyBombButton,
        kusCooldownButton,
        kusShotForShotButton,
        kusBouncingEggButton,
        kusHealtyEggButton,
        monkeyBadGambeButton,
        monkeyPoisonBombButton,
        monkeyGotchaButton,
        monkeyCheatingDeathButton,
        monkeyCheapShot,
        monkeyThief,
        monkeyTrippleShot,
        ortakSureUzaticiButton,
        ortakCriticalHitButton,
        ortakHealButton,
        ortakBlockButton,
        ortakDoubleShotButton,
        ortakBlindButton,
        ortakExtraAmmoButton,
        ortakFreezeButton,
        ortakStunButton,
        ortakUnstoppableButton,
        ortakShieldButton;
    /// <summary>
    /// Buttons shown for the parsed skills, in the order SetSkills read them.
    /// </summary>
    public List<GameObject> selectedButtons = new List<GameObject>();


    /// <summary>
    /// Skills owned by this side, keyed by SkillName. The Penguin and Monkey handlers iterate it to
    /// decide which container buttons to rewire, and the other side's MonkeyThief code adds and
    /// removes stolen entries here.
    /// </summary>
    public Dictionary<string, SkillValue> skillsDictionary = new Dictionary<string, SkillValue>();
    public Dictionary<string, SkillValue> skillsEnemyDictionary = new Dictionary<string, SkillValue>();

    /// <summary>
    /// Skill name to scene button for the human side; stays null unless the tag is "Player1".
    /// </summary>
    public Dictionary<string, GameObject> buttonDict;
    public Dictionary<string, GameObject> buttonDict_temp;

    string[] skillsDataJson;
    private PlayerSkillsAI playerSkills;
    private AISkills aIskills; 

    /// <summary>
    /// Placeholder slots shown when fewer than three skills are chosen; the _py1 set is hidden by
    /// bosButonActive_Deactive and the _py2 set by AISkillSelection.
    /// </summary>
    List<string> emptyButtonList = new List<string>
    {
      "Space0_py1",
      "Space1_py1",
      "Space2_py1"
    };
    List<string> emptyButtonList2 = new List<string>
    {
      "Space0_py2",
      "Space1_py2",
      "Space2_py2"
    };

    public GameObject AIskillContainer;
    /// <summary>
    /// Child index of each skill's button inside AIskillContainer, so the container's children must
    /// sit in exactly this order for GetChild lookups to hit the right button.
    /// </summary>
    public Dictionary<string, int> aISkillDict = new Dictionary<string, int>
  {
    {"TurtleMeditasyon", 0},
    {"TurtleLittleTurtle", 1},
    {"TurtleGeriTepme", 2},
    {"TurtleTotem", 3},
    {"TurtleAnchientWisdom", 4},
    {"TurtleSpiritShield", 5},
    {"TurtleAvatarMode", 6},
    {"PenguenKokmusBalik", 7},
    {"PenguenKopekbaligi", 8},
    {"PenguenSpecialOps", 9},
    {"PenguenSnipe", 10},
    {"PenguenDeathShot", 11},
    {"PenguenMissileBomb", 12},
    {"PenguenFrozenFish", 13},
    {"KusCiftYumurta", 14},
    {"KusKendiniTopaKoy", 15},
    {"KusYumurtlama", 16},
    {"KusYumyBomb", 17},
    {"KusHealtyEgg", 18},
    {"KusShotForShot", 19},
    {"KusBouncingEgg", 20},
    {"MonkeyBadGambe", 21},
    {"MonkeyPoisonBomb", 22},
    {"MonkeyGotcha", 23},
    {"MonkeyCheatingDeath", 24},
    {"MonkeyCheapShot", 25},
    {"MonkeyThief", 26},
    {"MonkeyTrippleShot", 27},
    {"OrtakSureUzatici", 28},
    {"OrtakStun", 29},
    {"OrtakUnstoppable", 30},
    {"OrtakShield", 31},
    {"OrtakBlock", 32},
    {"OrtakExtraAmmo", 33},
    {"OrtakFreeze", 34},
    {"OrtakDoubleShot", 35},
    {"OrtakBlind", 36},
    {"OrtakCriticalHit", 37},
    {"OrtakHeal", 38}
  };
    /// <summary>
    /// Seconds SetSkills waits before reading skill data, on top of the 0.5 s in
    /// InitiatePlayerInput.
    /// </summary>
    float skill_set_delay = 2.0f;

    void Awake()
    {
        // The coroutine yields before touching playerSkills or aIskills, so the GetComponent calls
        // below still run before either is used.
        StartCoroutine(InitiatePlayerInput());

        playerSkills = GetComponent<PlayerSkillsAI>();
        aIskills = GetComponent<AISkills>(); 

        // Every instance of this component finds the same container by name, so both sides share
        // it.
        AIskillContainer = GameObject.Find("Skill2Container");
    }

    void ButonAtamalari()
    {
        // Picks the suffix of the scene buttons for the side the user's turret is on: "_py1" when
        // turretSagda is false, otherwise "_py2".
        string buttonName = "";
        if (GameManagerAI.Instance.UserCannon.GetComponent<AITurretManager>().turretSagda == false)
            buttonName = "_py1";
        else
            buttonName = "_py2";

        // The loop enumerates a copy while writing into buttonDict itself, because changing a
        // dictionary while enumerating its own keys can invalidate the enumerator.
        buttonDict_temp = buttonDict.ToDictionary(entry => entry.Key, entry => entry.Value);
        foreach (string item in buttonDict_temp.Keys)
        {
            // For example, key "OrtakHeal" with the turret not on the right resolves
            // "OrtakHeal_py1". GameObject.Find returns null when no active object has that name,
            // so entries can end up null.
            buttonDict[item] = GameObject.Find(item + buttonName);
        }
    }
    void ButonSetActiveFalse()
    {
        foreach (var item in buttonDict.Values)
        {
            // Skips the null entries left by failed lookups in ButonAtamalari.
            if (item != null)
                item.SetActive(false);
        }
    }
    IEnumerator SetSkills()
    {
        yield return new WaitForSeconds(skill_set_delay);

        if (this.tag == "Player1")
        {
            // Segments are separated by ';' and the loop starts at 1, so the first segment is
            // never parsed. For example, "x;{A};{B}" yields skills A and B.
            skillsDataJson = GameManagerAI.Instance.SKILLSDATAVALUE.Split(';');
            for (int index = 1; index < skillsDataJson.Length; index++)
            {
                SkillValue ss = JsonUtility.FromJson<SkillValue>(skillsDataJson[index]);
                // Dictionary.Add throws if the same SkillName appears twice in the data.
                skillsDictionary.Add(ss.SkillName, ss);

                print("XXXXXX : " + ss.SkillName);

                // The name must be a buttonDict key and its button must have been found, otherwise
                // this lookup or SetActive fails.
                buttonDict[ss.SkillName].SetActive(true);

                selectedButtons.Add(buttonDict[ss.SkillName]);

                // These four skills only set flags or values on other components and get no click
                // listener; every other skill gets a click that calls SkillManager.
                if (ss.SkillName == "KusHealtyEgg")
                {
                    WarManagerAI.Instance.playerUser_Value.HealtyEggSkillPercentiles = ss.healAmount;
                }
                else if (ss.SkillName == "OrtakCriticalHit")
                {
                    // Critlenme kolay olsun diye bir aralık oldu skillPercentiles üzerine
                    // Değer bilgileri JSON dosyasında
                    //      Sadece olasılığı CritHit değişkenine çekiyorum
                    WarManagerAI.Instance.playerUser_Value.criticalHitRate = ss.critRate;
                }
                else if (ss.SkillName == "MonkeyCheatingDeath")
                {
                    // Monkey cheating death tıklanma şansını bool'a çevirdik çünkü skill percent inde değer tutmuyor sorun ne ise
                    WarManagerAI.Instance.playerUser_Value.Immortal = true;
                }
                else if (ss.SkillName == "TurtleSpiritShield")
                {
                    // Spirit Shield garanti skill İçin ayrı bir değer tutuluyor ve garanti hasar almıyorum
                    GetComponent<AIHeroManager>().isSpiritShieldOn = true;
                }
                else
                {
                    print("ONCLICKDEYIIIIZz " + ss.SkillName + " ::::: " + this.tag);

                    // ss is declared inside the loop, so each lambda captures its own skill rather
                    // than the last one parsed.
                    buttonDict[ss.SkillName].GetComponent<Button>().onClick.AddListener(() => playerSkills.SkillManager(ss.SkillName, false));
                }

            }
            foreach (string key in skillsDictionary.Keys)
            {
                print(" UUUASDUASDUASDUSADUASDUASDUASDUA :  " + skillsDictionary[key].SkillName + " ::: " + key);
            }
            // Hides one placeholder per chosen skill, then hides the AI skill icons, so only the
            // placeholders stay in the shared container until the AI side fills it.
            bosButonActive_Deactive();
            AIButton_Deactivater();
        }
        else if (this.tag == "PlayerAI")
        {
            // The AI side does not use buttonDict; its skills go into the shared container
            // instead.
            StartCoroutine(AISkillSelection());
        }
    }


    IEnumerator InitiatePlayerInput()
    {
        yield return new WaitForSeconds(0.5f);

        if (this.tag == "Player1")
        {
            // Built only for the human side, after the 0.5 s wait so the inspector fields are in
            // place.
            buttonDict = new Dictionary<string, GameObject>
      {
          {"TurtleMeditasyon", turtleMeditasyonButton},
          {"TurtleLittleTurtle", turtleLittleTurtleButton},
          {"TurtleGeriTepme", turtleGeriTepmeButton},
          {"TurtleTotem", turtleTotemButton},
          {"TurtleAnchientWisdom", turtleAnchientWisdomButton},
          {"TurtleAvatarMode", turtleAvatarModeButton},
          {"TurtleSpiritShield", turtleSpiritShieldButton},
          {"PenguenKokmusBalik", penguenKokmusBalikButton},
          {"PenguenKopekbaligi", penguenKopekbaligiButton},
          {"PenguenSpecialOps", penguenSpecialOpsButton},
          {"PenguenSnipe", penguenSnipeButton},
          {"PenguenDeathShot", penguenDeathShotButton},
          {"PenguenMissileBomb", penguenMissileBombButton},
          {"PenguenFrozenFish", penguenMissileBombButton},
          {"KusCiftYumurta", kusCiftYumurtaButton},
          {"KusKendiniTopaKoy", kusKendiniTopaKoyButton},
          {"KusYumurtlama", kusYumurtlamaButton},
          {"KusYumyBomb", kusYumyBombButton},
          {"KusShotForShot", kusShotForShotButton},
          {"KusBouncingEgg", kusBouncingEggButton},
          {"KusHealtyEgg", kusHealtyEggButton},
          {"MonkeyBadGambe", monkeyBadGambeButton},
          {"MonkeyPoisonBomb", monkeyPoisonBombButton},
          {"MonkeyGotcha", monkeyGotchaButton},
          {"MonkeyCheatingDeath", monkeyCheatingDeathButton},
          {"MonkeyCheapShot", monkeyCheapShot},
          {"MonkeyThief", monkeyThief},
          {"MonkeyTrippleShot", monkeyTrippleShot},
          {"OrtakSureUzatici", ortakSureUzaticiButton},
          {"OrtakCriticalHit", ortakCriticalHitButton},
          {"OrtakHeal", ortakHealButton},
          {"OrtakBlock", ortakBlockButton},
          {"OrtakShield", ortakShieldButton},
          {"OrtakDoubleShot", ortakDoubleShotButton},
          {"OrtakBlind", ortakBlindButton},
          {"OrtakExtraAmmo", ortakExtraAmmoButton},
          {"OrtakFreeze", ortakFreezeButton},
          {"OrtakStun", ortakStunButton},
          {"OrtakUnstoppable", ortakUnstoppableButton}

      };

            // Order matters: buttons are rebound to their scene objects first, then hidden, and
            // SetSkills later shows only the chosen ones.
            ButonAtamalari();
            ButonSetActiveFalse();
        }


        StartCoroutine(SetSkills());

    }
    IEnumerator AISkillSelection()
    {
        yield return new WaitForSeconds(0.5f);

        int skillSecilenIndex = 0;
        List<SkillValue> allSkillsList = new List<SkillValue>();

        // The skill pool is chosen by a substring of the GameObject name; if none matches, the
        // list stays empty. The assigned list is the same object held by AISkills, so the RemoveAt
        // below also removes picked skills from it.
        if (this.name.Contains("Bird"))
        {
            allSkillsList = aIskills.AIALLSkillsOstrich;
        }
        else if (this.name.Contains("Monkey"))
        {
            allSkillsList = aIskills.AIALLSkillsMonkey;
        }
        else if (this.name.Contains("Turtle"))
        {
            allSkillsList = aIskills.AIALLSkillsTurtle;
        }
        else if (this.name.Contains("Penguin"))
        {
            allSkillsList = aIskills.AIALLSkillsPenguin;
        }

        // Skill count by bot level: integer Random.Range excludes its upper bound, so level 3
        // gives 1, level 2 gives 2, level 1 gives 3, and any other level keeps 1.
        int skillSecilenSay = 1;

        // Bot Level 3 skill ızgarası 1 : Easy level olanlar aslında
        if (GameManagerAI.Instance.AICannon.transform.GetChild(2).GetComponent<AIPlayerManager>().BotLevel == 3)
        {
            skillSecilenSay = Random.Range(1, 2);
        }
        // Bot Level 2 skill ızgarası 2: Normal olanlar
        else if (GameManagerAI.Instance.AICannon.transform.GetChild(2).GetComponent<AIPlayerManager>().BotLevel == 2)
        {
            skillSecilenSay = Random.Range(2, 3);
        }
        // Bot Level 1 skill ızgarası 3 : Hard olanlar
        else if (GameManagerAI.Instance.AICannon.transform.GetChild(2).GetComponent<AIPlayerManager>().BotLevel == 1)
        {
            skillSecilenSay = 3;
        }
        for (int i = 0; i < skillSecilenSay; i++)
        {
            skillSecilenIndex = Random.Range(0, allSkillsList.Count - 1);

            print("JJJJJJJJJJJJJ : " + allSkillsList[skillSecilenIndex].SkillName + " :::: " + aISkillDict[allSkillsList[skillSecilenIndex].SkillName]);
            // Each pick is removed from the pool after use, so later iterations cannot add the
            // same key twice.
            skillsDictionary.Add(allSkillsList[skillSecilenIndex].SkillName, allSkillsList[skillSecilenIndex]);
            // The chosen skill's icon is shown but not clickable; only the Penguin and Monkey
            // handlers later make these buttons interactable.
            AIskillContainer.transform.GetChild(aISkillDict[allSkillsList[skillSecilenIndex].SkillName]).gameObject.SetActive(true);
            AIskillContainer.transform.GetChild(aISkillDict[allSkillsList[skillSecilenIndex].SkillName]).gameObject.GetComponent<Button>().interactable = false;

            print("********0*0*0*0*0*0*0 :  " + allSkillsList[skillSecilenIndex].SkillName);

            allSkillsList.RemoveAt(skillSecilenIndex);
        }


        // Hides one _py2 placeholder per chosen skill, e.g. two skills hide Space0_py2 and
        // Space1_py2.
        for (int i = 0; i < skillSecilenSay; i++)
        {
            print(" GGGGGGGGGGGGGGGGGGGG : " + emptyButtonList2[i]);

            GameObject.Find(emptyButtonList2[i]).SetActive(false);
        }
    }


    private void bosButonActive_Deactive()
    {

        // The bound 3 - (3 - Count) equals skillsDictionary.Count, so with two skills Space0_py1
        // and Space1_py1 are hidden.
        for (int i = 0; i < 3 - (3 - skillsDictionary.Count); i++)
        {
            GameObject.Find(emptyButtonList[i]).SetActive(false);
        }

    }

    private void AIButton_Deactivater()
    {
        // Runs on the human side and hides every non-placeholder child. AISkillSelection waits a
        // further 0.5 s after the same start delays, so when both sides start together its
        // SetActive(true) calls come after this hiding.
        for (int i = 0; i < AIskillContainer.transform.childCount; i++)
        {
            if (AIskillContainer.transform.GetChild(i).gameObject.name.Contains("Space") == false)
            {
                AIskillContainer.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Makes this side's container buttons clickable by the other side for a PenguenSnipe, limited
    /// by the incoming skill's LEVEL. For example, LEVEL 5 enables common and rare skills but
    /// leaves veryrare and others disabled; LEVEL 10 enables all; above 10 enables none.
    /// </summary>
    public void PenguinSnipeSkillActivator(SkillValue skill_gelen)
    {
        print("JJJJJJJJJJJJJJJJJJ SKILL ACTIVATOR !! ");

        // Wires each button to PenguinSnipeSkillChoose and marks it interactable; the loop below
        // then narrows which ones stay enabled.
        AIButonlariGorevAtamasi(skill_gelen);

        print(" HHHHHHHHHHHHHHHHHHHHHHHHHHHHH: :: " + this.name + " :: " + this.tag);

        print("INTERACTABLE : 11111");

        foreach (string key in skillsDictionary.Keys)
        {

            print("INTERACTABLE : 22222");

            // Any LEVEL of 3 or less, including zero or negative values, falls into the
            // common-only band.
            if (skill_gelen.LEVEL <= 3)
            {
                if (skillsDictionary[key].rarity == "common")
                {
                    print("INTERACTABLE : " + AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.name);

                    AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = false;
                }
            }
            else if (skill_gelen.LEVEL > 3 && skill_gelen.LEVEL <= 6)
            {
                if (skillsDictionary[key].rarity == "common" || skillsDictionary[key].rarity == "rare")
                {
                    AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = false;
                }
            }
            else if (skill_gelen.LEVEL > 6 && skill_gelen.LEVEL <= 9)
            {
                if (skillsDictionary[key].rarity == "common" || skillsDictionary[key].rarity == "rare" || skillsDictionary[key].rarity == "veryrare")
                {
                    AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = false;
                }

            }
            else if (skill_gelen.LEVEL == 10)
            {
                AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = true;
            }
            else
            {
                AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = false;
            }

        }
    }

    public void PenguinSnipeSkillDeActivator()
    {
        // Disables every container button of this side's skills without touching their listeners.
        foreach (string key in skillsDictionary.Keys)
        {
            AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Silences one chosen skill for its cooldown and animates its fill back up. For example,
    /// coolDown 6 gives 120 steps of 0.05 s each, about 6 s in total.
    /// </summary>
    IEnumerator PenguinSnipeSkillChoose(SkillValue skill)
    {

        print("SKILLLLLLLLLLLLL : " + skill.SkillName + " ::: " + AIskillContainer.transform.GetChild(aISkillDict[skill.SkillName]).gameObject.name);

        // Disabling all buttons first keeps a second pick from starting during the same snipe.
        PenguinSnipeSkillDeActivator();

        // The image at child path 0/0/1/0 is the one whose fill shows readiness; setting it to 0
        // marks the skill as unavailable.
        AIskillContainer.transform.GetChild(aISkillDict[skill.SkillName]).gameObject.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
        // The silenced-skill list lives on the AIPlayerManager under this hero's cannon and stays
        // in effect until the last line of the loop removes the name again.
        this.GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).gameObject.GetComponent<AIPlayerManager>().penguenSnipeSilencedSkillList.Add(skill.SkillName);
        // Hands the PenguenSnipe record from the other side's skillsDictionary back to its
        // PlayerSkillsAI once a target is chosen.
        this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerSkillsAI>().ozel_durum_skill_geri_acma(this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().skillsDictionary["PenguenSnipe"]);

        for (int i = 0; i < 120; i++)
        {
            // Adding 1/120 per step brings the fill from 0 back to about 1 after all 120 steps.
            AIskillContainer.transform.GetChild(aISkillDict[skill.SkillName]).gameObject.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Image>().fillAmount += 1f / 120;

            yield return new WaitForSeconds(skill.coolDown / 120f);
        }
        this.GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).gameObject.GetComponent<AIPlayerManager>().penguenSnipeSilencedSkillList.Remove(skill.SkillName);
    }
    public void AIButonlariGorevAtamasi(SkillValue skill)
    {
        print("************************************************** " + this.tag + " : : " + skill.SkillName);

        // Rewires every container button of this side's skills; skill names other than
        // PenguenSnipe and MonkeyThief change nothing.
        foreach (string key in skillsDictionary.Keys)
        {
            // Copied into a local per iteration so each listener keeps its own skill.
            SkillValue temp_skill = skillsDictionary[key];
            if (skill.SkillName == "PenguenSnipe")
            {
                print("JJJJJJJJJJJJJJJJJJ 222 AIButonlariGorevAtamasi !! ");

                // Removing existing listeners first means a click runs only the new handler.
                AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().onClick.RemoveAllListeners();

                AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().onClick.AddListener(() => StartCoroutine(PenguinSnipeSkillChoose(temp_skill)));
                AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = true;

                // Called once per owned skill with the other side's own PenguenSnipe record, which
                // must be in that side's skillsDictionary or the lookup throws.
                this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerSkillsAI>().ozel_durum_skill_kapama(this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().skillsDictionary["PenguenSnipe"]);
            }
            else if (skill.SkillName == "MonkeyThief")
            {
                print("************************************************** 222" + this.tag + " :: " + AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.name);

                AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                // The click passes both the skill to steal and the MonkeyThief skill that started
                // the steal, which is needed later to restore the button.
                AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().onClick.AddListener(() => MonkeyThiefSkillChoose(temp_skill, skill));
                AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = true;

                this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerSkillsAI>().ozel_durum_skill_kapama(this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().skillsDictionary["MonkeyThief"]);
            }
        }
    }

    /// <summary>
    /// Entry point for a MonkeyThief; all the rewiring happens in AIButonlariGorevAtamasi.
    /// </summary>
    public void MonkeyThiefSkillActivator(SkillValue skill)
    {
        print("MonkeyThiefSkillActivator CALISTI MI ?");

        AIButonlariGorevAtamasi(skill);
    }

    private void MonkeyThiefSkillChoose(SkillValue stolenSkill, SkillValue firstSkill)
    {
        // Legendary skills, TurtleAnchientWisdom and skills the enemy already owns cannot be
        // stolen, and the click does nothing for them.
        if (stolenSkill.rarity != "legendary" && !stolenSkill.SkillName.Contains("TurtleAnchientWisdom") && !this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().skillsDictionary.ContainsKey(stolenSkill.SkillName))
        {
            print("MONKEY THIEF SKILL CHOOSE CALISTI MI ?");

            // Child path 0/0/0/0 of the other side's MonkeyThief button holds the cooldown image
            // and 0/0/1/0 holds the skill image, the same layout as the container buttons.
            GameObject skillCooldownSpriteContainer = this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().buttonDict["MonkeyThief"].transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
            GameObject skillSpriteContainer = this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().buttonDict["MonkeyThief"].transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject;

            print("cooldownSpriteContainer " + skillCooldownSpriteContainer.name + " BUTON " + AIskillContainer.transform.GetChild(aISkillDict[stolenSkill.SkillName]).transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.name);
            print("skillSpriteContainer " + skillCooldownSpriteContainer.name);

            // The original sprites are kept so calintiSkillerinKullanilmasi can put them back
            // after the stolen skill is used.
            Sprite cooldownSprite = skillCooldownSpriteContainer.GetComponent<Image>().sprite;
            Sprite skillSprite = skillSpriteContainer.GetComponent<Image>().sprite;
            skillCooldownSpriteContainer.GetComponent<Image>().sprite = AIskillContainer.transform.GetChild(aISkillDict[stolenSkill.SkillName]).transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().sprite;
            skillSpriteContainer.GetComponent<Image>().sprite = AIskillContainer.transform.GetChild(aISkillDict[stolenSkill.SkillName]).transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject.GetComponent<Image>().sprite;

            // The stolen skill is added to the enemy's dictionary so it can be used there. It is
            // removed again after one use.
            this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().skillsDictionary.Add(stolenSkill.SkillName, skillsDictionary[stolenSkill.SkillName]);

            // Replaces the MonkeyThief button's click so its next press uses the stolen skill
            // instead of stealing again.
            this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().buttonDict["MonkeyThief"].GetComponent<Button>().onClick.RemoveAllListeners();
            this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().buttonDict["MonkeyThief"].GetComponent<Button>().onClick.AddListener(() => calintiSkillerinKullanilmasi(stolenSkill, this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().buttonDict["MonkeyThief"], cooldownSprite, skillSprite, firstSkill));

            // Disables this side's buttons so only one skill is taken per steal, then lets the
            // other side's MonkeyThief become usable again.
            AIButonKapatmalari();
            this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerSkillsAI>().ozel_durum_skill_geri_acma(this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().skillsDictionary["MonkeyThief"]);
        }
    }

    /// <summary>
    /// Runs when the MonkeyThief button is pressed while holding a stolen skill. It fires the
    /// stolen skill for the other side, restores that button's sprites and original click, and
    /// removes the stolen entry again. It then starts cooldowns on both sides.
    /// </summary>
    public void calintiSkillerinKullanilmasi(SkillValue skill, GameObject AnaButonObjesi, Sprite ilkSpriteCD, Sprite ilkSpriteSkill, SkillValue firstSkill)
    {
        print("calintiSKillerinKullanilmasi : " + skill.SkillName);

        // Runs SkillManager for the stolen skill name on the other side's PlayerSkillsAI.
        this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().playerSkills.SkillManager(skill.SkillName, false);

        AnaButonObjesi.GetComponent<Button>().onClick.AddListener(() => playerSkills.SkillManager(skill.SkillName, true));

        GameObject skillCooldownSpriteContainer = AnaButonObjesi.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
        GameObject skillSpriteContainer = AnaButonObjesi.transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject;

        skillCooldownSpriteContainer.GetComponent<Image>().sprite = ilkSpriteCD;
        skillSpriteContainer.GetComponent<Image>().sprite = ilkSpriteSkill;
        // After this, the button only runs the other side's MonkeyThief again.
        AnaButonObjesi.GetComponent<Button>().onClick.RemoveAllListeners();
        AnaButonObjesi.GetComponent<Button>().onClick.AddListener(() => this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerSkillsAI>().SkillManager(firstSkill.SkillName, false));
        this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().skillsDictionary.Remove(skill.SkillName);

        // Sets skillCalindi on this side's PlayerSkillsAI.
        playerSkills.skillCalindi = true;

        print("COOOLDOWNDA MISIN EMMIIIIIII : " + (GameObject.Find(skill.SkillName + "_py2").transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).GetChild(0).gameObject.GetComponent<Image>().fillAmount == 1).ToString());
        // The owner's button is looked up by name with the "_py2" suffix. A fill of at least 0.95
        // counts as ready, and only then is the owner's copy of the stolen skill put into
        // cooldown.
        if (GameObject.Find(skill.SkillName + "_py2").transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).GetChild(0).gameObject.GetComponent<Image>().fillAmount >= 0.95)
        {
            StartCoroutine(playerSkills.Button_active_deactive(skill.SkillName, skill.coolDown));
        }
        // The thief's MonkeyThief always goes into its own cooldown, using firstSkill's coolDown.
        StartCoroutine(this.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerInputAI>().playerSkills.Button_active_deactive(firstSkill.SkillName, firstSkill.coolDown));

    }

    /// <summary>
    /// Disables this side's container buttons once a steal has been chosen, leaving their listeners
    /// in place.
    /// </summary>
    private void AIButonKapatmalari()
    {
        foreach (string key in skillsDictionary.Keys)
        {
            AIskillContainer.transform.GetChild(aISkillDict[key]).gameObject.GetComponent<Button>().interactable = false;
        }
    }
}
