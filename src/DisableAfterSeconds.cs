/*
 * Turns its object off a fixed time after each time it is turned on.
 */
using UnityEngine;
using System.Collections;

public class DisableAfterSeconds : MonoBehaviour
{
    public float waitTime = 2f;

    void OnEnable()
    {
        // Deactivating the object stops this coroutine, so each new enable starts the timer again
        // from zero.
        StartCoroutine(WaitThenDisable());
    }

    private IEnumerator WaitThenDisable()
    {
        yield return new WaitForSeconds(waitTime);
        gameObject.SetActive(false);
    }		
}
