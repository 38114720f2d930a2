using System;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// Oda icindeki mac suresi. Turun baslama zamani (PhotonNetwork.time) oda ozelligi olarak saklanir,
/// boylece iki oyuncu da ayni turu sayar. photonRemainingTime: SecondsPerTurn'den kalan saniye.
/// GameManager oyun baslayinca enabled yapip StartRoundNow() cagirir.
/// </summary>
public class PhotonInRoomRoundTimer : MonoBehaviour
{
    [Header("Mac Suresi (sn) - skiller uzatabilir")]
    public int SecondsPerTurn = 90;

    public int photonRemainingTime;

    private const string StartTimeKey = "ROUNDSTARTTIME";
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
        PhotonNetwork.room.SetCustomProperties(startTimeProp);
    }

    public void OnJoinedRoom()
    {
        ReadStartTime(PhotonNetwork.room.CustomProperties);
    }

    public void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
    {
        ReadStartTime(propertiesThatChanged);
    }

    void ReadStartTime(Hashtable _props)
    {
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
