using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bir sandik yuvasinin sayaci. Sandigin acilmaya baslama saati PlayerPrefs[saveThisName] icinde
/// gunun saati olarak durur ("hh:mm:ss"); sure hours/minutes/seconds. MenuManager bu alanlari
/// ShowGUI'de doldurur, BoosterManager (Time2x) kayitli saati oynatip CheckTime(false) cagirir.
/// </summary>
public class RewardSystem : MonoBehaviour
{
    [Header("Server a Kaydedilecek Isim")]
    public string saveThisName;

    public ChestType DefaultChest;
    public int FEEWITHDIAMOND;
    public bool isActivedTimeBooster;
    public GameObject chestPopup;
    //yuvada kalan sureyi gosteren yazi
    public Text timerText;

    public int hours;
    public int minutes;
    public int seconds;

    //sayac calisiyor mu (baslamis ve bitmemis)
    public bool _timerIsReady;
    public TimeSpan _remainingTime;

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
}
