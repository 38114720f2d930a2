/*
 * Walks a gravity-bent path from origin in steps of length 1/smoothness, raycasting along each
 * step, and stops at the first hit or once the summed length reaches maxDistance; an infinite
 * limit is capped at 500.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaunchArcRenderer : MonoBehaviour {

    public bool CurveCast(Vector3 origin, Vector3 direction, Vector3 gravityDirection, int smoothness, out RaycastHit hitInfo, float maxDistance, out List<Vector3> points)
    {
        if (maxDistance == Mathf.Infinity)
            maxDistance = 500f;

        Vector3 startPoint = origin;
        Vector3 endPoint = origin;

        Vector3 velocity = direction.normalized / (float)smoothness;
        List<Vector3> startPoints = new List<Vector3>();
        RaycastHit hit;
        float distanceCounter = 0f;
        do
        {
            startPoints.Add(endPoint);

            startPoint = endPoint;
            endPoint = startPoint + velocity + gravityDirection * Time.fixedDeltaTime / (smoothness * smoothness);
            velocity = endPoint - startPoint;

            distanceCounter += velocity.magnitude;
        } while (!Physics.Raycast(startPoint, velocity, out hit, velocity.magnitude) && distanceCounter < maxDistance);

        hitInfo = hit;
        points = startPoints;
        // Casts the last step again, so the result is true only when the loop ended on a hit.
        return Physics.Raycast(startPoint, velocity, velocity.magnitude);
    }
}
