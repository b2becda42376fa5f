using UnityEngine;

/// <summary>
/// If a player collided with the mine, he is killed and respawns somewhere else
/// </summary>
public class Kill_on_Contact : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// If a player touches the mine, he is killed and respawns somewhere else
    /// </summary>
    /// <param name="collision">Expects the collider of the colliding player</param>
    void OnCollisionEnter(Collision collision)
    {

        // Only objects tagged Player are handled, and only those carrying Player_Respawn are
        // respawned.
        if (collision.gameObject.tag == "Player")
        {
            Player_Respawn ply = collision.gameObject.GetComponent<Player_Respawn>();
            if (ply != null)
            {
                ply.Respawn();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
