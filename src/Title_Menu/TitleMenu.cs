/*
 * Drives the title menu and the options window that the pause menu reuses, showing windows through
 * their CanvasGroups and keeping button borders, sprites and controller focus in step.
 * initializeObjects pulls every window, button and sprite reference from the ObjectsManager
 * object, and Start then applies saved volume and brightness. Each open* handler calls
 * windowToggle, which, when opening, first closes whatever is open through closeWindow and always
 * ends by locking or unlocking the main buttons. Update polls every frame for cancel input, for
 * mouse versus D-Pad to swap cursor and selection, and to force the options window shut outside a
 * pause. A null LevelWindow switches several methods onto their pause-menu path.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.Audio;									// AudioMixer reference
using UnityEngine.UI;

public class TitleMenu : MonoBehaviour {

	// Audio Mixer
	public AudioMixer MasterMixer;

	// Value Keys
	private float currentMusicVolumeKey;
	/// <summary>
	/// These keys and currentMusicVolumeKey above hold the values downloadPrefs read from
	/// PlayerPrefs; they are pushed to the mixer and render settings and never written back here.
	/// </summary>
	private float currentSoundEffectsVolumeKey;
	private float currentVolumeKey;
	private float currentBrightnessKey;

    // Window Declarations
    private GameObject LevelWindow;
    /// <summary>
    /// LevelWindow also acts as the scene switch: when it is null, closeWindow, Closing, the cursor
    /// handlers and disableTitleMenu take their pause-menu path. Windows are only shown or hidden
    /// through their CanvasGroup, not SetActive.
    /// </summary>
    private GameObject OptionWindow;
	private GameObject CreditsWindow;
	private GameObject ControlWindow;

	// First Button for Inputs on Windows
	private GameObject levelFirstButton;
    /// <summary>
    /// Given focus in the EventSystem when their window opens and a joystick is present, so
    /// controller navigation starts inside the window.
    /// </summary>
    private GameObject optionsFirstButton;
	private GameObject creditsFirstButton;
	private GameObject controlFirstButton;

	// Button Declaration
	private GameObject LevelButton;
	private GameObject OptionsButton;
	private GameObject CreditsButton;
	private GameObject QuitButton;
	private GameObject ControlButton;

	// Sprite Declaration
	private GameObject LevelButton_Sprite;
	private GameObject OptionsButton_Sprite;
	private GameObject CreditsButton_Sprite;
	private GameObject ControlButton_Sprite;
	private GameObject QuitButton_Sprite;
	/// <summary>
	/// Highlight frames toggled by the select and deselect handlers; unlike the sprites they are
	/// set in the Inspector rather than by initializeObjects.
	/// </summary>
	[SerializeField] private GameObject LevelButton_Border;
	[SerializeField] private GameObject OptionsButton_Border;
	[SerializeField] private GameObject CreditsButton_Border;

	// Sound Declaration
	[SerializeField] private AudioSource Click;
	[SerializeField] private AudioSource Exit;

	/// <summary>
	/// Main-menu button recorded when a window opens, so controller focus can return to it once
	/// that window closes.
	/// </summary>
	private GameObject lastSelection;

	/// <summary>
	/// Static, so other classes can read them and their values persist across scene loads; in this
	/// class only windowToggle flips them, apart from closeOptionWindow clearing OptionOpened.
	/// </summary>
	public static bool LevelOpened = false;
	public static bool OptionOpened;
	public static bool CreditsOpened;
	public static bool ControlOpened;

	/// <summary>
	/// Set by mouse movement and cleared by a D-Pad press, so D-Pad input reselects the Level
	/// button only once per switch away from the mouse.
	/// </summary>
	private bool mouseActive;


	/// <summary>
	/// Must run before any other member touches the windows, buttons or sprites, because Start only
	/// loads preferences and each of these fields stays null until assigned here. Throws a null
	/// reference if no object named ObjectsManager.ObjectWithObjectsManagerName exists.
	/// </summary>
	public void initializeObjects() {
		// Get Object with Objects Manager to extract it's variables with get component;
		GameObject ObjectsManagerObject = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);

		MasterMixer = ObjectsManagerObject.GetComponent<ObjectsManager>().MasterMixer;

		// Window Declarations
        LevelWindow = ObjectsManagerObject.GetComponent<ObjectsManager>().LevelWindow;
        OptionWindow = ObjectsManagerObject.GetComponent<ObjectsManager>().OptionWindow;
		CreditsWindow = ObjectsManagerObject.GetComponent<ObjectsManager>().CreditsWindow;
		ControlWindow = ObjectsManagerObject.GetComponent<ObjectsManager>().ControlWindow;

		// Set First Button for Windows Inputs
		levelFirstButton = ObjectsManagerObject.GetComponent<ObjectsManager>().levelFirstButton;
        optionsFirstButton = ObjectsManagerObject.GetComponent<ObjectsManager>().optionsFirstButton;
		creditsFirstButton = ObjectsManagerObject.GetComponent<ObjectsManager>().creditsFirstButton;
		controlFirstButton = ObjectsManagerObject.GetComponent<ObjectsManager>().controlFirstButton;

		// Button Declaration
		LevelButton = ObjectsManagerObject.GetComponent<ObjectsManager>().LevelButton;
		OptionsButton = ObjectsManagerObject.GetComponent<ObjectsManager>().OptionsButton;
		CreditsButton = ObjectsManagerObject.GetComponent<ObjectsManager>().CreditsButton;
		QuitButton = ObjectsManagerObject.GetComponent<ObjectsManager>().QuitButton;
		ControlButton = ObjectsManagerObject.GetComponent<ObjectsManager>().ControlButton;

		// Sprite Declaration
		LevelButton_Sprite = ObjectsManagerObject.GetComponent<ObjectsManager>().LevelButton_Sprite;
		OptionsButton_Sprite = ObjectsManagerObject.GetComponent<ObjectsManager>().OptionsButton_Sprite;
		CreditsButton_Sprite = ObjectsManagerObject.GetComponent<ObjectsManager>().CreditsButton_Sprite;
		ControlButton_Sprite = ObjectsManagerObject.GetComponent<ObjectsManager>().ControlButton_Sprite;
		QuitButton_Sprite = ObjectsManagerObject.GetComponent<ObjectsManager>().QuitButton_Sprite;
	}

	/// <summary>
	/// Audio and brightness are applied once per scene load; nothing else in this class rereads the
	/// saved values.
	/// </summary>
	void Start () {
        downloadPrefs();
	}

    void Update()
    {
        // Control the appearance of the mouse cursor
        appearCursor();
        // Runs after appearCursor, so if the mouse and D-Pad both move in one frame (outside the
        // options window) the cursor ends hidden and the Level button selected.
        disappearCursor();

        // Press cancel to close current window
        Closing();

        // Polled every frame rather than triggered, so the options window is forced shut on the
        // first frame the pause is no longer active.
        closeOptionWindow();
    }

	// Open Level a.k.a Play
	public void openLevel() {
		// After windowToggle(3) sets LevelOpened, the guard in selectLevelButton fails, so the
		// border keeps whatever state hovering gave it.
		if (!LevelOpened) {
			windowToggle(3);
			selectLevelButton();

			// Sound Play
			Click.Play();

			// Controler Input Button
			EventSystem eventSystem = EventSystem.current;
			// Focus goes to the window's first button only when at least one joystick name is
			// reported; with none, no selection is made.
			if (Input.GetJoystickNames().Length >= 1) {
				eventSystem.SetSelectedGameObject(levelFirstButton, new BaseEventData(eventSystem));
			}
			
		}
	}

	// Menu Select Many "Level Button"
	public void selectLevelButton() {
		// Lights only while no Level, Credits or Options window is open, so hovering main buttons
		// behind an open window changes nothing.
		if(!LevelOpened && !CreditsOpened && !OptionOpened) {
			LevelButton_Border.SetActive(true);
		}
		
	}

	// Menu Deselect Many "Level Button"
	public void deselectLevelButton() {
		// Left on while its own window is open, so the border marks which window is showing.
		if(!LevelOpened) {
			LevelButton_Border.SetActive(false);
		}
	}

    // Open Options A.K.A Settings
    public void openOption()
    {
        if (!OptionOpened)
        {
            windowToggle(1);
			selectOptionsButton();

			// Sound Play
			Click.Play();

			// Controler Input Button
			EventSystem eventSystem = EventSystem.current;
			if (Input.GetJoystickNames().Length >= 1) {
				eventSystem.SetSelectedGameObject(optionsFirstButton, new BaseEventData(eventSystem));
			}
		}
    }

	// Menu Select Many "Options Button"
	public void selectOptionsButton() {
		if(!LevelOpened && !CreditsOpened && !OptionOpened) {
			OptionsButton_Border.SetActive(true);
		}
		
	}

	// Menu Deselect Many "Options Button"
	public void deselectOptionsButton() {
		if(!OptionOpened) {
			OptionsButton_Border.SetActive(false);
		}
	}


	// Open Credits
	public void openCredits() {
		// Blocked only while the Level window is open; called while Credits is already open,
		// windowToggle(2) closes it again.
		if(!LevelOpened) {
			windowToggle(2);
			selectCreditsButton();

			// Sound Play
			Click.Play();

			// Controler Input Button
			EventSystem eventSystem = EventSystem.current;
			if (Input.GetJoystickNames().Length >= 1) {
				eventSystem.SetSelectedGameObject(creditsFirstButton, new BaseEventData(eventSystem));
			}
		}
	}

	// Menu Select Many "Credits Button"
	public void selectCreditsButton() {
		if(!LevelOpened && !CreditsOpened && !OptionOpened) {
			CreditsButton_Border.SetActive(true);
		}
		
	}

	// Menu Deselect Many "Credits Button"
	public void deselectCreditsButton() {
		if(!CreditsOpened) {
			CreditsButton_Border.SetActive(false);
		}
	}

	// Control Toggle
	public void openControl() {
		// Control has no border or select call; only its sprite, set in windowToggle(4), marks it.
		if(!ControlOpened) {
			windowToggle(4);

			// Sound Play
			Click.Play();

			// Controler Input Button
			EventSystem eventSystem = EventSystem.current;
			if (Input.GetJoystickNames().Length >= 1) {
				eventSystem.SetSelectedGameObject(controlFirstButton, new BaseEventData(eventSystem));
			}
		}
	}

    // Exit Game
    public void quitGame()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }

	// Menu Select Many "Quit Button"
	public void selectQuitButton() {
		// Quit opens no window, so its sprite serves as the highlight, and deselectQuitButton
		// hides it with no guard.
		if(!LevelOpened && !CreditsOpened && !OptionOpened) {
		QuitButton_Sprite.SetActive(true);
		}
	}

	// Menu Deselect Many "Quit Button"
	public void deselectQuitButton() {
		QuitButton_Sprite.SetActive(false);
	}

    // Cancel Key all windows that are open
    public void closeWindow()
    {
        // Closes through windowToggle, so each closed window plays Exit and may refocus the last
        // selection. On the title scene it closes Level, Credits and Options; on the pause path
        // only Options and Control.
        if (LevelWindow != null)
        {
            if (LevelOpened)
            {
                windowToggle(3);
            }

            if (CreditsOpened)
            {
                windowToggle(2);
            }

            if (OptionOpened)
            {
                windowToggle(1);
            }

            // Both paths also hide the resolution list and mark it hidden, so a list left open
            // inside the options window does not outlive the close.
            GraphicOptions.ResolutionsShowed = false;
            GraphicOptions.resolutions.GetComponent<CanvasGroup>().alpha = 0;
            GraphicOptions.resolutions.GetComponent<CanvasGroup>().interactable = false;
            GraphicOptions.resolutions.GetComponent<CanvasGroup>().blocksRaycasts = false;
			// Resets LevelSelection.LevelX to 0 whenever windows close on the title scene.
			LevelSelection.LevelX = 0;
        }
        else
        {
            if (OptionOpened)
            {
                windowToggle(1);
            }

			if (ControlOpened)
		    {
				windowToggle(4);
			}

            GraphicOptions.ResolutionsShowed = false;
            GraphicOptions.resolutions.GetComponent<CanvasGroup>().alpha = 0;
            GraphicOptions.resolutions.GetComponent<CanvasGroup>().interactable = false;
            GraphicOptions.resolutions.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }

    // Toggle on and off windows
    public void windowToggle(int window)
    {
        // Windows
        if (window == 1)
        {
            // Numbers map as 1 options, 2 credits, 3 level, 4 control; any other value changes no
            // window but still runs disableTitleMenu, which ends every call, including the nested
            // ones made by closeWindow.
            if (OptionOpened)
            {
                OptionsButton_Sprite.SetActive(false);

                // Sound Play
                Exit.Play();

                OptionOpened = false;
                // Hiding sets alpha 0 and stops the window catching clicks; snapToLastSelect runs
                // after the flag is cleared because it refocuses only when no Level, Options or
                // Credits window remains open.
                OptionWindow.GetComponent<CanvasGroup>().alpha = 0;
                OptionWindow.GetComponent<CanvasGroup>().interactable = false;
                OptionWindow.GetComponent<CanvasGroup>().blocksRaycasts = false;
				snapToLastSelect();
            }
            else if (!OptionOpened)
            {
                // closeWindow runs before this flag is set, so the window being opened is not
                // closed with the rest. E.g. opening options over credits: closeWindow calls
                // windowToggle(2), credits hides and plays Exit, then OptionOpened is set.
                closeWindow();
                OptionsButton_Sprite.SetActive(true);

                OptionOpened = true;
                OptionWindow.GetComponent<CanvasGroup>().alpha = 1;
                OptionWindow.GetComponent<CanvasGroup>().interactable = true;
                OptionWindow.GetComponent<CanvasGroup>().blocksRaycasts = true;
				// Called after the flag is set so the lookup records this window's own main
				// button, e.g. OptionsButton here.
				locateToLastSelect();
            }
        }
		if (window == 2)
        {
            if (CreditsOpened)
            {
                CreditsButton_Sprite.SetActive(false);

                // Sound Play
                Exit.Play();

                CreditsOpened = false;
                CreditsWindow.GetComponent<CanvasGroup>().alpha = 0;
                CreditsWindow.GetComponent<CanvasGroup>().interactable = false;
                CreditsWindow.GetComponent<CanvasGroup>().blocksRaycasts = false;
				snapToLastSelect();
            }
            else if (!CreditsOpened)
            {
                closeWindow();
                CreditsButton_Sprite.SetActive(true);

                CreditsOpened = true;
                CreditsWindow.GetComponent<CanvasGroup>().alpha = 1;
                CreditsWindow.GetComponent<CanvasGroup>().interactable = true;
                CreditsWindow.GetComponent<CanvasGroup>().blocksRaycasts = true;
				locateToLastSelect();
            }
        }

		if (window == 3)
        {
            if (LevelOpened)
            {
                LevelButton_Sprite.SetActive(false);

                // Sound Play.
                Exit.Play();

                LevelOpened = false;
                LevelWindow.GetComponent<CanvasGroup>().alpha = 0;
                LevelWindow.GetComponent<CanvasGroup>().interactable = false;
                LevelWindow.GetComponent<CanvasGroup>().blocksRaycasts = false;
				snapToLastSelect();
            }
            else if (!LevelOpened)
            {
                closeWindow();
                LevelButton_Sprite.SetActive(true);

                LevelOpened = true;
                LevelWindow.GetComponent<CanvasGroup>().alpha = 1;
                LevelWindow.GetComponent<CanvasGroup>().interactable = true;
                LevelWindow.GetComponent<CanvasGroup>().blocksRaycasts = true;
				locateToLastSelect();
            }
        }

		if (window == 4)
        {
			if (ControlOpened)
			{
				ControlButton_Sprite.SetActive(false);

				// Sound Play
				Exit.Play();

				ControlOpened = false;
				ControlWindow.GetComponent<CanvasGroup>().alpha = 0;
				ControlWindow.GetComponent<CanvasGroup>().interactable = false;
				ControlWindow.GetComponent<CanvasGroup>().blocksRaycasts = false;
				snapToLastSelect();
			}
			else if (!ControlOpened)
			{
				closeWindow();
				ControlButton_Sprite.SetActive(true);

				ControlOpened = true;
				ControlWindow.GetComponent<CanvasGroup>().alpha = 1;
				ControlWindow.GetComponent<CanvasGroup>().interactable = true;
				ControlWindow.GetComponent<CanvasGroup>().blocksRaycasts = true;
				locateToLastSelect();
			}
		}
        // Disable Title Menu Functions when Options Window is Opened
        disableTitleMenu();
    }

    /// <summary>
    /// Either Cancel P1 or Escape counts, but in both cases only while the resolution list is
    /// hidden and the brightness and volume sliders are not being adjusted, so a cancel press there
    /// leaves the window open. The first branch covers an active pause, the second the title scene;
    /// the else-if keeps it to one closeWindow call per frame.
    /// </summary>
    private void Closing()
    {
        // Go back to pause menu
        if (((Input.GetButtonDown("Cancel P1") && PauseMenu.pauseActive)
				|| ((Input.GetKeyDown(KeyCode.Escape) && PauseMenu.pauseActive)
						&& (!GraphicOptions.ResolutionsShowed
							&& !GraphicOptions.SliderBInteractable
							&& !Sound.SliderVInteractable
							&& !Sound.SliderMInteractable
							&& !Sound.SliderSInteractable)))
            && (!GraphicOptions.ResolutionsShowed
					&& !GraphicOptions.SliderBInteractable
					&& !Sound.SliderVInteractable
					&& !Sound.SliderMInteractable
					&& !Sound.SliderSInteractable))
		{
            closeWindow();
        }

        // Go back to main menu
        else if (((Input.GetButtonDown("Cancel P1") && LevelWindow != null)
				|| ((Input.GetKeyDown(KeyCode.Escape) && LevelWindow != null)
						&& (!GraphicOptions.ResolutionsShowed
							&& !GraphicOptions.SliderBInteractable
							&& !Sound.SliderVInteractable
							&& !Sound.SliderMInteractable
							&& !Sound.SliderSInteractable)))
            && (!GraphicOptions.ResolutionsShowed
					&& !GraphicOptions.SliderBInteractable
					&& !Sound.SliderVInteractable
					&& !Sound.SliderMInteractable
					&& !Sound.SliderSInteractable))
		{
            closeWindow();
        }
    }

	/// <summary>
	/// Names must match parameters exposed on MasterMixer; AudioMixer.SetFloat returns false and
	/// changes nothing otherwise, and that result is ignored in all three setters.
	/// </summary>
	private void setMusicVolume() {
		MasterMixer.SetFloat("musicVolume", currentMusicVolumeKey);
	}

	private void setSoundEffecsVolume() {
		MasterMixer.SetFloat("sfxVolume", currentSoundEffectsVolumeKey);
	}

	private void setVolume() {
		MasterMixer.SetFloat("volume", currentVolumeKey);
	}

	/// <summary>
	/// Only ambient intensity changes, with the loaded value applied as is and no clamping.
	/// </summary>
	private void setBrightness() {
		// Acess directly to Unity System
		RenderSettings.ambientIntensity = currentBrightnessKey;
	}

	// Load saved brightness and volume
	private void downloadPrefs() {
		// Keys never saved read back as 0, and that 0 is still applied to the mixer and lighting.
		currentMusicVolumeKey = PlayerPrefs.GetFloat("actualMusicVolume");
		currentSoundEffectsVolumeKey = PlayerPrefs.GetFloat("actualSoundEffectsVolume");
		currentVolumeKey = PlayerPrefs.GetFloat("actualVolume");
		currentBrightnessKey = PlayerPrefs.GetFloat("actualBrightness");

        setMusicVolume();
		setSoundEffecsVolume();
		setVolume();
        setBrightness();
    }

	// Shows cursor and clears the current selection when the mouse is moved.
    private void appearCursor()
    {
        // Any mouse movement on the title scene drops the EventSystem selection so a controller
        // highlight does not linger while the mouse is used.
        EventSystem eventSystem = EventSystem.current;

        if (LevelWindow != null && (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0))
        {
			// Set the cursor to appear on screen.
			eventSystem.SetSelectedGameObject(null);
			Cursor.visible = true;

			mouseActive = true;
        }
    }

	// Hide cursor and select the level button when any D-Pad input is performed.
    private void disappearCursor()
    {
        EventSystem eventSystem = EventSystem.current;

        // Requires mouseActive, so D-Pad presses before any mouse movement leave the current
        // selection alone.
        if (mouseActive && LevelWindow != null && (Input.GetAxis("D-Pad Horizontal") != 0 || Input.GetAxis("D-Pad Vertical") != 0))
        {
            // Skipped while options is open, leaving focus inside that window and the cursor
            // visible.
            if (!OptionOpened)
            {
				eventSystem.SetSelectedGameObject(LevelButton, new BaseEventData(eventSystem));

                // Set cursor to auto disappear.
                Cursor.visible = false;

				mouseActive = false;
            }
        }
    }

	// Store last selection on menu.
	private void locateToLastSelect() {

		// Checked in this order, so Level wins if more than one flag is set; with none set,
		// lastSelection keeps its previous value.
		if (LevelOpened) {
			lastSelection = LevelButton;
			Debug.Log("Selection" + lastSelection);
		}

		else if (OptionOpened) {
			lastSelection = OptionsButton;
			Debug.Log("Selection" + lastSelection);
		}

		else if (CreditsOpened) {
			lastSelection = CreditsButton;
			Debug.Log("Selection" + lastSelection);
		}

		else if (ControlOpened) {
			lastSelection = ControlButton;
			Debug.Log("Selection" + lastSelection);
		}
	}

	// Snap cursor at last selected button.
	private void snapToLastSelect() {
		// When switching windows, the nested close runs before the new flag is set, so focus
		// briefly returns to lastSelection until the open* handler selects the new window's first
		// button.
		EventSystem eventSystem = EventSystem.current;

		// Controler Input Button
		if (Input.GetJoystickNames().Length >= 1 && !LevelOpened && !OptionOpened && !CreditsOpened) {
			// Snap cursor to the last selected position.
			eventSystem.SetSelectedGameObject(lastSelection, new BaseEventData(eventSystem));
		}
	}

    // Only on the Pause Menu
    private void closeOptionWindow()
    {
        // Close held Windows
        if (LevelWindow == null && !PauseMenu.pauseActive)
        {
            // Set to false opening.
            OptionOpened = false;
            // Only the options window and its flag are reset here; OptionsButton_Sprite keeps
            // whatever state it had.
            OptionWindow.GetComponent<CanvasGroup>().alpha = 0;
            OptionWindow.GetComponent<CanvasGroup>().interactable = false;
            OptionWindow.GetComponent<CanvasGroup>().blocksRaycasts = false;

        }
    }

    // Disable Title Menu Functions
    private void disableTitleMenu()
    {
        // Only on Title Menu Scene
        disableOptionsButton();

        // The options button is handled on both paths; the other three are locked or unlocked only
        // on the title scene.
        if (LevelWindow != null)
        {
            disableCreditsButton();
            disableLevelButton();
            disableQuitButton();
        }
    }
    // Disable Title Menu Title Level Button
    private void disableLevelButton()
    {
        // Locked buttons stay fully visible and keep blocksRaycasts on, so clicks on them are
        // absorbed rather than reaching anything behind. ControlOpened is not part of this check,
        // so the Control window leaves them usable.
        if (LevelOpened || OptionOpened || CreditsOpened)
        {
            // Make it non-interactable when windows are open
            LevelButton.GetComponent<CanvasGroup>().alpha = 1;
            LevelButton.GetComponent<CanvasGroup>().interactable = false;
            LevelButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!LevelOpened && !OptionOpened && !CreditsOpened)
        {
            // Make it Interactable when Windows are close
            LevelButton.GetComponent<CanvasGroup>().alpha = 1;
            LevelButton.GetComponent<CanvasGroup>().interactable = true;
            LevelButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
    // Disable Title Menu Title Options Button
    private void disableOptionsButton()
    {
        // Same rule as disableLevelButton, but this one also runs on the pause-menu path.
        if (LevelOpened || OptionOpened || CreditsOpened)
        {
            // Make it non-interactable when windows are open
            OptionsButton.GetComponent<CanvasGroup>().alpha = 1;
            OptionsButton.GetComponent<CanvasGroup>().interactable = false;
            OptionsButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!LevelOpened && !OptionOpened && !CreditsOpened)
        {
            // Make it Interactable when Windows are close
            OptionsButton.GetComponent<CanvasGroup>().alpha = 1;
            OptionsButton.GetComponent<CanvasGroup>().interactable = true;
            OptionsButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
	// Disable Title Menu Title Credits Button
    private void disableCreditsButton()
    {
        if (LevelOpened || OptionOpened || CreditsOpened)
        {
            // Make it non-interactable when windows are open
            CreditsButton.GetComponent<CanvasGroup>().alpha = 1;
            CreditsButton.GetComponent<CanvasGroup>().interactable = false;
            CreditsButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!LevelOpened && !OptionOpened && !CreditsOpened)
        {
            // Make it Interactable when Windows are close
            CreditsButton.GetComponent<CanvasGroup>().alpha = 1;
            CreditsButton.GetComponent<CanvasGroup>().interactable = true;
            CreditsButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
	// Disable Title Menu Title Quit Button
    private void disableQuitButton()
    {
        if (LevelOpened || OptionOpened || CreditsOpened)
        {
            // Make it non-interactable when windows are open
            QuitButton.GetComponent<CanvasGroup>().alpha = 1;
            QuitButton.GetComponent<CanvasGroup>().interactable = false;
            QuitButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (!LevelOpened && !OptionOpened && !CreditsOpened)
        {
            // Make it Interactable when Windows are close
            QuitButton.GetComponent<CanvasGroup>().alpha = 1;
            QuitButton.GetComponent<CanvasGroup>().interactable = true;
            QuitButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
}
