using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Controls everything neccessary for the main menu
/// </summary>
public class MainMenuGui : MonoBehaviour
{
    /// <summary>
    /// Input field for the roomname where the player is able to enter a roomname.
    /// </summary>
    public InputField mainInputField;

    // Use this for initialization
    void Start()
    {
        // Each keystroke copies the field text into GameManager.RoomName, so the name is current
        // when Join is pressed.
        mainInputField.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
    }

    /// <summary>
    /// Stops the playmode by pressing the exit button
    /// </summary>
    public void ClickExit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Loads the game scene when pressing the join button
    /// </summary>
    public void ClickJoin()
    {
        // Scene is loaded by name; renaming the scene file breaks joining.
        SceneManager.LoadScene("Resized_Scene_Sample_03_05_16");
    }

    /// <summary>
    /// Updates the variable 'roomname' in GameManager if there is a new input in the input field
    /// </summary>
    public void ValueChangeCheck()
    {
        // The text is copied unchanged, so an empty field yields an empty room name.
        GameManager.RoomName = mainInputField.text;
    }
}
