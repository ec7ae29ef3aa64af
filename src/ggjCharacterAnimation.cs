/*
 * Gives each animated character a random Animator playback speed between 0.5 and 2 on Awake, so
 * copies of one animation do not move in step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Animator))]
public class ggjCharacterAnimation : MonoBehaviour
{
    #region MonoBehaviour

    private Animator m_Animator;
    private void Awake()
    {
        m_Animator = GetComponent<Animator>();
        m_Animator.speed = Random.Range(0.5f, 2.0f);
    }

    #endregion

}
