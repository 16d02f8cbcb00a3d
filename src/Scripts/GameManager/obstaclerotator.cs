/*
 * Turns its object about y by -MoveSpeed degrees per second, each physics step.
 */
using UnityEngine;

public class obstaclerotator : MonoBehaviour
{
    public float MoveSpeed;
    void FixedUpdate()
    {
        transform.eulerAngles += new Vector3(0f, -MoveSpeed * Time.deltaTime, 0f);
    }
}
