using UnityEngine;

public class Save_GameValues : MonoBehaviour {

    
    public static int PointsA;
    public static int PointsB;

    private InGame_GUI controllerScript;

    /// <summary>
    /// Kept across scene loads so the end screen can still read the scores.
    /// </summary>
    void Awake () {
        DontDestroyOnLoad(this);
	}

    void Start()
    {
        controllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<InGame_GUI>();
    }

    /// <summary>
    /// Copied every frame while this scene's controller lives, so the static fields hold the last
    /// scores that were seen and a kept copy from an earlier match writes no stale ones.
    /// </summary>
    void Update()
    {
        if (controllerScript)
        {
            PointsA = controllerScript.m_iPointsA;
            PointsB = controllerScript.m_iPointsB;
        }
    }

    public int GetPointsA()
    {
        return PointsA;
    }

    public int GetPointsB()
    {
        return PointsB;
    }
}
