/*
 * Handles one player's gun: it reads fire input, launches that player's bullet, and stuns the
 * other player when the bullet hits. shotFreeze stops firing until the cooldown coroutine clears
 * it. PlayerHitted freezes the opponent's movement, aim and gun for stunTime, and WallHit puts the
 * bullet back above its player. initializeObjects and initializeVariables must both run before
 * firing, since Cooldown reads the balancing manager through go.
 */
using UnityEngine;
using System.Collections;

public class TazerController : MonoBehaviour {
    /// <summary>
    /// shotFreeze is set by a shot, by a hit, and by playerStun on the stunned player's gun. It is
    /// cleared by Cooldown or when the stun ends.
    /// </summary>
    private bool shotFreeze;

    [HideInInspector]
    public bool stun;
    private float cooldownTimeInSeconds;
    private float stunTime;

    private GameObject BulletP1, BulletP2, Gun;
    private GameObject Player1, Player2;

    public AudioSource ShootSound;
    public AudioSource StunSound;

    private GameObject go;

    public void initializeObjects() {
        GameObject go = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        ObjectsManager OM = go.GetComponent<ObjectsManager>();
        BulletP1 = OM.BulletP1;
        BulletP2 = OM.BulletP2;
        Player1 = OM.Player1;
        Player2 = OM.Player2;
        Gun = gameObject;
    }

    public void initializeVariables() {
        go = GameObject.Find(BalancingVariablesManager.name);
        BalancingVariablesManager BVM = go.GetComponent<BalancingVariablesManager>();
        cooldownTimeInSeconds = BVM.cooldownTimeInSeconds;
        stunTime = BVM.stunTime;
    }

	void Update () {  
        // Firing needs timeScale to be exactly 1, so slowed or paused time blocks it.
        if (!shotFreeze && Time.timeScale == 1) {   
            // The gun's grandparent name picks the player, and a player can fire only while their
            // bullet is not in flight.
            if (transform.parent.parent.name == "Player 1" && !BulletP1.GetComponent<BulletBahaviour>().shootActive) { //player1 (name) && his bullet not active (shot)
                // Player 1 fires with the mouse when there are zero or one joysticks, and with the
                // first pad's trigger axis when there are two. Player 2 fires with the first pad's
                // trigger when there is one joystick and the second pad's trigger when there are
                // two.
                if (Input.GetJoystickNames().Length == 0 && Input.GetKeyDown(KeyCode.Mouse0) || Input.GetJoystickNames().Length == 1 && Input.GetKeyDown(KeyCode.Mouse0)) {
                    bulletShoot(BulletP1);
                } else if (Input.GetJoystickNames().Length == 2 && Input.GetAxis("Triggers_P1") != 0) {
                    bulletShoot(BulletP1);
                }
            } else if (transform.parent.parent.name == "Player 2" && !BulletP2.GetComponent<BulletBahaviour>().shootActive) {
                if (Input.GetJoystickNames().Length == 1 && Input.GetAxis("Triggers_P1") != 0) { 
                    bulletShoot(BulletP2);
                } else if (Input.GetJoystickNames().Length == 2 && Input.GetAxis("Triggers_P2") != 0) {
                    bulletShoot(BulletP2);
                }
            }
        }
	}

    private void bulletShoot(GameObject Bullet) {
        shotFreeze = true;
        StartCoroutine("Cooldown");
        Bullet.GetComponent<BulletBahaviour>().shootActive = true;
        ShootSound.Play();
    }

	/// <summary>
	/// This is called on the shooter's gun, so the StunTime coroutine runs on the shooter's
	/// component while the stunned player's parts are switched off.
	/// </summary>
	public void PlayerHitted (int Player) {
        shotFreeze = true;
        if (Player == 2) {
            playerStun(true, Player2);
            StunSound.Play();
            Player2.GetComponentInChildren<Animator>().SetTrigger("P1hitP2");
        } else if (Player == 1) {
            playerStun(true, Player1);
            StunSound.Play();
            Player1.GetComponentInChildren<Animator>().SetTrigger("P2hitP1");
		}
	}

    public void WallHit() {        
		if (transform.tag == "Player 1") {
			// The bullet goes back 1.5 units above its player's position and is marked inactive,
			// which lets that player fire again once the cooldown allows.
			BulletP1.transform.localPosition = new Vector3 (Player1.transform.position.x, Player1.transform.position.y + 1.5f, Player1.transform.position.z);
			BulletP1.GetComponent<BulletBahaviour> ().shootActive = false;
		} else if (transform.tag == "Player 2") {
            BulletP2.transform.localPosition = new Vector3(Player2.transform.position.x, Player2.transform.position.y + 1.5f, Player2.transform.position.z);
			BulletP2.GetComponent<BulletBahaviour> ().shootActive = false;
		}
    }



    /// <summary>
    /// true stops the given player's movement, aim and gun and starts the timed release. false
    /// turns all three back on.
    /// </summary>
    public void playerStun(bool status, GameObject Player) {
        if (status) {
            stun = true;
            Player.GetComponent<MovementController>().StunSwitch(true);
            Player.GetComponentInChildren<AimController>().stun = true;
            Player.GetComponentInChildren<TazerController>().shotFreeze = true;
            StartCoroutine(StunTime(Player));
        } else if (!status) {
            stun = false;
            Player.GetComponent<MovementController>().StunSwitch(false);
            Player.GetComponentInChildren<AimController>().stun = false;
            Player.GetComponentInChildren<TazerController>().shotFreeze = false;
        }
    }

    IEnumerator Cooldown () {
        // The cooldown is read again from the manager on each shot, so changes made at runtime to
        // the balancing value take effect on the next shot.
        cooldownTimeInSeconds = go.GetComponent<BalancingVariablesManager>().cooldownTimeInSeconds;
        yield return new WaitForSeconds(cooldownTimeInSeconds);
        shotFreeze = false;
	}

    /// <summary>
    /// WaitForSeconds uses scaled time, so a stun does not run down while the game is paused.
    /// </summary>
    IEnumerator StunTime (GameObject player) {
        if (stun) {
            yield return new WaitForSeconds(stunTime);
            playerStun(false, player);
        }
    }
}
