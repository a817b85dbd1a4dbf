/*
 * Runs a best-of-five match between two players. When a round ends, GameOverFunction records the
 * winner in static counters, lights that player's crystals, freezes time and shows the game-over
 * canvas with buttons that fit whether the match is decided. initializeObjects must run before
 * Update or GameOverFunction, because it fills the player, button and crystal references and hides
 * the coloured crystals. The counters are static, so they survive scene reloads. initiateNextRound
 * reloads the scene and keeps them, while tryAgain, returnToTitle, nextLevel and jumpLevel1 first
 * zero them through resetVariable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameOver : MonoBehaviour
{
    public Text WinnerText;
    private GameObject Player1, Player2;
    /// <summary>
    /// initializeObjects overwrites the four buttons from ObjectsManager. The borders keep their
    /// Inspector values.
    /// </summary>
    public GameObject tryAgainButton, nextLevelButton, returnButton, nextRoundButton, tryAgainBorder, nextLevelBorder, returnBorder, nextRoundBorder;
    /// <summary>
    /// The button that receives gamepad focus when the panel opens. locateToLastSelect sets it
    /// before snapToLastSelect reads it.
    /// </summary>
    private GameObject lastSelection;

    /// <summary>
    /// Winner of the round just ended: 1 means Player1 (blue) and 2 means Player2 (pink). Any other
    /// value leaves the winner's AimController and panels untouched.
    /// </summary>
    public static int PlayerWon = 0;
    private string playerName;
    [SerializeField]
    private GameObject WinnerPanelBlue, WinnerPanelPink;
    /// <summary>
    /// Round wins per player in the current match. Three wins decide it.
    /// </summary>
    public static int times_Player1_won, times_Player2_won;
    public void initializeObjects(){
        OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
            //public Text
        WinnerText = OM.GetComponent<ObjectsManager>().WinnerText;
            //GameObject
        Player1 = OM.GetComponent<ObjectsManager>().Player1;
        Player2 = OM.GetComponent<ObjectsManager>().Player2;
        tryAgainButton = OM.GetComponent<ObjectsManager>().tryAgainButton;
        nextLevelButton = OM.GetComponent<ObjectsManager>().nextLevelButton;
        returnButton = OM.GetComponent<ObjectsManager>().returnButton;
        nextRoundButton = OM.GetComponent<ObjectsManager>().nextRoundButton;

        // GameObject.Find only returns active objects, so the coloured crystals must still be
        // active here. The call below then hides them.
        CrystalRR = GameObject.Find("Crystal RR");
        CrystalR = GameObject.Find("Crystal R");
        CrystalM = GameObject.Find("Crystal M");
        CrystalL = GameObject.Find("Crystal L");
        CrystalLL = GameObject.Find("Crystal LL");

        CrystalRRColor = GameObject.Find("Crystal RR Color");
        CrystalRColor = GameObject.Find("Crystal R Color");
        CrystalMColorP1 = GameObject.Find("Crystal M Color P1");
        CrystalMColorP2 = GameObject.Find("Crystal M Color P2");
        CrystalLColor = GameObject.Find("Crystal L Color");
        CrystalLLColor = GameObject.Find("Crystal LL Color");

        SetColoredCrystalsUnactive();
    }

    private void SetColoredCrystalsUnactive()
    {
        CrystalRRColor.SetActive(false);
        CrystalRColor.SetActive(false);
        CrystalMColorP1.SetActive(false);
        CrystalMColorP2.SetActive(false);
        CrystalLColor.SetActive(false);
        CrystalLLColor.SetActive(false);
    }
    /// <summary>
    /// Each frame copies the counters onto the crystals. Player1 fills from LL inward (1 win lights
    /// LL, 2 wins light LL and L), and Player2 fills from RR inward. A count of 3 matches neither
    /// branch, so the middle crystal is lit in BestOfFiveInitialisation instead.
    /// </summary>
    private void Update()
    {
        if(times_Player1_won == 1)
        {
            CrystalLLColor.SetActive(true);
            CrystalLL.SetActive(false);
        }
        else if(times_Player1_won == 2)
        {
            CrystalLLColor.SetActive(true);
            CrystalLL.SetActive(false);
            CrystalLColor.SetActive(true);
            CrystalL.SetActive(false);
        }

        if(times_Player2_won == 1)
        {
            CrystalRRColor.SetActive(true);
            CrystalRR.SetActive(false);
        }
        else if(times_Player2_won == 2)
        {
            CrystalRRColor.SetActive(true);
            CrystalRR.SetActive(false);
            CrystalRColor.SetActive(true);
            CrystalR.SetActive(false);
        }

        // If mouse and D-pad both move in the same frame, disappearCursor runs last and the
        // gamepad selection wins.
        appearCursor();
        disappearCursor();
    }

    private GameObject CrystalRR, CrystalR, CrystalM, CrystalL, CrystalLL, CrystalRRColor, CrystalRColor, CrystalMColorP1, CrystalMColorP2, CrystalLColor, CrystalLLColor; 

    public void GameOverFunction()
    {
        // Stops the blinking coroutines on Player1's bomb before the panel opens.
        OM.GetComponent<ObjectsManager>().BombP1.GetComponent<BombBlinkController>().StopAllCoroutines();
            
        if (PlayerWon == 1){
            playerName = "BLUE";
            Player1.GetComponentInChildren<AimController>().stun = true;

        }
        else if (PlayerWon == 2){
            playerName = "PINK";
            Player2.GetComponentInChildren<AimController>().stun = true;
        }
    
        WinnerText.text = playerName + " WINS!";
        // RoundStart.roundStarted is cleared just below, so only the first call per round opens a
        // panel and counts a win. For example, with PlayerWon 2 and Player2 on 1 win, the count
        // becomes 2 and the match continues.
        if(PlayerWon == 1 && RoundStart.roundStarted){
            WinnerPanelBlue.SetActive(true);
            times_Player1_won ++;
        }
        else if(PlayerWon == 2 && RoundStart.roundStarted){
            WinnerPanelPink.SetActive(true);
            times_Player2_won ++;
        }
        RoundStart.roundStarted = false;
        BestOfFiveInitialisation();
        // Makes the game-over canvas visible and lets it take clicks.
        GetComponent<CanvasGroup>().alpha = 1;
		GetComponent<CanvasGroup>().interactable = true;
		GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
    
    
    /// <summary>
    /// Chooses the focus button, fills the middle crystal on a third win and hides the buttons that
    /// don't fit the match state. Every branch sets Time.timeScale to 0.
    /// </summary>
    private void BestOfFiveInitialisation(){
        BombSwitch.playerWithBomb = 0;
        // Runs before the SetActive calls so lastSelection matches the buttons that stay visible.
        locateToLastSelect();
        if(times_Player1_won == 3){
            CrystalLLColor.SetActive(true);
            CrystalLL.SetActive(false);
            CrystalLColor.SetActive(true);
            CrystalL.SetActive(false);
            CrystalMColorP1.SetActive(true);
            CrystalM.SetActive(false);
        }
        else if(times_Player2_won == 3){
            CrystalRRColor.SetActive(true);
            CrystalRR.SetActive(false);
            CrystalRColor.SetActive(true);
            CrystalR.SetActive(false);
            CrystalMColorP2.SetActive(true);
            CrystalM.SetActive(false);
        }
        // Match still open: only nextRoundButton stays visible.
        if(times_Player1_won < 3 && times_Player2_won < 3){
            if(nextLevelButton != null){
                snapToLastSelect();
                GameOverActive = true;
                Cursor.visible = true;
                Time.timeScale = 0;
                returnButton.SetActive(false);
                nextLevelButton.SetActive(false);
                tryAgainButton.SetActive(false);
            }
            else{
                snapToLastSelect();
                GameOverActive = true;
                Cursor.visible = true;
                Time.timeScale = 0;
                returnButton.SetActive(false);
                tryAgainButton.SetActive(false);
            }
        }
        else if(times_Player1_won == 3 || times_Player2_won == 3){
            snapToLastSelect();
            GameOverActive = true;
            Cursor.visible = true;
            Time.timeScale = 0;
            nextRoundButton.SetActive(false);
        }
    }

    /// <summary>
    /// True while the panel is up. appearCursor only reacts to the mouse while this is set.
    /// </summary>
    public static bool GameOverActive;

    [SerializeField]
	private AudioSource Click;  // Esta variable muestra la AudioSource en el Inspector (CONTROL DE SONIDO).
    
    /// <summary>
    /// Clears match state, then reloads the current scene by its build index.
    /// </summary>
    public void tryAgain()
    {
        resetVariable();
        Click.Play();               // Se ejecutará el sonido de mousedown
        Time.timeScale = 1;
        int thisScene = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene(thisScene, LoadSceneMode.Single);		// Funcionalidad de reinicio
    }

    public void selectTryAgainBorder()
    {
        tryAgainBorder.SetActive(true);
    }

    public void deselectTryAgainBorder()
    {
        tryAgainBorder.SetActive(false);
    }
    /// <summary>
    /// Leaves the win counters untouched, so the reloaded scene continues the same best-of-five.
    /// </summary>
    public void initiateNextRound(){
        Click.Play();
        GameOverActive = false;
        BombSwitch.playerWithBomb = 0;                      // Posición inicial de la bomba
        BaseController.baseWithBomb = 0;
        BombSwitch.bombTimerStart = false;                  // Timer de la bomba apagada por defecto
        PauseMenu.pauseActive = false;
        int thisScene = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene(thisScene, LoadSceneMode.Single);		// Funcionalidad de reinicio
    }

    public void selectNextLevelBorder()
    {
        nextLevelBorder.SetActive(true);
    }

     public void deselectNextLevelBorder()
    {
        nextLevelBorder.SetActive(false);
    }

    /// <summary>
    /// Build index 0 is loaded after the match state is cleared.
    /// </summary>
    public void returnToTitle()
    {
        resetVariable();
        Click.Play();
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void selectReturnBorder()
    {
        returnBorder.SetActive(true);
    }

     public void deselectReturnBorder()
    {
        returnBorder.SetActive(false);
    }

    /// <summary>
    /// Loads the scene that follows the current one in build order.
    /// </summary>
    public void nextLevel()
    {
        resetVariable();
        Click.Play();
        Time.timeScale = 1;
        int thisScene = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene(thisScene + 1);
    }

    public void selectNextRoundBorder()
    {
        nextRoundBorder.SetActive(true);
    }

     public void deselectNextRoundBorder()
    {
        nextRoundBorder.SetActive(false);
    }

    /// <summary>
    /// Loads build index 1 after clearing match state.
    /// </summary>
    public void jumpLevel1(){
        resetVariable();
        Click.Play();
        Time.timeScale = 1 ;
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Resets the shared static flags in BombSwitch, BaseController and PauseMenu together with
    /// both win counters.
    /// </summary>
    public void resetVariable(){
        GameOverActive = false;
        BombSwitch.playerWithBomb = 0;
        BaseController.baseWithBomb = 0;
        BombSwitch.bombTimerStart = false;
        PauseMenu.pauseActive = false;
        times_Player1_won = 0;
        times_Player2_won = 0;
    }

    /// <summary>
    /// Picks nextRoundButton while the match is open and tryAgainButton once someone reaches 3.
    /// </summary>
    private void locateToLastSelect(){
        if(times_Player1_won < 3 && times_Player2_won < 3){
            lastSelection = nextRoundButton;
            Debug.Log("Selection"+lastSelection);
        }else if(times_Player1_won == 3 || times_Player2_won == 3){
            lastSelection = tryAgainButton;
            Debug.Log("Selection"+lastSelection);
        }
    }
    private void snapToLastSelect(){
        EventSystem myEventSystem = EventSystem.current;
        // Only moves focus when a joystick is connected and TitleMenu.OptionOpened is false.
        if (Input.GetJoystickNames().Length >= 1 && TitleMenu.OptionOpened == false)
        {
            myEventSystem.SetSelectedGameObject(lastSelection, new BaseEventData(myEventSystem));
            Debug.Log("Snap!!");
        }
    }

    private GameObject OM;
    private void appearCursor(){
        EventSystem myEventSystem = EventSystem.current;
        // Any mouse movement while the panel is up clears the UI selection and shows the cursor.
        if(GameOverActive && (Input.GetAxis ("Mouse X") != 0 || Input.GetAxis ("Mouse Y") != 0)){
            myEventSystem.SetSelectedGameObject(null);
            Cursor.visible = true;
            mouseVisible = true;
        }
    }
    /// <summary>
    /// Set by appearCursor and cleared by disappearCursor, so D-pad input only re-selects after the
    /// mouse has taken over.
    /// </summary>
    private bool mouseVisible;
    private void disappearCursor(){
        EventSystem myEventSystem = EventSystem.current;
        if(mouseVisible){
            // D-pad input gives focus back to nextLevelButton after a decided match, or to
            // nextRoundButton otherwise, and hides the cursor.
            if(times_Player1_won >= 3 || times_Player2_won >= 3){
                if(Input.GetAxis("D-Pad Horizontal") != 0 || Input.GetAxis("D-Pad Vertical") != 0){
                    Debug.Log("MACH!");
                    myEventSystem.SetSelectedGameObject(nextLevelButton, new BaseEventData(myEventSystem));
                    Cursor.visible = false;
                    mouseVisible = false;
                }
            }else if(times_Player1_won < 3 && times_Player2_won < 3){
                if(Input.GetAxis("D-Pad Horizontal") != 0 || Input.GetAxis("D-Pad Vertical") != 0){
                    Debug.Log("MACH2!");
                    myEventSystem.SetSelectedGameObject(nextRoundButton, new BaseEventData(myEventSystem));
                    Cursor.visible = false;
                    mouseVisible = false;
                }
            }
        }
    }
}
