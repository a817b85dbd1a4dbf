/*
 * Blinks the carried bomb and ticks in step with the bomb timer. Blink is a coroutine that
 * restarts itself: it lights the carrier's bomb and flare, waits, darkens them, waits, then starts
 * itself again by name. Stopping it by name or with StopAllCoroutines ends the loop. Each wait is
 * the remaining bomb time divided by the starting time captured on the first Update, so the pace
 * quickens as the timer runs down.
 */
using UnityEngine;
using System.Collections;

public class BombBlinkController : MonoBehaviour {

    float overallTime;
    Material P1Color;
    Material LightOn;
    Material LightOff;
    Material P2Color;
    GameObject BombP1;
    GameObject BombP2;
    GameObject SphereBombP1;
    GameObject SphereBombP2;
    GameObject FlareP1;
    GameObject FlareP2;
    public AudioSource BombTickSound;

    //BombBlinkControllerに必要なオブジェクトを(BundleManagerの)ObjectsManagerから取ってに来ます。
    public void initializeObjects() {

        GameObject OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        P1Color = OM.GetComponent<ObjectsManager>().P1Color;
        P2Color = OM.GetComponent<ObjectsManager>().P2Color;
        LightOn = OM.GetComponent<ObjectsManager>().LightOn;
        LightOff = OM.GetComponent<ObjectsManager>().LightOff;        
        BombP1 = OM.GetComponent<ObjectsManager>().BombP1;
        BombP2 = OM.GetComponent<ObjectsManager>().BombP2;
        SphereBombP1 = OM.GetComponent<ObjectsManager>().Player1.transform.FindChild("Poly_Bird").FindChild("Sphere_Bomb").gameObject;
        SphereBombP2 = OM.GetComponent<ObjectsManager>().Player2.transform.FindChild("Poly_Bird").FindChild("Sphere_Bomb").gameObject;
        FlareP1 = OM.GetComponent<ObjectsManager>().Player1.transform.FindChild("Poly_Bird").FindChild("Flare").gameObject;
        FlareP2 = OM.GetComponent<ObjectsManager>().Player2.transform.FindChild("Poly_Bird").FindChild("Flare").gameObject;

    }


    /// <summary>
    /// Lets Update capture the starting bomb time and the tick volume once.
    /// </summary>
    bool firstCall = true;

    // カラー色：この関数は、タイマー残滓による点滅を実行します。
    // bombがプレイヤーの手の中にあれば、そのBombの色がLightOnとLightOffで交互に変わります。
    // 点滅の間隔はBombタイマーの残りに比例して短くなります。
    // BASEの形での点灯原因は、スクリプト： BombInBaseBlinkBehaviourで制御されています。   

    //返却なし

    public IEnumerator Blink() {        

        //BombSwitchから取った、変数：playerWithBombの値を探す、上はLightOn,下を続ける：
        if (BombSwitch.playerWithBomb == 1) {
            // Only the carrier's bomb changes; with no carrier nothing lights, but the tick still
            // plays, at the zero volume Update sets then.
            BombP1.GetComponent<Renderer>().material = LightOn;
            FlareP1.SetActive(true);
            
        }
        else if (BombSwitch.playerWithBomb == 2) {
            BombP2.GetComponent<Renderer>().material = LightOn;
            FlareP2.SetActive(true);
        }
        // Stop before Play restarts the tick from the beginning on each half-cycle.
        BombTickSound.Stop();
        BombTickSound.Play();
        // Example: with a starting time of 20 seconds, 10 left gives 0.5 second waits and 2 left
        // gives 0.1 second waits.
        yield return new WaitForSeconds(BombSwitch.publicBombTime / overallTime);
        //same up here:
        if (BombSwitch.playerWithBomb == 1) {
            BombP1.GetComponent<Renderer>().material = LightOff;
            FlareP1.SetActive(false);
        }
        else if (BombSwitch.playerWithBomb == 2) {
            BombP2.GetComponent<Renderer>().material = LightOff;
            FlareP2.SetActive(false);
        }
        //Then we repeat ""Blink""
        BombTickSound.Stop();
        BombTickSound.Play();
        yield return new WaitForSeconds(BombSwitch.publicBombTime / overallTime);
        // This run ends here and a new one is started by name, so StopCoroutine("Blink") can stop
        // the loop.
        StartCoroutine("Blink");
    }

    float volume;

	//時々Bombの色を調整し、bombが手になくても　TickSoundを停止します
    void Update() {

        if (firstCall) {
            // publicBombTime on the first frame becomes the full length for the pace ratio; the
            // current tick volume is saved so muting can be undone.
            overallTime = BombSwitch.publicBombTime;
            firstCall = false;
            volume = BombTickSound.volume;
        }
        // The carrier's bomb keeps the lit or dark material from Blink, while the other bomb is
        // reset to its player color each frame.
        if (BombSwitch.playerWithBomb == 1) {
            BombP2.GetComponent<Renderer>().material = P2Color;
            
            BombTickSound.volume = volume;
        }
        else if (BombSwitch.playerWithBomb == 2) {
            BombP1.GetComponent<Renderer>().material = P1Color;
            
            BombTickSound.volume = volume;
        }
        else if (BombSwitch.playerWithBomb == 0) {
            BombP2.GetComponent<Renderer>().material = P2Color;
            BombP1.GetComponent<Renderer>().material = P1Color;
            BombTickSound.volume = 0;
        }

    }

} // end of class
