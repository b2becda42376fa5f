/*
 * Rotation, docking, thrust and fuel regeneration all run in one FixedUpdate, in that order, using
 * fields this class owns. Whether docking is possible comes from outside through setCandock, while
 * setDocking passes each docking change on to a Player_Docking_Gravity child. Fuel moves in whole
 * units: each physics step with thrust costs one, and one unit comes back every fuelreloadinterval
 * seconds.
 */
using UnityEngine;

/// <summary>
/// Deprecated class, split into child classes:
/// <ul>
/// <li>PUN
/// <ul>
/// <li>NetworkPlayer</li>
/// <li>NetworkManager</li>
/// <li>ParticleSystemDestroyer</li>
/// </ul>
/// </li>
/// <li>Player
/// <ul>
/// <li>P_Docking</li>
/// <li>P_Docking_Trigger</li>
/// <li>P_Propulsion</li>
/// <li>P_Controller</li>
/// </ul>
/// </li>
/// <li>UI
/// <ul>
/// <li>MainMenuGui</li>
/// <li>InGame_GUI</li>
/// <li>RoomNameUpdater</li>
/// </ul>
/// </li>
/// <li>Kill
/// <ul>
/// <li>Kill_on_Contact</li>
/// <li>Killer_Ball_Movement</li>
/// </ul></li>
/// <li>Modifiers
/// <ul>
/// <li>Spawn_LittleKillerBalls</li></ul></li>
/// </ul>
/// </summary>
public class Player_Controller : MonoBehaviour
{

    private bool docking;
    private bool candock;
    private bool trydocking;
    private float camx; //rotation left,right
    private float camy; //rotation up,down
    private float camz; //rotation roll
    public float fuel;
    private float fuelreloadtime;
    public float maxfuel = 50f;
    public float flyspeed = 6;
    public float jumpstrength = 15;
    public float fuelreloadinterval = 1f;

    // Use this for initialization
    void Start()
    {
        fuel = maxfuel;
        fuelreloadtime = fuelreloadinterval;
        camz = 0;
        trydocking = false;
    }

    public void setCandock(bool b)
    {
        candock = b;
    }
    public void setDocking(bool b)
    {
        docking = b;
        // Passes the new state to the child's setDocking method, so the child's docking state
        // stays in step with this one.
        gameObject.GetComponentInChildren<Player_Docking_Gravity>().SendMessage("setDocking", docking);
    }
    public bool getCandock(bool b)
    {
        return candock;
    }
    public bool getDocking(bool b)
    {
        return docking;
    }


    void FixedUpdate()
    {
        Quaternion rotation = transform.localRotation;
        camx = Input.GetAxis("Mouse X");
        camy = -Input.GetAxis("Mouse Y");
        if (Input.GetKey(KeyCode.E))
        {
            camz = -1;
        }
        else if (Input.GetKey(KeyCode.Q))
        {
            camz = 1;
        }
        else
        {
            camz = 0;
        }

        // Each input is turned into degrees around one of the object's own axes. For example, camx
        // = 2 with transform.up = (0,1,0) gives a 2-degree yaw. Multiplying turn * rotation puts
        // the turn on top of the current rotation.
        Quaternion turn = Quaternion.Euler(
                camy * transform.right.normalized +
                camx * transform.up.normalized +
                camz * transform.forward.normalized);
        transform.localRotation = turn * rotation;

        trydocking = Input.GetKey(KeyCode.Space);
        if (docking)
        {
            // Needs fuel to equal maxfuel exactly. Starting from 50, fuel only changes in steps of
            // 1, so this holds once the tank is full again, and the jump then empties the tank.
            if (!trydocking && fuel == maxfuel)
            {
                Debug.Log("Jump");
                setDocking(false);
                GetComponent<Rigidbody>().AddForce(transform.forward * jumpstrength, ForceMode.Impulse);
                fuel = 0;
            }
        }
        else if (trydocking && candock)
        {
            Debug.Log("land");
            setDocking(true);
        }



        // Thrust needs at least one unit of fuel, because each step with thrust costs one.
        // Opposite keys such as W and S cancel to zero, and a zero thrust costs nothing.
        if (fuel >= 1)
        {
            Vector3 thrust = Vector3.zero;
            if (Input.GetKey(KeyCode.W))
            {
                thrust += transform.forward * flyspeed;
            }
            if (Input.GetKey(KeyCode.A))
            {
                thrust += -transform.right * flyspeed;
            }
            if (Input.GetKey(KeyCode.S))
            {
                thrust += -transform.forward * flyspeed;
            }
            if (Input.GetKey(KeyCode.D))
            {
                thrust += transform.right * flyspeed;
            }
            if (Input.GetKey(KeyCode.LeftShift))
            {
                thrust += transform.up * flyspeed;
            }
            if (Input.GetKey(KeyCode.LeftControl))
            {
                thrust += -transform.up * flyspeed;
            }
            if (thrust != Vector3.zero)
            {
                GetComponent<Rigidbody>().AddForce(thrust);
                // The cost is per physics step, not per second. At a 0.02 s fixed step, a full
                // tank of 50 gives one second of thrust.
                fuel--;
            }



        }

        // Runs on every step, even while thrusting. With an interval of 1, an empty tank takes 50
        // s to fill.
        fuelreloadtime -= Time.deltaTime;
        if (fuelreloadtime <= 0)
        {
            if (fuel < maxfuel)
                fuel++;
            fuelreloadtime = fuelreloadinterval;
        }
    }
}
