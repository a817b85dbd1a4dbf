/*
 * While a collider stays inside the door's trigger, its velocity is divided by slowingHardness
 * each time OnTriggerStay fires, so a value of 2 halves the speed each step.
 */
using UnityEngine;

public class LaserDoorBehaviour : MonoBehaviour {
    private float slowingHardness;

    public void initializeVariables() {
        GameObject go = GameObject.Find(BalancingVariablesManager.name);
        slowingHardness = go.GetComponent<BalancingVariablesManager>().slowingHardness;
    }

	void OnTriggerStay (Collider col) {
        col.GetComponentInParent<Rigidbody>().velocity = col.GetComponent<Rigidbody>().velocity / slowingHardness;
	}
}
