using UnityEngine;

/// <summary>
/// Holds the tunables set in the Inspector. Its Start pushes them into each component through
/// initializeVariables.
/// </summary>
public class BalancingVariablesManager : MonoBehaviour {
    /// <summary>
    /// Other scripts find this object with GameObject.Find by this value, so it is only valid after
    /// this Start has run.
    /// </summary>
    public static string name;

    [Header("BulletBehaviour")]
    public float bulletSpeed;        

    // Wie lange fliegt der Schuss?
    public float timeTheShotIsFlying;

    [Header("TazerController")]
    // 冷却時間
    public float cooldownTimeInSeconds;

    // タイザー（電気銃）メカニズムで射たれる相手が硬直する時間のこと
    public float stunTime;

    [Header("BaseController")]
    // BaseTime
    public int baseTime;

    [Header("LaserDoorBehaviour")]
    // Blocks the Laser shot as long as the door is opening. Hardness adjusts how fast.
    public float slowingHardness;

    [Header("LaserDoorActivator")]
    // Time in seconds until it switches back to its base state.
    public float cooldownTime;

    [Header("MovementController")]
    // 速度
    public float speed;

    // 最大速度
    public float maxSpeed;
    
    // Devides the speed by this value when pressing the left and right trigger buttons of the controller together.
    public float doubleInputVelocityDivider;

    // Hardness of the deceleration of the dash.
    public float dashHardness;

    // ダッシュが再充填（完全に構築）されるのに経つ時間
    public int dashLoadingTime;

    // Hardness to interpolatie between the velocity and the new input.
    public float movemetSmoothness;

    [Header("BombSwitch")]
    // bombタイマー
    public float bombTime;

    // 持ち主にもう一回手渡される前の時間の間ロックする
    public float cooldownTimeForBombSwitch;

    void Start() {
        // Must be set before the calls below, because each of them looks this object up by name.
        name = gameObject.name;
        // ObjectsManager's references must already be filled, since every line below dereferences
        // them.
        GameObject OM = GameObject.Find(ObjectsManager.ObjectWithObjectsManagerName);
        
        // Each component is initialized once per player or base. A new tunable consumer needs its
        // own line here.
        OM.GetComponent<ObjectsManager>().BulletP1.GetComponent<BulletBahaviour>().initializeVariables();
        OM.GetComponent<ObjectsManager>().BulletP2.GetComponent<BulletBahaviour>().initializeVariables();
        OM.GetComponent<ObjectsManager>().GunP1.GetComponent<TazerController>().initializeVariables();
        OM.GetComponent<ObjectsManager>().GunP2.GetComponent<TazerController>().initializeVariables();
        OM.GetComponent<ObjectsManager>().BaseOne.GetComponent<BaseController>().initializeVariables();
        OM.GetComponent<ObjectsManager>().BaseTwo.GetComponent<BaseController>().initializeVariables();
        OM.GetComponent<ObjectsManager>().Player1.GetComponent<MovementController>().initializeVariables();
        OM.GetComponent<ObjectsManager>().Player2.GetComponent<MovementController>().initializeVariables();
        OM.GetComponent<ObjectsManager>().Player1.GetComponent<BombSwitch>().initializeVariables();
        OM.GetComponent<ObjectsManager>().Player2.GetComponent<BombSwitch>().initializeVariables();
        Debug.Log("ALL VARIABLES INITIALIZED");
    }

} // end of class
