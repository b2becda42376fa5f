using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Updates the roomname
/// </summary>
public class RoomNameUpdater : MonoBehaviour
{
    /// <summary>
    /// Input field for the roomname where the player is able to enter a roomname
    /// </summary>
    [SerializeField]
    private InputField roomInput;
	
    // Use this for initialization
	void Start ()
    {
        // Replacing onEndEdit drops any listeners already set on the field.
        InputField.SubmitEvent change = new InputField.SubmitEvent();
        change.AddListener(SubmitName);
        roomInput.onEndEdit = change;
	}

    /// <summary>
    /// Checks for new inputs and updates the variable 'roomname' in GameManager
    /// </summary>
    /// <param name="newRoomName">Content in input field</param>
    private void SubmitName(string newRoomName)
    {
        // An empty submission falls back to the room name "Default".
        if (newRoomName == string.Empty)
        {
            newRoomName = "Default";
        }
        GameManager.RoomName = newRoomName;
        Debug.Log(newRoomName);
    }
}
