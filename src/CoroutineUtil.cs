/*
 * Waits a given number of real seconds by checking realtimeSinceStartup once per frame, so
 * Time.timeScale does not affect it. A time of zero or less ends without yielding.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtil {
    public static IEnumerator WaitForRealSeconds(float time) {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time) {
            yield return null;
        }
    }
}
