/*
 * Lets a bullet stun the opposing player when it enters that player's trigger while it is in
 * flight. Start sets the owner from the bullet's object name, and initializeObjects takes both
 * guns from the ObjectsManager. On a hit, the shooter's gun stuns the player who was hit and then
 * brings its own bullet back.
 */
using UnityEngine;

public class HitShotBehaviour : MonoBehaviour {
    private GameObject GunP1;
    private GameObject GunP2;
    private bool thisIsPlayer1;

    public void initializeObjects() {
        GameObject go = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        ObjectsManager OM = go.GetComponent<ObjectsManager>();
        GunP1 = OM.GunP1;
        GunP2 = OM.GunP2;
    }

    void Start () {
        // Only an object named exactly "BulletP1" counts as player 1's bullet, so any other name
        // makes it player 2's.
        if (transform.name == "BulletP1") { //sets variable false for player 2
            thisIsPlayer1 = true;
        } else {
            thisIsPlayer1 = false;
        }
    }

	void OnTriggerEnter (Collider collision) {
        // The shootActive check keeps a bullet that is resting at its player from hitting anyone;
        // the owner check keeps a bullet from stunning its own shooter.
        if (collision.tag == "Player 1" && !thisIsPlayer1 && gameObject.GetComponent<BulletBahaviour>().shootActive) {
            hitShoot(GunP2, 1);
        } else if (collision.tag == "Player 2" && thisIsPlayer1 && gameObject.GetComponent<BulletBahaviour>().shootActive) {
            hitShoot(GunP1, 2);
        }
    }

    /// <summary>
    /// For example, player 1's bullet hitting "Player 2" calls this with GunP1 and 2, so GunP1
    /// stuns Player2 and then resets BulletP1 through WallHit.
    /// </summary>
    private void hitShoot(GameObject playerGun, int playerHitted) {
        playerGun.GetComponent<TazerController>().PlayerHitted(playerHitted);
        playerGun.GetComponent<TazerController>().WallHit();
    }
}
