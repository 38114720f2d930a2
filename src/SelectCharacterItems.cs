/*
 * Manages which item cards the player has equipped on the selected hero in the menu, dresses a
 * preview hero with them and stores the choice in PlayFab user data. The selection lives in two
 * parallel stores that SetThisItem, GetItemsData and CreateItemDataFromMenuManager keep in step:
 * the itemAdd slot array of card objects, and the items dictionary keyed by slot index. Every
 * change ends in the ShowSelectedItems coroutine. It strips old item objects from the preview
 * hero's rig points, spawns prefabs for the current selection and clones the dressed hero into
 * other menu spawn points. When asked to save, it serialises the selection and uploads it. Saving
 * then starts AddAndRemoveStatPointForItemSet, which turns the saved items and the player's level
 * into the hero's health, damage and ammo stats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SelectCharacterItems : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until this component wakes and then refers to the most recently
    /// woken instance.
    /// </summary>
    public static SelectCharacterItems Instance;

    [Header("Item Aranacak Parent")]
    public GameObject characterItemScrollContent;
    [Header("GUI de Item Eklenecek Parent")]
    public GameObject itemsSpawnPoint;
    [Header("GUI de Cannon Item Eklenecek Parent")]
    public GameObject itemCannonsSpawnPoint;

    //Inventory dan eklenmis selected item
    public GameObject[] itemAdd;
    /// <summary>
    /// Serialised selection built by SaveItems. The stat pass reads it instead of the server copy
    /// when it is called with true.
    /// </summary>
    string itemsData;
    string[] getItemsFromMemory;
    /// <summary>
    /// Maps the slot index, as a string, to the card's ItemName. It must hold a key for every
    /// non-null slot of itemAdd, because ShowSelectedItems indexes it directly and a missing key
    /// throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, string> items = new Dictionary<string, string>();

    /// <summary>
    /// Found by name in Awake. Only its cached player id is used, as the PlayFabId in GetItemsData.
    /// </summary>
    PlayFabAuthenticator playFabAuthenticator;
    bool IsActiveThisObject;
    string SelectSkillCardButtonTag = "SelectItemCardButton";
    /// <summary>
    /// Found by name once in Awake. The Text on its first child is switched between the select and
    /// unselect labels as cards are added or removed.
    /// </summary>
    GameObject SelectSkillCardButton;
    /// <summary>
    /// Holds the card that the most recent swap in SetThisItem pushed out of its slot.
    /// </summary>
    GameObject _lastChangeItem;
    /// <summary>
    /// Caches the singleton, the authenticator and the select button once, before any selection
    /// call can reach them.
    /// </summary>
    void Awake()
    {
        Instance = this;
        // Needs a scene object named PlayFabAuthenticator carrying that component when this wakes;
        // if Find returns null, GetComponent is called on null and Awake throws.
        playFabAuthenticator = GameObject.Find("PlayFabAuthenticator").GetComponent<PlayFabAuthenticator>();

        // Gives the found object or null; a missing button only shows up later, when SetThisItem
        // writes its label.
        SelectSkillCardButton = GameObject.Find(SelectSkillCardButtonTag) != null ? GameObject.Find(SelectSkillCardButtonTag) : null;
    }
   
    /// <summary>
    /// Toggles one card in the selection. A card already selected is removed, and a card that
    /// shares a slot group or category with a selected one replaces it. Otherwise the card goes
    /// into the first empty slot, provided fewer than three non-cannon cards are selected and no
    /// second cannon is being added. willDelete set to true blocks the adding step, so the call can
    /// only remove. Each call ends by starting ShowSelectedItems, which redraws and saves.
    /// </summary>
    public void SetThisItem(GameObject _item, bool willDelete, bool _isChangeThisItem)
    {
        // Locked cards are ignored outright: no slot, label or preview changes.
        if (_item.GetComponent<ItemPrefabs>().isLocked)
        {
            return;
        }

        // isNotLockedslot records that the card was placed, and isLock blocks placement.
        // isChangeThisItem marks that a swap happened, so the method runs itself again at the end.
        bool isNotLockedslot = false;
        bool isLock = false;
        bool isCannon = false;
        bool isChangeThisItem = false;

        // Counts selected non-cannon cards in the second pass below.
        int countOfitem = 0;
        // First pass: notes whether a cannon is already selected and whether this same card is. It
        // also swaps out any selected card in the same name group or category.
        for (int i = 0; i < itemAdd.Length; i++)
        {
            if (itemAdd[i] != null)
            {
                // Any selected cannon sets isCannon, which later stops a second cannon from being
                // added.
                if (itemAdd[i].gameObject.name.Contains("Cannon"))
                {
                    isCannon = true;
                }
                // Same card already selected: isLock stops the adding pass, so the removal pass
                // below takes the card out, and a second click becomes a deselect.
                if (itemAdd[i].gameObject.name == _item.gameObject.name)
                {
                    isLock = true;
                }
                // Head group: a selected head item and an incoming head item cannot both stay
                // selected.
                if (itemAdd[i].gameObject.name.Contains("item_CowboyHat") || 
                    itemAdd[i].gameObject.name.Contains("item_ImamCap") || 
                    itemAdd[i].gameObject.name.Contains("item_IndianHat") || 
                    itemAdd[i].gameObject.name.Contains("item_MexicanHat") || 
                    itemAdd[i].gameObject.name.Contains("item_PirateHat") || 
                    itemAdd[i].gameObject.name.Contains("item_RowdyHat") || 
                    itemAdd[i].gameObject.name.Contains("item_SoldierHelmet") || 
                    itemAdd[i].gameObject.name.Contains("item_StreamerHead") || 
                    itemAdd[i].gameObject.name.Contains("item_VikingHelmet") || 
                    itemAdd[i].gameObject.name.Contains("item_WizardHat"))
                {
                    if (_item.gameObject.name.Contains("item_CowboyHat") ||
                        _item.gameObject.name.Contains("item_ImamCap") ||
                        _item.gameObject.name.Contains("item_IndianHat") ||
                        _item.gameObject.name.Contains("item_MexicanHat") ||
                        _item.gameObject.name.Contains("item_PirateHat") ||
                        _item.gameObject.name.Contains("item_RowdyHat") ||
                        _item.gameObject.name.Contains("item_SoldierHelmet") ||
                        _item.gameObject.name.Contains("item_StreamerHead") ||
                        _item.gameObject.name.Contains("item_VikingHelmet") ||
                        _item.gameObject.name.Contains("item_WizardHat"))
                    {
                        Debug.Log("***********Head VAR");

                        // Contains on the selected name means an identical name counts as the same
                        // item. A slot holding item_CowboyHat with an incoming item_PirateHat
                        // swaps, while an incoming item_CowboyHat only sets isLock.
                        if (!itemAdd[i].gameObject.name.Contains(_item.gameObject.name))
                        {
                            isLock = true;
                            isChangeThisItem = true;
                            _lastChangeItem = itemAdd[i];
                            Debug.Log("***********Head DEGISTIR");
                            // The old key is removed first because Dictionary.Add throws when the
                            // key already exists.
                            items.Remove(i.ToString());
                            // Hides the selected mark on the card being pushed out.
                            itemAdd[i].transform.GetChild(0).gameObject.SetActive(false);
                            items.Add(i.ToString(), _item.GetComponent<ItemPrefabs>().ItemName);
                            // From here on the slot holds the incoming card. The remaining checks
                            // in this iteration look at it, and the category checks, which require
                            // differing ItemNames, cannot swap it with itself.
                            itemAdd[i] = _item;

                        }
                        else
                        {
                            isLock = true;
                        }
                    }
                    
                }
                // Face group, handled like heads: a differing incoming face item replaces the
                // selected one in its slot.
                if (itemAdd[i].gameObject.name.Contains("item_ImamBeard") || 
                    itemAdd[i].gameObject.name.Contains("item_RowdyEyebrow") ||  
                    itemAdd[i].gameObject.name.Contains("item_PirateEyePatch") ||  
                    itemAdd[i].gameObject.name.Contains("item_SoldierGlass") ||  
                    itemAdd[i].gameObject.name.Contains("item_StreamerMic") ||  
                    itemAdd[i].gameObject.name.Contains("item_VikingBeard") ||  
                    itemAdd[i].gameObject.name.Contains("item_WizardGlass"))
                {
                    if (_item.gameObject.name.Contains("item_ImamBeard") ||
                        _item.gameObject.name.Contains("item_RowdyEyebrow") ||
                        _item.gameObject.name.Contains("item_SoldierGlass") ||
                        _item.gameObject.name.Contains("item_StreamerMic") ||
                        _item.gameObject.name.Contains("item_VikingBeard") ||
                        _item.gameObject.name.Contains("item_WizardGlass"))
                    {
                        Debug.Log("***********FACE VAR");

                        if (!itemAdd[i].gameObject.name.Contains(_item.gameObject.name))
                        {
                            isLock = true;
                            isChangeThisItem = true;
                            _lastChangeItem = itemAdd[i];
                            Debug.Log("***********FACE DEGISTIR");
                            items.Remove(i.ToString());
                            itemAdd[i].transform.GetChild(0).gameObject.SetActive(false);
                            items.Add(i.ToString(), _item.GetComponent<ItemPrefabs>().ItemName);
                            itemAdd[i] = _item;
                        }
                        else
                        {
                            isLock = true;
                        }
                    }
                }

                // Neck group, with the same in-place swap.
                if (itemAdd[i].gameObject.name.Contains("item_CowboyNeck") ||
                    itemAdd[i].gameObject.name.Contains("item_IndianNeckless") ||
                    itemAdd[i].gameObject.name.Contains("item_MexicanScarf") ||
                    itemAdd[i].gameObject.name.Contains("item_SoldierName") ||
                    itemAdd[i].gameObject.name.Contains("item_StreamerNeckless"))
                {
                    if (_item.gameObject.name.Contains("item_CowboyNeck") ||
                        _item.gameObject.name.Contains("item_IndianNeckless") ||
                        _item.gameObject.name.Contains("item_MexicanScarf") ||
                        _item.gameObject.name.Contains("item_SoldierName") ||
                        _item.gameObject.name.Contains("item_StreamerNeckless"))
                    {
                        Debug.Log("***********NECKLESS VAR");

                        if (!itemAdd[i].gameObject.name.Contains(_item.gameObject.name))
                        {
                            isLock = true;
                            isChangeThisItem = true;
                            _lastChangeItem = itemAdd[i];
                            Debug.Log("***********NECKLESS DEGISTIR");
                            items.Remove(i.ToString());
                            itemAdd[i].transform.GetChild(0).gameObject.SetActive(false);
                            items.Add(i.ToString(), _item.GetComponent<ItemPrefabs>().ItemName);
                            itemAdd[i] = _item;
                        }
                        else
                        {
                            isLock = true;
                        }
                    }

                }
                // Belt and axe group, with the same in-place swap.
                if (itemAdd[i].gameObject.name.Contains("item_CowboyBelt") ||
                    itemAdd[i].gameObject.name.Contains("item_ImamBelt") ||
                    itemAdd[i].gameObject.name.Contains("item_IndianAxe") ||
                    itemAdd[i].gameObject.name.Contains("item_MexicanBelt") ||
                    itemAdd[i].gameObject.name.Contains("item_PirateAxe") ||
                    itemAdd[i].gameObject.name.Contains("item_RowdyBelt") ||
                    itemAdd[i].gameObject.name.Contains("item_VikingAxe") ||
                    itemAdd[i].gameObject.name.Contains("item_WizardBelt"))
                {
                    if (_item.gameObject.name.Contains("item_CowboyBelt") ||
                        _item.gameObject.name.Contains("item_ImamBelt") ||
                        _item.gameObject.name.Contains("item_IndianAxe") ||
                        _item.gameObject.name.Contains("item_MexicanBelt") ||
                        _item.gameObject.name.Contains("item_PirateAxe") ||
                        _item.gameObject.name.Contains("item_RowdyBelt") ||
                        _item.gameObject.name.Contains("item_VikingAxe") ||
                        _item.gameObject.name.Contains("item_WizardBelt"))
                    {
                        Debug.Log("***********BELT VAR");

                        if (!itemAdd[i].gameObject.name.Contains(_item.gameObject.name))
                        {
                            isLock = true;
                            isChangeThisItem = true;
                            _lastChangeItem = itemAdd[i];
                            Debug.Log("***********BELT DEGISTIR");
                            items.Remove(i.ToString());
                            itemAdd[i].transform.GetChild(0).gameObject.SetActive(false);
                            items.Add(i.ToString(), _item.GetComponent<ItemPrefabs>().ItemName);
                            itemAdd[i] = _item;
                        }
                        else
                        {
                            isLock = true;
                        }
                    }
                }
                // This swap works on ItemPrefabs category flags rather than names. Two different
                // cards that both have category 1 set cannot both stay selected, so the incoming
                // one takes the slot.
                if(itemAdd[i].gameObject.GetComponent<ItemPrefabs>().itemKategory[1] && 
                    _item.gameObject.GetComponent<ItemPrefabs>().itemKategory[1] &&
                    (itemAdd[i].gameObject.GetComponent<ItemPrefabs>().ItemName != _item.gameObject.GetComponent<ItemPrefabs>().ItemName))
                {                  
                    isLock = true;
                    isChangeThisItem = true;
                    _lastChangeItem = itemAdd[i];
                    Debug.Log("***********Kategori 1 DEGISTIR");
                    items.Remove(i.ToString());
                    itemAdd[i].transform.GetChild(0).gameObject.SetActive(false);
                    items.Add(i.ToString(), _item.GetComponent<ItemPrefabs>().ItemName);
                    itemAdd[i] = _item;
                }
                // Same rule for category 2.
                if (itemAdd[i].gameObject.GetComponent<ItemPrefabs>().itemKategory[2] &&
                    _item.gameObject.GetComponent<ItemPrefabs>().itemKategory[2] &&
                    (itemAdd[i].gameObject.GetComponent<ItemPrefabs>().ItemName != _item.gameObject.GetComponent<ItemPrefabs>().ItemName))
                {
                    isLock = true;
                    isChangeThisItem = true;
                    _lastChangeItem = itemAdd[i];
                    Debug.Log("***********Kategori 2 DEGISTIR");
                    items.Remove(i.ToString());
                    itemAdd[i].transform.GetChild(0).gameObject.SetActive(false);
                    items.Add(i.ToString(), _item.GetComponent<ItemPrefabs>().ItemName);
                    itemAdd[i] = _item;
                }

            }
        }

        // Second pass, which counts only when the incoming card is not a cannon. Once the count
        // passes two, placement is blocked: with three non-cannon cards selected a fourth is
        // refused, while two allow a third. Cannons never count and are never blocked here.
        for (int i = 0; i < itemAdd.Length; i++)
        {

            if (itemAdd[i] != null && !itemAdd[i].gameObject.name.Contains("Cannon") && !_item.gameObject.name.Contains("Cannon"))
            {
                countOfitem++;
                if (countOfitem > 2)
                {
                    isLock = true;
                }
            }
        }

        // Third pass places the card in the first empty slot; isNotLockedslot turns true after
        // that, so later empty slots are skipped. Nothing is placed if the card is blocked,
        // already selected, swapped in above, or willDelete is set.
        for (int i = 0; i < itemAdd.Length; i++)
        {
            if (itemAdd[i] == null && !isNotLockedslot && !isLock && !willDelete)
            {
                // A second cannon is refused while one is already selected.
                if (!((isCannon && _item.gameObject.name.Contains("Cannon"))))
                {
                    Debug.Log("--adddddddd**/*/*/*/*/*/*/*/*/*/*/*/*/*/*/*>");
                    // Plays sound index 1 on every successful add.
                    SoundManager.Instance.PlaySkillSoundIndex(1);
                    isNotLockedslot = true;
                    itemAdd[i] = _item;
                    // Shows the card's selected mark.
                    _item.transform.GetChild(0).gameObject.SetActive(true);

                    items.Add(i.ToString(), _item.GetComponent<ItemPrefabs>().ItemName);
                    // The label switches to the unselect text to match a card that is now
                    // selected.
                    SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.UnSelectText;
                    
                }
            }
        }

        // Runs whenever nothing was placed. It clears every slot holding a card with the same
        // name, hides the card's mark and drops the slot's key. After a swap this also clears the
        // slot the incoming card was just written into, so the old card is out and the new one is
        // unplaced until the re-run below.
        if (!isNotLockedslot)
        {                     
            for (int i = 0; i < itemAdd.Length; i++)
            {
                if (itemAdd[i] != null && itemAdd[i].gameObject.name == _item.gameObject.name)
                {
                    _item.transform.GetChild(0).gameObject.SetActive(false);
                    itemAdd[i] = null;
                    items.Remove(i.ToString());
                    SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.SelectText;
                    Debug.Log("--removeeeee-----**/*/*/*/*/*/*/*/*/*/*/*/*/*/*/*>");
                }
            }                           
        }

        // Runs again after a swap. The swapped slot is now empty, so the card goes through the
        // normal adding pass into the first empty slot, which can be a lower index than the one it
        // replaced. The nested call starts its own ShowSelectedItems too, so a swap triggers two
        // redraws and two saves.
        if (isChangeThisItem)
        {
            Debug.Log("----------------------**/*/*/*/*/*/*/*/*/*/*/*/*/*/*/*>");
            SetThisItem(_item, false, isChangeThisItem);
        }

        // Redraws the preview and saves, as the first argument is true.
        StartCoroutine(ShowSelectedItems(true, false));       
    }
    /// <summary>
    /// Hides the selected mark of each selected card whose name contains the name of a card in the
    /// scroll list. The slots and the items dictionary are left as they are.
    /// </summary>
    public void ResetSelectedItemaSetUI()
    {
        for (int i = 0; i < itemAdd.Length; i++)
        {
            if (itemAdd[i] != null)
            {
                foreach (Transform item in characterItemScrollContent.transform)
                {
                    if (itemAdd[i].gameObject.name.Contains(item.gameObject.name))
                    {
                        itemAdd[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
            }         
        }
    }
    /// <summary>
    /// Rebuilds the dressed preview hero from the current slots. _isSaved adds the Monkey rotation
    /// fix and a save at the end, and _selected plays the selection animation on the copied hero.
    /// The hero being dressed is the first child of MenuManager's ItemsPlayerAvatarSpawnPoint, and
    /// it must carry HeroRigPointForItemSet.
    /// </summary>
    public IEnumerator ShowSelectedItems(bool _isSaved, bool _selected)
    {

        Debug.Log("*******ShowSelectedItems:*********");
        // Waits at least one frame before touching the hierarchy.
        yield return new WaitForSeconds(0.001f);
        //GET INFO FROM SELECTED
        if (itemAdd.Length >= 0)
        {
            // Array lengths are never negative, so these GUI parents are emptied on every run.
            foreach (Transform child in itemCannonsSpawnPoint.transform) { GameObject.Destroy(child.gameObject); }
            foreach (Transform child in itemsSpawnPoint.transform) { GameObject.Destroy(child.gameObject); }
        }
        //show selected item to menu
        if (itemAdd.Length >= 0)
        {
            // Removes the previous cannon preview before the cannons are spawned again below.
            foreach (Transform child in MenuManager.Instance.ItemsCannonAvatarSpawnPoint.transform) { GameObject.Destroy(child.gameObject); }//yeniden spawnlanacak playerAvatar icine
        }

        // Strips earlier equipment from the four rig points that items attach to. Only direct
        // children whose names contain "item" are removed, so the rig's own objects stay. Destroy
        // takes effect at the end of the frame, so these objects still exist until the wait
        // further down.
        foreach (Transform item in MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().headRigPoint)
        {
            if (item.name.Contains("item"))
            {
                GameObject.Destroy(item.gameObject);
            }           
        }
        foreach (Transform item in MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().JawRigPoint)
        {
            if (item.name.Contains("item"))
            {
                GameObject.Destroy(item.gameObject);
            }
        }
        foreach (Transform item in MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().spine4RigPoint)
        {
            if (item.name.Contains("item"))
            {
                GameObject.Destroy(item.gameObject);
            }
        }
        foreach (Transform item in MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().spine1RigPoint)
        {
            if (item.name.Contains("item"))
            {
                GameObject.Destroy(item.gameObject);
            }
        }
        // Cannon pass: a slot whose stored ItemName contains "Cannon" spawns every available
        // cannon prefab whose name contains that ItemName, under the cannon preview parent.
        for (int i = 0; i < itemAdd.Length; i++)
        {
            if (itemAdd[i] != null)
            {
                // Reads the dictionary entry for this slot, so the key must exist for every filled
                // slot.
                if (items[i.ToString()].Contains("Cannon"))//Cannon
                {
                    for (int j = 0; j < MenuManager.Instance.availableCannon.Length; j++)
                    {
                        if (MenuManager.Instance.availableCannon[j].name.Contains(items[i.ToString()]))
                        {
                            // Turns off ObjectRotate on each direct child of the new cannon copy;
                            // the copy's root is not checked.
                            foreach (Transform item in Instantiate(MenuManager.Instance.availableCannon[j], MenuManager.Instance.ItemsCannonAvatarSpawnPoint.transform, false).transform)
                            {                             
                                if (item.gameObject.GetComponent<ObjectRotate>())
                                    item.gameObject.GetComponent<ObjectRotate>().enabled = false;                                                             
                            }                            
                        }
                    }
                }

            }
        }
        // Items below are created with identity world rotation and keep their world pose when
        // parented. Turning the hero to 180 degrees first gives them the same orientation relative
        // to the hero on every rebuild.
        MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().HeroTransform.eulerAngles = new Vector3(0, 180, 0);
        //goz burun kulak  etc
        for (int i = 0; i < itemAdd.Length; i++)
        {
            if (itemAdd[i] != null)
            {
                if (!items[i.ToString()].Contains("Cannon"))//Cannon
                {
                    // The preview hero itself; its name decides the per-hero placement tweaks
                    // below.
                    GameObject item = MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).gameObject;

                    //goz burun head
                    if (items[i.ToString()].Contains("item_CowboyHat") ||
                        items[i.ToString()].Contains("item_ImamCap") ||
                        items[i.ToString()].Contains("item_IndianHat") ||
                        items[i.ToString()].Contains("item_MexicanHat") ||
                        items[i.ToString()].Contains("item_PirateEyePatch") ||
                        items[i.ToString()].Contains("item_PirateHat") ||
                        items[i.ToString()].Contains("item_RowdyEyebrow") ||
                        items[i.ToString()].Contains("item_RowdyHat") ||
                        items[i.ToString()].Contains("item_SoldierGlass") ||
                        items[i.ToString()].Contains("item_SoldierHelmet") ||
                        items[i.ToString()].Contains("item_StreamerHead") ||
                        items[i.ToString()].Contains("item_StreamerMic") ||
                        items[i.ToString()].Contains("item_VikingHelmet") ||
                        items[i.ToString()].Contains("item_WizardGlass") ||
                        items[i.ToString()].Contains("item_WizardHat"))
                    {
                        // Head-attached items, which include eye, eyebrow and mic pieces as well
                        // as hats. The prefab is looked up by ItemName plus "_" plus the selected
                        // hero key, so item_CowboyHat with hero_Monkey matches a prefab whose name
                        // contains item_CowboyHat_hero_Monkey. Every matching prefab is spawned.
                        for (int j = 0; j < MenuManager.Instance.ItemsUISet.Length; j++)
                        {
                            if (MenuManager.Instance.ItemsUISet[j].name.Contains(items[i.ToString()] + "_" + PlayerPrefs.GetString("selectedHero")))
                            {
                                //SpawnPoint position
                                GameObject equipItem = Instantiate(MenuManager.Instance.ItemsUISet[j], MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().headRigPoint.transform.position, Quaternion.Euler(0f, 0f, 0f));
                                // The item is spawned at the head point's world position and
                                // parented there, and SetParent keeps that world pose. The code
                                // below then overwrites the local scale, and for some hero and
                                // item pairs the local position and rotation too.
                                equipItem.transform.SetParent(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().headRigPoint);

                                // Per-hero overrides: Monkey, Ostrich, Turtle and Penguin each
                                // have their own scale or offsets for particular items, and any
                                // other hero gets a uniform 0.07 scale.
                                if (item.name.Contains("Monkey"))
                                {
                                    if (items[i.ToString()].Contains("item_PirateHat"))
                                    {
                                        equipItem.transform.localScale = new Vector3(0.0058f, 0.0058f, 0.0058f);
                                    }
                                    else if (items[i.ToString()].Contains("item_RowdyHat"))
                                    {
                                        // The Rowdy hat on the Monkey gets a full local pose, not
                                        // just a scale.
                                        equipItem.transform.localPosition = new Vector3(0.463f, -0.316f, 0.012f);
                                        equipItem.transform.localScale = new Vector3(0.067f, 0.067f, 0.067f);
                                        equipItem.transform.localRotation = Quaternion.Euler(-47.061f, 89.94801f, -1.165f);
                                    }
                                    else if (items[i.ToString()].Contains("item_PirateEyePatch"))
                                    {
                                        equipItem.transform.localScale = new Vector3(0.006f, 0.006f, 0.006f);
                                    }
                                    else
                                    {
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }

                                }
                                else if (item.name.Contains("Ostrich"))
                                {
                                    if (items[i.ToString()].Contains("item_SoldierHelmet"))
                                    {
                                        equipItem.transform.localPosition = new Vector3(-0.031f, 0.025f, 0.001f);
                                        equipItem.transform.localScale = new Vector3(0.075f, 0.075f, 0.075f);
                                    }
                                    else if (items[i.ToString()].Contains("item_WizardGlass"))
                                    {
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                    else
                                    {
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                }
                                else if (item.name.Contains("Turtle"))
                                {
                                    if (items[i.ToString()].Contains("item_IndianHat"))
                                    {
                                        equipItem.transform.localPosition = new Vector3(0.009f, -0.007f, 0f);
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                    else
                                    {
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                }
                                else if (item.name.Contains("Penguin"))
                                {
                                    if (items[i.ToString()].Contains("item_RowdyHat"))
                                    {
                                        equipItem.transform.localPosition = new Vector3(-0.1145f, 0.0978f, 0.0113f);
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                    else if (items[i.ToString()].Contains("item_RowdyEyebrow"))
                                    {
                                        equipItem.transform.localPosition = new Vector3(-0.0506f, 0.0157f, 0f);
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                    else
                                    {
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                }
                                else
                                {
                                    equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                }
                            }
                        }
                    }


                    else if (items[i.ToString()].Contains("item_ImamBeard") ||
                    items[i.ToString()].Contains("item_VikingBeard"))
                    {
                        // Beard items attach to the jaw point with a 0.07 scale, and each also
                        // brings a companion piece on the head point.
                        for (int j = 0; j < MenuManager.Instance.ItemsUISet.Length; j++)
                        {
                            if (MenuManager.Instance.ItemsUISet[j].name.Contains(items[i.ToString()] + "_" + PlayerPrefs.GetString("selectedHero")))
                            {
                                //SpawnPoint position
                                GameObject equipItem = Instantiate(MenuManager.Instance.ItemsUISet[j], MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().JawRigPoint.transform.position, Quaternion.Euler(0f, 0f, 0f));
                                equipItem.transform.SetParent(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().JawRigPoint);
                                equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);

                                // The Imam beard also spawns every prefab matching
                                // item_ImamEyebrow for this hero, on the head point.
                                if (items[i.ToString()].Contains("item_ImamBeard"))
                                {
                                    for (int s = 0; s < MenuManager.Instance.ItemsUISet.Length; s++)
                                    {
                                        if (MenuManager.Instance.ItemsUISet[s].name.Contains("item_ImamEyebrow" + "_" + PlayerPrefs.GetString("selectedHero")))
                                        {
                                            GameObject equipItem2 = Instantiate(MenuManager.Instance.ItemsUISet[s], MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().headRigPoint.transform.position, Quaternion.Euler(0f, 0f, 0f));
                                            equipItem2.transform.SetParent(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().headRigPoint);
                                            equipItem2.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                        }
                                    }

                                }
                                // The Viking beard also spawns the matching Viking mustache on the
                                // head point, with a small local offset on the Monkey.
                                if (items[i.ToString()].Contains("item_VikingBeard"))
                                {
                                    for (int s = 0; s < MenuManager.Instance.ItemsUISet.Length; s++)
                                    {
                                        if (MenuManager.Instance.ItemsUISet[s].name.Contains("item_VikingMustache" + "_" + PlayerPrefs.GetString("selectedHero")))
                                        {
                                            GameObject equipItem2 = Instantiate(MenuManager.Instance.ItemsUISet[s], MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().headRigPoint.transform.position, Quaternion.Euler(0f, 0f, 0f));
                                            equipItem2.transform.SetParent(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().headRigPoint);
                                            equipItem2.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);

                                            if (item.name.Contains("Monkey"))
                                            {
                                                equipItem2.transform.localPosition = new Vector3(0f, 0f, 0.001f);

                                            }
                                           
                                        }                                 
                                    }
                                }
                            }
                        }
                    }



                    //ITEM SET 3
                    else if (items[i.ToString()].Contains("item_CowboyNeck") ||
                    items[i.ToString()].Contains("item_IndianNeckless") ||
                    items[i.ToString()].Contains("item_SoldierName") ||
                    items[i.ToString()].Contains("item_StreamerNeckless") ||
                    items[i.ToString()].Contains("item_MexicanScarf"))
                    {
                        // Neck items attach to the spine4 point; only the Turtle wearing the
                        // Streamer necklace gets a position offset.
                        for (int j = 0; j < MenuManager.Instance.ItemsUISet.Length; j++)
                        {
                            if (MenuManager.Instance.ItemsUISet[j].name.Contains(items[i.ToString()] + "_" + PlayerPrefs.GetString("selectedHero")))
                            {
                                //SpawnPoint position
                                GameObject equipItem = Instantiate(MenuManager.Instance.ItemsUISet[j], MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().spine4RigPoint.transform.position, Quaternion.Euler(0f, 0f, 0f));
                                equipItem.transform.SetParent(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().spine4RigPoint);


                                if (item.name.Contains("Turtle"))
                                {
                                    if (items[i.ToString()].Contains("item_StreamerNeckless"))
                                    {
                                        equipItem.transform.localPosition = new Vector3(0.044f, -0.006f, 0f);
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                    else
                                    {
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }

                                }
                                else
                                {
                                    equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                }
                            }
                        }
                    }
                    //ITEM SET 4
                    else if (items[i.ToString()].Contains("item_CowboyBelt") ||
                    items[i.ToString()].Contains("item_ImamBelt") ||
                    items[i.ToString()].Contains("item_IndianAxe") ||
                    items[i.ToString()].Contains("item_MexicanBelt") ||
                    items[i.ToString()].Contains("item_PirateAxe") ||
                    items[i.ToString()].Contains("item_RowdyBelt") ||
                    items[i.ToString()].Contains("item_ImamBelt") ||
                    items[i.ToString()].Contains("item_VikingAxe") ||
                    items[i.ToString()].Contains("item_WizardBelt"))
                    {
                        // Belt and axe items attach to the spine1 point; the Rowdy belt gets an
                        // offset on the Penguin and on the Monkey.
                        for (int j = 0; j < MenuManager.Instance.ItemsUISet.Length; j++)
                        {
                            if (MenuManager.Instance.ItemsUISet[j].name.Contains(items[i.ToString()] + "_" + PlayerPrefs.GetString("selectedHero")))
                            {
                                //SpawnPoint position
                                GameObject equipItem = Instantiate(MenuManager.Instance.ItemsUISet[j], MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().spine1RigPoint.transform.position, Quaternion.Euler(0f, 0f, 0f));
                                equipItem.transform.SetParent(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().spine1RigPoint);


                                if (item.name.Contains("Penguin"))
                                {
                                    if (items[i.ToString()].Contains("item_RowdyBelt"))
                                    {
                                        equipItem.transform.localPosition = new Vector3(0f, 0.001f, -0.025f);
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                    else
                                    {
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }

                                }
                                else if (item.name.Contains("Monkey"))
                                {
                                    if (items[i.ToString()].Contains("item_RowdyBelt"))
                                    {
                                        equipItem.transform.localPosition = new Vector3(0f, 0.011f, -0.007f);
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }
                                    else
                                    {
                                        equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                    }

                                }
                                else
                                {
                                    equipItem.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
                                }
                            }
                        }
                    }
                }
            }
        }
        // The Monkey rotation fix runs only on the saving path.
        if(_isSaved)
        MonkeyItemEditRotation();
        // Lets the Destroy calls above complete, so the hero copied next no longer carries the
        // removed items.
        yield return new WaitForSeconds(0.001f);
        // Copies the dressed hero into the other menu spawn points.
        CopyHeroItemDataForMenu(_selected);
        // Saving comes last, after the preview and its copies show the selection.
        if(_isSaved)
            SaveItems();
    }

   
    /// <summary>
    /// For a Monkey preview hero only, sets fixed local rotations on the item children of the
    /// spine4 and spine1 points.
    /// </summary>
    void MonkeyItemEditRotation()
    {
        //monkey rotation dusuyor
        if (MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).gameObject.name.Contains("Monkey"))
        {
            foreach (Transform item in MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().spine4RigPoint)
            {
                if (item.name.Contains("item"))
                {
                    item.localRotation = Quaternion.Euler(-86f, 90f, item.localRotation.z);
                }
            }
            foreach (Transform item in MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).GetComponent<HeroRigPointForItemSet>().spine1RigPoint)
            {
                if (item.name.Contains("item"))
                {
                    item.localRotation = Quaternion.Euler(93f, 270f, item.localRotation.z);
                }
            }
        }
    }
    /// <summary>
    /// Replaces the heroes at the avatar and selected spawn points with fresh copies of the dressed
    /// preview hero and stores them in MenuManager. Nothing happens if the preview parent has no
    /// child.
    /// </summary>
    public void CopyHeroItemDataForMenu(bool _selected)
    {
        try
        {
            if (MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.childCount > 0)
            {

                foreach (Transform child in MenuManager.Instance.playerAvatarSpawnPoint.transform) { GameObject.Destroy(child.gameObject); }
                foreach (Transform child in MenuManager.Instance.playerSelectedSpawnPoint.transform) { GameObject.Destroy(child.gameObject); }
                // The copy is placed with worldPositionStays false, so it takes its pose relative
                // to the new parent.
                MenuManager.Instance.heroAnimatorInAvatarPoint = Instantiate(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).gameObject, MenuManager.Instance.playerAvatarSpawnPoint.transform, false);
                MenuManager.Instance.heroAnimatorInSelectedPoint = Instantiate(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).gameObject, MenuManager.Instance.playerSelectedSpawnPoint.transform, false);
                // _selected plays the Selection animation on the avatar-point copy only.
                if (_selected)
                {
                    Animator animatorAvatarPoint = MenuManager.Instance.heroAnimatorInAvatarPoint.GetComponent<Animator>();
                    MenuManager.Instance.HeroAnimation("Selection", animatorAvatarPoint);
                }
            }
        }
        catch (System.Exception e)
        {
            // Any exception during copying triggers a full reload of game data through
            // MenuManager, and then the exception is logged.
            MenuManager.Instance.LOADGAMEDATA();
            Debug.LogError("****ERROR ->" + e);
        }

    }
    /// <summary>
    /// Keeps one copy of the dressed preview hero under the scene object named COPYHEROITEMSET.
    /// Earlier copies whose names contain the hero's name are destroyed, then a new copy is added.
    /// </summary>
    public void CopyHeroOnSceneObject()
    {
        string heroOnSceneItemSetPointTag = "COPYHEROITEMSET";

        foreach (Transform item in GameObject.Find(heroOnSceneItemSetPointTag).transform)
        {
            if (item.gameObject.name.Contains(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).gameObject.name))
            {
                GameObject.Destroy(item.gameObject);
            }
        }
        GameObject copyHeroObject = Instantiate(MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).gameObject, GameObject.Find(heroOnSceneItemSetPointTag).transform, false);
        // Gives the copy the exact source name instead of the name Unity gives to clones.
        copyHeroObject.name = MenuManager.Instance.ItemsPlayerAvatarSpawnPoint.transform.GetChild(0).gameObject.name;
        Debug.Log("********************************************************************11111111");
    }
    
    /// <summary>
    /// Serialises the selection as the hero key followed by one ';'-separated entry per dictionary
    /// pair. KeyValuePair formats itself as [key, value], so two items give, for example,
    /// hero_Monkey;[0, item_CowboyHat];[2, item_VikingAxe]. The loaders and the stat pass depend on
    /// this exact bracketed form.
    /// </summary>
    void SaveItems()
    {
        // Starts from null; appending a string to null gives that string, so the hero key becomes
        // the first field.
        itemsData = null;
        itemsData += PlayerPrefs.GetString("selectedHero");
        foreach (var item in items)
        {
            itemsData += ";" + item;
        }
        // The upload and the stat refresh run only when something was written, which holds
        // whenever the hero key is non-empty or any item is selected.
        if (!string.IsNullOrEmpty(itemsData))
        {
            // Stored per hero, under ITEMSDATA_ plus the hero key.
            SAVEITEMSSDATA("ITEMSDATA_" + PlayerPrefs.GetString("selectedHero"));
            // Recomputes stats from the string just built rather than from the server copy. The
            // upload callback is asynchronous, so this can start before the upload finishes.
            StartCoroutine(AddAndRemoveStatPointForItemSet(true));
        }
    }
    /// <summary>
    /// Uploads itemsData to PlayFab user data under the given key. On success MenuManager reloads
    /// all game data; on failure the error report is logged and nothing is retried.
    /// </summary>
    void SAVEITEMSSDATA(string _SaveName)
    {
        var request = new PlayFab.ClientModels.UpdateUserDataRequest
        {
            Data = new Dictionary<string, string>
            {
                {_SaveName, itemsData}
            }
        };

        PlayFab.PlayFabClientAPI.UpdateUserData(request, result =>
        {
            Debug.Log("Successfully updated SAVEITEMSSDATA");
            MenuManager.Instance.LOADGAMEDATA();
        },
        error =>
        {
            Debug.Log("Got error setting SAVEITEMSSDATA MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
        });
    }

   /// <summary>
   /// Loads this hero's saved selection from PlayFab and rebuilds the slots from it. A missing
   /// record clears every slot, while a present one is parsed back into slots and shown without
   /// saving.
   /// </summary>
   public void GetItemsData()
    {
        string GETPLAYFABNAME = ("ITEMSDATA_" + PlayerPrefs.GetString("selectedHero"));
        Dictionary<int, string> itemsSetPlayFab = new Dictionary<int, string>();

        // Asks for the user data of the cached player id; the result is then searched for this
        // hero's key.
        var requestItemsSet = new PlayFab.ClientModels.GetUserDataRequest()
        {
            PlayFabId = playFabAuthenticator._playFabPlayerIdCache,
            Keys = null
        };
        PlayFab.PlayFabClientAPI.GetUserData(requestItemsSet, result =>
        {
            // No data at all, or no entry for this hero: every slot and its key are cleared, and
            // the preview is not redrawn.
            if (result.Data == null || !result.Data.ContainsKey(GETPLAYFABNAME))
            {
                Debug.Log("Onceden Kaydedilmis Item Seti Bulunmuyor");
                IsActiveThisObject = false;
                for (int i = 0; i < itemAdd.Length; i++)
                {
                    itemAdd[i] = null;
                    items.Remove(i.ToString());
                }
            }
            else
            {
                IsActiveThisObject = false;
                // The first field is the hero key and is skipped; each later field is a bracketed
                // [slot, name] pair.
                string[] itemsSet = result.Data[GETPLAYFABNAME].Value.Split(';');
                // Clears the previous selection before refilling, so the Add calls below do not
                // meet existing keys.
                for (int i = 0; i < itemAdd.Length; i++)
                {
                    itemAdd[i] = null;
                    items.Remove(i.ToString());
                }
                // Slots are filled by position in the saved string, not by the saved slot number,
                // so entries [0, a] and [2, b] land in slots 0 and 1. A name with no matching card
                // leaves its slot empty. More fields than slots would index past itemAdd and throw
                // IndexOutOfRangeException.
                for (int j = 1; j < itemsSet.Length; j++)
                {
                    int nameChanger = itemsSet[j].IndexOf(" ");
                    nameChanger++;
                    // Cuts the name out of the bracketed pair. For [0, item_CowboyHat], which is
                    // 19 characters, the space is at 3, so the name starts at 4 and runs 19 - 4 -
                    // 1 = 14 characters, leaving out the closing bracket.
                    itemsSet[j] = itemsSet[j].Substring(nameChanger, itemsSet[j].Length - nameChanger - 1);
                    foreach (Transform item in characterItemScrollContent.transform)
                    {
                        if (itemsSet[j] == item.gameObject.name)
                        {
                            // Selects the matching card: fills the slot, shows its mark and
                            // records its ItemName under the same slot key.
                            itemAdd[j - 1] = item.gameObject;
                            item.GetChild(0).gameObject.SetActive(true);

                            items.Add((j - 1).ToString(), item.gameObject.GetComponent<ItemPrefabs>().ItemName);
                        }
                    }
                }
                // Redraws without saving, since the data has just come from the server.
                StartCoroutine(ShowSelectedItems(false, false));
            }
        },
        error =>
        {
            // A failed request is retried straight away while this object is active, with no limit
            // on attempts.
            if (this.gameObject.activeSelf)
            {
                Debug.Log("Got error GetItemsData: "+this.gameObject.name);
                Debug.Log(error.GenerateErrorReport());

                GetItemsData();
                IsActiveThisObject = false;
            }

        });
    }
  
    /// <summary>
    /// Parses the same way as GetItemsData, but from an entry array that MenuManager already holds.
    /// It passes _selected on, so the copied hero can play its selection animation.
    /// </summary>
    public void CreateItemDataFromMenuManager(string[] _itemsSet, bool _selected)
    {

        for (int i = 0; i < itemAdd.Length; i++)
        {
            itemAdd[i] = null;
            items.Remove(i.ToString());
        }
        for (int j = 1; j < _itemsSet.Length; j++)
        {
            int nameChanger = _itemsSet[j].IndexOf(" ");
            nameChanger++;
            // Entries from index 1 on are rewritten in place to bare item names, so the caller's
            // array is changed too.
            _itemsSet[j] = _itemsSet[j].Substring(nameChanger, _itemsSet[j].Length - nameChanger - 1);

            foreach (Transform item in characterItemScrollContent.transform)
            {
                if (_itemsSet[j] == item.gameObject.name)
                {
                    itemAdd[j - 1] = item.gameObject;
                    item.GetChild(0).gameObject.SetActive(true);
                    items.Add((j - 1).ToString(), item.gameObject.GetComponent<ItemPrefabs>().ItemName);
                }
            }
        }
        // Redraws without saving.
        StartCoroutine(ShowSelectedItems(false, _selected));      
    }
    /// <summary>
    /// Recomputes the battle hero's health, damage and ammo from its equipped items plus the
    /// player's level, then saves the result. _isCheckOrAdd uses the selection just built, and the
    /// menu hero it belongs to, instead of the server copy.
    /// </summary>
    public IEnumerator AddAndRemoveStatPointForItemSet(bool _isCheckOrAdd)
    {
        // Item cards are read from the scene object named ItemContent; a saved item with no card
        // there adds nothing.
        GameObject _itemContent = GameObject.Find("ItemContent");
        int selectedHeroIndex = -1;
        // true uses the hero being edited and the selection just built; false uses the battle hero
        // and its server-stored selection.
        string heroKey = _isCheckOrAdd ? PlayerPrefs.GetString("selectedHero") : PlayerPrefs.GetString("selectedHeroForBattle");
        // Maps the hero key to its index in MenuManager.HEROSDATA: Turtle 0, Penguin 1, Monkey 2,
        // Ostrich 3. Any other key leaves the index at -1.
        switch (heroKey)
        {
            case "hero_Turtle":
                selectedHeroIndex = 0;
                break;
            case "hero_Penguin":
                selectedHeroIndex = 1;
                break;
            case "hero_Ostrich":
                selectedHeroIndex = 3;
                break;
            case "hero_Monkey":
                selectedHeroIndex = 2;
                break;
        }
        // Item and level bonuses are recomputed from zero on top of the stored hero record, so
        // earlier bonuses are not carried over.
        PlayerValue _heroValue = JsonUtility.FromJson<PlayerValue>(MenuManager.Instance.HEROSDATA[selectedHeroIndex]);
        _heroValue.statHealth = 0;
        _heroValue.statDamage = 0;
        _heroValue.statAmmo = 0;
        string[] itemsDataServer = null;
        // Server copy of the saved selection, if there is one.
        if (MenuManager.Instance.SERVERDATA.TryGetValue("ITEMSDATA_" + heroKey, out PlayFab.ClientModels.UserDataRecord value))
        {
            itemsDataServer = MenuManager.Instance.SERVERDATA["ITEMSDATA_" + heroKey].Value.Split(';');
        }
        if (_isCheckOrAdd)
        {
            // Replaces the server copy with the string built by SaveItems.
            itemsDataServer = itemsData.Split(';');
        }

        if (itemsDataServer != null)
        {
            // Index 0 holds the hero key, so parsing starts at 1.
            for (int i = 1; i < itemsDataServer.Length; i++)
            {
                int nameChanger = itemsDataServer[i].IndexOf(" ");
                nameChanger++;
                itemsDataServer[i] = itemsDataServer[i].Substring(nameChanger, itemsDataServer[i].Length - nameChanger - 1);
                // The bare item name is used as a key into SERVERDATA, whose record holds the
                // item's ItemValue JSON; a saved item with no record there throws
                // KeyNotFoundException.
                itemsDataServer[i] = MenuManager.Instance.SERVERDATA[itemsDataServer[i]].Value;
                ItemValue itemslevel = JsonUtility.FromJson<ItemValue>(itemsDataServer[i]);
                Debug.Log("item-----------> " + itemslevel.ItemName);
                // Every card whose name contains the item's ItemName contributes, so two matching
                // cards would both count.
                foreach (Transform item in _itemContent.transform)
                {
                    if (item.gameObject.name.Contains(itemslevel.ItemName))
                    {
                        if (item.gameObject.GetComponent<ItemPrefabs>())
                        {
                            // The first category flag that is set decides the stat. Health and
                            // ammo take the card's LEVEL by assignment, so with several such items
                            // the last one wins, while damage adds up.
                            if (item.gameObject.GetComponent<ItemPrefabs>().itemKategory[0])
                            {
                                _heroValue.statHealth = item.gameObject.GetComponent<ItemPrefabs>().LEVEL;
                            }
                            else if (item.gameObject.GetComponent<ItemPrefabs>().itemKategory[1])
                            {
                                _heroValue.statDamage += item.gameObject.GetComponent<ItemPrefabs>().LEVEL;
                                Debug.Log("VALUUUUUUUUUUUUUUUUUUUUUUU->" + _heroValue.statDamage);
                            }
                            else if (item.gameObject.GetComponent<ItemPrefabs>().itemKategory[2])
                            {
                                _heroValue.statAmmo = item.gameObject.GetComponent<ItemPrefabs>().LEVEL;
                            }
                            else if (item.gameObject.GetComponent<ItemPrefabs>().itemKategory[3])
                            {

                                // Category 3 adds a fixed damage bonus by cannon tier, 1, 2 or 3,
                                // testing Cannon1 first, then Cannon2, then Cannon3.
                                if (itemslevel.ItemName.Contains("Cannon1"))
                                {
                                    _heroValue.statDamage += 1;
                                    Debug.Log("VALUUUUUUUUUUUUUUUUUUUUUUU->" + _heroValue.statDamage);
                                }
                                else if (itemslevel.ItemName.Contains("Cannon2"))
                                {
                                    _heroValue.statDamage += 2;
                                }
                                else if (itemslevel.ItemName.Contains("Cannon3"))
                                {
                                    _heroValue.statDamage += 3;
                                }
                            }
                        }
                    }
                }
                // Pauses briefly after each item.
                yield return new WaitForSeconds(.01f);
            }

        }
        // The player's level comes from MenuManager's PLAYERDATA JSON.
        PlayerValue _playerValue = JsonUtility.FromJson<PlayerValue>(MenuManager.Instance.PLAYERDATA);
        // Level points rotate through health, damage and ammo, starting with health. At level 5, j
        // runs from 0 to 4, giving health +2 (j 0 and 3), damage +2 (j 1 and 4) and ammo +1 (j 2).
        for (int j = 0; j < _playerValue.currentLevel; j++)
        {
            if (j % 3 == 0)
            {
                _heroValue.statHealth++;
            }
            else if (j % 3 == 1)
            {
                _heroValue.statDamage += 1;
                Debug.Log("VALUUUUUUUUUUUUUUUUUUUUUUU->" + _heroValue.statDamage);
            }
            else if (j % 3 == 2)
            {
                _heroValue.statAmmo++;
            }
        }

        // Saved under the same hero whose entry the stats were read from.
        MenuManager.Instance.SAVEHEROSDATA(heroKey, _heroValue);
    }
}
