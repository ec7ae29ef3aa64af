/// <summary>
/// Holds the ids of the last and previous players to touch the ball when it entered a goal; ggjBall
/// builds it and the Goal and TeamScore broadcasts pass it on, with -1 meaning no such player.
/// </summary>
public class ggjGoalEventParams
{
    #region Member Variables

    private int m_LastShooterId = -1;
    private int m_PrevLastShooterId = -1;

    #endregion

    #region Constructor

    public ggjGoalEventParams(int i_LastShooterId, int i_PrevLastShooterId)
    {
        m_LastShooterId = i_LastShooterId;
        m_PrevLastShooterId = i_PrevLastShooterId;
    }

    #endregion

    #region Public Methods

    public int lastShooterId { get { return m_LastShooterId; } }
    public int prevLastShooterId { get { return m_PrevLastShooterId; } }

    #endregion
}
