/*
 * Sits on a child of a bullet. Its parent's name ("BulletP1" or "BulletP2") picks the gun, and
 * touching a collider tagged "Wall" makes that gun's WallHit bring the bullet back to its player.
 */
using UnityEngine;

public class WallHitBehaviour : MonoBehaviour {
	private GameObject GunOfThis;

    public void initializeObjects() {
        GameObject go = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        ObjectsManager OM = go.GetComponent<ObjectsManager>();
        if (transform.parent.name == "BulletP1") {
            GunOfThis = OM.GunP1;
        } else if (transform.parent.name == "BulletP2") {
            GunOfThis = OM.GunP2;
        }
    }

	void OnTriggerEnter (Collider collision) {
		if (collision.tag == "Wall") {
            GunOfThis.GetComponent<TazerController>().WallHit();
		}
	}
}
