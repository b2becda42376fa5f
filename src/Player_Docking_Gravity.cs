/*
 * Gives a player part a magnetic docking pull inside its trigger. Staying inside a trigger with a
 * listed tag marks docking as possible and forwards that to the parent Player_Controller. While
 * docking is on, force on the parent Rigidbody pushes away from "Arena" objects or pulls toward
 * listed ones. Leaving a listed collider clears both flags through the controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player_Docking_Gravity : MonoBehaviour
{
    [SerializeField]
    List<string> dockAbleTags = new List<string>();       // tags over which magnet has intereaction
	bool candock = false;
	bool docking = false;
	public float force = 10;
	/// <summary>
	/// Tells the parent Player_Controller first by SendMessage, then stores the flag locally.
	/// </summary>
	public void setCandock(bool b) {
		gameObject.GetComponentInParent<Player_Controller> ().SendMessage ("setCandock",b);
		candock = b;
	}
	public void setDocking(bool b) {
		docking = b;
	}
	/// <summary>
	/// The bool argument is ignored; only the stored flag is returned.
	/// </summary>
	public bool getCandock(bool b) {
		return candock;
	}
	public bool getDocking(bool b) {
		return docking;
	}
	void Start () {
	}

	void Update () {
	}



    void OnTriggerStay(Collider other)
    {
		// Runs on every physics step of the overlap, so the flag is set again each step.
		if (other.attachedRigidbody && dockAbleTags.Contains(other.gameObject.tag))
        {
			setCandock (true);
        }
		// If "Arena" is also in dockAbleTags, this branch wins and the else-if pull never runs for
		// it.
		if (other.attachedRigidbody && other.gameObject.tag == "Arena" && docking)
		{

			Vector3 direction = other.transform.position - transform.position;  // Calculate a vector from this object to the "other" object.
			direction = direction.normalized;
			// The direction is normalized, so the push is exactly force in size (10 by default),
			// away from the arena.
			gameObject.GetComponentInParent<Rigidbody> ().AddForce (-direction*force);

		}

		else if (other.attachedRigidbody && dockAbleTags.Contains(other.gameObject.tag) && docking)
		{
			Vector3 direction = other.transform.position - transform.position;  // Calculate a vector from this object to the "other" object.
			direction = direction.normalized;
			gameObject.GetComponentInParent<Rigidbody> ().AddForce (direction*force);
		}

    }
    void OnTriggerExit(Collider other)
    {
		if (other.attachedRigidbody && dockAbleTags.Contains (other.gameObject.tag)) {
			Debug.Log ("leave docking");
			setCandock (false);
			// Only the controller is told to stop docking here; the local docking field is not
			// changed directly.
			gameObject.GetComponentInParent<Player_Controller> ().SendMessage ("setDocking", false);

		}
    }
}
