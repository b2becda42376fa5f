using UnityEngine;

public class Bullet_Explosion : Photon.MonoBehaviour {
	public GameObject explosion;
	public float radius = 5f;
	public float power = 10f;
	/// <summary>
	/// A value of 1 means the first collision detonates.
	/// </summary>
	private int collisionsLeft = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter(){
		collisionsLeft--;
		if(collisionsLeft <= 0){
			Detonate ();
			return;
		}
	}
	void OnCollisionStay(){
		collisionsLeft--;
		if(collisionsLeft <= 0){
			Detonate ();
			return;
		}
	}
	/// <summary>
	/// Only the owner's client detonates; every player with a PhotonView inside the radius gets
	/// the push on all clients.
	/// </summary>
	void Detonate(){
		if(!photonView.isMine)
			return;
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		foreach (Collider hit in colliders){
			GameObject o = hit.gameObject;
			if(o.GetPhotonView() && o.tag == "Player"){
				o.GetPhotonView().RPC ("ReceiveExplosionForce", PhotonTargets.All, power, explosionPos, radius, ForceMode.Impulse);
			}
		}
		if(explosion){
			Debug.Log("Explosion: " + photonView.ownerId);
			PhotonNetwork.Instantiate(explosion.name, transform.position, explosion.transform.rotation, 0);
		}
		// Only the owner may destroy the networked object.
		PhotonNetwork.Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
