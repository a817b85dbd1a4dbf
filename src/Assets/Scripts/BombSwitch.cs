/*
 * Sits on each player and owns the carried bomb: passing it on contact, the countdown, the
 * carrier's animation flag, and the explosion when time runs out. The statics playerWithBomb (0
 * for nobody, otherwise the carrier's number), bombTimerStart, publicBombTime and cooldown are
 * shared with BombStart, BaseController and the blink scripts. Once BombStart sets bombTimerStart,
 * both instances count their own bombTime down in step and copy it into publicBombTime.
 * initializeObjects must run before Start, which hides the explosion child it finds.
 */
using UnityEngine;
using System.Collections;

public class BombSwitch : MonoBehaviour {
    public static int playerWithBomb;
    float bombTime;

    // bombの残存時間を他のクラスに公開します。
    // BaseControllerクラスのFIXEDUPDATEで使われます。
    public static float publicBombTime;
    public static bool bombTimerStart;
    float cooldownTime;
    bool thisIsPlayer1;
    GameObject GameOverScreen;
    GameObject explosion;
    GameObject bombP1;
    GameObject TrailRendererP1;
    GameObject TrailRendererP2;

    //Blinking
    Transform PolyBird;

    GameObject OM;
    GameObject VM;

    public AudioSource BombSwitchSound;
    public AudioSource ExplosionSound;

    //BombSwtichに必要なオブジェクトを(BundleManagerの)ObjectsManagerから取ってに来ます。
    public void initializeObjects() {

        OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        GameOverScreen = OM.GetComponent<ObjectsManager>().GameOverScreen;
        PolyBird = transform.FindChild("Poly_Bird");
        explosion = transform.FindChild("Explosion").gameObject;
        bombP1 = OM.GetComponent<ObjectsManager>().BombP1;
        TrailRendererP1 = OM.GetComponent<ObjectsManager>().Player1.transform.FindChild("Trail_Effect").gameObject;
        TrailRendererP2 = OM.GetComponent<ObjectsManager>().Player2.transform.FindChild("Trail_Effect").gameObject;

    }

    //BalancingVariablesManagerから変数を取ってに来ます。
    public void initializeVariables() {
        VM = GameObject.Find(BalancingVariablesManager.name);
        bombTime = VM.GetComponent<BalancingVariablesManager>().bombTime;
        cooldownTime = VM.GetComponent<BalancingVariablesManager>().cooldownTimeForBombSwitch;
        publicBombTime = bombTime;
    }


    bool firstCall = true;
    /// <summary>
    /// Static, so both players' collision handlers see the same lock.
    /// </summary>
    public static bool cooldown = false;

    void Start() {
        // are we player 1 or 2?
        if (gameObject.tag == "Player 1") {
            thisIsPlayer1 = true;
        }
        else {
            thisIsPlayer1 = false;
        }
        explosion.SetActive(false);

    }

    //プレーヤーが手にBombを持てば、
    void Update() {
        // On the first frame the bomb time is read from the balancing object again and published.
        if (firstCall) {
            bombTime = VM.GetComponent<BalancingVariablesManager>().bombTime;
            publicBombTime = bombTime;
            firstCall = false;
        }
        // Only the carrier's bird gets the Bomb animator flag; everyone else, including both
        // players while the bomb is planted, gets false.
        if ((playerWithBomb == 1 && thisIsPlayer1) || (playerWithBomb == 2 && !thisIsPlayer1)) {
            PolyBird.GetComponent<Animator>().SetBool("Bomb", true);
        }
        else if ((playerWithBomb == 1 && !thisIsPlayer1) || (playerWithBomb == 2 && thisIsPlayer1) || playerWithBomb == 0) {
            PolyBird.GetComponent<Animator>().SetBool("Bomb", false);
        }

    }
    
    // 敵の体にあたると、Bombは持ち主を変更します。
    // Boolean「cooldown」の間は、もう一回手渡されません。
    void OnCollisionEnter(Collision collision) {
        // BaseにBombが無く、cooldownでなく、Bombの残存時間が0.5秒より多い時だけ
        // 敵のタグのプレーヤーに当たると、持ち主を変更します。
        if (BaseController.baseWithBomb == 0 && !cooldown && bombTime > 0.5f) {
            // Both players run this handler for the same contact. The first to run swaps the
            // carrier and starts Cooldown, which sets the static lock before its first wait. The
            // second handler then fails the check above instead of swapping back. Cooldown also
            // starts on contact when nobody carries the bomb.
            if ((collision.collider.tag == "Player 1" && !thisIsPlayer1) || (collision.collider.tag == "Player 2" && thisIsPlayer1)) {
                // 前にbombを持っていなかったプレーヤーに手渡される

                //player1: bomb: player2
                if (playerWithBomb == 1) {                    
                    playerWithBomb = 2;
                    BombSwitchSound.Play();
                }//プレーヤー２から１プレイヤーに手渡される
                else if (playerWithBomb == 2) {                    
                    playerWithBomb = 1;
                    BombSwitchSound.Play();
                }
                StartCoroutine("Cooldown");
            }
        }
    }

    void FixedUpdate() {
        //質問用の正常値
        publicBombTime = bombTime;
        //bombTimerStartで　BombStart.csでBombを拾った時、続行出来ます。
        if (bombTimerStart) {
            //もしbombTimeにのこりがあったら、Deltatimeと同じ速度で時間をカウントします（秒単位で）
            if (bombTime > 0) {
                // publicBombTime is copied before this step's decrement, so readers see the
                // previous step's value. The count keeps running while the bomb is planted, but
                // reaching zero then names no winner because playerWithBomb is 0. Example: at 50
                // steps a second each step removes 0.02, so a 20 second bomb runs out after about
                // 1000 steps.
                bombTime -= Time.deltaTime;
            }
            //bombtimeout
            else if (bombTime <= 0) {
                // WIN を設定し Playerにそれを指定してやって下さい。
                if (playerWithBomb == 1) {
                    // The carrier loses. Both instances set the same winner, but only the
                    // carrier's starts Explosion. The zero time scale it sets halts FixedUpdate,
                    // so it starts once.
                    GameOver.PlayerWon = 2;
                    //爆発はBombを持っているプレーヤーだけで行います。
                    if (transform.tag == "Player 1") {
                        StartCoroutine(Explosion());
                    }
                }
                else if (playerWithBomb == 2) {
                    GameOver.PlayerWon = 1;                    
                    if (transform.tag == "Player 2") {
                        StartCoroutine(Explosion());
                    }
                }
            }
        }

    }
    
    IEnumerator Cooldown() {
        cooldown = true;
        // WaitForSeconds runs on scaled time, so the lock lasts cooldownTime seconds of game time.
        yield return new WaitForSeconds(cooldownTime);
        cooldown =false;
    }

    IEnumerator Explosion() {
        TrailRendererP1.SetActive(false);
        TrailRendererP2.SetActive(false);
        Time.timeScale = 0;
        ExplosionSound.Play();
        // Ends the Blink loop that BombStart started on BombP1's controller.
        bombP1.GetComponent<BombBlinkController>().StopAllCoroutines();
        explosion.SetActive(true);
        Camera.main.GetComponent<ScreenShake>().Shake(0.1f, 1f);
        // Real-time waits are needed because time was frozen above.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));


        // The carrier's bird model is hidden after the first second.
        PolyBird.gameObject.SetActive(false);

        Camera.main.GetComponent<ScreenShake>().Shake(5f, 0.6f);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

        explosion.GetComponent<Animator>().enabled = false;

        var ParticleSystems = GetComponentsInChildren<UnscaledTimeParticle>();
        foreach (var ParticleSystem in ParticleSystems) {
            ParticleSystem.freeze = true;
        }

        OM.GetComponent<ObjectsManager>().Pointer.GetComponent<Animator>().enabled = false;

        GameOverScreen.GetComponent<GameOver>().GameOverFunction();
    }

} // end of class
