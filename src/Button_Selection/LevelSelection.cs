/*
 * Runs a four-level selection screen. Each level's select method stores the chosen number in the
 * static LevelX, highlights only that button, shows only its showcase and enables the Start
 * object; startLevel then loads the scene whose build index equals LevelX. The hover border
 * methods switch a border object and a matching Animator bool on the Levels object. Every frame,
 * Update disables Start again while LevelX is 0 and switches between mouse and controller by
 * showing or hiding the cursor and moving the EventSystem selection. LevelX and the LevelNSelected
 * flags are static, so they outlive this component across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelSelection : MonoBehaviour
{
    [SerializeField] private GameObject Level1Button;
    [SerializeField] private GameObject Levels;
    /// <summary>
    /// Found by name in Start. The select methods and closeAllLevelWindowCanvas switch its
    /// CanvasGroup, and controller users get EventSystem focus moved onto it.
    /// </summary>
    public static GameObject start = null;

    //gameObject buttons
    public Button Level1;
    public GameObject Level1Showcase;
    public Button Level2;
    public GameObject Level2Showcase;
    public Button Level3;
    public GameObject Level3Showcase;
    public Button Level4;
    public GameObject Level4Showcase;

    //gameObject borders
    [SerializeField] private GameObject Level1Border;
    [SerializeField] private GameObject Level2Border;
    [SerializeField] private GameObject Level3Border;
    [SerializeField] private GameObject Level4Border;
    [SerializeField] private GameObject StartButton_Border;
    [SerializeField] private GameObject Button1Border;
    [SerializeField] private GameObject Button2Border;
    [SerializeField] private GameObject Button3Border;
    [SerializeField] private GameObject Button4Border;

    //sound variables
    [SerializeField] private AudioSource Click;
    [SerializeField] private AudioSource Exit;

    //variables
    public static int LevelX;
    /// <summary>
    /// The matching select method sets its flag to true, and that value then switches on the
    /// level's border and showcase and the Start CanvasGroup.
    /// </summary>
    public static bool Level1Selected;
    public static bool Level2Selected;
    public static bool Level3Selected;
    public static bool Level4Selected;

    //methods
    void Start()
    {
        // Must run before any select method or Update touches start. If no object named Start
        // exists, GameObject.Find returns null and start stays null.
        start = GameObject.Find("Start");

        // All showcases start hidden until a level is picked.
        showcasesSetActive(false, false, false, false);
    }
    
    void Update()
    {        
        // This runs every frame. While no level is chosen, including right after startLevel resets
        // LevelX, Start stays non-interactable and no level button keeps its border.
        if (LevelX == 0)
        {
            closeAllLevelWindowCanvas();
            deselectAllLevelButton();
        }

        // The mouse check runs before the controller check, so in a frame with both kinds of input
        // the controller branch sets Cursor.visible last.
        appearCursor();
        disappearCursor();
    }

    //canvas group setups for buttons
    private void canvasGroupSetterForButtons(Button obj, int alpha, bool interactable, bool blocksRaycasts)
    {
        obj.GetComponent<CanvasGroup>().alpha = alpha;
        obj.GetComponent<CanvasGroup>().interactable = interactable;
        obj.GetComponent<CanvasGroup>().blocksRaycasts = blocksRaycasts;
    }

    //canvas group setups for gameobjects
    private void canvasGroupSetterForGameObjects(GameObject obj, int alpha, bool interactable, bool blocksRaycasts)
    {
        // alpha is an int here, so callers can only set fully transparent (0) or fully opaque (1).
        obj.GetComponent<CanvasGroup>().alpha = alpha;
        obj.GetComponent<CanvasGroup>().interactable = interactable;
        obj.GetComponent<CanvasGroup>().blocksRaycasts = blocksRaycasts;
    }

    //set show case actives
    private void showcasesSetActive(bool Level1, bool Level2, bool Level3, bool Level4)
    {
        Level1Showcase.SetActive(Level1);
        Level2Showcase.SetActive(Level2);
        Level3Showcase.SetActive(Level3);
        Level4Showcase.SetActive(Level4);        
    }

    //level 1
    public void selectLevel1()
    {
        // Clearing every button border first leaves only the new one lit. For example, picking
        // level 3 after level 1 hides Button1Border before Button3Border is shown.
        deselectAllLevelButton();
        LevelX = 1;
        Level1Selected = true;
        Button1Border.SetActive(Level1Selected);
        Click.Play();

        EventSystem eventSystem = EventSystem.current;

        // When at least one controller is listed, focus jumps to Start so the next confirm press
        // launches the level. Mouse users keep their current selection.
        if (Input.GetJoystickNames().Length >= 1)
            eventSystem.SetSelectedGameObject(start, new BaseEventData(eventSystem));;

        // Only this level's showcase stays active; the other three are switched off.
        showcasesSetActive(Level1Selected, false, false, false);
        // Start becomes visible, interactable and raycast-blocking. Update undoes this only if
        // LevelX goes back to 0.
        canvasGroupSetterForGameObjects(start, 1, Level1Selected, Level1Selected);
    }

    public void selectLevel1Border()
    {
        Level1Border.SetActive(true);
        // Levels has one Animator with a separate bool per button (PulsingOn1 to PulsingOn4, plus
        // PulsingOn for Start), so each hover pulse is toggled on its own.
        Levels.GetComponent<Animator>().SetBool("PulsingOn1", true);
    }

    public void deselectLevel1Border()
    {
        Level1Border.SetActive(false);
        Levels.GetComponent<Animator>().SetBool("PulsingOn1", false);
    }

    //level 2
    public void selectLevel2()
    {
        deselectAllLevelButton();
        // Levels 2 to 4 repeat selectLevel1's steps with their own number, border and showcase
        // slot.
        LevelX = 2;
        Level2Selected = true;
        Button2Border.SetActive(Level2Selected);
        Click.Play();

        EventSystem eventSystem = EventSystem.current;

        if (Input.GetJoystickNames().Length >= 1)
            eventSystem.SetSelectedGameObject(start, new BaseEventData(eventSystem));;

        showcasesSetActive(false, Level2Selected, false, false);
        canvasGroupSetterForGameObjects(start, 1, Level2Selected, Level2Selected);
    }

    public void selectLevel2Border()
    {
        Level2Border.SetActive(true);
        Levels.GetComponent<Animator>().SetBool("PulsingOn2", true);
    }

    public void deselectLevel2Border()
    {
        Level2Border.SetActive(false);
        Levels.GetComponent<Animator>().SetBool("PulsingOn2", false);
    }

    //level 3
    public void selectLevel3()
    {
        deselectAllLevelButton();
        LevelX = 3;
        Level3Selected = true;
        Button3Border.SetActive(Level3Selected);
        Click.Play();

        EventSystem eventSystem = EventSystem.current;

        if (Input.GetJoystickNames().Length >= 1)
            eventSystem.SetSelectedGameObject(start, new BaseEventData(eventSystem));;
            
        showcasesSetActive(false, false, Level3Selected, false);
        canvasGroupSetterForGameObjects(start, 1, Level3Selected, Level3Selected);
    }

    public void selectLevel3Border()
    {
        Level3Border.SetActive(true);
        Levels.GetComponent<Animator>().SetBool("PulsingOn3", true);
    }

    public void deselectLevel3Border()
    {
        Level3Border.SetActive(false);
        Levels.GetComponent<Animator>().SetBool("PulsingOn3", false);
    }

    //level 4
    public void selectLevel4()
    {
        deselectAllLevelButton();
        LevelX = 4;
        Level4Selected = true;
        Button4Border.SetActive(Level4Selected);
        Click.Play();

        EventSystem eventSystem = EventSystem.current;

        if (Input.GetJoystickNames().Length >= 1)
            eventSystem.SetSelectedGameObject(start, new BaseEventData(eventSystem));;

        showcasesSetActive(false, false, false, Level4Selected);
        canvasGroupSetterForGameObjects(start, 1, Level4Selected, Level4Selected);
    }

    public void selectLevel4Border()
    {
        Level4Border.SetActive(true);
        Levels.GetComponent<Animator>().SetBool("PulsingOn4", true);
    }

    public void deselectLevel4Border()
    {
        Level4Border.SetActive(false);
        Levels.GetComponent<Animator>().SetBool("PulsingOn4", false);
    }

    //start level
    public void startLevel()
    {
        // The click plays even when no level is chosen; nothing else happens in that case.
        Click.Play();

        if (LevelX > 0)
        {
            TitleMenu.LevelOpened = false;
            // LevelX doubles as the build index, so choosing level 3 loads scene 3.
            // TitleMenu.LevelOpened is static, so it is cleared here before it can carry into the
            // loaded scene.
            SceneManager.LoadScene(LevelX);
            // LoadScene finishes on a later frame, so this reset still runs and LevelX is 0 the
            // next time the selection screen is used.
            LevelX = 0;
        }
    }

    public void selectStartButtonBorder()
    {
        StartButton_Border.SetActive(true);
        Levels.GetComponent<Animator>().SetBool("PulsingOn", true);
    }

    public void deselectStartButtonBorder()
    {
        StartButton_Border.SetActive(false);
        Levels.GetComponent<Animator>().SetBool("PulsingOn", false);
    }

    //make the start button non-interactable while no level is selected
    private void closeAllLevelWindowCanvas()
    {
        // Alpha stays at 1, so Start remains visible but ignores clicks and raycasts.
        canvasGroupSetterForGameObjects(start, 1, false, false);
    }

    //when switching level windows, all button borders are hidden
    private void deselectAllLevelButton()
    {
        Button1Border.SetActive(false);
        Button2Border.SetActive(false);
        Button3Border.SetActive(false);
        Button4Border.SetActive(false);
    }

    //mouse appears when input from mouse detected
    private void appearCursor()
    {
        EventSystem eventSystem = EventSystem.current;

        // Any mouse movement drops the EventSystem selection, so controller focus highlights
        // vanish and the pointer takes over.
        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
        {
            eventSystem.SetSelectedGameObject(null);
            Cursor.visible = true;
        }
    }

    //mouse disappears when input from joystick detected
    private void disappearCursor()
    {
        EventSystem eventSystem = EventSystem.current;

        if (Input.GetAxis("D-Pad Horizontal") != 0 && Input.GetAxis("D-Pad Vertical") != 0 && !TitleMenu.OptionOpened)
        {
            // Controller input puts focus back on the first level button. This is skipped while
            // TitleMenu.OptionOpened is set.
            eventSystem.SetSelectedGameObject(Level1Button, new BaseEventData(eventSystem));
            Cursor.visible = false;
        }
    }
}
