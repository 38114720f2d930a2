using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationPunchForUI : MonoBehaviour
{
    public float time = .5f;
    public float distance = 5f;
    private bool punching = false;

    public void PunchStart()
    {
        if (this.punching) return;
        StartCoroutine(Punch(time, distance, transform.forward));
    }

    private IEnumerator Punch(float time, float distance, Vector3 direction)
    {
        this.punching = true;

        float timer = 0;
        Vector3 orgPos = this.transform.position;

        direction.Normalize();

        while (timer <= time)
        {
            // The offset runs from 0 up to distance and back to 0 along the direction.
            // It snaps back to the origin at the end.
            this.transform.position = orgPos + (Mathf.Sin(timer / time * Mathf.PI) * distance * direction);
            yield return null;
            timer += Time.deltaTime;
        }

        this.transform.position = orgPos;
        this.punching = false;
    }
}
