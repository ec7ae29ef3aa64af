using UnityEngine;

/// <summary>
/// Holds the scene's players, so that a player can be found by id.
/// </summary>
public class ggjPlayersManager : ggjMainBehaviour<ggjPlayersManager>
{
    #region Member Variables

    [SerializeField]
    private ggjPlayer[] m_Players = new ggjPlayer[0];

    #endregion

    #region Public Methods

    /// <summary>
    /// The player with that id from the manager in play, or null.
    /// </summary>
    public static ggjPlayer GetPlayerMain(int i_Id)
    {
        if (s_Main != null)
        {
            foreach (ggjPlayer player in s_Main.m_Players)
            {
                if (player != null && player.id == i_Id)
                {
                    return player;
                }
            }
        }
        return null;
    }

    #endregion
}
