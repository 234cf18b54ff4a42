/*
 * On load, turns off vsync, caps the frame rate at 60, and hides and locks the cursor.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
}
