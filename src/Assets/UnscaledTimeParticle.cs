/*
 * Advances the attached particle system by the unscaled frame time every frame unless freeze is
 * set, so the particles keep moving while Time.timeScale is 0. restart:false continues the current
 * simulation rather than starting it over.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour {
    [HideInInspector]
    public bool freeze;

	void Update () {
        if (!freeze) {
		    GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, withChildren:true, restart:false);
        }
	}
}
