/*
 * Animates a tutorial hand by swapping the two children of its child 1: doClick shows the second
 * and hides the first, doUnClick restores them, and clicker performs one press lasting 0.1 s.
 * keepClicking starts a new press every delay seconds until keepClickingStopper clears clicking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tutorial_el_script : MonoBehaviour {

	void Awake () {
		
	}
	
	void FixedUpdate () {

	}

    public bool click,clicking;
    private Animator myAnim;

    public IEnumerator clicker()
    {
        doClick();
        yield return new WaitForSeconds(0.1f);
        doUnClick();
    }

    public void doClick()
    {
        transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
    }
    public void doUnClick()
    {
        transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
        transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
    }

    public IEnumerator keepClicking(bool sayacli, float delay)
    {
        clicking = true;
        if(sayacli)
        {
            int sayac = 0;
            while (clicking)
            {
                StartCoroutine(clicker());
                sayac++;
                // The delay counts from each press's start, so a delay under 0.1 s starts presses
                // that overlap.
                yield return new WaitForSeconds(delay);
            }
        }
        else
        {
            while (clicking)
            {
                StartCoroutine(clicker());
                yield return new WaitForSeconds(delay);
            }
        }

    }
    public void keepClickingStopper()
    {
        clicking = false;
    }
}
