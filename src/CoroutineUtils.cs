/*
 * Waits delay seconds of scaled time, then runs action, and does so only when started with
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtils {

    public static IEnumerator DelayedAction(float delay, System.Action action)
    {
        yield return new WaitForSeconds (delay);
        action ();
    }
}
