/*
 * Button handlers that quit the application, load the game scene, or return to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Exit_Game : MonoBehaviour
{
    public void ClickExit()
    {
        Application.Quit();
    }
    
    public void ClickJoin()
    {
        // Sets wantedMode too, since Cursorlock reapplies it every frame.
        Cursor.lockState = GameManager.wantedMode = CursorLockMode.Locked;
        Cursor.visible = false;

        SceneManager.LoadScene("Alnevan_scene");

    }

    public void ClickMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
