/*
 * Holds scene references set in the Inspector and, from Awake, starts the setup of the other
 * components. Awake first publishes this object's name in a static field, because each component's
 * initializeObjects finds the manager with GameObject.Find by that name and reads these public
 * fields. In the title scene (build index 0), only the title canvas's menu scripts are set up. In
 * other scenes, the player, base, bomb, bullet, gun and HUD scripts are set up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class ObjectsManager : MonoBehaviour {
    /// <summary>
    /// Static, so every scene's components reach the manager through whichever ObjectsManager ran
    /// Awake last.
    /// </summary>
    public static string ObjectWithObjectsManagerName;
    public GameObject Pointer, BaseOne, BombBaseOne, BaseTwo, BombBaseTwo;
    public Text BaseTimer;
    public GameObject GameOverScreen;
    public Text WinnerText;
    public GameObject LightOnBase1, LightOffBase1;
    public GameObject LightOnBase2, LightOffBase2;
    public GameObject BombFlare;
    public Material P1Color, LightOn, LightOff, P2Color;
    public GameObject BombP1, BombP2, Player1, Player2;
    public GameObject BulletP1, BulletP2;
    public GameObject ParticleSystemBulletP1, ParticleSystemBulletP2;
    public GameObject GunP1, GunP2;
    public Image DashBarP1, DashBarP2;
     
    [Header("GameOver")]
    [Header("_______________UI SCRIPTS FOLLOWING")]
    public GameObject tryAgainButton;
    public GameObject nextLevelButton;
    public GameObject returnButton;
    public GameObject nextRoundButton;

    [Header("GraphicOptions")]
    public GameObject SliderB;
    public Slider brightnessSlider;
    public Material brightness;
    public GameObject resolutionOptions;
    public GameObject Dropdown;

	[Header("PauseMenu")]
	public GameObject PauseUserInterface1;
	public GameObject ResumeButton, PauseOptionsButton, ControlButton, RestartButton, ReturnButton;
    public Text RoundStartText;
    public GameObject GameShowcase;

    [Header("Sound")]
    public AudioMixer MasterMixer;
    public Slider musicSlider, soundEffectsSlider, volumeSlider;
    public GameObject SliderV, SliderM, SliderS, HandleV, HandleM, HandleS;

    [Header("TitleMenu")]
    public GameObject LevelWindow, OptionWindow, CreditsWindow, ControlWindow, levelFirstButton, optionsFirstButton, creditsFirstButton, controlFirstButton;
    public GameObject LevelButton, OptionsButton, CreditsButton, QuitButton, LevelButton_Sprite, OptionsButton_Sprite, CreditsButton_Sprite, ControlButton_Sprite, QuitButton_Sprite;

    void Awake() {
        // This must come before initializeObjects, since each component it calls looks up the
        // manager through this name.
        ObjectWithObjectsManagerName = gameObject.name;
		initializeObjects();

        // The title canvas is found in every scene, but it is used only when the active scene is
        // the title scene.
        GameObject titleScreenCanvas = GameObject.Find("TitleScreen_Canvas");
        if (SceneManager.GetActiveScene().buildIndex == 0) {
            titleScreenCanvas.GetComponentInChildren<TitleMenu>().initializeObjects();
            titleScreenCanvas.GetComponentInChildren<Options>().initializeObjects();
            titleScreenCanvas.GetComponentInChildren<GraphicOptions>().initializeObjects();
            titleScreenCanvas.GetComponentInChildren<Sound>().initializeObjects();
        }
    }

	public void initializeObjects() {
		Debug.Log ("Start Initialising");
		if (SceneManager.GetActiveScene ().buildIndex != 0) {
			// These two players are found by object name, unlike the Player1 and Player2 fields
			// used below, so the scene must contain objects named "Player 1" and "Player 2".
			GameObject.Find ("Player 1").GetComponentInChildren<AimController> ().initializeObjects ();
			GameObject.Find ("Player 2").GetComponentInChildren<AimController> ().initializeObjects ();

			BaseOne.GetComponent<BaseController> ().initializeObjects ();
			BaseTwo.GetComponent<BaseController> ().initializeObjects ();

			BaseOne.GetComponent<BombInBaseBlinkBehaviour> ().initializeObjects ();
			BaseTwo.GetComponent<BombInBaseBlinkBehaviour> ().initializeObjects ();

			BombP1.GetComponent<BombBlinkController> ().initializeObjects ();

			// The bomb is also found by the name "Bomb" and must carry a BombStart component.
			GameObject.Find ("Bomb").GetComponent<BombStart> ().initializeObjects ();

			Player1.GetComponent<BombSwitch> ().initializeObjects ();
			Player2.GetComponent<BombSwitch> ().initializeObjects ();

			// Each bullet carries both BulletBahaviour and HitShotBehaviour, and its
			// WallHitBehaviour sits on a child.
			BulletP1.GetComponent<BulletBahaviour> ().initializeObjects ();
			BulletP2.GetComponent<BulletBahaviour> ().initializeObjects ();
			BulletP1.GetComponent<HitShotBehaviour> ().initializeObjects ();
			BulletP2.GetComponent<HitShotBehaviour> ().initializeObjects ();
			Player1.GetComponent<MovementController> ().initializeObjects ();
			Player2.GetComponent<MovementController> ().initializeObjects ();
			GunP1.GetComponent<TazerController> ().initializeObjects ();
			GunP2.GetComponent<TazerController> ().initializeObjects ();
			BulletP1.GetComponentInChildren<WallHitBehaviour> ().initializeObjects ();
			BulletP2.GetComponentInChildren<WallHitBehaviour> ().initializeObjects ();

			// The HUD canvas is found by name and must hold the round, game over, pause, title,
			// graphics and sound scripts among its children.
			GameObject hudCanvas = GameObject.Find ("HUD_Canvas");
			if (SceneManager.GetActiveScene ().buildIndex > 0) {
				hudCanvas.GetComponent<RoundStart> ().initializeObjects ();
				hudCanvas.GetComponentInChildren<GameOver> ().initializeObjects ();
				hudCanvas.GetComponentInChildren<PauseMenu> ().initializeObjects ();
                hudCanvas.GetComponentInChildren<TitleMenu>().initializeObjects();
                hudCanvas.GetComponentInChildren<GraphicOptions>().initializeObjects();
                hudCanvas.GetComponentInChildren<Sound>().initializeObjects();
            }
		}
	}
}
