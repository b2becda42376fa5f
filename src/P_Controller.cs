using UnityEngine;

/// <summary>
/// Makes supports for rotation of each player.
/// </summary>
[RequireComponent(typeof(P_Stats))]
public class P_Controller : Photon.MonoBehaviour {
    /// <summary>
    /// Rotation on x axis.
    /// </summary>
    private float camx;
    /// <summary>
    /// Rotation on y axis.
    /// </summary>
    private float camy;
    /// <summary>
    /// Rotation on z axis.
    /// </summary>
    private float camz;
    /// <summary>
    /// Reference to the P_Stats object.
    /// </summary>
    private P_Stats stats;

    /// <summary>
    /// Material for copy process.
    /// </summary>
    [SerializeField]
    private Material mat;

    /// <summary>
    /// Gets stats and sets the material for the local player.
    /// </summary>
    void Start () {
        stats = gameObject.GetComponent<P_Stats>();
        // only higher the alpha, if this photonview is from local player
        if (photonView.isMine)
        {
            // fuel display shift, fake shader
            gameObject.GetComponent<Renderer>().material = mat;
        }
	}

    /// <summary>
    /// Currently not in use.
    /// </summary>
	void Update () {
	}

    /// <summary>
    /// Reads rotation keys.
    /// </summary>
    void FixedUpdate ()
    {
        Quaternion rotation = transform.localRotation;
        // Mouse input changes rotation directly each physics step, not through forces.
        camx = Input.GetAxis("Mouse X");
        camy = -Input.GetAxis("Mouse Y");
        // E takes priority over Q when both are held.
        if (Input.GetKey(KeyCode.E))
        {
            camz = -1;
        }
        else if (Input.GetKey(KeyCode.Q))
        {
            camz = 1;
        }
        else
        {
            camz = 0;
        }

        // The axis-weighted vector is used as Euler angles in degrees; each step adds at most
        // about one degree of roll.
        Quaternion turn = Quaternion.Euler(
                camy * transform.right.normalized +
                camx * transform.up.normalized +
                camz * transform.forward.normalized);
        // The delta is applied before the current rotation, so it works relative to world axes
        // built from local directions.
        transform.localRotation = turn * rotation;
    }
}
