/*
 * One second after Awake, moves this object once to its parent's first grandchild's position and
 * flips its X scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineRendererPositioner : MonoBehaviour {

    void Awake()
    {
        StartCoroutine(positioner());
    }

    IEnumerator positioner()
    {
        yield return new WaitForSeconds(1);
        transform.position = transform.parent.GetChild(0).GetChild(0).transform.position;
        transform.localScale = (new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z));
    }


}
