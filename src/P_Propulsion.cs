using UnityEngine;

/// <summary>
/// Adds force on w,a,s,d,shift,ctrl. Considers the rotation of each player.
/// </summary>
[RequireComponent(typeof(P_Stats))]
public class P_Propulsion : MonoBehaviour {
    /// <summary>
    /// Reference to the P_Stats object.
    /// </summary>
    private P_Stats stats;

    /// <summary>
    /// How fast each player gets.
    /// </summary>
    [SerializeField]
    private float flyspeed = 6f;

    /// <summary>
    /// Get stats.
    /// </summary>
    void Start () {
        stats = gameObject.GetComponent<P_Stats>();
    }

    /// <summary>
    /// Currently not in use.
    /// </summary>
    void Update () {

    }

    /// <summary>
    /// Adds force.
    /// </summary>
    void FixedUpdate () {
        // This check passes at zero fuel; thrust is then stopped by DecreaseFuel returning false.
        if (stats.Fuel >= 0)
        {
            Vector3 direction = Vector3.zero;
            if (Input.GetKey(KeyCode.W))
            {
                direction += transform.forward;
            }
            if (Input.GetKey(KeyCode.A))
            {
                direction += -transform.right;
            }
            if (Input.GetKey(KeyCode.S))
            {
                direction += -transform.forward;
            }
            if (Input.GetKey(KeyCode.D))
            {
                direction += transform.right;
            }
            if (Input.GetKey(KeyCode.LeftShift))
            {
                direction += transform.up;
            }
            if (Input.GetKey(KeyCode.LeftControl))
            {
                direction += -transform.up;
            }
            // Opposite keys cancel, giving zero thrust, which counts as not propelling and costs
            // no fuel.
            if (direction != Vector3.zero)
            {
                // remove fuel
                if (stats.DecreaseFuel(Time.deltaTime))
                {
                    // add force
                    GetComponent<Rigidbody>().AddForce(direction * flyspeed);
                    // Propulsing blocks refuelling in P_Stats.Update.
                    stats.Propulsing = true;
                }

            }
            // not moving: fuel may regenerate
            else
            {
                stats.Propulsing = false;
            }
        }
        // no fuel: fuel may regenerate
        else
        {
            stats.Propulsing = false;
        }
    }
}
