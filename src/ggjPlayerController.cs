using UnityEngine;

/// <summary>
/// Base of the footballer and goalkeeper controllers: the game manager turns their input on and off
/// and resets them at every kickoff.
/// </summary>
public abstract class ggjPlayerController : MonoBehaviour
{
    #region Member Variables

    private bool m_InputEnabled = true;

    #endregion

    #region Public Methods

    public bool inputEnabled { get { return m_InputEnabled; } }

    public void SetInputEnable(bool i_Enable)
    {
        m_InputEnabled = i_Enable;
    }

    public abstract PlayerType GetPlayerType();

    /// <summary>
    /// Called by the game manager at every kickoff; controllers clear their own state on top.
    /// </summary>
    public virtual void Reset()
    {
    }

    #endregion
}

public enum PlayerType
{
    Footballer,
    Goalkeeper
}
