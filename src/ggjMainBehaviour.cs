using UnityEngine;

/// <summary>
/// A component that the scene holds one of, reached through s_Main while it is enabled.
/// </summary>
public abstract class ggjMainBehaviour<T> : MonoBehaviour where T : ggjMainBehaviour<T>
{
    #region Member Variables

    protected static T s_Main = null;

    #endregion

    #region MonoBehaviour

    private void OnEnable()
    {
        s_Main = (T)this;
    }

    private void OnDisable()
    {
        if (s_Main == this)
        {
            s_Main = null;
        }
    }

    #endregion
}
