using UnityEngine;

/// <summary>
/// Destroys the game object on which the script is attached to after its particle system is no longer alive
/// </summary>
public class ParticleSystemDestroyer : MonoBehaviour {

	private ParticleSystem ps;

	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Checking ps first keeps objects without a ParticleSystem alive.
		if (ps && !ps.IsAlive ()) {
			Destroy (this.gameObject);
		}
	}
}
