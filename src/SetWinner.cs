/*
 * On load, reads both teams' death counts, leaves the room and network, sets the players' material
 * radius and shows winner and loser or a draw.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SetWinner : Photon.MonoBehaviour {
    private Save_GameValues ValuesScript;

	[SerializeField]
	private Text TeamA;
	[SerializeField]
	private Text TeamB;

	[SerializeField]
	private Text Draw;

    void Awake()
    {
		// The properties are read here because the room is left right after.
		ExitGames.Client.Photon.Hashtable h = PhotonNetwork.room.customProperties;
		// Each local takes the other team's deaths, so the team whose opponents died more wins.
		int DeathsA = (int)h["deathsB"];
		int DeathsB = (int)h["deathsA"];
		//Disconnecting / Destroying the Room
		PhotonNetwork.LeaveRoom();
		PhotonNetwork.LeaveLobby();
		PhotonNetwork.Disconnect();
		foreach(GameObject p in GameObject.FindGameObjectsWithTag("Player")){
			p.GetComponent<Renderer> ().material.SetFloat("_Radius", 8f);
		}
		if(DeathsA > DeathsB){
			TeamA.text = "Winner";
			TeamA.fontSize = 40;
			TeamB.text = "Loser";
		}
		else if(DeathsB > DeathsA){
			TeamA.text = "Loser";
			TeamB.text = "Winner";
			TeamB.fontSize = 40;
		}
		else {
			TeamA.enabled = false;
			TeamB.enabled = false;
			Draw.enabled = true;
			Draw.text = "Draw";
		}
    }

	// Update is called once per frame
	void Update () {
	
	}
}
