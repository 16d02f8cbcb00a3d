/*
 * Destroys its own object after 3 to 6 whole seconds, because the int Random.Range never returns
 * 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class lifetimeguardphysics : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(GuardLifeTime());
    }

    IEnumerator GuardLifeTime()
    {
        yield return new WaitForSeconds(Random.Range(3, 7));
        Destroy(gameObject);
    }
}
