// Replacement of the outside EffectUtils helper that the game's scripts call, written here from
// its callers.
using System;
using UnityEngine;

public static class EffectUtils
{
    #region Public Methods

    public static void PlayEffect(Effect i_Effect, Vector3 i_Position)
    {
        PlayEffect(i_Effect, i_Position, Quaternion.identity, null);
    }

    /// <summary>
    /// Shows the effect at the given place; i_OnCompleted is called once it has played, or at once
    /// when there is no effect.
    /// </summary>
    public static void PlayEffect(Effect i_Effect, Vector3 i_Position, Quaternion i_Rotation, Action i_OnCompleted)
    {
        if (i_Effect != null)
        {
            i_Effect.Play(i_Position, i_Rotation, i_OnCompleted);
        }
        else if (i_OnCompleted != null)
        {
            i_OnCompleted();
        }
    }

    #endregion
}
