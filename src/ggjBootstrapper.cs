/*
 * Sets a 60 fps frame-rate target and hides the cursor, then loads the Intro scene from Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ggjBootstrapper : MonoBehaviour
{
    #region MonoBehaviour

    private void Awake()
    {
        Application.targetFrameRate = 60;
        Cursor.visible = false;
    }
    private void Start()
    {
        SceneManager.LoadScene("Intro");
    }
    #endregion


}
