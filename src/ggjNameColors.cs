/*
 * Two shared, assignable colours for team 1 and team 2, white and black by default.
 */
using UnityEngine;

public static class ggjNameColors
{
    #region Member Variables

    public static Color s_Team1 = Color.white;
    public static Color s_Team2 = Color.black;

    #endregion


}
