/*
 * Holds the shared room name and the cursor mode that Cursorlock enforces. Pressing Escape unlocks
 * the cursor, leaves the Photon room and lobby, disconnects, and loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public static string RoomName = "Default";

    public static CursorLockMode wantedMode;

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            Cursor.lockState = wantedMode = CursorLockMode.None;
            Cursor.visible = true;
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.LeaveLobby();
            PhotonNetwork.Disconnect();
            SceneManager.LoadScene("MainMenu");
		}
	}
}
