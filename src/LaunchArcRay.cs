/*
 * Traces a gravity-bent launch arc from a muzzle point, which is the first child of the first
 * child of this object's grandparent. The launch direction comes from the grandparent's X Euler
 * angle. Update redraws the arc each frame through debuggerCast, check_for_Obstacles returns the
 * objects that a sphere swept along the arc touches, and ball_path_creater returns the arc's
 * sample points. Each of the three recomputes x, y, first_point and direction itself, so they need
 * no call order, and each cast replaces hit_list with a new list.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LaunchArcRay : MonoBehaviour
{
    Vector3 first_point, direction, g;
    public float x = .5f;
    public float y = .5f;
    public int smoothness2 = 10;
    public float maxDistance = 100f;
    public float dm = 1f;
    public float radius = 1f;
    List<GameObject> hit_list = new List<GameObject>();


    RaycastHit hitInfo;
    AIPlayerManager aIplayerManager;

    void Start()
	{
        first_point = transform.parent.parent.GetChild(0).GetChild(0).position;
        direction = new Vector3(x, y, 0);
        g = new Vector3(0f, Physics.gravity.y, 0f);
        aIplayerManager = transform.parent.parent.gameObject.GetComponent<AIPlayerManager>();
    }

    void Update()
    {
        // Maps the X Euler angle to a horizontal share x, with y = 1 - x; for eulerAngles.x = 300,
        // x = (90 - 60) * 1.1111112 / 100 ≈ 0.333 and y ≈ 0.667.
        x = (90f - (360f - transform.parent.parent.eulerAngles.x)) * 1.1111112f / 100f;
        y = 1f - x;

        first_point = transform.parent.parent.GetChild(0).GetChild(0).position;

        // x is negated, so a positive x leans the arc toward negative X, and the zero Z component
        // keeps it in the world XY plane whatever the grandparent's yaw.
        direction = new Vector3(-x, y, 0);
        debuggerCast(first_point, direction, g, smoothness2, maxDistance, dm, radius);
    }

    public List<GameObject> check_for_Obstacles()
    {
        x = (90f - (360f - transform.parent.parent.eulerAngles.x)) * 1.1111112f / 100f;
        y = 1f - x;

        first_point = transform.parent.parent.GetChild(0).GetChild(0).position;

        direction = new Vector3(-x, y, 0);
        return CurveCast(first_point, direction, g, smoothness2, maxDistance, dm, radius);
    }

    public List<GameObject> CurveCast(Vector3 origin, Vector3 direction, Vector3 gravityDirection, int smoothness, float maxDistance, float direction_multiply, float radius)
    {
        Vector3 startPoint = origin;
        Vector3 endPoint = origin;

        // The first step has length direction_multiply / smoothness, e.g. 0.1 with dm = 1 and
        // smoothness 10, so a maxDistance of 100 takes roughly a thousand steps.
        Vector3 velocity = (direction.normalized / (float)smoothness) * direction_multiply;
        float distanceCounter = 0f;
        hit_list = new List<GameObject>();
        while (distanceCounter < maxDistance)
        {
            // Shot Ray
            Ray shootRay = new Ray(startPoint, velocity);
            Debug.DrawRay(startPoint, velocity, Color.white);

            RaycastHit hit;
            // The sphere is swept only the length of the current step, so the arc is covered piece
            // by piece and one object can be hit by several steps, adding it more than once.
            if (Physics.SphereCast(shootRay, radius, out hit, velocity.magnitude ))
            {
                if (hit.transform.name.Contains("Obstacle") || hit.transform.name.Contains("Middle1") || hit.transform.name.Contains("Middle2") || hit.transform.name.Contains("Middle3") || hit.transform.name.Contains("Middle4") || hit.transform.name.Contains("Odul"))
                {
                    // Middle1 to Middle4 add the object one to four times, so a caller counting
                    // entries weights those targets by their digit; a name containing Middle but
                    // none of those four, such as one also matching Obstacle, adds nothing.
                    if (hit.transform.name.Contains("Middle"))
                    {
                        if (hit.transform.name.Contains("Middle1")) { hit_list.Add(hit.transform.gameObject); }
                        else if (hit.transform.name.Contains("Middle2")) { hit_list.Add(hit.transform.gameObject); hit_list.Add(hit.transform.gameObject); }
                        else if (hit.transform.name.Contains("Middle3")) { hit_list.Add(hit.transform.gameObject); hit_list.Add(hit.transform.gameObject); hit_list.Add(hit.transform.gameObject); }
                        else if (hit.transform.name.Contains("Middle4")) { hit_list.Add(hit.transform.gameObject); hit_list.Add(hit.transform.gameObject); hit_list.Add(hit.transform.gameObject); hit_list.Add(hit.transform.gameObject); }
                    }
                    else
                    {
                        hit_list.Add(hit.transform.gameObject);
                    }
                }

            }
            startPoint = endPoint;
            // Each step adds g * fixedDeltaTime / smoothness² to the step vector, about 0.00196
            // downward with g = -9.81, a timestep of 0.02 and smoothness 10, and distanceCounter
            // sums the new step lengths.
            endPoint = startPoint + velocity + gravityDirection * Time.fixedDeltaTime / (smoothness * smoothness);
            velocity = endPoint - startPoint;
            distanceCounter += velocity.magnitude;
        }
        return hit_list;
    }

    /// <summary>
    /// Steps the same way as CurveCast but draws in red and records every hit object without
    /// filtering by name; Update discards the result.
    /// </summary>
    public List<GameObject> debuggerCast(Vector3 origin, Vector3 direction, Vector3 gravityDirection, int smoothness, float maxDistance, float direction_multiply, float radius)
    {
        Vector3 startPoint = origin;
        Vector3 endPoint = origin;

        Vector3 velocity = (direction.normalized / (float)smoothness) * direction_multiply;
        float distanceCounter = 0f;
        hit_list = new List<GameObject>();
        while (distanceCounter < maxDistance)
        {
            // Shot Ray
            Ray shootRay = new Ray(startPoint, velocity);
            Debug.DrawRay(startPoint, velocity, Color.red);

            RaycastHit hit;
            if (Physics.SphereCast(shootRay, radius, out hit, velocity.magnitude))
            {
                hit_list.Add(hit.transform.gameObject);
            }
            startPoint = endPoint;
            endPoint = startPoint + velocity + gravityDirection * Time.fixedDeltaTime / (smoothness * smoothness);
            velocity = endPoint - startPoint;
            distanceCounter += velocity.magnitude;
        }
        return hit_list;
    }


    public List<Vector3> ball_path_creater()
    {
        x = (90f - (360f - transform.parent.parent.eulerAngles.x)) * 1.1111112f / 100f;
        y = 1f - x;
        first_point = transform.parent.parent.GetChild(0).GetChild(0).position;

        direction = new Vector3(-x, y, 0);

        List<Vector3> points = new List<Vector3>();
        Vector3 startPoint = first_point;
        Vector3 endPoint = first_point;

        Vector3 velocity = (direction.normalized / (float)smoothness2) * dm;
        float distanceCounter = 0f;
        // Records startPoint before stepping, and because startPoint leaves the origin only on the
        // second pass, the list begins with the origin twice.
        while (distanceCounter <= maxDistance)
        {
            points.Add(startPoint);

            startPoint = endPoint;
            endPoint = startPoint + velocity + g * Time.fixedDeltaTime / (smoothness2 * smoothness2);
            velocity = endPoint - startPoint;

            distanceCounter += velocity.magnitude;
        }
        return points;
    }
}
