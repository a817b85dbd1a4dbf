using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Audio;

/// <summary>
/// Drives the three options-menu volume sliders. It pushes their decibel values to the AudioMixer,
/// stores them in PlayerPrefs, and switches each slider between a locked state (its handle button
/// takes focus) and an editable state.
/// </summary>
public class Sound : MonoBehaviour {

    //------------ AUDIO MIXER
    private AudioMixer MasterMixer;

    //------------ SLIDERS

    private Slider musicSlider;
    private Slider soundEffectsSlider;
    private Slider volumeSlider;

    //------------ SLIDERS SELECTED BORDERS

    [SerializeField] GameObject musicSlider_Border;
    [SerializeField] GameObject soundEffectsSlider_Border;
    [SerializeField] GameObject volumeSlider_Border;

    //------------ AUDIO SOURCES

    //audio manager
    [SerializeField] AudioSource Click;
    [SerializeField] AudioSource Exit;

    //------------ OPTIONS

    /// <summary> GO Sliders and Handles </summary>
    GameObject SliderV, SliderM, SliderS, HandleV, HandleM, HandleS, HandleB, ResDropdown;
    /// <summary>
    /// Static, so every Sound instance shares them. They record which slider was opened from its
    /// handle, so that Cancel can return focus to that handle.
    /// </summary>
    public static bool SliderVInteractable = false, SliderMInteractable = false, SliderSInteractable = false;

    //sound settings
    float currentMusicVolume, currentSoundEffectsVolume, currentVolume;

    /// <summary>
    /// Must run before Start, because Start goes through saveData and uses MasterMixer and the
    /// sliders. Every field fetched here stays null until then.
    /// </summary>
    public void initializeObjects()
    {
        // GameObject.Find only sees active objects and returns null if none matches. Every lookup
        // below would then throw.
        GameObject ObjectWithObjectsManager = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);

        MasterMixer = ObjectWithObjectsManager.GetComponent<ObjectsManager>().MasterMixer;
        musicSlider = ObjectWithObjectsManager.GetComponent<ObjectsManager>().musicSlider;
        soundEffectsSlider = ObjectWithObjectsManager.GetComponent<ObjectsManager>().soundEffectsSlider;
        volumeSlider = ObjectWithObjectsManager.GetComponent<ObjectsManager>().volumeSlider;
        ResDropdown = ObjectWithObjectsManager.GetComponent<ObjectsManager>().Dropdown;

        HandleB = ObjectWithObjectsManager.GetComponent<ObjectsManager>().optionsFirstButton;
        HandleV = ObjectWithObjectsManager.GetComponent<ObjectsManager>().HandleV;
        HandleM = ObjectWithObjectsManager.GetComponent<ObjectsManager>().HandleM;
        HandleS = ObjectWithObjectsManager.GetComponent<ObjectsManager>().HandleS;
        SliderV = ObjectWithObjectsManager.GetComponent<ObjectsManager>().SliderV;
        SliderM = ObjectWithObjectsManager.GetComponent<ObjectsManager>().SliderM;
        SliderS = ObjectWithObjectsManager.GetComponent<ObjectsManager>().SliderS;
    }
    private void Start() {
        // saveData reads the stored values and applies them. A missing key reads as 0, so on the
        // first run all three channels are set to 0 dB.
        saveData();
    }

    /// <summary>
    /// Cancel puts every slider back into the locked state: handles are enabled and sliders
    /// disabled. This happens whether or not a joystick is present.
    /// </summary>
    private void Update()
    {
        //EXIT OPTIONS
        if (UnityEngine.Input.GetButtonUp("Cancel P1")) {

            HandleV.GetComponent<Button>().interactable = true;
            HandleM.GetComponent<Button>().interactable = true;
            HandleS.GetComponent<Button>().interactable = true;

            SliderV.GetComponent<Slider>().interactable = false;
            SliderM.GetComponent<Slider>().interactable = false;
            SliderS.GetComponent<Slider>().interactable = false;

            // Focus is only moved back when a joystick is connected. Without one, the
            // SliderXInteractable flags are not cleared here.
            if (Input.GetJoystickNames().Length >= 1) {
                EventSystem eS = EventSystem.current;
                // The else-if chain checks V, then M, then S. Only the first flag that is set gets
                // handled and cleared per Cancel press.
                if (SliderVInteractable) {
                    Exit.Play();
                    eS.SetSelectedGameObject(HandleV, new BaseEventData(eS));
                    SliderVInteractable = false;
                } else if (SliderMInteractable) {
                    Exit.Play();
                    eS.SetSelectedGameObject(HandleM, new BaseEventData(eS));
                    SliderMInteractable = false;
                } else if (SliderSInteractable) {
                    Exit.Play();
                    eS.SetSelectedGameObject(HandleS, new BaseEventData(eS));
                    SliderSInteractable = false;
                }
            }
        }
    }

    //////////////////////////////////////////// MUSIC SETTINGS

    public void setMusicVolume(float volumeDb)
    {
        //turns off the Pulsation animation
        musicSlider.GetComponent<Animator>().SetBool("PulsingOn", false);

        //set volume
        MasterMixer.SetFloat("musicVolume", volumeDb);
        //save the new value
        PlayerPrefs.SetFloat("actualMusicVolume", volumeDb);
        //change the Slider position
        musicSlider.value = PlayerPrefs.GetFloat("actualMusicVolume"); 

    }

    //---------- SLIDER M FOCUSSED

    //it's called in OptionsControl, it's the function to call from the button M, when it's selected OnButtonSelect
    public void selectM_Slider()
    {
        musicSlider_Border.SetActive(true);
        //activate the Pulsation animation
        musicSlider.GetComponent<Animator>().SetBool("PulsingOn", true);

    }

    //it's called in OptionsControl, it's the function to call from the button M, when it's deselected OnButtonDeselect
    public void deselectM_Slider()
    {
        musicSlider_Border.SetActive(false);
        //deactivate the Pulsation animation
        musicSlider.GetComponent<Animator>().SetBool("PulsingOn", false);

    }

    //it's called in OptionsControl, it's the function to call from the button M, when it's focussed OnButtonPointerEnter
    public void PointerMEnter_Slider()
    {
        musicSlider_Border.SetActive(true);
        //activate the Pulsation animation
        musicSlider.GetComponent<Animator>().SetBool("PulsingOn", true);
        // Hovering unlocks all three sliders at once and disables the handles, so the mouse can
        // drag a slider directly without clicking its handle first.
        SliderInteractable();
    }

    //it's called in OptionsControl, it's the function to call from the button M, when it's unfocussed OnButtonPointerExit
    public void PointerMExit_Slider()
    {
        musicSlider_Border.SetActive(false);
        //deactivate the Pulsation animation
        musicSlider.GetComponent<Animator>().SetBool("PulsingOn", false);
        // Leaving with the pointer undoes PointerMEnter_Slider by re-locking every slider, not
        // just this one.
        SliderUnactable();
    }

    //////////////////////////////////////////// SOUND EFFECTS SETTINGS

    public void setSoundEffectVolume(float volumeDb){

        //turns off the Pulsation animation
        soundEffectsSlider.GetComponent<Animator>().SetBool("PulsingOn", false);

        //set volume
        MasterMixer.SetFloat("sfxVolume", volumeDb);
        //save the new value
        PlayerPrefs.SetFloat("actualSoundEffectsVolume", volumeDb);
        //change the Slider position
        soundEffectsSlider.value = PlayerPrefs.GetFloat("actualSoundEffectsVolume"); 

    }
    
    //---------- SLIDER S FOCUSSED

    //it's called in OptionsControl, it's the function to call from the button S, when it's selected OnButtonSelect
    public void selectS_Slider()
    {

        soundEffectsSlider_Border.SetActive(true);
        //activate the Pulsation animation
        soundEffectsSlider.GetComponent<Animator>().SetBool("PulsingOn", true);

    }

    //it's called in OptionsControl, it's the function to call from the button S, when it's deselected OnButtonDeselect
    public void deselectS_Slider()
    {

        soundEffectsSlider_Border.SetActive(false);
        //deactivate the Pulsation animation
        soundEffectsSlider.GetComponent<Animator>().SetBool("PulsingOn", false);

    }

    //it's called in OptionsControl, it's the function to call from the button S, when it's focussed OnButtonPointerEnter
    public void PointerSEnter_Slider()
    {
        soundEffectsSlider_Border.SetActive(true);
        //activate the Pulsation animation
        soundEffectsSlider.GetComponent<Animator>().SetBool("PulsingOn", true);
        SliderInteractable();
    }

    //it's called in OptionsControl, it's the function to call from the button S, when it's unfocussed OnButtonPointerExit
    public void PointerSExit_Slider()
    {
        soundEffectsSlider_Border.SetActive(false);
        //deactivate the Pulsation animation
        soundEffectsSlider.GetComponent<Animator>().SetBool("PulsingOn", false);
        SliderUnactable();
    }

    //////////////////////////////////////////// VOLUME SETTINGS

    public void setVolume(float volumeDb){

        //turns off the Pulsation animation
        volumeSlider.GetComponent<Animator>().SetBool("PulsingOn", false);

        //set volume
        MasterMixer.SetFloat("volume", volumeDb);
        //save the new value
        PlayerPrefs.SetFloat("actualVolume", volumeDb);
        //change the Slider position
        volumeSlider.value = PlayerPrefs.GetFloat("actualVolume"); 

    }

    //---------- SLIDER V FOCUSSED

    //it's called in OptionsControl, it's the function to call from the button V, when it's selected OnButtonSelect
    public void selectV_Slider()
    {

        volumeSlider_Border.SetActive(true);
        //activate the Pulsation animation
        volumeSlider.GetComponent<Animator>().SetBool("PulsingOn", true);
    }

    //it's called in OptionsControl, it's the function to call from the button V, when it's deselected OnButtonDeselect
    public void deselectV_Slider()
    {
        volumeSlider_Border.SetActive(false);
        //deactivate the Pulsation animation
        volumeSlider.GetComponent<Animator>().SetBool("PulsingOn", false);

    }

    //it's called in OptionsControl, it's the function to call from the button V, when it's focussed OnButtonPointerEnter
    public void PointerVEnter_Slider()
    {
        volumeSlider_Border.SetActive(true);
        //activate the Pulsation animation
        volumeSlider.GetComponent<Animator>().SetBool("PulsingOn", true);
        SliderInteractable();
    }

    //it's called in OptionsControl, it's the function to call from the button V, when it's unfocussed OnButtonPointerExit
    public void PointerVExit_Slider()
    {
        volumeSlider_Border.SetActive(false);
        //deactivate the Pulsation animation
        volumeSlider.GetComponent<Animator>().SetBool("PulsingOn", false);
        SliderUnactable();
    }

    //////////////////////////////////////////// RESTORE SAVED SETTINGS
    private void saveData()
    {
        //music
        currentMusicVolume = PlayerPrefs.GetFloat("actualMusicVolume");
        // This also stops the pulsing animation and writes the same value back to the pref.
        // Loading therefore leaves the stored values unchanged.
        setMusicVolume(currentMusicVolume);

        //sound effects
        currentSoundEffectsVolume = PlayerPrefs.GetFloat("actualSoundEffectsVolume");
        setSoundEffectVolume(currentSoundEffectsVolume);

        //volume
        currentVolume = PlayerPrefs.GetFloat("actualVolume");
        setVolume(currentVolume);
    }


    //////////////////////////////////////////// OPTIONS
    /// When the selection button gets pressed
    public void interactingSlider_V()
    {
        /// sliderX.GetComponenet<Slider>().interactable allows/blocks selecting sliderX
        SliderV.GetComponent<Slider>().interactable = true;
        // Read by Update to decide which handle gets focus back when Cancel is pressed.
        SliderVInteractable = true;
        /// Play a click sound when the selection gets activated
        Click.Play();
        EventSystem eS = EventSystem.current;
        // With keyboard or mouse, selection is left to the pointer. Only a joystick needs focus
        // moved onto the slider explicitly.
        if (Input.GetJoystickNames().Length >= 1) {   
            /// Making the selection of the only Slider that is allowed to be selected    
            eS.SetSelectedGameObject(SliderV, new BaseEventData(eS));
        }
        /// To dont permite changes in any other module
        Unactable();
        
    }
    // Doc same than before
    public void interactingSlider_M()
    {
        SliderM.GetComponent<Slider>().interactable = true;
        SliderMInteractable = true;
        Click.Play();
        EventSystem eS = EventSystem.current;
        // If the next line is not in this block ingnores Keyboard/mouse selection
        if (Input.GetJoystickNames().Length >= 1) {   
            eS.SetSelectedGameObject(SliderM, new BaseEventData(eS));
        }
        Unactable();
    }
    // Doc same than before
    public void interactingSlider_S()
    {
        SliderS.GetComponent<Slider>().interactable = true;
        SliderSInteractable = true;
        Click.Play();
        EventSystem eS = EventSystem.current;
        // If the next line is not in this block ingnores Keyboard/mouse selection
        if (Input.GetJoystickNames().Length >= 1) {   
            eS.SetSelectedGameObject(SliderS, new BaseEventData(eS));
        }
        Unactable();
    }

    // This allow to interact with the selection without interact with other selections
    private void SliderInteractable()
    {
        // The handles and the sliders are always toggled in opposite directions, so one of the two
        // sets is interactable at any time.
        HandleV.GetComponent<Button>().interactable = false;
        HandleM.GetComponent<Button>().interactable = false;
        HandleS.GetComponent<Button>().interactable = false;

        SliderV.GetComponent<Slider>().interactable = true;
        SliderM.GetComponent<Slider>().interactable = true;
        SliderS.GetComponent<Slider>().interactable = true;
    }
    // This dont's allow de interaction without a need Click to any handle 
    private void SliderUnactable()
    {
        HandleV.GetComponent<Button>().interactable = true;
        HandleM.GetComponent<Button>().interactable = true;
        HandleS.GetComponent<Button>().interactable = true;

        SliderV.GetComponent<Slider>().interactable = false;
        SliderM.GetComponent<Slider>().interactable = false;
        SliderS.GetComponent<Slider>().interactable = false;
    }

    // Don't permite change the graphic and back interactions
    private void Unactable()
    {
        HandleV.GetComponent<Button>().interactable = false;
        HandleM.GetComponent<Button>().interactable = false;
        HandleS.GetComponent<Button>().interactable = false;

        // ResDropdown and HandleB must each carry a Button component. Otherwise GetComponent
        // returns null and this line throws.
        ResDropdown.GetComponent<Button>().interactable = false;
        HandleB.GetComponent<Button>().interactable = false;
    }
}
