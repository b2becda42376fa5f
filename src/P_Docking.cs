using UnityEngine;

/// <summary>
/// Executes docking on space key if possible. Jumps off from planet at key release if fuel is full.
/// </summary>
[RequireComponent(typeof(P_Stats))]
public class P_Docking : MonoBehaviour
{
    /// <summary>
    /// Reference to the P_Stats object.
    /// </summary>
    private P_Stats stats;

    /// <summary>
    /// Jumps off from planet by this force.
    /// </summary>
    [SerializeField]
    private float jumpstrength = 15f;

    /// <summary>
    /// Get stats.
    /// </summary>
    void Start()
    {
        // Parent lookup lets this script sit on a child while reading the player's stats.
        stats = gameObject.GetComponentInParent<P_Stats>();
    }

    /// <summary>
    /// Currently not in use.
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// Executes docking on space key if possible. Jumps off from planet at key release if fuel is full.
    /// </summary>
    private void FixedUpdate()
    {
        // Update Try_Dock depending on key being pressed atm
        stats.Try_Dock = Input.GetKey(KeyCode.Space);

        // if docking
        if (stats.Docking)
        {
            // if key isnt being pressed anymore, and fuel is full - jump
            if (!stats.Try_Dock && stats.Fuel >= stats.MaxFuel)
            {
                // stop docking
                stats.Docking = false;
                // jump with given strength in that direction we are currently looking at
                GetComponent<Rigidbody>().AddForce(transform.forward * jumpstrength, ForceMode.Impulse);
                // A jump spends the whole tank.
                stats.DecreaseFuel(stats.MaxFuel);
            }
            // else stop docking if the 'dock' button isnt being pressed anymore
            else if(!stats.Try_Dock)
            {
                // Releasing Space without a full tank only ends docking, with no jump.
                stats.Docking = false;
            }
        }
        // else (try docking), only start, if we keep pressing AND are able to dock
        else if(stats.Try_Dock && stats.Can_Dock)
        {
            // do docking
            stats.Docking = true;
        }
    }
}
