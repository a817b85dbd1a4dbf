/*
 * Shakes the object by moving its local position to a random offset every frame until a timer set
 * in real seconds runs out. Shake turns off the Animator, stops any running timer and starts a new
 * one, so a later shake replaces the earlier one. For example, Shake(0.3, 1) called 0.2 s into a
 * 0.5 s shake ends 1.2 s after the first call.
 */
using UnityEngine;
using System.Collections;

public class ScreenShake : MonoBehaviour {
    public static ScreenShake Instance;
    Vector3 initialPosition;
    bool isShaking;
    float _amplitude = 0.1f;

	// Use this for initialization
	void Start () {
        // Instance is set in Start, so other code that calls ScreenShake.Instance before this runs
        // gets null.
        Instance = this;
        initialPosition = transform.localPosition;
	}

    public void Shake(float amplitude, float duration) {
        GetComponent<Animator>().enabled = false;
        _amplitude = amplitude;
        isShaking = true;
        StopAllCoroutines();
        StartCoroutine(Shaking(duration));
    }

    public void StopShaking() {
        isShaking = false;

        transform.localPosition = initialPosition;
    }

    IEnumerator Shaking(float duration) {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(duration));
        StopShaking();
    }

	// Update is called once per frame
	void Update () {
        if (isShaking) {
            // Each frame the object moves to a new random point within _amplitude of its resting
            // position.
            transform.localPosition = initialPosition + Random.insideUnitSphere * _amplitude;
        } else if (!isShaking && transform.localPosition != initialPosition) {
            transform.localPosition = initialPosition;
        }
	}
}
