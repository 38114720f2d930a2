using System;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// Oda icindeki mac suresi. Turun baslama zamani (PhotonNetwork.time) ve suresi (SecondsPerTurn) oda
/// ozelligi olarak saklanir, boylece iki oyuncu da ayni turu sayar; bir skill sureyi uzatirsa yeni
/// sure odaya yazilir. photonRemainingTime: SecondsPerTurn'den kalan saniye.
/// GameManager oyun baslayinca enabled yapip StartRoundNow() cagirir.
/// </summary>
public class PhotonInRoomRoundTimer : MonoBehaviour
{
    [Header("Mac Suresi (sn) - skiller uzatabilir")]
    public int SecondsPerTurn = 90;

    public int photonRemainingTime;

    private const string StartTimeKey = "ROUNDSTARTTIME";
    private const string SecondsKey = "ROUNDSECONDS";
    private int publishedSecondsPerTurn;
    private double StartTime;
    private bool isStartTimeKnown;
    private bool startRoundWhenTimeIsSynced;

    public void StartRoundNow()
    {
        //PhotonNetwork.time henuz senkron degilse sonraki Update'te tekrar dene
        if (PhotonNetwork.time < 0.0001 || PhotonNetwork.room == null)
        {
            startRoundWhenTimeIsSynced = true;
            return;
        }
        startRoundWhenTimeIsSynced = false;

        StartTime = PhotonNetwork.time;
        isStartTimeKnown = true;
        UpdateRemainingTime();

        Hashtable startTimeProp = new Hashtable();
        startTimeProp[StartTimeKey] = StartTime;
        startTimeProp[SecondsKey] = publishedSecondsPerTurn = SecondsPerTurn;
        PhotonNetwork.room.SetCustomProperties(startTimeProp);
    }

    public void OnJoinedRoom()
    {
        ReadRoundProps(PhotonNetwork.room.CustomProperties);
    }

    public void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
    {
        ReadRoundProps(propertiesThatChanged);
    }

    void ReadRoundProps(Hashtable _props)
    {
        if (_props != null && _props.ContainsKey(SecondsKey))
        {
            SecondsPerTurn = publishedSecondsPerTurn = Convert.ToInt32(_props[SecondsKey]);
        }
        if (_props != null && _props.ContainsKey(StartTimeKey))
        {
            StartTime = Convert.ToDouble(_props[StartTimeKey]);
            isStartTimeKnown = true;
            UpdateRemainingTime();
        }
    }

    void Update()
    {
        if (startRoundWhenTimeIsSynced)
        {
            StartRoundNow();
        }
        //bir skill sureyi degistirdiyse (SureUzatici) yeni sure iki oyuncuya da gider
        else if (isStartTimeKnown && SecondsPerTurn != publishedSecondsPerTurn)
        {
            Hashtable secondsProp = new Hashtable();
            secondsProp[SecondsKey] = publishedSecondsPerTurn = SecondsPerTurn;
            PhotonNetwork.room.SetCustomProperties(secondsProp);
        }
        UpdateRemainingTime();
    }

    void UpdateRemainingTime()
    {
        if (!isStartTimeKnown)
        {
            //tur baslamadi, tum sure duruyor
            photonRemainingTime = SecondsPerTurn;
            return;
        }
        double elapsedTime = PhotonNetwork.time - StartTime;
        photonRemainingTime = Math.Max(0, (int)Math.Ceiling(SecondsPerTurn - elapsedTime));
    }
}
