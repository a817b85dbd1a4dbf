/*
 * Moves one player's shot. While shootActive is false the bullet is hidden, its colliders and
 * particles are off, and each frame it sits on its player, turned toward the direction
 * AimController last published. Once another script sets shootActive, it shows particles and
 * colliders and travels along its local back axis at bulletSpeed. ShotFlyingTime returns it to the
 * idle state after timeTheShotIsFlying seconds. The object's name, BulletP1 or BulletP2, picks the
 * player in initializeObjects.
 */
using UnityEngine;
using System.Collections;

public class BulletBahaviour : MonoBehaviour {

    float xDirection;
    float yDirection;
    float bulletSpeed;
    [HideInInspector]
    public bool shootActive;
    
    // Wie lange fliegt der Schuss?
    float timeTheShotIsFlying;
    GameObject Player1;
    GameObject Player2;

    GameObject ParticleSystem;

    bool bulletOfPlayer1;

    //BulletBehpoursに必要なオブジェクトを(BundleManagerの)ObjectsManagerから取ってに来ます。
    public void initializeObjects() {
        GameObject OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
                
        Player1 = OM.GetComponent<ObjectsManager>().Player1;
        Player2 = OM.GetComponent<ObjectsManager>().Player2;
        if (transform.name == "BulletP1") {
            ParticleSystem = OM.GetComponent<ObjectsManager>().ParticleSystemBulletP1;
            bulletOfPlayer1 = true;
        }
        else if (transform.name == "BulletP2") {
            ParticleSystem = OM.GetComponent<ObjectsManager>().ParticleSystemBulletP2;
            bulletOfPlayer1 = false;
        }

    }
    //BalancingVariablesManagerから変数を取ってに来ます。
    public void initializeVariables() {
        GameObject go = GameObject.Find(BalancingVariablesManager.name);
        bulletSpeed = go.GetComponent<BalancingVariablesManager>().bulletSpeed;
        timeTheShotIsFlying = go.GetComponent<BalancingVariablesManager>().timeTheShotIsFlying;
    }
    /// <summary>
    /// Makes ShotFlyingTime start once per shot; the coroutine resets it.
    /// </summary>
    bool firstCall = true;



    void Update() {
        // The aim is read every frame but used only in the idle branch, so a flying shot keeps the
        // heading it had at launch.
        if (bulletOfPlayer1) {
            xDirection = AimController.xPlayer1;
            yDirection = AimController.yPlayer1;
        } else if (!bulletOfPlayer1) {
            xDirection = AimController.xPlayer2;
            yDirection = AimController.yPlayer2;
        }

        // もし boolean「shootActive」が真に設定されたら、
        // 銃口から離れて進行して下さい。
        // 飛行時間が過ぎると、コルーチンがshootActiveを偽に設定します。
        if (shootActive) {
            ParticleSystem.SetActive(true);
            GetComponent<BoxCollider>().enabled = true;
            GetComponentInChildren<BoxCollider>().enabled = true;
            // Translate works in local space, and local back is opposite the aim yaw, toward the
            // pointer for mouse aim. Example: bulletSpeed 20 at 60 frames a second moves about
            // 0.33 units per frame.
            transform.Translate(Vector3.back * (Time.deltaTime * bulletSpeed));

            // firstCallシュートがアクティヴされた最初のframeを含んでいる、始めに、timerはすべて動作して下さい
            if (firstCall) {
                StartCoroutine("ShotFlyingTime");
                firstCall = false;
            }
        }
        // shootActiveが偽なら、弾丸はplayerの位置に置かれ、
        // 照準の方向に向きます
        else if (!shootActive) {
            ParticleSystem.SetActive(false);
            GetComponent<BoxCollider>().enabled = false;
            GetComponentInChildren<BoxCollider>().enabled = false;
            gameObject.GetComponent<Renderer>().enabled = false;
            // Same Atan2 of the published pair as AimController.Aim, so the idle bullet matches
            // the aim yaw.
            float angle = Mathf.Atan2(xDirection, yDirection);

            transform.rotation = Quaternion.Euler(0f, angle * Mathf.Rad2Deg, 0f);
            if (bulletOfPlayer1) {
                transform.position = Player1.transform.position;
            } else if (!bulletOfPlayer1) {
                transform.position = Player2.transform.position;
            }
        }

    }

    IEnumerator ShotFlyingTime() {
        GetComponent<BoxCollider>().enabled = true;
        // WaitForSeconds uses scaled time, so the flight timer pauses while time is frozen.
        yield return new WaitForSeconds(timeTheShotIsFlying);
        // Back to idle: the next Update hides the bullet and snaps it to its player.
        shootActive = false;
        firstCall = true;
        GetComponent<BoxCollider>().enabled = false;
    }

} // end of class
