/*
 * Breaks a platform apart in stages when something first collides with it. One second after the
 * hit it hides its own renderer. It then switches on the RandomMove components of four lists of
 * pieces, 0.2 seconds apart, starting with the fourth list and ending with the first. The last
 * stage turns off the box collider. After WaitBeforeDestroy more seconds, it asks the
 * RespawnShatter in a parent to spawn a fresh copy and destroys ParentPlatform. ProcessStarted
 * lets only the first collision start this sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvokeShatter : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> Block01 = new List<GameObject>();
    [SerializeField]
    private List<GameObject> Block02 = new List<GameObject>();
    [SerializeField]
    private List<GameObject> Block03 = new List<GameObject>();
    [SerializeField]
    private List<GameObject> Block04 = new List<GameObject>();
    public RespawnShatter _respawnShatter;
    bool ProcessStarted;
    public GameObject ParentPlatform;
    public float WaitBeforeDestroy;

    void Start()
    {
        ProcessStarted = false;
    }
    private void OnCollisionEnter(Collision collision)
    {
        // This lookup runs on every collision, before the flag check, so DestroyParent uses the
        // parent RespawnShatter found at the latest contact.
        _respawnShatter = GetComponentInParent<RespawnShatter>();
        if (!ProcessStarted)
        {
            ProcessStarted = true;
            StartCoroutine(EnableContainers());
        }
    }
    private IEnumerator EnableContainers()
    {
        // The last stage starts 1 + 3 × 0.2 = 1.6 seconds after the first hit.
        yield return new WaitForSeconds(1f);
        GetComponent<Renderer>().enabled = false;
        EnableBlockFour();
        yield return new WaitForSeconds(0.2f);
        EnableBlockThree();
        yield return new WaitForSeconds(0.2f);
        EnableBlockTwo();
        yield return new WaitForSeconds(0.2f);
        EnableBlockOne();
    }
    private void EnableBlockOne()
    {
        for (int i = 0; i < Block01.Count; i++)
        {
            // Every piece in the list must carry a RandomMove; enabling it lets its Start pick
            // that piece's random drift target.
            Block01[i].GetComponent<RandomMove>().enabled = true;
        }
        // The collider stays on until this final stage, so later hits still land but cannot
        // restart the sequence.
        GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(DestroyParent());
    }
    private void EnableBlockTwo()
    {
        for (int i = 0; i < Block02.Count; i++)
        {
            Block02[i].GetComponent<RandomMove>().enabled = true;
        }
    }
    private void EnableBlockThree()
    {
        for (int i = 0; i < Block03.Count; i++)
        {
            Block03[i].GetComponent<RandomMove>().enabled = true;
        }
    }
    private void EnableBlockFour()
    {
        for (int i = 0; i < Block04.Count; i++)
        {
            Block04[i].GetComponent<RandomMove>().enabled = true;
        }
    }
    private IEnumerator DestroyParent()
    {
        // The replacement is spawned before ParentPlatform is destroyed.
        yield return new WaitForSeconds(WaitBeforeDestroy);
        _respawnShatter.RespawnShatterd();
        Destroy(ParentPlatform);
    }
}
