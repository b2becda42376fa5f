/*
 * Each frame it reapplies GameManager.wantedMode as the cursor lock state, so setting that static
 * field is enough to change it.
 */
using UnityEngine;

public class Cursorlock : MonoBehaviour {

	private void Update()
	{
        if (Cursor.lockState != GameManager.wantedMode)
        {
            Cursor.lockState = GameManager.wantedMode;
        }
    }

    void SetCursorState()
    {
        Cursor.lockState = GameManager.wantedMode;

        Cursor.visible = (CursorLockMode.Locked != GameManager.wantedMode);
    }
}
