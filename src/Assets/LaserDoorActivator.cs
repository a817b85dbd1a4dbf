/*
 * Runs a timed laser door: leaving this trigger switches the door on, and after a cooldown it
 * switches off again. The first Update hides the door and has the door and this activator read
 * their balancing values. cooldownActive keeps a second exit from restarting the cycle while the
 * door is up.
 */
using UnityEngine;
using System.Collections;

public class LaserDoorActivator : MonoBehaviour {
    private float cooldownTime;
	[SerializeField]
	private GameObject Door;

    public AudioSource LaserDoorOpenSound;
    public AudioSource LaserDoorCloseSound;

    private bool cooldownActive, firstCall = true; 

	void Update () {
        // firstCall makes this setup run only on the first frame, after which Update does nothing.
        if (firstCall) {
            Door.GetComponent<CapsuleCollider>().enabled = false;
            Door.GetComponent<MeshRenderer>().enabled = false;
            Door.GetComponent<LaserDoorBehaviour>().initializeVariables();
            initializeVariables();
            firstCall = false;
        }
	}

    private void initializeVariables() {
        GameObject go = GameObject.Find(BalancingVariablesManager.name);
        cooldownTime = go.GetComponent<BalancingVariablesManager>().cooldownTime;
    }

	void OnTriggerExit(Collider col) {
        // An exit during the cooldown is ignored, so the door stays up for one full cooldownTime
        // from the first exit that triggered it.
        if (!cooldownActive) {
            LaserDoorOpenSound.Play();
            Door.GetComponent<CapsuleCollider>().enabled = true;
            Door.GetComponent<MeshRenderer>().enabled = true;
            cooldownActive = true;
            StartCoroutine("Cooldown");
        }
	}

    IEnumerator Cooldown() {
        // The wait uses real seconds, so the door closes on time even while Time.timeScale is 0.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(cooldownTime));
        cooldownActive = false;
        Door.GetComponent<CapsuleCollider>().enabled = false;
        Door.GetComponent<MeshRenderer>().enabled = false;
        LaserDoorCloseSound.Play();
    }
}
