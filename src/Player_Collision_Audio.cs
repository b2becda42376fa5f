using UnityEngine;

/// <summary>
/// Plays the impact AudioClip if a player collides with anything else.
/// </summary>
public class Player_Collision_Audio : MonoBehaviour {

    /// <summary>
    /// Plays on each colliding event with a volume between 0 and 1
    /// </summary>
    [SerializeField]
    private AudioClip collisionSound;

    /// <summary>
    /// Add a AudioSource to each player to play the AudioClip.
    /// </summary>
    private AudioSource SoundSource;

    /// <summary>
    /// Volume of the Clip. Modifiable in the Editor.
    /// </summary>
    [SerializeField]
    [Range(0, 1)]
    private float Volume = 0.333f;

    // Use this for initialization
    void Start () {
        SoundSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Plays the AudioClip iff the player collides and it's not in the deadzone.
    /// </summary>
    /// <param name="coll">Getting the collision</param>
    void OnCollisionEnter(Collision coll)
    {
        // Deadzone contacts are silent; every other collision plays the clip once.
        if (coll.gameObject.tag != "Deadzone")
        {
            // PlayOneShot lets overlapping impacts sound together.
            SoundSource.PlayOneShot(collisionSound, Volume);
        }
    }
}
