/*
 * Drives the player cube. Keys bound in GameManager.GM push the Rigidbody. Standing still turns
 * the cube kinematic and invisible so guards cannot kill it, and touching a guard or falling below
 * y -5 plays the loss sound and fades into the same level. Respawn and death run as coroutines
 * that freeze movement through playercanmove and flash the renderer between entries of materials,
 * which needs at least four. Start runs the respawn sequence, so each level begins with a short
 * frozen flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody rb;

    public float Force = 100f;
    private float zerovelocity = 0.00000000001f;

    public Material[] material;
    Renderer matrenderer;
    public bool playerinvisible;
    public bool playerdieing;
    public bool playerrespawning;
    public bool playercanmove;


    /// <summary>
    /// Latch so the fall sound and fade fire once per fall; PlayerRespawn clears it.
    /// </summary>
    bool playerbelow5 = false;

    void FixedUpdate()
    {
        // Each pressed key also clears isKinematic, because Update leaves a resting player
        // kinematic and it would not react to force.
        if (Input.GetKey(GameManager.GM.right) && playercanmove == true)
        {
            rb.isKinematic = false;
            rb.AddForce(Force * Time.deltaTime, 0, 0);
        }

        if (Input.GetKey(GameManager.GM.left) && playercanmove == true)
        {
            rb.isKinematic = false;
            rb.AddForce(-Force * Time.deltaTime, 0, 0);
        }

        if (Input.GetKey(GameManager.GM.forward) && playercanmove == true)
        {
            rb.isKinematic = false;
            rb.AddForce(0, 0, Force * Time.deltaTime);
        }

        if (Input.GetKey(GameManager.GM.back) && playercanmove == true)
        {
            rb.isKinematic = false;
            rb.AddForce(0, 0, -Force * Time.deltaTime);
        }

        if (rb.position.y < -5f)
        {
            // Skipped while another effect sound is playing, so the check retries on later steps
            // until that sound ends.
            if (playerbelow5 == false && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
            {
                playerbelow5 = true;
                FindObjectOfType<audiomanagerEffects>().Play("LevelLost");
                FindObjectOfType<Fade>().FadeToSameLevel();
            }
        }


    }

    void Start()
    {
        matrenderer = GetComponent<Renderer>();
        matrenderer.enabled = true;
        matrenderer.sharedMaterial = material[0];
        StartCoroutine(PlayerRespawn());
    }

    void Update()
    {
        // When every velocity component is within zerovelocity of zero, the player freezes in
        // place and takes material 1 as invisible. While playercanmove is false neither branch
        // runs, so the look stays as it was.
        if ((Mathf.Abs(rb.velocity.x) <= zerovelocity) && (Mathf.Abs(rb.velocity.y) <= zerovelocity) && (Mathf.Abs(rb.velocity.z) <= zerovelocity) && playercanmove == true)
        {
            rb.isKinematic = true;
            matrenderer.sharedMaterial = material[1];
            playerinvisible = true;
        }
        else if (playercanmove == true)
        {
            rb.isKinematic = false;
            matrenderer.sharedMaterial = material[0];
            playerinvisible = false;
        }


    }

    public void ImmobilizePlayer()
    {
        playercanmove = false;
    }

    private void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Guard")
        {
            // playerdieing stops a continuing contact from starting PlayerDie again on each
            // physics step.
            if (playerinvisible == false && playerdieing == false && FindObjectOfType<audiomanagerEffects>().soundisplaying == false)
            {
                StartCoroutine(PlayerDie());
            }
        }
    }

    IEnumerator PlayerDie()
    {
        playercanmove = false;
        playerdieing = true;
        FindObjectOfType<audiomanagerEffects>().Play("LevelLost");
        // Each of the three rounds flashes material 2 three times at 0.35 s steps, about 2.1 s,
        // and requests the same-level fade.
        for (int i = 0; i < 3; i++)
        {
            matrenderer.sharedMaterial = material[2];
            yield return new WaitForSeconds(0.35f);
            matrenderer.sharedMaterial = material[0];
            yield return new WaitForSeconds(0.35f);
            matrenderer.sharedMaterial = material[2];
            FindObjectOfType<Fade>().FadeToSameLevel();
            yield return new WaitForSeconds(0.35f);
            matrenderer.sharedMaterial = material[0];
            yield return new WaitForSeconds(0.35f);
            matrenderer.sharedMaterial = material[2];
            yield return new WaitForSeconds(0.35f);
            matrenderer.sharedMaterial = material[0];
        }
    }
    public void Respawnvoid()
    {
        StartCoroutine(PlayerRespawn());
    }
    IEnumerator PlayerRespawn()
    {
        // Movement stays off while the cube flashes material 3 twice at 0.3 s steps, 1.2 s in all,
        // with velocity and rotation zeroed.
        playercanmove = false;
        playerbelow5 = false;
        playerinvisible = true;
        rb.velocity = new Vector3(0, 0, 0);
        gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        for (int i = 0; i < 2; i++)
        {
            matrenderer.sharedMaterial = material[3];
            yield return new WaitForSeconds(0.3f);
            matrenderer.sharedMaterial = material[0];
            yield return new WaitForSeconds(0.3f);
        }
        playercanmove = true;
    }
}
