/*
 * Applies networked pushes to this object's rigidbody: plain forces only on the owning client,
 * explosion forces on every client that runs the RPC.
 */
using UnityEngine;

public class ForceReceiver : Photon.MonoBehaviour {

	/// <summary>
	/// Receives a force
	/// </summary>
	/// <param name="force">Force.</param>
	/// <param name="mode">Mode.</param>
	[PunRPC]
	void ReceiveForce(Vector3 force, ForceMode mode){
		if (photonView.isMine) {
			GetComponent<Rigidbody>().AddForce(force, mode);
		}
	}

	[PunRPC]
	void ReceiveExplosionForce(float force, Vector3 position, float radius, ForceMode mode){
		GetComponent<Rigidbody>().AddExplosionForce(force, position, radius, 0f, mode);
	}
}
