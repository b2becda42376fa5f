using UnityEngine;

/// <summary>
/// Establises initial connection.
/// </summary>
public class NetworkManager : Photon.MonoBehaviour
{
    /// <summary>
    /// The current version of Photon we are using
    /// </summary>
    private const string VERSION = "v0.3";

    /// <summary>
    /// Seconds passed since last sync.
    /// </summary>
    private float sinceLastTimerUpdate = 0;

    /// <summary>
    /// Prefabs of the players.
    /// </summary>
    [SerializeField]
    private GameObject playerPreFab_A, playerPreFab_B;
    /// <summary>
    /// The spawnpoint of the players. GameObjects, so they won't be Cube again.
    /// </summary>
    [SerializeField]
    private GameObject Spawnpoint_A, Spawnpoint_B;

    /// <summary>
    /// Array with the spawnpoints.
    /// </summary>
    private GameObject[] Spawnpoints = new GameObject[2];
    /// <summary>
    /// Array with the playerPrefabs.
    /// </summary>
    private GameObject[] playerPrefabs = new GameObject[2];
    
    /// <summary>
    /// Local custom properties hashtable.
    /// </summary>
    [SerializeField]
    private ExitGames.Client.Photon.Hashtable customProps = new ExitGames.Client.Photon.Hashtable();

    /// <summary>
    /// Creates an own room or joins a room with the given roomname after connection to server established.
    /// </summary>
    void Start()
    {
        // connect to Photon Master using the latest settings
        PhotonNetwork.ConnectUsingSettings(VERSION);
    }

    /// <summary>
    /// Joins room after connection, opened and with at most four players.
    /// </summary>
    void OnJoinedLobby()
    {
        // Rooms are visible and capped at four players; a fifth joiner with the same name fails to
        // join.
        RoomOptions roomOptions = new RoomOptions() { isVisible = true, maxPlayers = 4 };

        Debug.Log("Entering room: " + GameManager.RoomName);
        PhotonNetwork.JoinOrCreateRoom(GameManager.RoomName, roomOptions, TypedLobby.Default);
    }

    /// <summary>
    /// Updates the Timer for the level.
    /// </summary>
    void Update()
    {
        // Only the master client advances the shared match time, so the timer runs once rather
        // than per client.
        if (PhotonNetwork.isMasterClient)
        {
            // increase second counter
            sinceLastTimerUpdate += Time.deltaTime;

            // update timer each second
            if (sinceLastTimerUpdate >= 1)
            {
                ExitGames.Client.Photon.Hashtable p = PhotonNetwork.room.customProperties;
                // The time is only advanced once OnJoinedRoom of the first player has created the
                // key.
                if (p.ContainsKey("time"))
                {
                    // The real elapsed delta is added, not a fixed 1, so slightly longer frames
                    // are not lost.
                    p["time"] = (float)p["time"] + sinceLastTimerUpdate;
                    PhotonNetwork.room.SetCustomProperties(p);
                }

                // reset since last timer update
                sinceLastTimerUpdate = 0;
            }
        }
    }
    /// <summary>
    /// Updates every player's points, if the custom Room props change.
    /// </summary>
    /// <param name="propertiesThatChanged"></param>
    void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
        // only change if some custom properties changes, check if really was declared
        if (PhotonNetwork.room.customProperties.ContainsKey("deathsA") && PhotonNetwork.room.customProperties.ContainsKey("deathsB") && PhotonNetwork.room.customProperties.ContainsKey("time"))
        {
            // Runs only after all three keys exist, so UpdatePoints can cast them without a
            // missing key.
            BroadcastAll("UpdatePoints");
        }
    }

    /// <summary>
    /// Sends RPC's to all objects in the Scene.
    /// </summary>
    /// <param name="methodName">RPC name</param>
    public static void BroadcastAll(string methodName)
    {
        // attention: GameObjects could be send multiple times
        GameObject[] allGameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
        foreach (GameObject go in allGameObjects)
        {
            // Only root objects are messaged, since BroadcastMessage already reaches their
            // children.
            if (go && go.transform.parent == null)
            {
                go.gameObject.BroadcastMessage(methodName, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Initializes spawnpoints, playerprefabs, and the two points. Spawns player prefab on its spawnpoint.
    /// </summary>
    void OnJoinedRoom()
    {
        //Initilize Spawnpoints
        Spawnpoints[0] = Spawnpoint_A;
        Spawnpoints[1] = Spawnpoint_B;
        //Initilize Prefabs
        playerPrefabs[0] = playerPreFab_A;
        playerPrefabs[1] = playerPreFab_B;
        // A join index of 0 means the first player, who creates the room's properties.
        int joinIndex = PhotonNetwork.playerList.Length - 1;
        if (joinIndex == 0)
        {
            // Hashtable.Add throws on a duplicate key, so this runs at most once per component
            // instance.
            customProps.Add("deathsA", 0);
            customProps.Add("deathsB", 0);
            customProps.Add("time", 0f);
            PhotonNetwork.room.SetCustomProperties(customProps);
        }
        // Even indices spawn as team A, odd as team B: the 3rd player (joinIndex = 2) joins A.
        PhotonNetwork.Instantiate(playerPrefabs[joinIndex % 2].name, Spawnpoints[joinIndex % 2].transform.position, Spawnpoints[joinIndex % 2].transform.rotation, 0);
    }
}
