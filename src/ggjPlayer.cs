using UnityEngine;

/// <summary>
/// Who a player is: id, name and team, set in the scene. Reports its touches of the ball.
/// </summary>
public class ggjPlayer : MonoBehaviour
{
    #region Member Variables

    [SerializeField]
    private int m_Id = 0;
    [SerializeField]
    private string m_PlayerName = string.Empty;
    [SerializeField]
    private Team m_Team = Team.Team1;

    #endregion

    #region MonoBehaviour

    private void OnCollisionEnter2D(Collision2D i_Collision)
    {
        ggjBall ball = i_Collision.gameObject.GetComponent<ggjBall>();
        if (ball != null)
        {
            ball.SetLastTouchedPlayer(m_Id);
        }
    }

    #endregion

    #region Public Methods

    public int id { get { return m_Id; } }
    public string playerName { get { return m_PlayerName; } }
    public Team team { get { return m_Team; } }
    public PlayerType playerType { get { return GetComponent<ggjPlayerController>().GetPlayerType(); } }

    #endregion
}

public enum Team
{
    Team1,
    Team2
}
