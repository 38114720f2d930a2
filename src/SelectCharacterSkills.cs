/*
 * Keeps the skill loadout of the hero named by the LOCALselectedHero preference in a fixed array
 * of slots. It shows that loadout as check marks in a scroll list and as copies in a GUI row, and
 * stores it in PlayFab user data. SetThisSkill adds a tapped skill to the first empty slot, or
 * removes it if it is already there. It then has ShowSelectedSkills rebuild the row, and
 * SaveSkills serialises the slot dictionary for SAVESKILLSDATA to upload. GetSkillsData works the
 * other way: it downloads a hero's entry, parses it back into slots by matching scroll-list object
 * names, and redraws without saving.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.UI;
using System.Linq;

public class SelectCharacterSkills : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently woken instance, so other code can reach this component
    /// without holding a reference.
    /// </summary>
    public static SelectCharacterSkills Instance;

    [Header("Skill Aranacak Parent")]
    public GameObject characterSkillScrollContent;

    [Header("GUI de Skill Eklenecek Parent")]
    public GameObject skillsSpawnPoint;

    [Header("Skill Eklenen Objenin ici Bos Kalmamasi icin Gereken Prefab")]
    public GameObject _SPACE;
    /// <summary>
    /// Selection slots, where an empty slot is null; filled slots hold scroll-list objects or
    /// clicked row clones, and ShowSelectedSkills draws copies of them rather than moving them.
    /// </summary>
    public GameObject[] skillAdd;

    /// <summary>
    /// Maps the slot index as a string to the skill's SkillName; SaveSkills serialises it, so it
    /// has to change together with skillAdd.
    /// </summary>
    private Dictionary<string, string> skills = new Dictionary<string, string>();

    /// <summary>
    /// Built by SaveSkills and read by SAVESKILLSDATA, so the upload sends whatever the last
    /// SaveSkills produced.
    /// </summary>
    private string skillsData;

    private string[] getSkillsFromMemory;

    private PlayFabAuthenticator playFabAuthenticator;

    private bool IsActiveThisObject;

    //Skill Yetersiz Cizik
    private GameObject SelectSkillCardButton;
    string SelectSkillCardButtonTag = "SelectSkillCardButton";


    void Awake()
    {
        Instance = this;

        // Found by object name; its cached player id is what GetSkillsData sends with the request.
        playFabAuthenticator = GameObject.Find("PlayFabAuthenticator").GetComponent<PlayFabAuthenticator>();
        // Found by object name; the field stays null when no object of that name exists.
        SelectSkillCardButton = (GameObject.Find(SelectSkillCardButtonTag)) ? GameObject.Find(SelectSkillCardButtonTag) : null;

        // Gives the RANDOMSELECTEDSKILL preference a default when it is missing or empty.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("RANDOMSELECTEDSKILL"))) PlayerPrefs.SetString("RANDOMSELECTEDSKILL", "OrtakHeal");
    }


    /// <summary>
    /// Empties every slot and its dictionary key, destroys the GUI row, and hides the check mark
    /// (child 0) of every scroll-list item, without saving anything.
    /// </summary>
    public void DeleteGUIObjects()
    {


        if (skillAdd.Length >= 0)
        {
            // Destroy is deferred to the end of the frame, so the children stay in place while
            // this loop walks them.
            foreach (Transform child in skillsSpawnPoint.transform) GameObject.Destroy(child.gameObject);
        }

        for (int i = 0; i < skillAdd.Length; i++)
        {
            if (skillAdd[i] != null)
            {
                skillAdd[i] = null;
                skills.Remove(i.ToString());
            }
        }

        foreach (Transform child in characterSkillScrollContent.transform)
            child.transform.GetChild(0).gameObject.SetActive(false);
    }
    /// <summary>
    /// Toggles one skill. Locked skills are ignored, and a skill already in a slot is removed;
    /// otherwise the skill fills the first empty slot if fewer than three are taken. willDelete
    /// only blocks adding, so with it set the call can only remove. Every call that passes the lock
    /// check ends by redrawing the row and saving.
    /// </summary>
    public void SetThisSkill(GameObject _item, bool willDelete)
    {
        //kategori kilitli ise ekletme

        if (_item.GetComponent<SkillPrefabs>().isLocked)
            return;


        bool isSelected = false;
        bool isLastSkillSelected = false;
        int ilk3Skill = 0;

        //
        for (int i = 0; i < skillAdd.Length; i++)
        {
            if (skillAdd[i] != null)
            {
                // Copies in the GUI row carry Unity's seven-character "(Clone)" suffix, and
                // stripping it lets a clone match the slot holding its original. For example,
                // "Heal(Clone)" becomes "Heal", which is then found with Contains.
                if (_item.name.Contains("Clone"))
                {
                    if (skillAdd[i].gameObject.name.Contains(_item.gameObject.name.Substring(0, (_item.gameObject.name.Length - 7))))//Clone(len:7)
                        isLastSkillSelected = true;
                }
                else
                {
                    if (skillAdd[i].gameObject.name == _item.gameObject.name)
                        isLastSkillSelected = true;

                }

            }
        }
        // Counts filled slots; once the third one is counted, the flag is reused to block adding,
        // which caps the selection at three.
        for (int i = 0; i < skillAdd.Length; i++)
        {
            if (skillAdd[i] != null)
            {
                ilk3Skill++;
                if (ilk3Skill > 2)
                    isLastSkillSelected = true;
            }
        }
        // Only the first empty slot takes the skill; isSelected stops any later empty slot from
        // taking it as well.
        for (int i = 0; i < skillAdd.Length; i++)
        {
            if (skillAdd[i] == null && !isSelected && !isLastSkillSelected && !willDelete)
            {
                //Get selected skill
                isSelected = true;
                skillAdd[i] = _item;
                _item.transform.GetChild(0).gameObject.SetActive(true);

                // Dictionary.Add throws on an existing key, so a slot's key must be removed
                // whenever that slot is emptied.
                skills.Add(i.ToString(), _item.GetComponent<SkillPrefabs>().SkillName);

                //Skill Yetersiz Cizik
                SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.UnSelectText;
            }
        }

        //2 kere seciliyorsa
        if (!isSelected)
        {
            // Reached when nothing was added, because the skill was already chosen, the limit was
            // hit, or willDelete was set. Any slot holding the skill is emptied; if no slot does,
            // nothing changes, but the row is still redrawn and saved.
            for (int i = 0; i < skillAdd.Length; i++)
            {
                if (skillAdd[i] != null)
                {
                    if (_item.name.Contains("Clone"))
                    {
                        if (skillAdd[i].name.Contains(_item.gameObject.name.Substring(0, (_item.gameObject.name.Length - 7))))//Clone(len:7)
                        {

                            _item.transform.GetChild(0).gameObject.SetActive(false);
                            skillAdd[i] = null;
                            skills.Remove(i.ToString());

                            // A clone was clicked, so the check mark sits on the scroll-list
                            // original; it is found by the stripped name and hidden.
                            foreach (Transform child in characterSkillScrollContent.transform)
                                if (child.gameObject.name.Contains(_item.gameObject.name.Substring(0, (_item.gameObject.name.Length - 7))))//Clone(len:7)
                                {
                                    child.transform.GetChild(0).gameObject.SetActive(false);
                                    //Skill Yetersiz Cizik
                                    SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.SelectText;
                                }

                        }
                    }
                    else
                    {
                        if (skillAdd[i].name == _item.name)
                        {
                            // Here the clicked object is the scroll-list item itself, so hiding
                            // its own check mark is enough.
                            _item.transform.GetChild(0).gameObject.SetActive(false);
                            skillAdd[i] = null;
                            skills.Remove(i.ToString());

                            //Skill Yetersiz Cizik
                            SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.SelectText;
                        }
                    }

                }

            }
        }

        ShowSelectedSkills(true);

    }
    /// <summary>
    /// Rebuilds the GUI row from the slots, giving one child per slot. A filled slot becomes a
    /// clickable copy with child 3 hidden, and an empty one becomes a _SPACE filler. The row is
    /// saved only when _isSaved is true; loading passes false, so a download is not written
    /// straight back.
    /// </summary>
    void ShowSelectedSkills(bool _isSaved)
    {


        if (skillAdd.Length >= 0)
        {
            foreach (Transform child in skillsSpawnPoint.transform) GameObject.Destroy(child.gameObject);
        }
        for (int i = 0; i < skillAdd.Length; i++)
        {
            if (skillAdd[i] != null)
            {
                GameObject mySkillScrollItem = Instantiate(skillAdd[i], skillsSpawnPoint.transform, false);
                mySkillScrollItem.GetComponent<Button>().interactable = true;
                mySkillScrollItem.transform.GetChild(3).gameObject.SetActive(false);

                foreach (Transform children in skillsSpawnPoint.transform) children.gameObject.SetActive(true);
            }
            else Instantiate(_SPACE, skillsSpawnPoint.transform, false);

        }
        if (_isSaved) SaveSkills();


    }


    /// <summary>
    /// Writes the hero name followed by one ';'-separated piece per dictionary pair, using
    /// KeyValuePair's "[key, value]" text. For example, hero "Knight" with slot 0 set to "Heal"
    /// gives "Knight;[0, Heal]", saved under "SKILLSDATA_Knight". Nothing is saved when the result
    /// is empty.
    /// </summary>
    public void SaveSkills()
    {
        skillsData = null;
        skillsData += PlayerPrefs.GetString("LOCALselectedHero");
        foreach (KeyValuePair<string, string> s in skills) skillsData = skillsData + ";" + s;//bir hero icin skill bilgileri
        if (!string.IsNullOrEmpty(skillsData)) SAVESKILLSDATA("SKILLSDATA_" + PlayerPrefs.GetString("LOCALselectedHero"));

    }
    void SAVESKILLSDATA(string _SaveName)
    {
        // Only this one key is sent, so other user-data keys are left unchanged.
        var request = new UpdateUserDataRequest
        {
            Data = new Dictionary<string, string>
            {
                {_SaveName, skillsData }
            }

        };
        PlayFabClientAPI.UpdateUserData(request, result =>
        {
            Debug.Log("Successfully updated SAVESKILLSDATA");
        }, error =>
        {
            Debug.Log("Got error setting SAVESKILLSDATA MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
        });
    }
    /// <summary>
    /// Loads the saved set for _heroName and rebuilds the slots from it. Both branches first empty
    /// every slot and key, then redraw without saving; with no saved entry, the row shows only
    /// fillers.
    /// </summary>
    public void GetSkillsData(string _heroName)
    {
        string GETPLAYFABNAME = "SKILLSDATA_" + _heroName;

        // Keys is null, so no key filter is sent, and the hero's key is picked out of the full
        // result.
        var request = new GetUserDataRequest() { PlayFabId = playFabAuthenticator._playFabPlayerIdCache, Keys = null };
        PlayFabClientAPI.GetUserData(request, result =>
        {
            if (result.Data == null || !result.Data.ContainsKey(GETPLAYFABNAME))
            {
                Debug.Log("Onceden Kaydedilmis Skill Seti Bulunmuyor");
                IsActiveThisObject = false;



                for (int i = 0; i < skillAdd.Length; i++)
                {
                    skillAdd[i] = null;
                    skills.Remove(i.ToString());
                }
                ShowSelectedSkills(false);
            }
            else
            {
                IsActiveThisObject = false;

                // Piece 0 is the hero name; the remaining pieces are the "[index, SkillName]"
                // texts written by SaveSkills.
                string[] itemsSet = result.Data[GETPLAYFABNAME].Value.Split(';');

                for (int i = 0; i < skillAdd.Length; i++)
                {
                    skillAdd[i] = null;
                    skills.Remove(i.ToString());
                }
                for (int i = 1; i < itemsSet.Length; i++)
                {
                    // Keeps the text after the first space and drops the closing bracket. For
                    // example, "[0, Heal]" has its space at 3, so index becomes 4 and Substring(4,
                    // 9 - 4 - 1) yields "Heal".
                    int index = itemsSet[i].IndexOf(" ");
                    index++;
                    itemsSet[i] = itemsSet[i].Substring(index, (itemsSet[i].Length - index) - 1);

                    foreach (Transform child in characterSkillScrollContent.transform)
                    {
                        // The stored text is matched against scroll-list object names, and piece i
                        // goes to slot i - 1, so slots are refilled in the order the pieces were
                        // saved.
                        if (itemsSet[i] == child.gameObject.name)
                        {
                            skillAdd[i - 1] = child.gameObject;
                            child.GetChild(0).gameObject.SetActive(true);

                            skills.Add((i - 1).ToString(), child.gameObject.GetComponent<SkillPrefabs>().SkillName);
                        }
                    }



                }
                ShowSelectedSkills(false);

            }
        },
        error =>
        {
            // Errors are logged only while this object is active.
            if (this.gameObject.activeSelf)
            {
                Debug.Log("Got error GetItemsData: " + this.gameObject.name);
                Debug.Log(error.GenerateErrorReport());
                IsActiveThisObject = false;
            }
        });
    }


}
