/*
 * Any collider whose name contains "bullet" that enters this trigger is network-destroyed two
 * seconds later by a coroutine on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class eskiMoEviScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("bullet"))
        {
            StartCoroutine(destroyLater(other.gameObject));
        }
    }

    /// <summary>
    /// If this object is destroyed first, the coroutine stops and does not remove the bullet.
    /// </summary>
    IEnumerator destroyLater(GameObject objectToDestroy)
    {
        yield return new WaitForSeconds(2);

        PhotonNetwork.Destroy(objectToDestroy);
    }
}
