/*
 * Removes its own GameObject once destroy_delay seconds have passed since Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyYourself : MonoBehaviour
{

    /// <summary>
    /// Counted in scaled game time by WaitForSeconds.
    /// </summary>
    public float destroy_delay = 1f;

    void Awake()
    {
        StartCoroutine(destroyer());
    }

    IEnumerator destroyer()
    {
        yield return new WaitForSeconds(destroy_delay);
        Destroy(this.gameObject);
    }

}
