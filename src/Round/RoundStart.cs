/*
 * Runs the start of each round. Start freezes time, then either shows the tutorial screen for a
 * first round or, when any wins are already recorded, goes straight to the countdown coroutine.
 * The tutorial closes on any key once the Loading coroutine has waited LoadingTime, and closing it
 * starts the countdown. The countdown shows ROUND N, then 3, 2 and 1, clears the text, sets
 * Time.timeScale back to 1 and resets the bomb trackers before setting roundStarted.
 * initializeObjects must run before Start, because Start uses Level1TutorialScreen and the other
 * fetched objects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RoundStart : MonoBehaviour
{
    public Text RoundStartText;
    public GameObject RoundStartTextObject;
    public GameObject Player1;
    public GameObject Player2;

    private GameObject BaseP1;
    private GameObject BaseP2;
    private GameObject Camera;

    private float roundDisplayTime;

    private GameObject Level1TutorialScreen;
    private GameObject GameOverScreen;
    public AudioSource TutorialMusic;
    public AudioSource LevelMusic;
    public AudioSource ThreeCountdownSound;
    public AudioSource OneCountdownsound;
    [SerializeField] private float LoadingTime;

    /// <summary>
    /// PauseMenu reads this and refuses to pause while the tutorial is shown.
    /// </summary>
    public static bool tutorialOn;

    public static bool roundStarted = false;
    private bool loadingFinish;

    private Animator TutorialAnimLevel1;

    public void initializeObjects()
    {
        GameObject OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        RoundStartText = OM.GetComponent<ObjectsManager>().RoundStartText;
        Player1 = OM.GetComponent<ObjectsManager>().Player1;
        Player2 = OM.GetComponent<ObjectsManager>().Player2;
        BaseP1 = OM.GetComponent<ObjectsManager>().BaseOne;
        BaseP2 = OM.GetComponent<ObjectsManager>().BaseTwo;
        Level1TutorialScreen = GameObject.Find("TutorialLevel1"); 
        GameOverScreen = OM.GetComponent<ObjectsManager>().GameOverScreen;
        Camera = GameObject.Find("Main Camera");
    }

    // Start is called before the first frame update
    void Start()
    {
        // This flag is static, so it is reset here; otherwise the previous round's true value
        // would carry into this scene until the countdown ends.
        roundStarted = false;

        StartCoroutine (Loading());

        // The sum of both players' wins is the number of rounds already played, so 0 means a new
        // match.
        if (GameOver.times_Player1_won+GameOver.times_Player2_won != 0)
        {
            tutorialOn = false;
            // The coroutine runs up to its first wait at once, before roundDisplayTime is set
            // below. For a later round it sets 2 itself, so ROUND N shows for 2 - 1 = 1 second
            // before the trigger, and the per-scene value set afterwards does not change that
            // wait.
            StartCoroutine(RoundStartCountdown());
        }
        else {
            tutorialOn = true;
        }

        // Gameplay stays frozen until the end of the countdown sets timeScale back to 1.
        Time.timeScale = 0f;

        Level1TutorialScreen.GetComponent<CanvasGroup>().alpha = 1f;
        Level1TutorialScreen.SetActive(tutorialOn);
        TutorialAnimLevel1 = Level1TutorialScreen.GetComponent<Animator>();

        if (tutorialOn)
        {
        TutorialMusic.Play();
        }

        // Per-scene display time for ROUND 1. For example, scene 2 gives 3.5: the label shows for
        // 2.5 seconds, then the countdownStart trigger fires, then 1 more second passes before 3
        // appears.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            roundDisplayTime = 3f;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            roundDisplayTime = 3.5f;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            roundDisplayTime = 2f;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            roundDisplayTime = 3f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        closeTutorialAndStartLevelCountdown();
    }

    private IEnumerator RoundStartCountdown()
    {
        if (GameOver.times_Player1_won+GameOver.times_Player2_won == 0)
        {
            Camera.GetComponent<Animator>().SetTrigger("levelStart");
            Player1.GetComponentInChildren<AimController>().Pointer.SetActive(false);
        } else  {
            roundDisplayTime = 2f;
        }

        TutorialMusic.Stop();
        LevelMusic.Play();

        GameOverScreen.GetComponent<CanvasGroup>().alpha = 0f;
        GameOverScreen.GetComponent<CanvasGroup>().interactable = false;
        GameOverScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;

        // The round number is the wins so far plus one, so 2 wins for player 1 and 1 for player 2
        // gives ROUND 4.
        RoundStartText.text = "ROUND " + (GameOver.times_Player1_won+GameOver.times_Player2_won + 1);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(roundDisplayTime - 1));
        RoundStartTextObject.GetComponent<Animator>().SetTrigger("countdownStart");
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
        ThreeCountdownSound.Play();
        
        RoundStartText.text = "3";
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
        ThreeCountdownSound.Play();
        RoundStartText.text = "2";

        // The pointer hidden above for a first round comes back at 2 only when zero or one
        // controller is connected.
        if (Input.GetJoystickNames().Length == 0 || Input.GetJoystickNames().Length == 1) {
            Player1.GetComponentInChildren<AimController>().Pointer.SetActive(true);
        }
        
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));
        OneCountdownsound.Play();
        RoundStartText.text = "1";
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1));

        // Emptying the text is what lets PauseMenu accept pause input again.
        RoundStartText.text = "";

        // Both players start the round at rest.
        Player1.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        Player2.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

        Time.timeScale = 1f;

        // Resets both static bomb trackers before play begins.
        BombSwitch.playerWithBomb = 0;
        BaseController.baseWithBomb = 0;

        roundStarted = true;
    }

    private void closeTutorialAndStartLevelCountdown()
    {
        // The tutorial can close only after Loading has set loadingFinish, so a key pressed before
        // LoadingTime has passed is ignored.
        if (Input.anyKeyDown && tutorialOn && loadingFinish == true) {
            tutorialOn = false;

            loadingFinish = false;
            TutorialAnimLevel1.SetTrigger("loadingFinished");

            Level1TutorialScreen.GetComponent<CanvasGroup>().alpha = 0f;

            Level1TutorialScreen.SetActive(false);

            StartCoroutine(RoundStartCountdown());
        }
    }

    IEnumerator Loading()
    {
        yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (LoadingTime));
        // TutorialAnimLevel1 is assigned in Start after this coroutine begins, but it is used here
        // only after the first wait, by which time Start has finished. This coroutine also runs in
        // later rounds, when the tutorial screen is inactive.
        TutorialAnimLevel1.SetTrigger("loadingFinished");
        loadingFinish = true;
    }
}
