using System;
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bir sandik yuvasinin sayaci. Sandigin acilmaya baslama saati PlayerPrefs[saveThisName] icinde
/// gunun saati olarak durur ("hh:mm:ss"); sure hours/minutes/seconds. MenuManager bu alanlari
/// ShowGUI'de doldurur, BoosterManager (Time2x) kayitli saati oynatip CheckTime(false) cagirir.
/// Suresi biten sandik dokununca acilir; suren sandik popup'tan FEEWITHDIAMOND elmasla hemen acilir.
/// </summary>
public class RewardSystem : MonoBehaviour
{
    [Header("Server a Kaydedilecek Isim")]
    public string saveThisName;

    public ChestType DefaultChest;
    public int FEEWITHDIAMOND;
    public bool isActivedTimeBooster;
    public GameObject chestPopup;
    //popup'taki "elmasla hemen ac" butonu
    public Button openNowButton;
    //yuvada kalan sureyi gosteren yazi
    public Text timerText;

    public int hours;
    public int minutes;
    public int seconds;

    //sayac calisiyor mu (baslamis ve bitmemis)
    public bool _timerIsReady;
    public TimeSpan _remainingTime;

    //sandik cesidine gore (WoodChest..LegendaryChest): kac farkli kart, her birinden kac tane
    private static readonly int[] cardKindsByChest = { 2, 2, 3, 3, 4, 5 };
    private static readonly int[] cardCopiesByChest = { 3, 5, 10, 20, 30, 50 };

    private string _checkedName;
    private bool _isChecking;

    void Update()
    {
        //MenuManager yuvaya yeni bir sandik yazdiysa kayitli saati yeniden oku
        if (!_isChecking && !string.IsNullOrEmpty(saveThisName) && saveThisName != _checkedName)
        {
            StartCoroutine(CheckTime(false));
            return;
        }

        if (_timerIsReady && !_isChecking)
        {
            _remainingTime -= TimeSpan.FromSeconds(Time.deltaTime);
            if (_remainingTime <= TimeSpan.Zero)
            {
                //sure bitti gibi - sunucu saatiyle dogrula
                StartCoroutine(CheckTime(false));
            }
        }

        if (timerText != null)
        {
            timerText.text = _timerIsReady ? _remainingTime.ToString(@"hh\:mm\:ss") : "";
        }
    }

    /// <summary>
    /// Sunucu saatini alir, _remainingTime ve _timerIsReady'yi kayitli baslama saatinden hesaplar.
    /// _startNow: sayac henuz baslamadiysa simdi baslat (sandik yuvasina dokununca).
    /// </summary>
    public IEnumerator CheckTime(bool _startNow)
    {
        _isChecking = true;
        _checkedName = saveThisName;

        yield return StartCoroutine(TimeManager.sharedInstance.getTime());

        if (_startNow && !string.IsNullOrEmpty(saveThisName) && string.IsNullOrEmpty(PlayerPrefs.GetString(saveThisName)))
        {
            PlayerPrefs.SetString(saveThisName, TimeManager.sharedInstance.getCurrentTimeNow());
        }

        _configTimerSettings();
        _isChecking = false;
    }

    private void _configTimerSettings()
    {
        if (string.IsNullOrEmpty(saveThisName) || string.IsNullOrEmpty(PlayerPrefs.GetString(saveThisName)))
        {
            //bu sandik daha baslatilmadi
            _timerIsReady = false;
            _remainingTime = TimeSpan.Zero;
            return;
        }

        TimeSpan _startTime = TimeSpan.Parse(PlayerPrefs.GetString(saveThisName));
        TimeSpan _endTime = new TimeSpan(hours, minutes, seconds);
        TimeSpan _nowTime = TimeSpan.Parse(TimeManager.sharedInstance.getCurrentTimeNow());

        //sadece gunun saati tutuluyor; gece yarisi gectiyse bir gun ekle
        TimeSpan _passedTime = _nowTime.Subtract(_startTime);
        if (_passedTime < TimeSpan.Zero)
        {
            _passedTime += TimeSpan.FromDays(1);
        }

        if (_passedTime >= _endTime)
        {
            //sandik acilmaya hazir
            _timerIsReady = false;
            _remainingTime = TimeSpan.Zero;
            if (PlayerPrefs.GetString("ActiveChest") == saveThisName)
            {
                PlayerPrefs.DeleteKey("ActiveChest");
            }
        }
        else
        {
            _timerIsReady = true;
            _remainingTime = _endTime.Subtract(_passedTime);
            PlayerPrefs.SetString("ActiveChest", saveThisName);
        }
        Debug.Log("RewardSystem " + saveThisName + " remaining: " + _remainingTime);
    }

    /// <summary>
    /// Sandik yuvasina dokununca: sayac baslamadiysa baslatir; sure bittiyse sandigi acar,
    /// suruyorsa popup'ta elmasla hemen acmayi gosterir (elmas yetmezse buton kapali).
    /// </summary>
    public void ChestTapped()
    {
        StartCoroutine(_chestTapped());
    }

    private IEnumerator _chestTapped()
    {
        yield return StartCoroutine(CheckTime(true));

        if (!_timerIsReady)
        {
            OpenChest(0);
            yield break;
        }
        chestPopup.SetActive(true);
        openNowButton.interactable = MenuManager.Instance.DIAMOND >= FEEWITHDIAMOND;
        openNowButton.GetComponentInChildren<Text>().text = FEEWITHDIAMOND.ToString();
    }

    //popup'taki butondan: sure dolmadan elmasla ac
    public void OpenNow()
    {
        OpenChest(FEEWITHDIAMOND);
    }

    /// <summary>
    /// Sandigi acar: kart kayitlarindan (SkillValue / ItemValue) rastgele farkli kartlar secip
    /// sayilarini artirir, yuvayi bosaltir, elmasi duser; hepsini tek UpdateUserData ile kaydeder
    /// ve menuyu yeniden yukler (LOADGAMEDATA).
    /// </summary>
    public void OpenChest(int _paidDiamond)
    {
        chestPopup.SetActive(false);

        //kayitlar sunucudan yeniden okunur: menunun SERVERDATA'si az once yapilan bir upgrade'in gerisinde kalabilir
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = MenuManager.Instance.playFabAuthenticator._playFabPlayerIdCache,
            Keys = null
        }, result =>
        {
            SaveChestCards(result.Data, _paidDiamond);
        }, error =>
        {
            Debug.Log("Got error retrieving user data OpenChest");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    private void SaveChestCards(Dictionary<string, UserDataRecord> _serverData, int _paidDiamond)
    {
        List<string> _cards = new List<string>();
        foreach (KeyValuePair<string, UserDataRecord> _record in _serverData)
        {
            if (_record.Value.Value.Contains("\"SkillName\"") || _record.Value.Value.Contains("\"ItemName\""))
            {
                _cards.Add(_record.Key);
            }
        }

        Dictionary<string, string> _data = new Dictionary<string, string>();
        int _copies = cardCopiesByChest[(int)DefaultChest];
        for (int i = 0; i < cardKindsByChest[(int)DefaultChest] && _cards.Count > 0; i++)
        {
            string _card = _cards[UnityEngine.Random.Range(0, _cards.Count)];
            _cards.Remove(_card);
            string _json = _serverData[_card].Value;
            if (_json.Contains("\"SkillName\""))
            {
                SkillValue _skill = JsonUtility.FromJson<SkillValue>(_json);
                _skill.numberOfCardsNumber += _copies;
                _data[_card] = JsonUtility.ToJson(_skill);
            }
            else
            {
                ItemValue _item = JsonUtility.FromJson<ItemValue>(_json);
                _item.numberOfCardsNumber += _copies;
                _data[_card] = JsonUtility.ToJson(_item);
            }
        }
        int _newCards = _data.Count;

        //bos yuva: "CHEST" icermeyen deger (SaveDiamond ve GameManager boyle arar)
        PlayerValue _player = JsonUtility.FromJson<PlayerValue>(_serverData["PLAYERDATA"].Value);
        _player.myChest[transform.GetSiblingIndex()] = "";
        _data["PLAYERDATA"] = JsonUtility.ToJson(_player);
        if (_paidDiamond > 0)
        {
            _data["DIAMOND"] = (MenuManager.Instance.DIAMOND - _paidDiamond).ToString();
        }

        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = _data
        },
        result =>
        {
            Debug.Log("Successfully OpenChest " + saveThisName);
            //sayac ancak sandik acilip kaydedilince silinir: basarisiz bir acilista beklenen sure kaybolmasin
            PlayerPrefs.DeleteKey(saveThisName);
            if (PlayerPrefs.GetString("ActiveChest") == saveThisName)
            {
                PlayerPrefs.DeleteKey("ActiveChest");
            }
            PlayerPrefs.SetInt("CardsNotification", PlayerPrefs.GetInt("CardsNotification") + _newCards);

            //kartlar yeni sayilarini bir sonraki Update'te sunucudan okusun
            foreach (SkillPrefabs _skillCard in SelectCharacterSkills.Instance.characterSkillScrollContent.GetComponentsInChildren<SkillPrefabs>(true))
            {
                if (_data.ContainsKey(_skillCard.SkillName)) _skillCard.isSaveThisSkill = false;
            }
            foreach (ItemPrefabs _itemCard in SelectCharacterItems.Instance.characterItemScrollContent.GetComponentsInChildren<ItemPrefabs>(true))
            {
                if (_data.ContainsKey(_itemCard.ItemName)) _itemCard.isSaveThisSkill = false;
            }
            MenuManager.Instance.LOADGAMEDATA();
        },
        error =>
        {
            Debug.Log("Got error setting user data OpenChest");
            Debug.Log(error.GenerateErrorReport());
        });
    }
}
