/*
 * Runs one base: planting the bomb and taking it back by trigger contact, the base countdown, and
 * the explosion that ends the round. The bases share the static baseWithBomb (0 for none,
 * otherwise the base number) and BaseTimerTime. They also write BombSwitch.playerWithBomb, so
 * planting clears the carrier and taking the bomb back makes the base's owner carrier again.
 * initializeObjects must run before Start, which uses the timer text and explosion child it finds,
 * and initializeVariables supplies the base time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BaseController : MonoBehaviour {

    GameObject BaseOne;
    GameObject BombBaseOne;
    GameObject BaseTwo;
    GameObject BombBaseTwo;
    GameObject explosion;
    GameObject TrailRendererP1;
    GameObject TrailRendererP2;

    int baseTime;
    /// <summary>
    /// Per-base countdown; each base instance keeps its own.
    /// </summary>
    float timeLeft;       // Time the bomb stays
    /// <summary>
    /// Starting length of a base countdown, also read by BombInBaseBlinkBehaviour.
    /// </summary>
    public static int BaseTimerTime = 0;     // Publicvariable for the Bomb time

    Text BaseTimer;     // Counter/Timer of the base

    public static int baseWithBomb;

    GameObject GameOverScreen;
    Text WinnerText;

    public AudioSource BombInBaseSound;
    public AudioSource PickUpBombAgainSound;
    public AudioSource BaseExplosion;

    GameObject go;
    GameObject OM;


    void Start() {
        BaseTimer.enabled = true;
        explosion.SetActive(false);
    }

    // BaseControllerに必要なオブジェクトを(BundleManagerの)ObjectsManagerから取ってに来ます。
    public void initializeObjects() {
        OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        BaseOne = OM.GetComponent<ObjectsManager>().BaseOne;
        BombBaseOne = OM.GetComponent<ObjectsManager>().BombBaseOne;
        BaseTwo = OM.GetComponent<ObjectsManager>().BaseTwo;
        BombBaseTwo = OM.GetComponent<ObjectsManager>().BombBaseTwo;
        BaseTimer = OM.GetComponent<ObjectsManager>().BaseTimer;
        GameOverScreen = OM.GetComponent<ObjectsManager>().GameOverScreen;
        WinnerText = OM.GetComponent<ObjectsManager>().WinnerText;
        explosion = transform.FindChild("Explosion").gameObject;
        TrailRendererP1 = OM.GetComponent<ObjectsManager>().Player1.transform.FindChild("Trail_Effect").gameObject;
        TrailRendererP2 = OM.GetComponent<ObjectsManager>().Player2.transform.FindChild("Trail_Effect").gameObject;

    }

    // BalancingVariablesManagerから変数を取ってに来ます。
    public void initializeVariables() {
        go = GameObject.Find(BalancingVariablesManager.name);
        baseTime = go.GetComponent<BalancingVariablesManager>().baseTime;
        // Copied into the shared static, so the last base to run this sets the value both use.
        BaseTimerTime = baseTime;
    }


    // Bombを持っている敵がBaseに入ると、Bombがそのベースに現われます。例：（Player2がBombを持ってBase1に触れると BaseOneに現われる)
    //第一の文、二つ目の文はBombをBaseに入れます、
    //三つ目の文と四つ目の文はBaseを出して、Player の手に戻ります。
    
    void OnTriggerEnter(Collider collision) {
        if (!GameOver.GameOverActive) {
            // An opponent carrying the bomb plants it by entering a base, Player 2 in Base1 and
            // Player 1 in Base2, and only while no base holds it.
            if (gameObject.tag == "Base1" && collision.gameObject.name == "Player 2" && BombSwitch.playerWithBomb == 2 && baseWithBomb == 0) {
                BombIntoBase(1);
            }
            else if (gameObject.tag == "Base2" && collision.gameObject.name == "Player 1" && BombSwitch.playerWithBomb == 1 && baseWithBomb == 0) {
                BombIntoBase(2);
            }

            // The owner takes the bomb back by entering their own base while it is planted there
            // and nobody carries it. Both groups are checked on each contact, but they need
            // different player names, so one contact cannot plant and retrieve at once.
            if (gameObject.tag == "Base1" && collision.gameObject.name == "Player 1" && BombSwitch.playerWithBomb == 0 && baseWithBomb == 1) {
                BombOutOfBase(1);
            }
            else if (gameObject.tag == "Base2" && collision.gameObject.name == "Player 2" && BombSwitch.playerWithBomb == 0 && baseWithBomb == 2) {
                BombOutOfBase(2);
            }
        }
    }

    // Bombが Baseに入る条件
    // (プレイヤーは手からBombを出して、どちらのBaseに中に入られます)
    //引き数はBase１かBase２かを指定します。情報は後ほど：baseWithBomb
    void BombIntoBase(int Base) {
        // Clearing the carrier keeps BombSwitch from naming a winner when its own timer ends, and
        // FixedUpdate starts counting this base down.
        baseWithBomb = Base;
        // BombはBaseに入られたから、片手はBombを持ってのが出来ない。よって、ここでは：
        BombSwitch.playerWithBomb = 0;
        BombInBaseSound.Play();
        if (Base == 1) {
            // 現われる：
            BombBaseOne.SetActive(true);
            BombBaseTwo.SetActive(false);
            
        }
        else if (Base == 2) {
            BombBaseOne.SetActive(false);
            BombBaseTwo.SetActive(true);

            
        }
        

    }
    // Bombが Baseから出る条件
    // BaseからBombを出し、Playerの手にBombを戻します。
    // パラメータはplayerは１か２かで、戻しているBombの持ち主を指定します。
    void BombOutOfBase(int Player) {
        // The player number passed is the base number, so the base's owner becomes the carrier and
        // both planted bombs are hidden.
        BombSwitch.playerWithBomb = Player;
        baseWithBomb = 0;
        BombBaseOne.SetActive(false);
        BombBaseTwo.SetActive(false);
        PickUpBombAgainSound.Play();
    }


    void FixedUpdate () { 
        // BombがBaseにあったら Timerは進みます。
        // BombがBaseにない時は、Bombの残存時間とBaseTimeの短い方で始めます。
        // ("BombSwitchのドキュメントを見て下さい)


        if (baseWithBomb != 0) {

            // timeLeft was last set while no bomb was planted, so the countdown starts from the
            // shorter of the carried bomb time and the base time. Example: 7.3 seconds left on the
            // bomb and a base time of 10 start it at 7.3, shown as 7.
            timeLeft -= Time.deltaTime;
            // RoundToInt sends halves to the even number, so 2.5 shows as 2.
            BaseTimer.text = Mathf.RoundToInt(timeLeft).ToString("D");
                       
        } // bombが敵陣に入ったかを判定式して
        else {
            // それともBombはまだ誰の手にあるかの場合を判定式して
            if (BombSwitch.publicBombTime < BaseTimerTime) {
                timeLeft = BombSwitch.publicBombTime;
            }
            else {
                timeLeft = BaseTimerTime;
            }
            // No number is shown while the bomb is not planted.
            BaseTimer.text = string.Empty;
        }
        // Only a planted bomb picks a winner. The base holding the bomb loses, both base instances
        // set the same winner, and only that base starts Explosion. Explosion sets Time.timeScale
        // to 0 before its first wait, which stops further FixedUpdate calls, so it starts once.
        if (timeLeft <= 0 && RoundStart.roundStarted) {
            BaseTimer.enabled = false;
            
            if (baseWithBomb == 1) {
                GameOver.PlayerWon = 2;
                if (gameObject.tag == "Base1") {
                    StartCoroutine(Explosion());
                }
            }
            else if (baseWithBomb == 2) {
                GameOver.PlayerWon = 1;
                if (gameObject.tag == "Base2") {
                    StartCoroutine(Explosion());
                }
            }
            
        }

       	
	}

    IEnumerator Explosion() {
        TrailRendererP1.SetActive(false);
        TrailRendererP2.SetActive(false);
        // Time stays frozen for the rest of the sequence, so the waits use
        // CoroutineUtil.WaitForRealSeconds; WaitForSeconds runs on scaled time and would not
        // finish.
        Time.timeScale = 0;
        BaseExplosion.Play();
        explosion.SetActive(true);
        Camera.main.GetComponent<ScreenShake>().Shake(0.1f, 1f);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));

        BombBaseOne.SetActive(false);
        BombBaseTwo.SetActive(false);
        // After the first second the planted bombs, every child mesh and the three named effect
        // children are hidden.
        MeshRenderer[] MeshRenderes = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer MeshRenderer in MeshRenderes) {
            MeshRenderer.enabled = false;
        }

        transform.FindChild("Base_Effect").gameObject.SetActive(false);
        transform.FindChild("Light_On").gameObject.SetActive(false);
        transform.FindChild("Light_Off").gameObject.SetActive(false);

        Camera.main.GetComponent<ScreenShake>().Shake(5f, 0.6f);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

        // After another half second each UnscaledTimeParticle in the base gets freeze set. The
        // pointer and explosion animators are turned off before the game-over screen is called.
        UnscaledTimeParticle[] ParticleSystems = GetComponentsInChildren<UnscaledTimeParticle>();
        foreach (UnscaledTimeParticle ParticleSystem in ParticleSystems) {
            ParticleSystem.freeze = true;
        }

        OM.GetComponent<ObjectsManager>().Pointer.GetComponent<Animator>().enabled = false;
        explosion.GetComponent<Animator>().enabled = false;



        GameOverScreen.GetComponent<GameOver>().GameOverFunction();
    }


} //end of class
