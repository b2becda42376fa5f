/*
 * Handles a player's death and return: Respawn starts a coroutine that hides and freezes the body,
 * lets the owning client add one to the team's death count in the room properties, waits three
 * seconds, then restores the body at a random spawn point tagged for the team. Owner-only parts,
 * the indicators, tractor beam and networked explosion, are switched off at death and back on at
 * spawn.
 */
using UnityEngine;
using System.Collections;

public class Player_Respawn : Photon.MonoBehaviour {
	[SerializeField]
	private string Team;
	private GameSession gs;
	private GameObject[] spawnPoints;
	private GameObject gameController;
	private void Start() {
		spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint_" + Team);
	}
	public void Respawn(){
		StartCoroutine (CoRespawn ());
	}

	public IEnumerator CoRespawn(){
		Explosion ();
		if(photonView.isMine)
		{
			ExitGames.Client.Photon.Hashtable h = PhotonNetwork.room.customProperties;
			// The key must already hold an int; the whole table is read, bumped and written back.
			h["deaths" + Team] = (int)h["deaths" + Team] + 1;
			PhotonNetwork.room.SetCustomProperties(h);
		}
		yield return new WaitForSeconds (3f);
		Spawning ();
	}

	/// <summary>
	/// Depth-first: a child's own subtree is searched before its later siblings; null if nothing
	/// matches.
	/// </summary>
	public GameObject GetChild(GameObject inside, string wanted, bool recursive = false){
		foreach (Transform t in inside.transform) {
			if(t.name == wanted)
				return t.gameObject;
			if(recursive){
				GameObject g = GetChild(t.gameObject, wanted, true);
				if(g)
					return g;
			}
		}
		return null;
	}

	private void Explosion(){
		GetComponent<MeshRenderer> ().enabled = false;
		if (photonView.isMine) {
			foreach(Player_Indicators pi in this.GetComponentsInChildren<Player_Indicators>()){
				pi.DestroyAllIndicators();
				pi.enabled = false;
			}
			GetComponent<TractorBeam>().DisableBeam();
			GetComponent<TractorBeam>().enabled = false;
		}
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Rigidbody> ().isKinematic = true;
		//Explosion, networked by the owner's client alone
		if (photonView.isMine) {
			GameObject exp = PhotonNetwork.Instantiate("Player_Explosion", this.transform.position, this.transform.rotation, 0);
			ParticleSystem p = exp.GetComponent<ParticleSystem>();
			p.Play();
			// An effect already finished right after Play is removed at once.
			if(!p.IsAlive())
				PhotonNetwork.Destroy(exp);
		}
	}

	private void Spawning(){
		Vector3 spawnpoint = Vector3.zero;
		// With no spawn points found, the player returns to the world origin.
		if(spawnPoints != null && spawnPoints.Length > 0)
			spawnpoint = spawnPoints[Random.Range(0, spawnPoints.Length)].transform.position;
		GetComponent<MeshRenderer> ().enabled = true;
		GetComponent<Rigidbody> ().isKinematic = false;
		if (photonView.isMine) {
			GetComponent<TractorBeam>().enabled = true;
			GetComponent<TractorBeam>().EnableBeam();
			foreach(Player_Indicators pi in this.GetComponentsInChildren<Player_Indicators>()){
				pi.enabled = true;
			}
		}
		transform.position = spawnpoint;
		transform.rotation = Quaternion.identity;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
	}
}
