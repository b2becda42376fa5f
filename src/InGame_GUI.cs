using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Updates the InGameGUI UIs and the EndCount.
/// </summary>
public class InGame_GUI : Photon.MonoBehaviour
{
    /// <summary>
    /// Points of team A.
    /// </summary>
    public int m_iPointsA;
    /// <summary>
    /// Points of team B.
    /// </summary>
    public int m_iPointsB;
    /// <summary>
    /// Text in which Points of A shall be written.
    /// </summary>
    [SerializeField]
    private Text TextPointA;

    /// <summary>
    /// Text in which Points of B shall be written.
    /// </summary>
    [SerializeField]
    private Text TextPointB;
    /// <summary>
    /// Start time of the level until now.
    /// </summary>
    private float levelTime;
    /// <summary>
    /// Length of the complete Game in seconds.
    /// </summary>
    [SerializeField]
    int GameTime = 300;
    /// <summary>
    /// Texture of the fuel bar, made once.
    /// </summary>
    private Texture2D BoxTexture;


    /// <summary>
    /// Sets the initial point values of each text component
    /// </summary>
    void Start()
    {
        TextPointB.text = String.Format("{0:00}", m_iPointsB);
        TextPointA.text = String.Format("{0:00}", m_iPointsA);
    }

    /// <summary>
    /// Currently not in use.
    /// </summary>
    void OnJoinedRoom()
    {
    }


    /// <summary>
    /// Checks if the endgame is reached and loads the endgame then.
    /// </summary>
    void Update()
    {
        // The scene switch fires one second before GameTime, because levelTime only advances in
        // whole-second steps from the master's room property; with 300 it triggers once levelTime
        // reaches 299.
        if (levelTime >= GameTime - 1)
        {
            SceneManager.LoadScene("GameOverScene");
            Cursor.lockState = GameManager.wantedMode = CursorLockMode.None;
            Cursor.visible = true;
            // This object is carried into the game over scene so the final m_iPointsA and
            // m_iPointsB stay readable there.
            SceneManager.MoveGameObjectToScene(this.gameObject, SceneManager.GetSceneByName("GameOverScene"));
        }
    }

    /// <summary>
    /// Used for the fuel bar and time bar.
    /// </summary>
    void OnGUI()
    {
        GUIStyle timerStyle = GUI.skin.GetStyle("label");

        //fuel_bar scale
        // Obtain all players in the current scene
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Player");

        // Iterate through the players and draw the bar of the local one
        foreach (GameObject go in gameObjects)
        {
            if (go.GetPhotonView().isMine)
            {
                if (!BoxTexture)
                {
                    BoxTexture = new Texture2D(1, 1);
                    BoxTexture.SetPixel(0, 0, Color.yellow);
                    BoxTexture.Apply();
                }
                GUI.skin.box.normal.background = BoxTexture;
                P_Stats s = go.GetComponent<P_Stats>();
                float fullBarWidth = 300f;
                // The bar width scales linearly with fuel: 25 of 50 fuel gives 150 of the 300
                // pixels.
                float barWidth = fullBarWidth * (s.Fuel / s.MaxFuel);
                GUI.Box(new Rect(Screen.width - 350, 20, (int)barWidth, 15), GUIContent.none);
            }
        }

        timerStyle.fontSize = 25;

        // In the last five seconds the label pulses between 30 and 430 points, and in the last
        // minute between 30 and 50; Time.timeSinceLevelLoad is local, while the countdown text
        // uses the synced levelTime.
        if (Time.timeSinceLevelLoad > GameTime - 5)
        {
            timerStyle.fontSize = (int)(30f + 400 * (Mathf.Sin(Time.time) * Mathf.Sin(Time.time)));
        } else if (Time.timeSinceLevelLoad > GameTime - 60)
        {
            timerStyle.fontSize = (int)(30f + 20 * (Mathf.Sin(Time.time) * Mathf.Sin(Time.time)));
        }


        // Example: levelTime 75 with GameTime 300 leaves 225 seconds, shown as 03:45.
        int secondsLeft = (int)(GameTime - levelTime);
        int minutes = secondsLeft / 60;
        int seconds = secondsLeft % 60;
        GUI.Label(new Rect(10, 15, 1200, 1200), minutes.ToString("00") + ":" + seconds.ToString("00"), timerStyle);
    }


    /// <summary>
    /// Updates the points shown.
    /// </summary>
    public void UpdatePoints()
    {
        ExitGames.Client.Photon.Hashtable p = PhotonNetwork.room.customProperties;
        // Points are crossed over: A scores from B's deaths and B from A's deaths.
        m_iPointsA = (int)p["deathsB"];
        TextPointA.text = String.Format("{0:00}", m_iPointsA);
        m_iPointsB = (int)p["deathsA"];
        TextPointB.text = String.Format("{0:00}", m_iPointsB);

        // update levelTime
        levelTime = (float)p["time"];
    }
}
