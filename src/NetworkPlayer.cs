using UnityEngine;

/// <summary>
/// Stores information about local player.
/// </summary>
public class NetworkPlayer : Photon.MonoBehaviour
{
    /// <summary>
    /// Camera of local player.
    /// </summary>
    [SerializeField]
    private Camera myCamera;

    /// <summary>
    /// Enables all networking components for local player.
    /// </summary>
    void Start()
    {
        // if owned by local player
        if (photonView.isMine)
        {
            // All MonoBehaviours on this object are enabled only for the owner, so input scripts
            // stay off for remote copies.
            Component[] components;
            // get all local player components
            components = GetComponents(typeof(MonoBehaviour));

            // enable local player components
            myCamera.enabled = true;
            myCamera.GetComponent<AudioListener>().enabled = true;

            // enable local gameobject components
            foreach (MonoBehaviour script in components)
            {
                script.enabled = true;
            }
        }
    }


    /// <summary>
    /// Currently not in use.
    /// </summary>
    void Update()
    {

    }
}
