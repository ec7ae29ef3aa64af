/*
 * Shared, assignable team colours, blue for team 1 and red for team 2; ggjGoalTextController tints
 * goal text with them.
 */
using UnityEngine;

public static class ggjTeamColors
{
    #region Member Variables

    public static Color s_Team1 = Color.blue;
    public static Color s_Team2 = Color.red;

    #endregion


}
