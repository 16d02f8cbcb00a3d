/*
 * Moves this object through the waypoints in order at MoveSpeed, starting on the first one and
 * looping.
 */
using UnityEngine;

public class PatrolSlow : MonoBehaviour
{
    public Transform[] waypoints;
    private int currentwaypoint;

    public float MoveSpeed;

    // Use this for initialization
    void Start()
    {
        transform.position = waypoints[0].position;
        currentwaypoint = 0;
    }


    void FixedUpdate()
    {
        // MoveTowards lands exactly on its target, so arrival advances the index; with three
        // waypoints it runs 0, 1, 2 and then wraps to 0.
        if (transform.position == waypoints[currentwaypoint].position)
        {
            currentwaypoint = currentwaypoint + 1;
        }

        if (currentwaypoint == waypoints.Length)
        {
            currentwaypoint = 0;
        }

        transform.position = Vector3.MoveTowards(transform.position, waypoints[currentwaypoint].position, MoveSpeed * Time.deltaTime);

    }
}
