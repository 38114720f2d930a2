/*
 * Destroys its own GameObject locally after ManuelDestroyTime seconds, counted by a coroutine
 * started in Start.
 */
using System.Collections;
using Photon;
using UnityEngine;

public class DestroyManuelAnimObject : PunBehaviour
{
    public float ManuelDestroyTime = 15;

    private void Start()
    {
        StartCoroutine(DestroyThisObjectManual(ManuelDestroyTime));
    }

    IEnumerator DestroyThisObjectManual(float _time)
    {
        yield return new WaitForSeconds(_time);
        Destroy(gameObject);
    }
}
