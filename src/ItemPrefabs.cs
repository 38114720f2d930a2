/*
 * Drives one item card in the item selection screen: it loads the card's stats from PlayFab user
 * data under the item's name, writes defaults back when that key is missing, and fills a detail
 * panel shared by all cards. Awake finds the shared panel objects by name, and Update starts a
 * single load once the authenticator has a PlayFab ID. A load's success callback refreshes the
 * card and calls SelectedThisCard, so the last response to arrive decides what the panel shows. An
 * upgrade runs popup, then UpgradeSkill, which checks gold, cards and level, then a load with
 * SaveToServer true, which levels up and saves. Each save success reloads. ItemValue is the JSON
 * shape stored per item.
 */
using GUIAnimator;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemPrefabs : MonoBehaviour
{
	/// <summary>
	/// These strings are GameObject names passed to GameObject.Find in Awake, not Unity tags.
	/// </summary>
	private string characterSkillsTag = "ItemTabScroll";

	private string selectedCardImageTag = "SelectedItemCardImage";

	private string ItemDescriptionTextTag = "ItemDescriptionText";

	private string ItemBuyTextTag = "ItemBuyText";

	private string ItemBarImageTag = "ItemBarImage";

	private string ItemBarTextTag = "ItemBarText";

	private string ItemLevelTextTag = "CardItemLevelText";

	private string ItemStatTextTag = "ItemStatText";

	private string SelectSkillCardButtonTag = "SelectItemCardButton";

	private string UpgradeSkillCardButtonTag = "UpgradeItemCardButton";

	/// <summary>
	/// The panel objects below are shared by every card, so whichever card writes to them last
	/// decides what the panel shows.
	/// </summary>
	private SelectCharacterItems selectCharacterItems;

	private GameObject selectedCardImage;

	private GameObject ItemDescriptionText;

	private GameObject ItemBuyText;

	private GameObject ItemBarImage;

	private GameObject ItemBarText;

	private GameObject ItemLevelText;

	private GameObject ItemStatText;

	private GameObject SelectSkillCardButton;

	private GameObject UpgradeSkillCardButton;

	/// <summary>
	/// SAVEITEMDATA reads indices 0 to 2 to decide which stat gets LEVEL, so the array needs at
	/// least three entries; index 3 is not read here.
	/// </summary>
	[Header("Bu özellik GUI de Filtreleme için Kullanılıyor")]
	[Header("0: Health | 1: Damage | 2: Ammo | 3: Cannon")]
	public bool[] itemKategory;

	/// <summary>
	/// Set by Update after the first load request, so each card sends its initial load only once.
	/// </summary>
	[HideInInspector]
	public bool isSaveThisSkill;

	public bool IsActive;
	public string ItemDescription;
	public int ItemBuy;
	public string ItemName;
	public string rarity;
	public Sprite sprite;

	[Header("BASLANGIC ICIN LEVEL I 1 OLARAK AYARLA")]
	public int LEVEL;
	public int maxLevel;
	/// <summary>
	/// Cards needed for the next level, taken from the stored table at index LEVEL - 1; at max
	/// level it keeps its previous value.
	/// </summary>
	public int requiredNumberOfCardsValue;
	public int numberOfCardsNumber;
	public float coolDown;

	[Header("Item in Stats Degerleri")]
	public int statsHealth;
	public int statsDamage;
	public int statsAmmo;

	private PlayFabAuthenticator playFabAuthenticator;
	/// <summary>
	/// Retry counters are reset to 0 on success and capped by SkillPrefabs.maxRetryCount.
	/// </summary>
	private int loadRetryCount = 0;
	private int saveRetryCount = 0;

	/// <summary>
	/// Cleared once LEVEL is above 1 or any card is owned; CheckItemForUI dims the Select button
	/// while it is set.
	/// </summary>
	public bool isLocked = true;

	private void Awake()
	{
		// Requires an object named PlayFabAuthenticator in the scene; Find returns null otherwise
		// and GetComponent would throw.
		playFabAuthenticator = GameObject.Find("PlayFabAuthenticator").GetComponent<PlayFabAuthenticator>();

		// Missing panel objects leave these fields null, and later methods use them without
		// checks, so the card needs a scene that contains them.
		selectCharacterItems = (GameObject.Find(characterSkillsTag) != null) ? GameObject.Find(characterSkillsTag).GetComponent<SelectCharacterItems>() : null;

		selectedCardImage = (GameObject.Find(selectedCardImageTag) != null) ? GameObject.Find(selectedCardImageTag) : null;

		ItemDescriptionText = (GameObject.Find(ItemDescriptionTextTag) != null) ? GameObject.Find(ItemDescriptionTextTag) : null;

		ItemBuyText = (GameObject.Find(ItemBuyTextTag) != null) ? GameObject.Find(ItemBuyTextTag) : null;

		ItemBarImage = (GameObject.Find(ItemBarImageTag) != null) ? GameObject.Find(ItemBarImageTag) : null;

		ItemBarText = (GameObject.Find(ItemBarTextTag) != null) ? GameObject.Find(ItemBarTextTag) : null;

		ItemLevelText = (GameObject.Find(ItemLevelTextTag) != null) ? GameObject.Find(ItemLevelTextTag) : null;
		ItemStatText = (GameObject.Find(ItemStatTextTag) != null) ? GameObject.Find(ItemStatTextTag) : null;

		SelectSkillCardButton = (GameObject.Find(SelectSkillCardButtonTag) != null) ? GameObject.Find(SelectSkillCardButtonTag) : null;

		UpgradeSkillCardButton = (GameObject.Find(UpgradeSkillCardButtonTag) != null) ? GameObject.Find(UpgradeSkillCardButtonTag) : null;

		// Child 1 is hidden until LOADITEMDATA finds an upgrade available; child indices depend on
		// the prefab's hierarchy order.
		transform.gameObject.transform.GetChild(1).gameObject.SetActive(false);
	}

	private void Start()
	{//KART BILGILERININ SECILEN EKRANA DOLDURULMASI
		

		// A click selects with sound; the load path calls SelectedThisCard without sound.
		gameObject.GetComponent<Button>().onClick.AddListener(delegate
		{
			SelectedThisCard(true);
		});
	}

	/// <summary>
	/// Takes over the shared Select and Upgrade buttons by clearing the previous card's listeners,
	/// then fills panel texts and the bar, and calls CheckItemForUI last so its Cannon and lock
	/// overrides win.
	/// </summary>
	void SelectedThisCard(bool _soundActive)
    {
		if (_soundActive)
		{
			SoundManager.Instance.PlaySkillSoundIndex(0);
		}

		Button selectCardButton = SelectSkillCardButton.GetComponent<Button>();	
		selectCardButton.onClick.RemoveAllListeners();	
		if (selectCardButton != null)
		{
			selectCardButton.onClick.AddListener(delegate
			{
				// Hands this card's GameObject to SelectCharacterItems as the item to equip or
				// unequip.
				selectCharacterItems.SetThisItem(gameObject, false, false);
			});
		}
		else
		{
			Debug.Log("********this.SelectedThisCard: NULL " + selectCardButton);
		}

		Button upgradeCardButton = UpgradeSkillCardButton.GetComponent<Button>();
		upgradeCardButton.onClick.RemoveAllListeners();
		upgradeCardButton.onClick.AddListener(delegate
		{
			CreatePopupForItemCard();
		});

		selectedCardImage.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
		ItemDescriptionText.GetComponent<Text>().text = ReturnItemDesUI(ItemName);

		ItemBuyText.GetComponent<Text>().text = "+ " + ItemBuy.ToString();

		ItemLevelText.GetComponent<Text>().text = LanguageManager.Instance.levelText + " " + LEVEL.ToString();
		// The stat shown is LEVEL, matching SAVEITEMDATA, which stores LEVEL as the stat value.
		ItemStatText.GetComponent<Text>().text = "Stat : +" + LEVEL.ToString();
		// At max level the progress text becomes MAX and the cost text is cleared.
		if (LEVEL != maxLevel)
		{			
			ItemBarText.GetComponent<Text>().text = numberOfCardsNumber.ToString() + "/" + requiredNumberOfCardsValue.ToString();
			ItemBuyText.GetComponent<Text>().text = "+ " + ItemBuy.ToString();
		}
		else
		{
			ItemBarText.GetComponent<Text>().text = LanguageManager.Instance.MAXText;
			ItemBuyText.GetComponent<Text>().text = "";
		}

		// Skips the division when nothing is required. Example: 3 of 4 cards gives a fill of 0.75;
		// with 0 required the bar keeps its previous fill.
		if (requiredNumberOfCardsValue != 0)
		{//BAR DOLULUK DEGERI
			float cardNumberBar = ((float)numberOfCardsNumber / (float)requiredNumberOfCardsValue);

			ItemBarImage.GetComponent<Image>().fillAmount = cardNumberBar;
		}

		CheckItemForUI();
	}

	/// <summary>
	/// Reads gold from the server at click time, not from MenuManager.GOLD, which only tints the
	/// popup button.
	/// </summary>
	private void UpgradeSkill()
	{
		var tempGold = 0;
		PlayFabClientAPI.GetUserData(new GetUserDataRequest()
		{
			PlayFabId = PlayerPrefs.GetString("PlayfabID"),
			Keys = null
		}, delegate (GetUserDataResult result)
		{
			Debug.Log("Got user data PhotonOnJoinedInstantiate:");
			if (result.Data != null && result.Data.ContainsKey("GOLD"))
			{
				Debug.Log("GOLD: " + result.Data["GOLD"].Value);

				// int.Parse throws inside the callback if the stored GOLD is not a number.
				tempGold = int.Parse(result.Data["GOLD"].Value);

				// Example: gold 2000, ItemBuy 1500, cards 4 of 4 required, level 2 of 5; this
				// passes and 500 is saved as the new gold.
				if (tempGold - ItemBuy >= 0 && numberOfCardsNumber >= requiredNumberOfCardsValue && LEVEL < maxLevel)
				{//the cost of the card has arrived and enough quantity of the same cards have been collected.

					tempGold = tempGold - ItemBuy;

					// SaveCoin and the reload below are separate requests, and this code does not
					// order their completion.
					SaveCoin(tempGold);

					Debug.Log("*****ITEM UPGRADE ICIN YETERLI ALTIN VAR");

					// The reload with SaveToServer true levels up against freshly loaded counts
					// and then saves them.
					LOADITEMDATA(ItemName, true);

					MenuManager.Instance.DestroyChestPopup();
				}
				else
				{
					Debug.Log("*****ITEM UPGRADE ICIN YETERLI ALTIN YOK");
				}
			}
		}, delegate (PlayFabError error)
		{
			Debug.Log("Got error retrieving user data:");
			Debug.Log(error.GenerateErrorReport());
		});
	}

	/// <summary>
	/// Polls each frame until the authenticator reports an ID, then starts the load once.
	/// </summary>
	private void Update()
	{
		if (playFabAuthenticator.isHavePlayfabID && !isSaveThisSkill)
		{
			LOADITEMDATA(ItemName, false);

			isSaveThisSkill = true;
		}
	}

	/// <summary>
	/// Fetches all user data and reads the key _cardName. If the key is missing, SAVEITEMDATA
	/// stores the current field values, and its success calls this again, so a new card ends up
	/// loaded.
	/// </summary>
	public void LOADITEMDATA(string _cardName, bool SaveToServer)
	{
		PlayFabClientAPI.GetUserData(new GetUserDataRequest()
		{
			PlayFabId = playFabAuthenticator._playFabPlayerIdCache,
			Keys = null
		}, delegate (GetUserDataResult result)
		{
			loadRetryCount = 0;
			if (result.Data == null || !result.Data.ContainsKey(_cardName))
			{
				Debug.Log(_cardName + " YOK");

				SAVEITEMDATA();
				return;
			}

			// The sprite field in the JSON is not copied to this card.
			ItemValue jsonClass = JsonUtility.FromJson<ItemValue>(result.Data[_cardName].Value.ToString());//The value field from succeeded variable

			IsActive = jsonClass.IsActive;
			ItemDescription = jsonClass.ItemDescription;
			ItemBuy = jsonClass.ItemBuy;
			ItemName = jsonClass.ItemName;
			rarity = jsonClass.rarity;

			LEVEL = jsonClass.LEVEL;
			maxLevel = jsonClass.maxLevel;
			// The table is indexed by LEVEL - 1. Example: LEVEL 1 reads entry 0, which
			// SAVEITEMDATA sets to 2; LEVEL 3 reads entry 2, which is 6.
			if (LEVEL != maxLevel)
			{
				requiredNumberOfCardsValue = jsonClass.requiredNumberOfCards[jsonClass.LEVEL - 1];
			}
			numberOfCardsNumber = jsonClass.numberOfCardsNumber;
			coolDown = jsonClass.coolDown;

			statsHealth = jsonClass.statsHealth;
			statsDamage = jsonClass.statsDamage;
			statsAmmo = jsonClass.statsAmmo;

			// The upgrade marker on child 1 shows only when enough cards are held, the level is
			// below max, and the item is not a Cannon.
			if ((numberOfCardsNumber >= requiredNumberOfCardsValue) && LEVEL < maxLevel && !ItemName.Contains("Cannon"))
			{
				if (gameObject != null)
				{
					gameObject.transform.GetChild(1).gameObject.SetActive(true);
				}
			}
			else
			{
				if (gameObject != null)
				{
					gameObject.transform.GetChild(1).gameObject.SetActive(false);
				}
			}

			// Child 3 is hidden once the card is owned, that is, LEVEL above 1 or at least one
			// card.
			if (LEVEL > 1 || numberOfCardsNumber > 0)
			{
				isLocked = false;
				transform.GetChild(3).gameObject.SetActive(false);
			}
			else
			{
				transform.GetChild(3).gameObject.SetActive(true);
			}

			// After the save succeeds it reloads with false, so the level-up runs once per
			// upgrade.
			if (SaveToServer)
			{
				CheckLevelSystem();
				SAVEITEMDATA();
			}

			SelectedThisCard(false);

		}, delegate (PlayFabError error)
		{
			// Retries only while the card is active, and the retry loads ItemName with
			// SaveToServer false, so a failed upgrade load is retried without the level-up.
			if (this.gameObject.activeSelf)
			{
				Debug.Log("Got error skill: " + gameObject.name);
				Debug.Log(error.GenerateErrorReport());

				if (loadRetryCount < SkillPrefabs.maxRetryCount)
				{
					loadRetryCount++;
					StartCoroutine(SkillPrefabs.RetryAfterDelay(() => LOADITEMDATA(ItemName, false), loadRetryCount));
				}
			}
		});
	}

	/// <summary>
	/// Rebuilds the stored record from the current fields, regenerates the required-cards table,
	/// and sets the stats from the category flags.
	/// </summary>
	public void SAVEITEMDATA()
	{
		ItemValue jsonClass = new ItemValue();

		jsonClass.IsActive = IsActive;
		jsonClass.ItemDescription = ItemDescription;
		jsonClass.ItemBuy = ItemBuy;
		jsonClass.ItemName = ItemName;
		jsonClass.rarity = rarity;
		jsonClass.LEVEL = LEVEL;
		jsonClass.maxLevel = maxLevel;

		// One entry per level step. Example: maxLevel 5 gives [2, 4, 6, 8]. Entries past index 3
		// stay 0 after the log, and maxLevel must be at least 1 for a valid array size.
		jsonClass.requiredNumberOfCards = new int[jsonClass.maxLevel - 1];// -1 sebebi : ilk this.maxLevel degeri level sayisiyla oranli bu yuzden -1 ile bir eksildi
		for (int i = 0; i < jsonClass.maxLevel - 1; i++)
		{
			switch (i)
			{
				case 0:
					jsonClass.requiredNumberOfCards[i] = 2;
					break;
				case 1:
					jsonClass.requiredNumberOfCards[i] = 4;
					break;
				case 2:
					jsonClass.requiredNumberOfCards[i] = 6;
					break;
				case 3:
					jsonClass.requiredNumberOfCards[i] = 8;
					break;
				default:
					Debug.Log("******ItemPrefabs. MAX LEVEL ASILDI !!!");
					break;
			}
		}
		jsonClass.numberOfCardsNumber = numberOfCardsNumber;

		jsonClass.coolDown = coolDown;

		// Stats whose category is not flagged stay 0 in the new record, whatever the loaded values
		// were.
		if(this.itemKategory[0])
        {
			jsonClass.statsHealth = LEVEL;
		}
		if (this.itemKategory[1])
		{
			jsonClass.statsDamage = LEVEL;
		}
		if (this.itemKategory[2])
		{
			jsonClass.statsAmmo = LEVEL;
		}

		string jsonSkills = JsonUtility.ToJson(jsonClass);

		// With an empty name nothing is sent and no retry happens.
		if (!string.IsNullOrEmpty(ItemName))
		{
			PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
			{
				Data = new Dictionary<string, string>
			{
				{
					ItemName, jsonSkills
				}
			}
			}, delegate (UpdateUserDataResult result)
			{
				saveRetryCount = 0;
				// Reloading after the save makes the fields and the UI match what the server
				// stored.
				LOADITEMDATA(ItemName, false);
				Debug.Log("Successfully updated SKILL -> " + ItemName);

			}, delegate (PlayFabError error)
			{
				Debug.Log("Got error setting user data " + ItemName);
				Debug.Log(error.GenerateErrorReport());

				if (saveRetryCount < SkillPrefabs.maxRetryCount)
				{
					saveRetryCount++;
					StartCoroutine(SkillPrefabs.RetryAfterDelay(() => SAVEITEMDATA(), saveRetryCount));
				}
			});
		}
	}

	public void CheckLevelSystem()  //  2 -> 1    1 -> 0.... 1 + 1 = 2 - 1 = 1
	{
		// Raises one level per call. Example: 5 cards with 4 required gives LEVEL + 1 and 1 card
		// left. requiredNumberOfCardsValue is not updated here; the next load sets it from the
		// table.
		if (numberOfCardsNumber >= requiredNumberOfCardsValue)
		{
			SoundManager.Instance.PlaySkillSoundIndex(5);

			LEVEL++;
			numberOfCardsNumber -= requiredNumberOfCardsValue;

			if (numberOfCardsNumber < 0)
			{
				numberOfCardsNumber *= -1;
			}

			// The cost is set by the new level; levels above 4 keep the previous cost.
			if (LEVEL == 1)
			{
				ItemBuy = 500;
			}
			else if (LEVEL == 2)
			{
				ItemBuy = 1500;
			}
			else if (LEVEL == 3)
			{
				ItemBuy = 5000;
			}
			else if (LEVEL == 4)
			{
				ItemBuy = 10000;
			}

			// Has SelectCharacterItems recompute the stat points of the equipped item set.
			CheckItemUpgradeForHeroSet();
		}
	}

	public void CheckItemUpgradeForHeroSet()
	{
		StartCoroutine(SelectCharacterItems.Instance.AddAndRemoveStatPointForItemSet(false));
	}

	/// <summary>
	/// Overwrites GOLD with the given value, then reloads menu data so MenuManager.GOLD matches it.
	/// </summary>
	private void SaveCoin(int _gold)
	{
		PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
		{
			Data = new Dictionary<string, string>
				{
					{
						"GOLD",_gold.ToString()
					}
				}
		}, delegate (UpdateUserDataResult result)
		{
			Debug.Log("Successfully ITEM COIN user data");
			MenuManager.Instance.LOADGAMEDATA();
		}, delegate (PlayFabError error)
		{
			Debug.Log("Got error setting user data MENU MANAGER");
			Debug.Log(error.GenerateErrorReport());
		});
	}

	public void CheckItemForUI()
    {
		// Cannon items have no levels: the level and cost rows are hidden, the Upgrade button is
		// dimmed and has its listeners removed, and the stat comes from the name.
		if(this.ItemName.Contains("Cannon"))
        {
			ItemLevelText.transform.parent.gameObject.SetActive(false);

			ItemBarText.GetComponent<Text>().text = LanguageManager.Instance.MAXText;

			ItemBuyText.GetComponent<Text>().text = "";
			// Three parents up from the buy text is the object hidden here, so this depends on the
			// panel hierarchy.
			ItemBuyText.transform.parent.transform.parent.transform.parent.gameObject.SetActive(false);

			var tempColorUpgradeButton = UpgradeSkillCardButton.GetComponent<Image>().color;
			tempColorUpgradeButton.a = .5f;
			UpgradeSkillCardButton.GetComponent<Image>().color = tempColorUpgradeButton;

			var tempColorUpgradeButtonText = UpgradeSkillCardButton.transform.GetChild(0).GetComponent<Text>().color;
			tempColorUpgradeButtonText.a = .5f;
			UpgradeSkillCardButton.transform.GetChild(0).GetComponent<Text>().color = tempColorUpgradeButtonText;
			UpgradeSkillCardButton.GetComponent<Button>().onClick.RemoveAllListeners();

			if (this.ItemName.Contains("Cannon1"))
			{
				ItemStatText.GetComponent<Text>().text = "Stat : +1";
			}
			else if(this.ItemName.Contains("Cannon2"))
			{
				ItemStatText.GetComponent<Text>().text = "Stat : +2";
			}
			else if (this.ItemName.Contains("Cannon3"))
			{
				ItemStatText.GetComponent<Text>().text = "Stat : +3";
			}
		}
        else
        {
			// Restores visibility and full alpha, because a Cannon card selected earlier may have
			// dimmed the shared panel. The upgrade listener was already re-added by
			// SelectedThisCard.
			ItemLevelText.transform.parent.gameObject.SetActive(true);
			ItemBuyText.transform.parent.transform.parent.transform.parent.gameObject.SetActive(true);

			var tempColorUpgradeButton = UpgradeSkillCardButton.GetComponent<Image>().color;
			tempColorUpgradeButton.a = 1f;
			UpgradeSkillCardButton.GetComponent<Image>().color = tempColorUpgradeButton;

			var tempColorUpgradeButtonText = UpgradeSkillCardButton.transform.GetChild(0).GetComponent<Text>().color;
			tempColorUpgradeButtonText.a = 1f;
			UpgradeSkillCardButton.transform.GetChild(0).GetComponent<Text>().color = tempColorUpgradeButtonText;
		}

		SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.SelectText;
		// Only alpha changes here; the Select button stays clickable.
		if (isLocked)
        {
			var tempColorSelectButton = SelectSkillCardButton.GetComponent<Image>().color;
			tempColorSelectButton.a = .5f;
			SelectSkillCardButton.GetComponent<Image>().color = tempColorSelectButton;

			var tempColorSelectButtonText = SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().color;
			tempColorSelectButtonText.a = .5f;
			SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().color = tempColorSelectButtonText;
		}
		else
        {
			var tempColorSelectButton = SelectSkillCardButton.GetComponent<Image>().color;
			tempColorSelectButton.a = 1f;
			SelectSkillCardButton.GetComponent<Image>().color = tempColorSelectButton;

			var tempColorSelectButtonText = SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().color;
			tempColorSelectButtonText.a = 1f;
			SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().color = tempColorSelectButtonText;
		}

		// The label switches to the unselect text when any equipped item's name contains this
		// card's name. A name ending in "(Clone)" has those 7 characters removed first, so
		// "item_VikingAxe(Clone)" is compared as "item_VikingAxe".
		for (int i = 0; i < SelectCharacterItems.Instance.itemAdd.Length; i++)
		{
			if (SelectCharacterItems.Instance.itemAdd[i] != null)
			{
				if (this.gameObject.name.Contains("Clone"))
                {
					if (SelectCharacterItems.Instance.itemAdd[i].gameObject.name.Contains(this.gameObject.name.Substring(0, this.gameObject.name.Length - 7)))
					{
						SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.UnSelectText;
					}
				}
				else
                {
					if (SelectCharacterItems.Instance.itemAdd[i].gameObject.name.Contains(this.gameObject.name))
					{
						SelectSkillCardButton.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.UnSelectText;
					}
				}				
			}
		}
	}

	public string ReturnItemDesUI(string _itemName)
	{
		// The PlayerPrefs language is tested for "tr" before "en". Turkish maps the item name to a
		// fixed display name with a fallback for unknown names, English returns ItemDescription,
		// and any other value returns a placeholder.
		if (PlayerPrefs.GetString("language").Contains("tr"))
        {//TR DIL
            switch (_itemName)
            {
				case "item_CowboyBelt":
					return "Kovboy Altıpatlar";
				case "item_CowboyHat":
					return "Kovboy Şapkası";
				case "item_CowboyNeck":
					return "Kovboy Fuları";

				case "item_IndianAxe":
					return "Kızılderili Baltası";
				case "item_IndianHat":
					return "Kızılderili Şapkası";
				case "item_IndianNeckless":
					return "Kızılderili Kolyesi";

				case "item_MexicanBelt":
					return "Meksikalı Marakası";
				case "item_MexicanHat":
					return "Meksikalı Şapkası";
				case "item_MexicanScarf":
					return "Meksikalı Fuları";

				case "item_PirateAxe":
					return "Korsan Kılıcı";
				case "item_PirateEyePatch":
					return "Korsan Göz Bandı";
				case "item_PirateHat":
					return "Korsan Şapkası";

				case "item_RowdyBelt":
					return "Külhanbeyi Hançeri";
				case "item_RowdyEyebrow":
					return "Külhanbeyi Bıyığı";
				case "item_RowdyHat":
					return "Külhanbeyi Fesi";

				case "item_SoldierGlass":
					return "Asker Gözlüğü";
				case "item_SoldierHelmet":
					return "Asker Kaskı";
				case "item_SoldierName":
					return "Asker Künyesi";

				case "item_StreamerHead":
					return "Oyuncu Şapkası";
				case "item_StreamerMic":
					return "Oyuncu Mikrofonu";
				case "item_StreamerNeckless":
					return "Oyuncu Kolyesi";

				case "item_VikingAxe":
					return "Viking Baltası";
				case "item_VikingBeard":
					return "Viking Sakalı";
				case "item_VikingHelmet":
					return "Viking Kaskı";

				case "item_WizardBelt":
					return "Büyücü Asası";
				case "item_WizardGlass":
					return "Büyücü Gözlüğü";
				case "item_WizardHat":
					return "Büyücü Şapkası";

				case "Cannon1":
					return "Havan";
				case "Cannon2":
					return "Darbzen";
				case "Cannon3":
					return "Şahi";
				default:
                    return "ITEM ISMI BULUNAMADI";
            }
        }
		else if(PlayerPrefs.GetString("language").Contains("en"))
        {//EN DIL
			return ItemDescription;
        }
		else
        {
			return "LANGUAGE NOT SELECTED";
        }
	}

	public void CreatePopupForItemCard()
    {
		// Closes any open popup, then writes texts onto the prefab asset before instantiating it,
		// so the clone copies them; the buttons are wired on the clone only.
		MenuManager.Instance.DestroyChestPopup();

		if (PlayerPrefs.GetString("language").Contains("tr"))
		{
			// The Turkish title puts the level number first; other languages put it after the
			// upgrade text.
			MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().TitleText.text = LEVEL + ". " + LanguageManager.Instance.levelCardUpgradeText + " " + ReturnItemDesUI(ItemName);
		}
		else
		{
			MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().TitleText.text = LanguageManager.Instance.levelCardUpgradeText + " " + LEVEL + " " + ReturnItemDesUI(ItemName);
		}
		MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().CardBGImage.sprite = gameObject.GetComponent<Image>().sprite;

		if (requiredNumberOfCardsValue != 0)
		{//BAR DOLULUK DEGERI
			float cardNumberBar = ((float)numberOfCardsNumber / (float)requiredNumberOfCardsValue);

			MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().BarInBG.GetComponent<Image>().fillAmount = cardNumberBar;
		}
		if (LEVEL != maxLevel)
		{
			MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().BarText.text = numberOfCardsNumber.ToString() + "/" + requiredNumberOfCardsValue.ToString();
			MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().MaxText.text = " ";
		}
		else
		{
			MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().BarText.text = LanguageManager.Instance.MAXText;
			MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().MaxText.text = LanguageManager.Instance.MAXText;
		}
		MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().DescriptionText.text = LanguageManager.Instance.descriptionItemCardUpgradeText;
		MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().BuyText.text = ItemBuy.ToString();

		MenuManager.Instance.cardUpgradePopupPrefab.GetComponent<CardPopupMainContainer>().UpgradeText.text = LanguageManager.Instance.upgradeCardUpgradeText;

		GameObject upgradePopupCanvasClone = Instantiate(MenuManager.Instance.cardUpgradePopupPrefab, MenuManager.Instance.boosterPopupCanvas.transform, false);

		upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().CloseButton.onClick.AddListener(delegate
		{
			MenuManager.Instance.DestroyChestPopup();
		});

		upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.onClick.AddListener(delegate
		{
			this.UpgradeSkill();//KART YUKSELT
		});

		// This tint uses the locally held MenuManager.GOLD. A dimmed button is still clickable,
		// and UpgradeSkill repeats the check against server gold.
		if (MenuManager.Instance.GOLD - ItemBuy >= 0 && numberOfCardsNumber >= requiredNumberOfCardsValue && LEVEL < maxLevel)
		{
			var tempColorPlayButton = upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.GetComponent<Image>().color;
			tempColorPlayButton.a = 1f;
			upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.GetComponent<Image>().color = tempColorPlayButton;

			var tempColorPlayButtonText = upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.transform.GetChild(0).GetComponent<Text>().color;

			tempColorPlayButtonText.a = 1f;
			upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.transform.GetChild(0).GetComponent<Text>().color = tempColorPlayButtonText;
		}
		else
		{
			var tempColorPlayButton = upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.GetComponent<Image>().color;
			tempColorPlayButton.a = .5f;
			upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.GetComponent<Image>().color = tempColorPlayButton;

			var tempColorPlayButtonText = upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.transform.GetChild(0).GetComponent<Text>().color;

			tempColorPlayButtonText.a = .5f;
			upgradePopupCanvasClone.GetComponent<CardPopupMainContainer>().UpgradeButton.transform.GetChild(0).GetComponent<Text>().color = tempColorPlayButtonText;
		}

		// Plays the entry animation on the clone's GAui component.
		SceneUIAnimatorManager.Instance.PlayInAnimator(upgradePopupCanvasClone.GetComponent<GAui>());
	}
}

/// <summary>
/// JSON record stored under each item's name. JsonUtility serializes its public fields, and
/// requiredNumberOfCards is read at index LEVEL - 1.
/// </summary>
[System.Serializable]
public class ItemValue
{
	public bool IsActive;
	public string ItemDescription;
	public int ItemBuy;
	public string ItemName;
	public string rarity;
	public Sprite sprite;
	public int LEVEL;
	public int maxLevel;
	public int[] requiredNumberOfCards;
	public int numberOfCardsNumber;
	public float coolDown;
	public int statsHealth;
	public int statsDamage;
	public int statsAmmo;
}
