/*
 * Turns a player's aim object toward the mouse pointer or the right stick and publishes the
 * resulting direction for other scripts. Update calls AimConditions unless stun is set.
 * AimConditions picks mouse or stick from the parent object's name and the joystick count. Both
 * paths end in Aim, which sets the yaw and stores the direction in the static and instance fields.
 * BulletBahaviour reads the static pair to place and rotate its bullet, so the values written here
 * decide where shots go.
 */
using UnityEngine;

public class AimController : MonoBehaviour {
    int direction;
    /// <summary>
    /// Last nonzero aim pair, shared by the mouse and stick paths; the stick path leaves it alone
    /// when the stick is centred, so the aim holds its last direction.
    /// </summary>
    float X, Y;

    // Public
    public Camera currentCamera;
    public GameObject Pointer;
    
    // Private
    Camera Cam;

    // Visabel for other Scripts
    public static float xPlayer1;
    /// <summary>
    /// The static pairs hold the values Aim passed to Atan2, x first, and are shared by every
    /// instance, so the last writer for a player wins; the hidden instance fields below copy them.
    /// </summary>
    public static float yPlayer1;
    public static float xPlayer2;
    public static float yPlayer2;
    [HideInInspector] public float xP1;
    [HideInInspector] public float yP1;
    [HideInInspector] public float xP2;
    [HideInInspector] public float yP2;
    [HideInInspector] public bool stun;

    
    //AimController必要なオブジェクトを(BundleManagerの)ObjectsManagerから获得
    public void initializeObjects() {
        currentCamera = Camera.current;
        Pointer = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName).GetComponent<ObjectsManager>().Pointer;        
    }

    
    void Start () {
        Cam = Camera.main;
        
    }

    void Update() {

        if (!stun) {
            AimConditions();
        }

    }

    // 接続されたJoystickの数によって、Mouseで照準するかControllerで照準するかを決めます。
    //返却なし
    void AimConditions() {

        // The script sits below the player object, so the parent's name decides which player this
        // is. Player 1 aims with the mouse when zero or one joystick is connected and the game is
        // not over. With two joysticks Player 1 hides the pointer and uses the first stick. Player
        // 2 uses the first stick's axes when one is connected, the second stick's when two are,
        // and does not aim with none.
        if (transform.parent.gameObject.name == "Player 1") {
            // && binds before ||, so each joystick count carries its own game-over check.
            if (Input.GetJoystickNames().Length == 0 && !GameOver.GameOverActive || Input.GetJoystickNames().Length == 1 && !GameOver.GameOverActive) {
                AimCalculationForMouse();
            }
            else if (Input.GetJoystickNames().Length == 2) {
                Pointer.SetActive(false);
                AimCalculationForController("RightJoystickHorizontal_P1", "RightJoystickVertical_P1", 1);
            }
        }
        else if (transform.parent.gameObject.name == "Player 2") {
            if (Input.GetJoystickNames().Length == 1) {
                AimCalculationForController("RightJoystickHorizontal_P1", "RightJoystickVertical_P1", 2);
            }
            else if (Input.GetJoystickNames().Length == 2) {
                AimCalculationForController("RightJoystickHorizontal_P2", "RightJoystickVertical_P2", 2);
            }
            
        }

    }

    /* 操作Joystick閾する変數の設定。Controllerに与えられた入力の方向へ照準を向けます。
    入力が0の時は、前の値をそのまま使います。
    joystickHorizontal:
    joystickVertical:
    player:
    返却なし
    */
    void AimCalculationForController(string joystickHorizontal, string joystickVertical, int player) {

        // The horizontal axis is negated and the pair is stored swapped; after the swaps in Aim
        // and publicAimingVariablesTransmit the published x is minus horizontal and y is vertical.
        // Example: horizontal 1 and vertical 0 give X 0, Y -1, Aim(-1, 0) and an angle of -90
        // degrees.
        float horizontal = -Input.GetAxisRaw(joystickHorizontal);
        float vertical = Input.GetAxisRaw(joystickVertical);
        // Only a nonzero stick replaces X and Y; a centred stick keeps the previous values.
        if (vertical != 0 || horizontal != 0) {
            X = vertical;
            Y = horizontal;
        }

        Aim(Y, X, player);

    }

    /* 操作Mouseは閾する变数の設定
        この関数はMouseの位置をScreenからWorldに座標転換し、Pointerをその位置に置きます。この転換によっては、Pointerに照準付ける。
        
        */  
    void AimCalculationForMouse() {

        Cursor.visible = false;
        // The third component is the distance from the camera that ScreenToWorldPoint projects to,
        // taken from the height of Cam, which Start sets from Camera.main, plus 10.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Cam.transform.position.y + 10f));
        Pointer.transform.position = new Vector3(mousePos.x, 0.5f, mousePos.z); // 0.5 because it has to be slightly above the ground and not in the middle of it. There is an offset in the Y direction, so I change it manually
    
        // Set X and Y to their fitting values
        X = transform.position.x - Pointer.transform.position.x;
        // The offset runs from the pointer to this object, so the yaw faces away from the pointer.
        // Example: this object at x 0, z 0 and the pointer at x 3, z 4 give X -3, Y -4 and an
        // angle of about -143 degrees.
        Y = transform.position.z - Pointer.transform.position.z;

        // The mouse path always reports as player 1.
        Aim(X, Y, 1);
    }

    // 照準付ける操作。
    // X：x方向の値
    // Y：y方向の値
    // playerは上と同じです
    void Aim(float X, float Y, int player) {

        // Atan2 takes the x value first, so the angle is measured from world +z toward +x around
        // the y axis.
        float angle = Mathf.Atan2(X, Y);
        this.transform.rotation = Quaternion.Euler(0f, angle * Mathf.Rad2Deg, 0f);

        // The arguments go in swapped and are swapped back inside, so the stored x and y equal
        // this method's X and Y.
        publicAimingVariablesTransmit(Y, X, player);

    }

    // 自分のクラスとその他のクラスへの一般的変数を算出して流して。
    // X：x方向の値
    // Y：y方向の値
    //playerは上と同じです
    void publicAimingVariablesTransmit(float X, float Y, int player) {

        // Player numbers other than 1 or 2 store nothing.
        if (player == 1) {
            xPlayer1 = Y;
            yPlayer1 = X;
            xP1 = xPlayer1;
            yP1 = yPlayer1;
        }
        else if(player == 2) {
            xPlayer2 = Y;
            yPlayer2 = X;
            xP2 = xPlayer2;
            yP2 = yPlayer2;
        }
    }

} // end of class
