/*
 * Handles the bomb lying in the arena before anyone holds it: its three trail spheres are hidden
 * while time is frozen, and the first player to touch it gets it. Picking it up sets the carrier
 * and the timer flag in BombSwitch and destroys the pickup and its flare. It also starts the blink
 * loop on BombP1's BombBlinkController, which handles both players' bombs.
 */
using UnityEngine;

public class BombStart : MonoBehaviour {
    public AudioSource BombPickSound;

    GameObject Bomb;
    GameObject BombPlayer1;
    GameObject BombFlare;
    GameObject Sphere1;
    GameObject Sphere2;
    GameObject Sphere3;

    //BombStartに必要なオブジェクトを(BundleManagerの)ObjectsManagerから取ってに来ます。
    public void initializeObjects() {
        Bomb = GameObject.Find("Bomb");
        GameObject OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        BombPlayer1 = OM.GetComponent<ObjectsManager>().BombP1;
        BombFlare = OM.GetComponent<ObjectsManager>().BombFlare;

        // Keeps the first three TrailRenderer objects among this object and its children, in the
        // order GetComponentsInChildren returns them; any more are ignored.
        int i = 0;
        TrailRenderer[] Trails = GetComponentsInChildren<TrailRenderer>();
        foreach (TrailRenderer Trail in Trails) {
            if(i == 0) {
                Sphere1 = Trail.gameObject;
                i++;
            }
            else if (i == 1) {
                Sphere2 = Trail.gameObject; 
                i++;
            }
            else if (i == 2) {
                Sphere3 = Trail.gameObject;
                i++;
            }
        }
    }
    //ゲームが止まっている時はＢｏｍｂの球を隠します
    void Update() {

        // Time.timeScale is 0 during the explosion sequences in BombSwitch and BaseController, so
        // the spheres vanish then.
        if (Time.timeScale == 0) {
            Sphere1.SetActive(false);
            Sphere2.SetActive(false);
            Sphere3.SetActive(false);
        }
        else if (Time.timeScale != 0) {
            Sphere1.SetActive(true);
            Sphere2.SetActive(true);
            Sphere3.SetActive(true);
        }
       
    }

    void OnCollisionEnter(Collision collision) {
        
        // The sound plays for any collision, before the player check.
        BombPickSound.Play();
        if (collision.gameObject.name == "Player 1") {
            
            bombPicked(1);
        }
        else if (collision.gameObject.name == "Player 2") {
            
            bombPicked(2);
        }
        
        
    }

    void bombPicked(int player) {
        //たまの状態をplayerwithbombに送信します。
        BombSwitch.playerWithBomb = player;
        //たまのタイマーを起動します
        BombSwitch.bombTimerStart = true;
        // bombTimerStart, set just above, starts the countdown in each BombSwitch; the bomb and
        // its flare are then destroyed.
        Destroy(Bomb);
        Destroy(BombFlare);
        BombPlayer1.GetComponent<BombBlinkController>().StartCoroutine("Blink");
    }

} // end of class
