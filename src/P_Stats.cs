using UnityEngine;

/// <summary>
/// Stores flags on player movements etc. and uses setters to update status.
/// </summary>
public class P_Stats : Photon.MonoBehaviour {
    /// <summary>
    /// If a player is currently docking on something.
    /// </summary>
    [SerializeField]
    private bool docking;
    /// <summary>
    /// If insight of a dockable object.
    /// </summary>
    [SerializeField]
    private bool can_dock;
    /// <summary>
    /// If the player tries dockiing atm.
    /// </summary>
    [SerializeField]
    private bool try_docking;
    /// <summary>
    /// If player moved recently, no fuel gets reloaded.
    /// </summary>
    [SerializeField]
    private bool propulsing;
    /// <summary>
    /// Stores the actual fuel, can be reloaded while not flying (propulsing)
    /// </summary>
    [SerializeField]
    private float fuel;
    /// <summary>
    /// Maximum of the fuel.
    /// </summary>
    [SerializeField]
    private float maxfuel = 50f;
    /// <summary>
    /// How fast fuel is being reloaded. Continously.
    /// </summary>
    [SerializeField]
    private float fuelreloadmodifier = 0.01f;

    /// <summary>
    /// If a player is currently docking on something.
    /// </summary>
    public bool Docking { get { return docking; } set { docking = value; } }
    /// <summary>
    /// If insight of a dockable object.
    /// </summary>
    public bool Can_Dock { get { return can_dock; } set { can_dock = value; } }
    /// <summary>
    /// If the player tries dockiing atm.
    /// </summary>
    public bool Try_Dock { get { return try_docking; } set { try_docking = value; } }
    /// <summary>
    /// If player moved recently, no fuel gets reloaded.
    /// </summary>
    public bool Propulsing { get { return propulsing; } set { propulsing = value; } }
    /// <summary>
    /// Stores the actual fuel, can be reloaded while not flying (propulsing)
    /// </summary>
    public float Fuel { get { return fuel; } }
    /// <summary>
    /// Removes given fuel value.
    /// </summary>
    /// <param name="value">Value to remove.</param>
    /// <returns>True iff subtraction successful.</returns>
    public bool DecreaseFuel(float value)
    {
        // A request equal to the remaining fuel succeeds and empties the tank.
        if(fuel >= value)
        {
            fuel -= value;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Maximum of the fuel.
    /// </summary>
    public float MaxFuel { get { return maxfuel; } }
    /// <summary>
    /// How fast fuel is being reloaded. Continously.
    /// </summary>
    public float FuelreloadModifier { get { return fuelreloadmodifier; } }

    /// <summary>
    /// Sets flags to initially false, fuel to maxfuel
    /// </summary>
    void Start()
    {
        fuel = maxfuel;
        Try_Dock = false;
        Docking = false;
        Can_Dock = false;
    }

    /// <summary>
    /// Reloads fuel iff allowed. Dependent on ReloadModifier.
    /// </summary>
    void Update()
    {
        // Refill is continuous: at 0.01 per second, 50 fuel would take 5000 seconds to refill from
        // empty.
        if (fuel < maxfuel && !propulsing)
        {
            // Fuel may pass maxfuel by up to one frame's refill.
            fuel += fuelreloadmodifier * Time.deltaTime;
        }
    }

    /// <summary>
    /// Receives force and adds the force to the player's rigidbody.
    /// </summary>
    /// <param name="force">Force</param>
    /// <param name="mode">Typeofforce</param>
    [PunRPC]
    void ReceiveForce(Vector3 force, ForceMode mode)
    {
        // Only the owner applies the force, since its rigidbody is the one synced to others.
        if (photonView.isMine)
        {
            GetComponent<Rigidbody>().AddForce(force, mode);
        }
    }

    /// <summary>
    /// Adds explosion force to the player's rigidbody.
    /// </summary>
    /// <param name="force">The force of the explosion (which is modified by distance)</param>
    /// <param name="position">The center of the sphere for the explosion</param>
    /// <param name="radius">The radius of the sphere for the explosion</param>
    /// <param name="mode">The way the force is applied</param>
    [PunRPC]
    void ReceiveExplosionForce(float force, Vector3 position, float radius, ForceMode mode)
    {
        // This RPC has no ownership check, so the force applies on every receiving client.
        GetComponent<Rigidbody>().AddExplosionForce(force, position, radius, 0, mode);
    }
}
