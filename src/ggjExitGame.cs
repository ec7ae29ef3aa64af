/*
 * Quits the application when the Quit input button goes down; Application.Quit has no effect
 * inside the Unity editor.
 */
using UnityEngine;

public class ggjExitGame : MonoBehaviour
{
    #region MonoBehaviour

    private void Update()
    {
        if (Input.GetButtonDown("Quit"))
        {
            Application.Quit();
        }
    }

    #endregion

}
