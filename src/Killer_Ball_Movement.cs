using UnityEngine;

/// <summary>
/// Searches each frame for all available players and sets the target for the ball to be the first player that is found. 
/// Lets the ball follow the position of the selected player at its own speed.
/// </summary>
public class Killer_Ball_Movement : MonoBehaviour
{
    /// <summary>
    /// Saves all available player gameObjects.
    /// </summary>
    private GameObject[] players;
    /// <summary>
    /// Saves the target to follow.
    /// </summary>
    private GameObject target;
    /// <summary>
    /// The ball will move towards the current target with this speed.
    /// </summary>
    public float speed = 5;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Search for all available players and let the ball faces to the first available one
        players = GameObject.FindGameObjectsWithTag("Player");
        // The ball moves only while more than one tagged player exists, so a lone player is never
        // chased.
        if (players != null && players.Length > 1)
        {
            // The target is whichever player FindGameObjectsWithTag returns first.
            target = players[0];
            // Movement waits until one second after startup, though the ball already faces its
            // target.
            if (Time.time > 1)
            {
                // Moves at a constant speed in units per second, independent of frame rate and
                // distance.
                gameObject.transform.position += (target.transform.position - gameObject.transform.position).normalized * speed * Time.deltaTime;
            }
            transform.LookAt(target.transform);
        }
    }
}
