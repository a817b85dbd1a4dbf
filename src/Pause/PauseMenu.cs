/*
 * Runs the in-game pause overlay. Each frame, Update checks Escape or the controller Start Button
 * to pause or resume. It keeps the pause buttons interactable only while neither the Options nor
 * the Controls window (the TitleMenu flags) is open, and it switches between mouse and controller
 * handling. Pausing freezes time, stuns both players' AimController, hides the pointer and base
 * timer, lowers the level music pitch and shows this object's CanvasGroup; resumeGame reverses
 * each of these steps. initializeObjects must run before the first Update, because pauseGame reads
 * RoundStartText and the player objects fetched from ObjectsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PauseMenu : MonoBehaviour
{
    private GameObject PauseUserInterface1;
    private GameObject ResumeButton;
    private GameObject PauseOptionsButton;
    private GameObject ControlButton;
    private GameObject RestartButton;
    private GameObject ReturnButton;
    public static bool modelOn = false;

    private GameObject Player1;
    private GameObject Player2;

    //border variables
    [SerializeField] private GameObject resumeButton_Borders;
    [SerializeField] private GameObject optionsButton_Borders;
    [SerializeField] private GameObject restartButton_Borders;
    [SerializeField] private GameObject returnButton_Borders;
    [SerializeField] private GameObject controlButton_Borders;

    //sound variables
    [SerializeField] private AudioSource Click;
    [SerializeField] private AudioSource Exit;

    //variable pausing
    private Text RoundStartText;
    private GameObject lastSelection;
    /// <summary>
    /// True from pausing until resumeGame. appearCursor and disappearCursor act only while it is
    /// set.
    /// </summary>
    public static bool pauseActive;
    public static bool GuideOpened;
    /// <summary>
    /// Set when the mouse moves during a pause. disappearCursor reacts to the D-Pad only after
    /// this, so a pause opened by controller keeps its current focus instead of being reset to
    /// Resume.
    /// </summary>
    private bool mouseActive;

    private Text BaseTimer;
    private GameObject BaseTimer_G;
    private GameObject GameShowcase;

    private GameObject OM;
    
    public void initializeObjects()
    {
        OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        PauseUserInterface1 = OM.GetComponent<ObjectsManager>().PauseUserInterface1;
        ResumeButton = OM.GetComponent<ObjectsManager>().ResumeButton;
        PauseOptionsButton = OM.GetComponent<ObjectsManager>().PauseOptionsButton;
        ControlButton = OM.GetComponent<ObjectsManager>().ControlButton;
        RestartButton = OM.GetComponent<ObjectsManager>().RestartButton;
        ReturnButton = OM.GetComponent<ObjectsManager>().ReturnButton;
        RoundStartText = OM.GetComponent<ObjectsManager>().RoundStartText;
        GameShowcase = OM.GetComponent<ObjectsManager>().GameShowcase;
        Player1 = OM.GetComponent<ObjectsManager>().Player1;
        Player2 = OM.GetComponent<ObjectsManager>().Player2;
    }

    void Start()
    {
        idle = 1f;
        NotIdle = 2f;

        // Looked up by name here rather than through ObjectsManager. BaseTimer_G is hidden while
        // paused and shown again on resume.
        BaseTimer = GameObject.Find("BaseTimer").GetComponent<Text>();
        BaseTimer_G = GameObject.Find("BaseTimer");
    }

    void Update()
    {
        // The cursor checks run after pauseGame, so input in the frame a pause opens is already
        // handled by the paused branches.
        pauseGame();
        disablePauseMenu();
        appearCursor();
        disappearCursor();
    }

    private float idle;
    private float NotIdle;

    //pausing and unpausing game
    private void pauseGame()
    {
        // && binds tighter than ||, so each half is a complete condition. The key or the Start
        // Button pauses only when the game is not already paused, the round countdown has finished
        // (RoundStart empties RoundStartText when it ends), no game-over screen is up and the
        // tutorial is closed.
        if (Input.GetKeyDown(KeyCode.Escape) && !pauseActive && RoundStartText.text == "" && !GameOver.GameOverActive && !RoundStart.tutorialOn || 
        Input.GetButtonDown("Start Button") && !pauseActive && RoundStartText.text == "" && !GameOver.GameOverActive && !RoundStart.tutorialOn)
        {
            // Update methods keep running at timeScale 0, so both players' AimControllers are
            // stunned to stop aiming input during the pause.
            Player1.GetComponentInChildren<AimController>().stun = true;
            Player2.GetComponentInChildren<AimController>().stun = true;
            OM.GetComponent<ObjectsManager>().Pointer.SetActive(false);
            Click.Play();
            // Pitch drops by 0.25 here and resumeGame adds 0.25 back, so 1.0 becomes 0.75 while
            // paused. The two steps must stay paired or the pitch drifts with each pause.
            GameObject.Find("HUD_Canvas").GetComponent<RoundStart>().LevelMusic.pitch += - 0.25f;
            Time.timeScale = 0f;
            BaseTimer_G.SetActive(false);
            pauseActive = true;
            // The menu is shown through this object's CanvasGroup rather than SetActive, so this
            // component and its Update keep running while the menu is hidden.
            CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 1f;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;

            // Keyboard-only players see the cursor at once. With a controller, the cursor stays
            // hidden until the mouse moves.
            if (Input.GetJoystickNames().Length == 0)
            {
                Cursor.visible = true;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && pauseActive && RoundStartText.text == "" && !TitleMenu.OptionOpened && !TitleMenu.ControlOpened
        || Input.GetButtonDown("Start Button") && pauseActive && RoundStartText.text == "" && !TitleMenu.OptionOpened && !TitleMenu.ControlOpened)
        {
            // Resuming by key or Start Button is refused while Options or Controls is open, and
            // also while RoundStartText is not empty.
            resumeGame();
        }
    }

    //mouse appears when input from mouse detected
    private void appearCursor()
    {
        EventSystem eventSystem = EventSystem.current;

        if (pauseActive && (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0))
        {
            // Clearing the selection removes keyboard or controller focus, so highlights follow
            // the mouse.
            eventSystem.SetSelectedGameObject(null);
            Cursor.visible = true;
            mouseActive = true;
        }
    }

    //mouse disappears when input from joystick detected
    private void disappearCursor()
    {
        EventSystem eventSystem = EventSystem.current;

        if (mouseActive)
        {
            if (pauseActive && (Input.GetAxis("D-Pad Horizontal") != 0 || Input.GetAxis("D-Pad Vertical") != 0) && !TitleMenu.OptionOpened)
            {
                // Controller input after mouse use hands focus back to Resume. This is skipped
                // while TitleMenu.OptionOpened is set.
                eventSystem.SetSelectedGameObject(ResumeButton, new BaseEventData(eventSystem));
                Cursor.visible = false;
                mouseActive = false;
            }
        }
    }

    //resume button on pause menu
    public void resumeGame()
    {
        Click.Play();
        // Restores everything pauseGame changed. When called from the Resume button, none of the
        // key conditions in pauseGame are checked.
        OM.GetComponent<ObjectsManager>().Pointer.SetActive(true);
        Time.timeScale = 1f;
        BaseTimer_G.SetActive(true);
        pauseActive = false;
        gameObject.GetComponent<CanvasGroup>().alpha = 0f;
        gameObject.GetComponent<CanvasGroup>().interactable = false;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;

        // The cursor is hidden on every resume, whatever the input device.
        Cursor.visible = false;

        // Undoes the 0.25 pitch drop applied when pausing.
        GameObject.Find("HUD_Canvas").GetComponent<RoundStart>().LevelMusic.pitch += 0.25f;

        //unpause players
        Player1.GetComponentInChildren<AimController>().stun = false;
        Player2.GetComponentInChildren<AimController>().stun = false;
    }

    //select/deselect resume button
    public void selectResumeButton()
    {
        // Borders light up only while no submenu is open, which matches disablePauseMenu making
        // these buttons non-interactable at that time.
        if (!TitleMenu.OptionOpened && !TitleMenu.ControlOpened)
            resumeButton_Borders.SetActive(true);
    }
    
    public void deselectResumeButton()
    {
        resumeButton_Borders.SetActive(false);
    }

    //return title screen button on pause menu
    public void returnTitleScreen()
    {
        Click.Play();
        // Clears GameOver state through the object named Game Over Screen before leaving the
        // scene.
        GameObject.Find("Game Over Screen").GetComponent<GameOver>().resetVariable();
        // Time.timeScale is global and survives scene loads. It is set back to 1 here so the title
        // scene does not load frozen at the paused value of 0.
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
        // Zeroing both win counts makes RoundStart treat the next match as round 1 and show the
        // tutorial again.
        GameOver.times_Player1_won = 0;
        GameOver.times_Player2_won = 0;
    }

    //select/deselect return button 
    public void selectReturnButton()
    {
        if (!TitleMenu.OptionOpened && !TitleMenu.ControlOpened)
        returnButton_Borders.SetActive(true);
    }
    
    public void deselectReturnButton()
    {
        returnButton_Borders.SetActive(false);
    }

    //select/deselect restart button
    public void selectRestartButton()
    {
        if (!TitleMenu.OptionOpened && !TitleMenu.ControlOpened)
        restartButton_Borders.SetActive(true);
    }
    
    public void deselectRestartButton()
    {
        restartButton_Borders.SetActive(false);
    }

    //select/deselect options button
    public void selectOptionsButton()
    {
        if (!TitleMenu.OptionOpened && !TitleMenu.ControlOpened)
        optionsButton_Borders.SetActive(true);
    }

    public void deselectOptionsButton()
    {
        // While Options is open its border is not cleared, so it stays lit even when focus moves
        // away.
        if (!TitleMenu.OptionOpened)
        optionsButton_Borders.SetActive(false);
    }

    //select/deselect control button
    public void selectControlButton()
    {
        if (!TitleMenu.OptionOpened && !TitleMenu.ControlOpened)
        controlButton_Borders.SetActive(true);
    }

    public void deselectControlButton()
    {
        // Same rule as the options border, using TitleMenu.ControlOpened.
        if (!TitleMenu.ControlOpened)
        controlButton_Borders.SetActive(false);
    }

    //pause buttons not interactable while options or controls are open
    private void disablePauseMenu()
    {
        // Runs every frame. The five pause buttons stay visible and raycast-blocking but are
        // interactable only when neither TitleMenu.ControlOpened nor TitleMenu.OptionOpened is
        // set.
        disableRestartButton();
        disableResumeButton();
        disableControlButton();
        disableReturnButton();
        disableOptionsButton();
    }

    private void disableResumeButton()
    {
        if (TitleMenu.ControlOpened || TitleMenu.OptionOpened)
        {
            ResumeButton.GetComponent<CanvasGroup>().alpha = 1f;
            ResumeButton.GetComponent<CanvasGroup>().interactable = false;
            // blocksRaycasts stays true even when the button is disabled, so clicks land on the
            // inert button instead of passing through to whatever lies behind it.
            ResumeButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!TitleMenu.ControlOpened || !TitleMenu.OptionOpened)
        {
            ResumeButton.GetComponent<CanvasGroup>().alpha = 1f;
            ResumeButton.GetComponent<CanvasGroup>().interactable = true;
            ResumeButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    private void disableRestartButton()
    {
        if (TitleMenu.ControlOpened || TitleMenu.OptionOpened)
        {
            RestartButton.GetComponent<CanvasGroup>().alpha = 1f;
            RestartButton.GetComponent<CanvasGroup>().interactable = false;
            RestartButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!TitleMenu.ControlOpened || !TitleMenu.OptionOpened)
        {
            RestartButton.GetComponent<CanvasGroup>().alpha = 1f;
            RestartButton.GetComponent<CanvasGroup>().interactable = true;
            RestartButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    private void disableReturnButton()
    {
        if (TitleMenu.ControlOpened || TitleMenu.OptionOpened)
        {
            ReturnButton.GetComponent<CanvasGroup>().alpha = 1f;
            ReturnButton.GetComponent<CanvasGroup>().interactable = false;
            ReturnButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!TitleMenu.ControlOpened || !TitleMenu.OptionOpened)
        {
            ReturnButton.GetComponent<CanvasGroup>().alpha = 1f;
            ReturnButton.GetComponent<CanvasGroup>().interactable = true;
            ReturnButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    private void disableControlButton()
    {
        if (TitleMenu.ControlOpened || TitleMenu.OptionOpened)
        {
            ControlButton.GetComponent<CanvasGroup>().alpha = 1f;
            ControlButton.GetComponent<CanvasGroup>().interactable = false;
            ControlButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!TitleMenu.ControlOpened || !TitleMenu.OptionOpened)
        {
            ControlButton.GetComponent<CanvasGroup>().alpha = 1f;
            ControlButton.GetComponent<CanvasGroup>().interactable = true;
            ControlButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }

    private void disableOptionsButton()
    {
        if (TitleMenu.ControlOpened || TitleMenu.OptionOpened)
        {
            PauseOptionsButton.GetComponent<CanvasGroup>().alpha = 1f;
            PauseOptionsButton.GetComponent<CanvasGroup>().interactable = false;
            PauseOptionsButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!TitleMenu.ControlOpened || !TitleMenu.OptionOpened)
        {
            PauseOptionsButton.GetComponent<CanvasGroup>().alpha = 1f;
            PauseOptionsButton.GetComponent<CanvasGroup>().interactable = true;
            PauseOptionsButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
}
