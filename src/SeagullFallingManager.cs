/*
 * Activates every seagull in the array and starts each one's fall, or stops them all; LakeScenario
 * calls both, and the Q key also starts them.
 */
using UnityEngine;

public class SeagullFallingManager : MonoBehaviour
{
    public GameObject[] seagulls;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            StartSpawning();
        }
    }

    public void StartSpawning()
    {
        foreach (GameObject g in seagulls)
        {
            g.SetActive(true);
            g.GetComponentInChildren<SeagullFalling>().Fall();
        }
    }

    public void StopSpawning()
    {
        foreach (GameObject g in seagulls)
        {
            // Cancels pending falls only; the seagulls stay active.
            g.GetComponentInChildren<SeagullFalling>().StopFalling();
        }
    }
}
