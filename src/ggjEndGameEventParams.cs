/// <summary>
/// Immutable record of a finished match, built by ggjGameManager with both team names and scores
/// and broadcast as EndGame; the result is worked out once, from team 1's side.
/// </summary>
public class ggjEndGameEventParams
{
    #region Member Variables

    private int m_Team1Score = 0;
    private int m_Team2Score = 0;
    private string m_Team1Name = string.Empty;
    private string m_Team2Name = string.Empty;
    private GameResult m_GameResult = GameResult.Draw;

    #endregion

    #region Constructor

    public ggjEndGameEventParams(string i_Team1Name, string i_Team2Name, int i_Team1Score, int i_Team2Score)
    {
        m_Team1Name = i_Team1Name;
        m_Team2Name = i_Team2Name;
        m_Team1Score = i_Team1Score;
        m_Team2Score = i_Team2Score;
        // Equal scores give Draw, otherwise team 1 wins or loses: 3 to 1 gives Winner, 1 to 3
        // gives Loser, 2 to 2 gives Draw.
        m_GameResult = m_Team1Score == m_Team2Score ? GameResult.Draw : m_Team1Score > m_Team2Score ? GameResult.Winner : GameResult.Loser;
    }
    #endregion

    #region Public Methods
    public string team1Name { get { return m_Team1Name; } }
    public string team2Name { get { return m_Team2Name; } }
    public int team1Score{ get { return m_Team1Score; } }
    public int team2Score { get { return m_Team2Score; } }
    public GameResult gameResult { get { return m_GameResult; } }

    #endregion
}

/// <summary>
/// Outcome of the match as seen from team 1.
/// </summary>
public enum GameResult
{
    Winner,
    Loser,
    Draw
}
