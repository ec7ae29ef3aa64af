// Replacement of the outside Effect helper that the game's scripts call, written here from its
// callers: an effect shown for its duration.
using System;
using UnityEngine;

/// <summary>
/// An effect of the scene: shown when played and hidden again once its duration has run out over
/// the host's frames, when it calls back that it has completed.
/// </summary>
public class Effect : MonoBehaviour
{
    #region Member Variables

    [SerializeField]
    private float m_Duration = 1.0f;
    private float m_Timer = 0.0f;
    private Action m_OnCompleted = null;

    #endregion

    #region MonoBehaviour

    private void Update()
    {
        m_Timer -= Time.deltaTime;
        if (m_Timer <= 0.0f)
        {
            gameObject.SetActive(false);
            Action onCompleted = m_OnCompleted;
            m_OnCompleted = null;
            if (onCompleted != null)
            {
                onCompleted();
            }
        }
    }

    #endregion

    #region Public Methods

    public void Play(Vector3 i_Position, Quaternion i_Rotation, Action i_OnCompleted)
    {
        transform.position = i_Position;
        transform.rotation = i_Rotation;
        m_Timer = m_Duration;
        m_OnCompleted = i_OnCompleted;
        gameObject.SetActive(true);
    }

    #endregion
}
