using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger volume for playerside docking. Docking towards and away from planet center depending on the tag of
/// the collider.
/// </summary>
public class P_Docking_Trigger : MonoBehaviour {
    /// <summary>
    /// Reference to the P_Stats object.
    /// </summary>
    private P_Stats stats;

    /// <summary>
    /// Reference to the Player's rigidbody.
    /// </summary>
    private Rigidbody rb;

    /// <summary>
    /// Tags we can dock at.
    /// </summary>
    [SerializeField]
    private List<string> dockAbleTags = new List<string>();

    /// <summary>
    /// While docking, this force is added in the defined direction.
    /// </summary>
    [SerializeField]
    private float dockingforce = 10f;

    /// <summary>
    /// Get stats and rigidbody references.
    /// </summary>
    void Start () {
        // Stats and rigidbody come from the parent, as this trigger lives on a child.
        stats = gameObject.GetComponentInParent<P_Stats>();
        rb = gameObject.GetComponentInParent<Rigidbody>();
    }

    /// <summary>
    /// Currently not in use.
    /// </summary>
    void Update () {

    }

    /// <summary>
    /// Applys forces to make player dock.
    /// </summary>
    /// <param name="other">Other collider.</param>
    void OnTriggerStay(Collider other)
    {
        // must have an rb (for: if planet has convex collider etc.) and in our list
        if (other.attachedRigidbody && dockAbleTags.Contains(other.gameObject.tag))
        {
            // Can_Dock is only set true here and cleared in OnTriggerExit, so it stays set while
            // any dockable trigger overlaps.
            stats.Can_Dock = true;
        }
        // IN arena, add small force AWAY FROM the arena center
        if (other.attachedRigidbody && other.gameObject.tag == "Arena" && stats.Docking)
        {
            // add force away from the arena center
            Vector3 direction = other.transform.position - this.transform.position;
            direction = direction.normalized;
            // Inside the arena the push is outward, away from its center.
            rb.AddForce(-direction * dockingforce);
        }
        // ON a docking object, add small force TOWARDS it
        else if (other.attachedRigidbody && dockAbleTags.Contains(other.gameObject.tag) && stats.Docking)
        {
            // add force towards the docking object
            Vector3 direction = other.transform.position - this.transform.position;
            direction = direction.normalized;
            // Push towards the docked object's center holds the player to it.
            rb.AddForce(direction * dockingforce);
        }
    }

    /// <summary>
    /// Player can not dock onto atm.
    /// </summary>
    /// <param name="other">Other collider.</param>
    void OnTriggerExit(Collider other)
    {
        // leaving a dockable object: no docking possible anymore
        if (other.attachedRigidbody && dockAbleTags.Contains(other.gameObject.tag))
        {
            // Leaving any dockable trigger ends docking, even if another dockable is still
            // overlapped.
            stats.Can_Dock = false;
            stats.Docking = false;
        }
    }

}
