/*
 * Drives an Animator's "click" bool: while clicking is true, clicker turns the click field on and
 * off every half second, and FixedUpdate copies click into the Animator each physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointerScript : MonoBehaviour {

    public bool click, clicking;
    private Animator myAnim;
    void Start()
    {
        myAnim = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        myAnim.SetBool("click", click);
    }

    public IEnumerator clicker()
    {
        while (clicking)
        {
            yield return new WaitForSeconds(0.5f);
            click = true;
            yield return new WaitForSeconds(0.5f);
            click = false;
        }
    }
}
