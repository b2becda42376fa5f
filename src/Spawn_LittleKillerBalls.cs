using UnityEngine;

/// <summary>
/// Spawns the little killer ball in the middle of the arena after a certain amount of time.
/// </summary>
public class Spawn_LittleKillerBalls : Photon.MonoBehaviour
{
    /// <summary>
    /// Checks if the killer ball was already spawned
    /// </summary>
    private bool alreadySpawned;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Spawns the killer ball in the center of the arena after a certain amount of time.
    /// </summary>
    void Update()
    {
        // Only the master client spawns the networked ball, about four seconds after start.
        if (PhotonNetwork.isMasterClient && Time.time > 4 && !alreadySpawned)
        {
            PhotonNetwork.Instantiate("LittleKillerBall", Vector3.zero, transform.rotation, 0);
            alreadySpawned = true;
        }
    }
}
