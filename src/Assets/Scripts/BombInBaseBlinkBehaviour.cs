/*
 * Blinks a base's lights and ticks while a bomb planted there counts down. Leaving the base
 * trigger drives it. The planter stepping out of the base that holds the bomb starts the
 * BaseBombBlink loop and shows the planted bomb. An exit while no base holds the bomb stops the
 * loop and hides the bomb. Update runs its own countdown from BaseController.BaseTimerTime and
 * stops the loop at zero.
 */
using UnityEngine;
using System.Collections;

public class BombInBaseBlinkBehaviour : MonoBehaviour {
    GameObject BombPlanted;
    GameObject LightOn;
    GameObject LightOff;
    float time;

    // デフォルトの状態
    bool baseBlink;
    public AudioSource BombTickSound;

    //BombInBaseBlinkBehaviourに必要なオブジェクトを(BundleManagerの)ObjectsManagerから取ってに来ます。
    public void initializeObjects() {
        GameObject OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        
        //このスクィプトの親のタグにBase1があるか Base2 があるかによって、違うオブジェクトを取り寄せます。：
        if (gameObject.tag == "Base1") {
            LightOn = OM.GetComponent<ObjectsManager>().LightOnBase1;
            LightOff = OM.GetComponent<ObjectsManager>().LightOffBase1;
            BombPlanted = OM.GetComponent<ObjectsManager>().BombBaseOne;
        }
        else if (gameObject.tag == "Base2") {
            LightOn = OM.GetComponent<ObjectsManager>().LightOnBase2;
            LightOff = OM.GetComponent<ObjectsManager>().LightOffBase2;
            BombPlanted = OM.GetComponent<ObjectsManager>().BombBaseTwo;
        }

    }

    void Start() {

        baseBlink = false;
        time = BaseController.BaseTimerTime;
    }
    void OnTriggerExit(Collider collision) {
        // The planter is told by tag here. Stopping before starting keeps a single loop if the
        // planter leaves more than once.
        if ((collision.gameObject.tag == "Player 1" && gameObject.tag == "Base2" && BaseController.baseWithBomb == 2) ||
            (collision.gameObject.tag == "Player 2" && gameObject.tag == "Base1" && BaseController.baseWithBomb == 1)) {
           
            baseBlink = true;
            StopCoroutine("BaseBombBlink");
            StartCoroutine("BaseBombBlink");
            BombPlanted.SetActive(baseBlink);
        }
        else if (BaseController.baseWithBomb == 0) {
            baseBlink = false;
            StopCoroutine("BaseBombBlink");
            BombPlanted.SetActive(baseBlink);
        }
        
    }

    void Update() {
        // 点滅していない時は残存時間をリセットし、点滅中は残存時間を減らします。
        // 残存時間が0になったら点滅を止めます。



        if (!baseBlink) {
            // While not blinking, time stays at the full base time, so a new blink starts from it,
            // and both lights stay off.
            time = BaseController.BaseTimerTime;
            LightOn.SetActive(false);
            LightOff.SetActive(false);
        }
        else if (baseBlink) {
            time -= Time.deltaTime;
        }
        // At zero the loop stops and whichever light was last set stays on.
        if (time <= 0) {
            StopCoroutine("BaseBombBlink");

        }
    }

    IEnumerator BaseBombBlink() {

        LightOn.SetActive(true);
        LightOff.SetActive(false);
        BombTickSound.Stop();
        BombTickSound.Play();
        // Each half-cycle lasts time divided by BaseTimerTime plus 5. With a base time of 10 that
        // is about 0.67 seconds at the start and 0.2 seconds with 3 left.
        yield return new WaitForSeconds(time/(BaseController.BaseTimerTime+5));
        LightOn.SetActive(false);
        LightOff.SetActive(true);
        BombTickSound.Stop();
        BombTickSound.Play();
        yield return new WaitForSeconds(time/(BaseController.BaseTimerTime+5));
        StartCoroutine("BaseBombBlink");
    }
} // end of class
