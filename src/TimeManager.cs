using System;
using System.Collections;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Sunucu saati (PlayFab). Sahneler arasi tasinir; ikinci kopya silinir.
/// Sayaclar (booster, sandik) cihaz saatine degil bu saate bakar - speed hack olmasin diye.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public static TimeManager sharedInstance;

    private DateTime _serverTime; //UTC
    private bool _isFetched;

    private void Awake()
    {
        if (sharedInstance != null && sharedInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        sharedInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    //sunucudan saati ceker, cevap gelene kadar bekler
    public IEnumerator getTime()
    {
        bool _isDone = false;

        PlayFabClientAPI.GetTime(new GetTimeRequest(), result =>
        {
            _serverTime = result.Time;
            _isFetched = true;
            _isDone = true;
        }, error =>
        {
            Debug.Log("TimeManager getTime error: " + error.GenerateErrorReport());
            _isDone = true;
        });

        while (!_isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Gunun saati "hh:mm:ss" (TimeSpan.Parse ile okunur). Saat hic alinamadiysa cihazin UTC saati.
    /// </summary>
    public string getCurrentTimeNow()
    {
        DateTime _now = _isFetched ? _serverTime : DateTime.UtcNow;
        return new TimeSpan(_now.Hour, _now.Minute, _now.Second).ToString();
    }

    /// <summary>
    /// Gun numarasi (1970-01-01'den beri gecen gun), ay/yil donumunde de artar. Saat alinmadiysa -1.
    /// </summary>
    public int getCurrentDateNow()
    {
        if (!_isFetched)
        {
            return -1;
        }
        return (int)(_serverTime.Date - new DateTime(1970, 1, 1)).TotalDays;
    }

    //haftanin gunu: "Monday", "Tuesday"...
    public string DayInYear(DateTime _date)
    {
        return _date.DayOfWeek.ToString();
    }
}
