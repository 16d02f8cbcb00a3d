/*
 * While this object is active, spawns a guard prefab every 0.3 seconds at a random spot 20 units
 * up, with a random rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LVL20StandardSpecialFeatures : MonoBehaviour
{
    public GameObject guardprefab;

    private void Start()
    {
        StartCoroutine(Spawnguards());
    }

    IEnumerator Spawnguards()
    {
        while (true)
        {
            // The int overload of Random.Range excludes its upper bound, so x is a whole number
            // from 83 to 116.
            Instantiate(guardprefab, new Vector3(Random.Range(83, 117), 20f, Random.Range(17, -17)), Random.rotation);
            yield return new WaitForSeconds(0.3f);
        }
    }
}
