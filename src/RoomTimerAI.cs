/*
 * Counts a match down once per second on the CounterText label and ends the game through
 * GameManagerAI when it reaches zero. Start must run before timertimer is started, because Start
 * resets the remaining time and finds the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class RoomTimerAI : MonoBehaviour
{
    public int leftGameDuration;
    public int totalGameDuration = 90;
    private Text saat;

    private void Start()
    {
        leftGameDuration = totalGameDuration;

        saat = GameObject.Find("CounterText").GetComponent<Text>();
    }
   public IEnumerator timertimer()
    {
        Debug.Log("*****timertimer:" + leftGameDuration);
        while (leftGameDuration > 0)
        {
            yield return new WaitForSeconds(1f);
            leftGameDuration--;
            saat.text = leftGameDuration.ToString();
        }
        GameManagerAI.Instance.GameFinished();
        
    }
}
