/*
 * Drives the options menu's brightness slider and resolution list for both mouse and gamepad.
 * initializeObjects fills the references that Start and every other method use from
 * ObjectsManager, so it must run first. Start restores the saved brightness from PlayerPrefs into
 * the material and the slider. The static flags ResolutionsShowed and SliderBInteractable record
 * which sub-control is open, so Update's cancel handler knows where to send gamepad focus.
 * Whenever the resolution list or a slider is active, the four handle buttons are locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class GraphicOptions : MonoBehaviour
{
    private Slider brightnessSlider;
    private Material brightness;        // 1º Slider Var
    private float brightnessRate = 1f;

    private GameObject resolutionOptions;

    [SerializeField]
    private GameObject brightnessSlider_Border, ResolutionDropdown_Border, ResOption1_Border, ResOption2_Border, ResOption3_Border;

	[SerializeField]
	private AudioSource Click, Exit;  // Esta variable muestra la AudioSource en el Inspector (CONTROL DE SONIDO).

    private GameObject Dropdown, SliderV, SliderM, SliderS, SliderB, HandleV, HandleM, HandleS, HandleB;

    /// <summary>
    /// Static flags, so other scripts and the Update cancel handler can read which sub-control is
    /// open.
    /// </summary>
    public static bool ResolutionsShowed;
    public static bool SliderBInteractable;
    public static GameObject resolutions = null;
    
    public void initializeObjects(){
        GameObject OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
            //public Slider
        brightnessSlider = OM.GetComponent<ObjectsManager>().brightnessSlider;

            //public Materials (para los sliders)
        brightness = OM.GetComponent<ObjectsManager>().brightness;

            //GameObjects
        resolutionOptions = OM.GetComponent<ObjectsManager>().resolutionOptions;
        // The brightness handle is ObjectsManager's optionsFirstButton.
        HandleB = OM.GetComponent<ObjectsManager>().optionsFirstButton;
        Dropdown = OM.GetComponent<ObjectsManager>().Dropdown;
        SliderB = OM.GetComponent<ObjectsManager>().SliderB;
        HandleV = OM.GetComponent<ObjectsManager>().HandleV;
        HandleM = OM.GetComponent<ObjectsManager>().HandleM;
        HandleS = OM.GetComponent<ObjectsManager>().HandleS;
        SliderV = OM.GetComponent<ObjectsManager>().SliderV;
        SliderM = OM.GetComponent<ObjectsManager>().SliderM;
        SliderS = OM.GetComponent<ObjectsManager>().SliderS;
    }

    private void Start()
    {

        // Exposes the resolution list through the static field resolutions.
        resolutions = resolutionOptions;

        // Falls back to 1 when no brightness has been saved yet.
        brightnessRate = PlayerPrefs.GetFloat("actualBrightness", brightnessRate);
            configBrightness(brightnessRate);
    }

    private void Update() {
        // Releasing Cancel P1 re-enables the brightness handle and dropdown and locks the
        // brightness slider. With a joystick connected, focus returns to the control that was
        // open, and that flag is cleared.
        if(Input.GetButtonUp("Cancel P1")){
            
            HandleB.GetComponent<Button>().interactable = true;
            SliderB.GetComponent<Slider>().interactable = false;
            Dropdown.GetComponent<Button>().interactable = true;
            if (Input.GetJoystickNames().Length >= 1){
                EventSystem myEventSystem = EventSystem.current;
                if(SliderBInteractable){
                    Exit.Play(); 
                    myEventSystem.SetSelectedGameObject(HandleB, new BaseEventData(myEventSystem));
                    SliderBInteractable = false;
                }else if (ResolutionsShowed)
                {
                    Exit.Play(); 
                    myEventSystem.SetSelectedGameObject(Dropdown, new BaseEventData(myEventSystem));
                    ResolutionsShowed = false;
                    setResolution(false, 0, false, false);
                } 
            }
        }
    }
    /*---------Configuración del Brillo-------------------------------------------------------*/
    public void configBrightness(float rate){
        // Writes rate to the material's _Brightness property and saves it. The slider then reads
        // the saved value back, so it shows rate.
        brightnessSlider.GetComponent<Animator>().SetBool("PulsingOn", false);
            brightness.SetFloat("_Brightness", rate);   // 1ª Config Brillo ON
            Debug.Log("Brightness");
            PlayerPrefs.SetFloat("actualBrightness", rate); // 1ª Config Brillo Save
        brightnessSlider.value = PlayerPrefs.GetFloat("actualBrightness", rate);    // 2ª Config Brillo Load
    }

    public void selectB_Slider()
    {
        brightnessSlider_Border.SetActive(true);
        brightnessSlider.GetComponent<Animator>().SetBool("PulsingOn", true);

    }

    public void deselectB_Slider()
    {
        brightnessSlider_Border.SetActive(false);
        brightnessSlider.GetComponent<Animator>().SetBool("PulsingOn", false);
    }

    /// <summary>
    /// On mouse hover, all four sliders unlock and the handle buttons lock, so the mouse drags
    /// sliders directly. PointerBExit_Slider reverses this.
    /// </summary>
    public void PointerBEnter_Slider()
    {
        brightnessSlider_Border.SetActive(true);
        brightnessSlider.GetComponent<Animator>().SetBool("PulsingOn", true);
        SliderInteractable();
    }

    public void PointerBExit_Slider()
    {
        brightnessSlider_Border.SetActive(false);
        brightnessSlider.GetComponent<Animator>().SetBool("PulsingOn", false);
        SliderUnactable();
    }

    /*---------Configuración de la Resolución-------------------*/

    public void pickResolution()
    {    
        // Toggles the resolution list: opening plays Click and locks the handles, and closing
        // plays Exit and unlocks them.
        if(!ResolutionsShowed)
        {
            Click.Play();
            setResolution(true, 1, true, true);
            HandleV.GetComponent<Button>().interactable = false;
            HandleM.GetComponent<Button>().interactable = false;
            HandleS.GetComponent<Button>().interactable = false;
            HandleB.GetComponent<Button>().interactable = false;
        }
        else{
            Exit.Play(); 
            setResolution(false, 0, false, false);
            HandleV.GetComponent<Button>().interactable = true;
            HandleM.GetComponent<Button>().interactable = true;
            HandleS.GetComponent<Button>().interactable = true;
            HandleB.GetComponent<Button>().interactable = true;
        }
    }

    public void selectDropdown_Border()
    {
        ResolutionDropdown_Border.SetActive(true);
    }

    public void deselectDropdown_Border()
    {
        ResolutionDropdown_Border.SetActive(false);
    }

    /// <summary>
    /// alpha is passed as 0 or 1, hiding or showing the list. The handle buttons are locked exactly
    /// while the list is shown.
    /// </summary>
    private void setResolution(bool showed, int alpha, bool interactable, bool blocksRaycasts){
        ResolutionsShowed = showed;
        resolutionOptions.GetComponent<CanvasGroup>().alpha = alpha;
        resolutionOptions.GetComponent<CanvasGroup>().interactable = interactable;
        resolutionOptions.GetComponent<CanvasGroup>().blocksRaycasts = blocksRaycasts;
        HandleV.GetComponent<Button>().interactable = !showed;
        HandleM.GetComponent<Button>().interactable = !showed;
        HandleS.GetComponent<Button>().interactable = !showed;
        HandleB.GetComponent<Button>().interactable = !showed;
    }

    public void resolution1()
    {
        // Switches to 1600x900 fullscreen. Focus returns to the dropdown before the list hides,
        // and resolution2 and resolution3 do the same with their sizes.
        Screen.SetResolution(1600,900,true);
        snapToLasttSelect();
        setResolution(false, 0, false, false);
    }

    public void selectRes1_Border()
    {
        ResOption1_Border.SetActive(true);
    }

    public void deselectRes1_Border()
    {
        ResOption1_Border.SetActive(false);
    }
    
    public void resolution2()
    {
        Screen.SetResolution(1680,1050,true);
        snapToLasttSelect();
        setResolution(false, 0, false, false);
    }

    public void selectRes2_Border()
    {
        ResOption2_Border.SetActive(true);
    }

    public void deselectRes2_Border()
    {
        ResOption2_Border.SetActive(false);
    }

    public void resolution3()
    {
        Screen.SetResolution(1920,1080,true);
        snapToLasttSelect();
        setResolution(false, 0, false, false);
    }

    public void selectRes3_Border()
    {
        ResOption3_Border.SetActive(true);
    }

    public void deselectRes3_Border()
    {
        ResOption3_Border.SetActive(false);
    }

    /// <summary>
    /// Only moves focus to the dropdown when a joystick is connected.
    /// </summary>
    private void snapToLasttSelect(){
        EventSystem myEventSystem = EventSystem.current;
        if (Input.GetJoystickNames().Length >= 1){
            myEventSystem.SetSelectedGameObject(Dropdown, new BaseEventData(myEventSystem));
        }
    }

    /// <summary>
    /// Gamepad entry into brightness editing. Focus moves onto SliderB, and the handles and
    /// dropdown are locked until Cancel P1 in Update unlocks them.
    /// </summary>
    public void interactingSlider_B(){
        SliderB.GetComponent<Slider>().interactable = true;
        SliderBInteractable = true;
        Click.Play(); 
        EventSystem myEventSystem = EventSystem.current;
        if (Input.GetJoystickNames().Length >= 1){
            myEventSystem.SetSelectedGameObject(SliderB, new BaseEventData(myEventSystem));
        }
        Unactable();
    }

    /// <summary>
    /// Mouse mode: all sliders become editable while the handle buttons are locked.
    /// </summary>
    private void SliderInteractable(){
        HandleV.GetComponent<Button>().interactable = false;
        HandleM.GetComponent<Button>().interactable = false;
        HandleS.GetComponent<Button>().interactable = false;
        HandleB.GetComponent<Button>().interactable = false;

        SliderV.GetComponent<Slider>().interactable = true;
        SliderM.GetComponent<Slider>().interactable = true;
        SliderS.GetComponent<Slider>().interactable = true;
        SliderB.GetComponent<Slider>().interactable = true;
    }

    /// <summary>
    /// Returns to handle mode, the opposite of SliderInteractable.
    /// </summary>
    private void SliderUnactable(){
        HandleV.GetComponent<Button>().interactable = true;
        HandleM.GetComponent<Button>().interactable = true;
        HandleS.GetComponent<Button>().interactable = true;
        HandleB.GetComponent<Button>().interactable = true;

        SliderV.GetComponent<Slider>().interactable = false;
        SliderM.GetComponent<Slider>().interactable = false;
        SliderS.GetComponent<Slider>().interactable = false;
        SliderB.GetComponent<Slider>().interactable = false;
    }

    /// <summary>
    /// Also locks the dropdown, which SliderInteractable leaves alone.
    /// </summary>
    private void Unactable(){
        HandleV.GetComponent<Button>().interactable = false;
        HandleM.GetComponent<Button>().interactable = false;
        HandleS.GetComponent<Button>().interactable = false;
        HandleB.GetComponent<Button>().interactable = false;
        
        Dropdown.GetComponent<Button>().interactable = false;
    }
}
