/*
 * Moves one player's rigidbody from keyboard or gamepad input and charges and fires a dash. Each
 * frame Update fills that player's dash bar, then reads input and applies force, unless the player
 * is stunned and held in place. Which device a player reads depends on how many joysticks are
 * connected. Holding the dash button adds one unit per frame, and releasing it fires an impulse
 * scaled by the bar's fill. initializeObjects and initializeVariables must both run before Update,
 * because Update uses the bars and the balancing values they set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovementController : MonoBehaviour {
    private float speed;
    private float maxSpeed;
    private float doubleInputVelocityDivider;
    private float dashHardness;
    private float moveHorizontal;
    private float moveVertical;
    private bool stun;
    public AudioSource DashSound;
    private Vector3 freezePosition;
    /// <summary>
    /// DashAmountLoaded counts the frames the dash button has been held, and DashLoadingTime is the
    /// number of frames needed to fill the bar.
    /// </summary>
    private int DashLoadingTime, DashAmountLoaded;
    private Image DashBarP1, DashBarP2;
    private float currentfillAmount;
    private float DashBarFillAmountPerUnit;
    private float MovementSmoothness;

    public void initializeObjects() {
        GameObject go = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        ObjectsManager OM = go.GetComponent<ObjectsManager>();
        DashBarP1 = OM.DashBarP1;
        DashBarP2 = OM.DashBarP2;
    }

    public void initializeVariables() {
        GameObject go = GameObject.Find(BalancingVariablesManager.name);
        BalancingVariablesManager BVM = go.GetComponent<BalancingVariablesManager>();
        speed = BVM.speed;
        maxSpeed = BVM.maxSpeed;
        doubleInputVelocityDivider = BVM.doubleInputVelocityDivider;
        dashHardness = BVM.dashHardness;
        DashLoadingTime = BVM.dashLoadingTime;
        MovementSmoothness = BVM.movemetSmoothness;

        // With DashLoadingTime 60, each held frame adds 1/60 of the bar, so 12 frames reach the
        // 0.2 that Dash needs.
        DashBarFillAmountPerUnit = 1f / DashLoadingTime;
    }

    void Update() {
        Debug.Log("Controller: " + Input.GetJoystickNames().Length);

        if (gameObject.tag == "Player 1") {
            // Image.fillAmount is clamped to 0..1, so holding for 90 frames at 60 gives 1.5 but
            // stores 1. That caps currentfillAmount, which Dash then uses.
            DashBarP1.fillAmount = DashAmountLoaded * DashBarFillAmountPerUnit;
            currentfillAmount = DashBarP1.fillAmount;

        } else if (gameObject.tag == "Player 2") {
            DashBarP2.fillAmount = DashAmountLoaded * DashBarFillAmountPerUnit;
            currentfillAmount = DashBarP2.fillAmount;
        }
      

        if (!stun) {
            MovementInputs();
        } else {
            // A stunned player is put back at the position recorded by StunSwitch every frame, and
            // no input is read.
            gameObject.transform.position = freezePosition;
        }
    }

    private void MovementInputs() {
        // While the game is paused (timeScale 0), no input is read and no force is applied.
        if (Time.timeScale != 0) {
            if (gameObject.name == "Player 1") { //player1 inputs
                // Player 1 uses the keyboard when there are zero or one joysticks and the first
                // pad's axes when there are two. Player 2 uses the first pad when there is one
                // joystick and the second pad when there are two.
                if (Input.GetJoystickNames().Length == 0 || Input.GetJoystickNames().Length == 1) { //keyboard inputs
                    moveVertical = Input.GetAxisRaw("Vertical");
                    moveHorizontal = Input.GetAxisRaw("Horizontal");

                    // GetKey is false on the release frame, so that frame falls through to
                    // GetKeyUp and fires the dash once with the charge gathered so far.
                    if (Input.GetKey(KeyCode.Space)) {
                        DashAmountLoaded += 1;
                    } else if (Input.GetKeyUp(KeyCode.Space)) {
                        Dash(AimController.xPlayer1, AimController.yPlayer1);
                    }
                } else if (Input.GetJoystickNames().Length == 2) { //joystick movement
                    moveVertical = Input.GetAxisRaw("LeftJoystickVertical_P1");
                    moveHorizontal = Input.GetAxisRaw("LeftJoystickHorizontal_P1");

                    JoystickInputLikeKeyboardInput();

                    if (Input.GetButton("lbrb_P1")) {
                        DashAmountLoaded += 1;
                    } else if (Input.GetButtonUp("lbrb_P1")) {
                        Dash(AimController.xPlayer1, AimController.yPlayer1);
                    }
                }
            } else if (gameObject.name == "Player 2") { //player2 inputs
                if (Input.GetJoystickNames().Length == 1) { //joystick movement
                    moveVertical = Input.GetAxisRaw("LeftJoystickVertical_P1");
                    moveHorizontal = Input.GetAxisRaw("LeftJoystickHorizontal_P1");

                    JoystickInputLikeKeyboardInput();

                    if (Input.GetButton("lbrb_P1")) {
                        DashAmountLoaded += 1;
                    } else if (Input.GetButtonUp("lbrb_P1")) {
                        Dash(AimController.xPlayer2, AimController.yPlayer2);
                    }
                } else if (Input.GetJoystickNames().Length == 2) { //joystick2 movement
                    moveVertical = Input.GetAxisRaw("LeftJoystickVertical_P2");
                    moveHorizontal = Input.GetAxisRaw("LeftJoystickHorizontal_P2");

                    JoystickInputLikeKeyboardInput();

                    if (Input.GetButton("lbrb_P2")) {  //button is also named "buttonName"_P2
                        DashAmountLoaded += 1;
                    } else if (Input.GetButtonUp("lbrb_P2")) {
                        Dash(AimController.xPlayer2, AimController.yPlayer2);
                    }
                }
            }

            Movement();
        }
    }

    /// <summary>
    /// Snaps each analog axis to -1, 0 or 1 as raw keyboard axes are, so 0.3 becomes 1 and -0.05
    /// becomes -1, and only an exact 0 stays 0.
    /// </summary>
    private void JoystickInputLikeKeyboardInput() {
        if (moveHorizontal < 0) {
            moveHorizontal = -1;
        } else if (moveHorizontal > 0) {
            moveHorizontal = 1;
        }
        if (moveVertical < 0) {
            moveVertical = -1;
        } else if (moveVertical > 0) {
            moveVertical = 1;
        }
    }

    private void Movement() {
        Vector3 movement = new Vector3(moveHorizontal, 0.0f, moveVertical);

        // The cross product is largest when input is at right angles to the current velocity and
        // zero when it is parallel or opposite. For example, velocity (4,0,0) with input (0,0,1)
        // gives magnitude 4, and with MovementSmoothness 2 the factor is 3, so turns get extra
        // force.
        float smoothingFactor = (1 + Vector3.Cross(GetComponent<Rigidbody>().velocity, movement).magnitude / MovementSmoothness); //with the last part of the equation we can change direction like in "Knives Of Glory" 

        // A diagonal input vector has length about 1.41, so dividing by doubleInputVelocityDivider
        // keeps diagonal pushes from exceeding straight ones.
        if (moveHorizontal != 0 && moveVertical != 0) {  //reduce the speed on diagonal input for keyboard/controller
            GetComponent<Rigidbody>().AddForce(movement * speed * smoothingFactor / doubleInputVelocityDivider);
        } else {
            GetComponent<Rigidbody>().AddForce(movement * speed * smoothingFactor);
        }

        // Scales the velocity back to maxSpeed while keeping its direction.
        if (GetComponent<Rigidbody>().velocity.magnitude > maxSpeed) {
            GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
        }
    }

    private void Dash(float x, float y) {
        // A dash needs at least a fifth of the bar. Either way the charge is reset, so a short tap
        // wastes it.
        if (currentfillAmount >= 0.2f) {
            DashAmountLoaded = 0;
            transform.FindChild("Poly_Bird").GetComponent<Animator>().SetTrigger("Dash");
            // Atan2(x, y) gives the yaw from the +z axis; aim (1, 0) gives 90 degrees, which faces
            // +x.
            float rot = (Mathf.Atan2(x, y) * Mathf.Rad2Deg);

            transform.rotation = Quaternion.Euler(0, rot, 0);

            // The impulse pushes along -forward, opposite to the new facing. A half-full bar gives
            // half of dashHardness, and a full bar gives all of it.
            GetComponent<Rigidbody>().AddForce(-(transform.forward * dashHardness) * currentfillAmount, ForceMode.Impulse);
            DashSound.Play();
        } else {
            DashAmountLoaded = 0;
        }

    }

    /// <summary>
    /// The position is recorded on both stun and unstun, and Update holds the player there only
    /// while stun is true.
    /// </summary>
    public void StunSwitch(bool status) {  //function used to start and end stun
        stun = status;
        freezePosition = gameObject.transform.position;
    }
}
