/*
 * Runs a match as a three-state machine: before start, playing and ended. The Start button begins
 * play, which activates both teams and puts players and ball at their kickoff spots. While
 * playing, the clock counts down, a random speaker quote is broadcast at intervals, and Goal1 and
 * Goal2 events from the ball add to the scores. Each goal freezes the clock and input until its
 * effect finishes, then Reset sets up a new kickoff. When the clock reaches zero the result is
 * broadcast as EndGame, and Start, after a short delay, plays again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ggjGameManager : MonoBehaviour
{
    /// <summary>
    /// Kickoff spots, matched to team members by array index; a player with no matching entry is
    /// still reset but not moved.
    /// </summary>
    public Transform[] startingPointsTeam1;
    public Transform[] startingPointsTeam2;
    public Transform centerField;
    public ggjPlayerController[] team1;
    public ggjPlayerController[] team2;
    public ggjBall ball;
    public Effect team1GoalEffect;
    public Effect team2GoalEffect;
    public Effect startGameEffect;
    public Effect endGameEffect;

    /// <summary>
    /// Match length in seconds; Awake also derives the quote interval from it.
    /// </summary>
    public float matchDuration = 240f;
    private eStatus m_Status;
    private float m_SpeakerInterval = 0f;
    private float m_SpeakerIntervalTimer = 0f;
    /// <summary>
    /// Remaining match time in seconds, exposed through time and set to matchDuration by StartGame.
    /// </summary>
    private float m_Time = 0f;
    private float m_EndMatchTimer;
    private int m_Team1Score = 0;
    private int m_Team2Score = 0;
    /// <summary>
    /// True from a goal until its effect completes; while it is set, the clock and quote timer stop
    /// and further goals are ignored.
    /// </summary>
    private bool m_Cheering = false;

    /// <summary>
    /// Seconds after the match ends before Start can begin a new match.
    /// </summary>
    public float endMatchInputDelay = 1f;

    public float time { get { return m_Time; } }

    public int team1Score { get { return m_Team1Score; } }

    public int team2Score { get { return m_Team2Score; } }

    private void Awake()
    {
        // Players stay inactive until StartGame turns them on.
        for (int i = 0; i < team1.Length; ++i)
        {
            var player = team1[i];
            if (player != null)
            {
                player.gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < team2.Length; ++i)
        {
            var player = team2[i];
            if (player != null)
            {
                player.gameObject.SetActive(false);
            }
        }
        // With the default 240 s match, the interval is 120 s, so the first quote comes after 60 s
        // and the next at 180 s elapsed.
        m_SpeakerInterval = matchDuration / 2;
        m_SpeakerIntervalTimer = m_SpeakerInterval / 2.0f;
    }
    private void Start()
    {
        m_Status = eStatus.eBeforeStart;
        // Input stays off before the first kickoff; Reset turns it on.
        InternalSetTeam1InputEnable(false);
        InternalSetTeam2InputEnable(false);
    }

    private void OnEnable()
    {
        // Listeners are added on enable and removed on disable, so re-enabling does not register
        // the handlers twice.
        Messenger.AddListener<ggjGoalEventParams>("Goal1", OnGoal1);
        Messenger.AddListener<ggjGoalEventParams>("Goal2", OnGoal2);
    }
    
    private void OnDisable()
    {
        Messenger.RemoveListener<ggjGoalEventParams>("Goal1", OnGoal1);
        Messenger.RemoveListener<ggjGoalEventParams>("Goal2", OnGoal2);
    }
    private void Update()
    {
        // Manage status
        switch (m_Status)
        {
            case eStatus.eBeforeStart:
                {
                    if (Input.GetButtonDown("Start"))
                    {
                        StartGame();
                        // A first match broadcasts StartGame, while a later one broadcasts
                        // RestartGame.
                        Messenger.Broadcast("StartGame");
                    }
                }
                break;
            case eStatus.eGameStarted:
                {
                    // During a goal celebration the whole clock block is skipped, so the match
                    // cannot end mid-celebration.
                    if (!m_Cheering)
                    {
                        m_Time = Mathf.Max(m_Time - Time.deltaTime, 0.0f);
                        if (m_Time == 0.0f)
                        {
                            // Hide quote
                            Messenger.Broadcast("HideQuote");

                            // Disables players
                            InternalSetTeam1InputEnable(false);
                            InternalSetTeam2InputEnable(false);
                            // Set status
                            m_Status = eStatus.eGamedEnded;
                            // Show explosion on center of the field
                            EffectUtils.PlayEffect(endGameEffect, new Vector3(centerField.position.x, centerField.position.y, -1));
                            // Broadcast result
                            ggjEndGameEventParams endGameMatchParams = new ggjEndGameEventParams("GGJ ITALY", "GGJ DENMARK", m_Team1Score, m_Team2Score);
                            Messenger.Broadcast<ggjEndGameEventParams>("EndGame", endGameMatchParams);
                            // Starts the delay that must run out before Start works again.
                            m_EndMatchTimer = endMatchInputDelay;
                        }
                        else
                        {
                            m_SpeakerIntervalTimer = Mathf.Max(m_SpeakerIntervalTimer - Time.deltaTime, 0.0f);
                            if (m_SpeakerIntervalTimer == 0.0f)
                            {
                                // Show a quote
                                ggjSpeakerQuote quote = ggjSpeakerQuotesDatabaseManager.GetRandomQuoteMain();
                                // If the lookup returns null, nothing is shown, but the timer
                                // still restarts.
                                if (quote != null)
                                {
                                    ggjShowQuoteEventParams quoteParams = new ggjShowQuoteEventParams(quote);
                                    Messenger.Broadcast<ggjShowQuoteEventParams>("ShowQuote", quoteParams);
                                }
                                m_SpeakerIntervalTimer = m_SpeakerInterval;
                            }
                        }
                    }
                }
                break;
            case eStatus.eGamedEnded:
                {
                    m_EndMatchTimer = Mathf.Max(m_EndMatchTimer - Time.deltaTime, 0);
                    // The delay must have run out and Start must go down in this same frame.
                    if (m_EndMatchTimer == 0 && Input.GetButtonDown("Start"))
                    {
                        StartGame();
                        Messenger.Broadcast("RestartGame");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Public wrapper that lets other code trigger the private kickoff reset.
    /// </summary>
    public void EditorReset()
    {
        Reset();
    }

    /// <summary>
    /// Puts every player and the ball at kickoff, enables input, clears the celebration flag and
    /// plays the start effect; StartGame and each finished goal effect call it.
    /// </summary>
    private void Reset()
    {
        // Set initial state
        for (int i = 0; i < team1.Length; ++i)
        {
            var player = team1[i];
            if (player == null)
            {
                continue;
            }
            player.Reset();
            if (i < startingPointsTeam1.Length)
            {
                var startingPoint = startingPointsTeam1[i];
                if (startingPoint != null)
                {
                    player.transform.position = startingPoint.position;
                    player.transform.rotation = Quaternion.identity;
                    // Velocities are zeroed so bodies do not keep drifting after being placed on
                    // their start spot.
                    var rigidBody2D = player.GetComponent<Rigidbody2D>();
                    if (rigidBody2D != null)
                    {
                        rigidBody2D.velocity = Vector2.zero;
                        rigidBody2D.angularVelocity = 0.0f;
                    }
                }
            }
        }
        for (int i = 0; i < team2.Length; ++i)
        {
            var player = team2[i];
            if (player == null)
            {
                continue;
            }
            player.Reset();
            if (i < startingPointsTeam2.Length)
            {
                var startingPoint = startingPointsTeam2[i];
                if (startingPoint != null)
                {
                    player.transform.position = startingPoint.position;
                    player.transform.rotation = Quaternion.identity;
                    var rigidBody2D = player.GetComponent<Rigidbody2D>();
                    if (rigidBody2D != null)
                    {
                        rigidBody2D.velocity = Vector2.zero;
                        rigidBody2D.angularVelocity = 0.0f;
                    }
                }
            }
        }

        // The ball returns to the centre spot only when both the centre and the ball are assigned.
        if (centerField != null && ball != null)
        {
            ball.transform.position = centerField.position;
            ball.transform.rotation = Quaternion.identity;
            var rigidBody2D = ball.GetComponent<Rigidbody2D>();
            if (rigidBody2D != null)
            {
                rigidBody2D.velocity = Vector2.zero;
                rigidBody2D.angularVelocity = 0.0f;
            }
        }

        // Enable input
        InternalSetTeam1InputEnable(true);
        InternalSetTeam2InputEnable(true);
        // Clearing this lets the clock, quotes and goal handling resume.
        m_Cheering = false;

        // Show a bang on center of the field
        EffectUtils.PlayEffect(startGameEffect, new Vector3(centerField.position.x, centerField.position.y, -1));
    }

    /// <summary>
    /// Skips empty slots in the team array.
    /// </summary>
    private void InternalSetTeam1InputEnable(bool i_Enable)
    {
        for (int i = 0; i < team1.Length; ++i)
        {
            var player = team1[i];
            if (player != null)
            {
                player.SetInputEnable(i_Enable);
            }
        }
    }

    private void InternalSetTeam2InputEnable(bool i_Enable)
    {
        for (int i = 0; i < team2.Length; ++i)
        {
            var player = team2[i];
            if (player != null)
            {
                player.SetInputEnable(i_Enable);
            }
        }
    }

    /// <summary>
    /// Clock and scores are set before Reset runs, and players are activated before Reset places
    /// them.
    /// </summary>
    private void StartGame()
    {
        m_Status = eStatus.eGameStarted;
        m_Time = matchDuration;

        // Set score to 0
        m_Team1Score = 0;
        m_Team2Score = 0;

        // Enable players
        for (int i = 0; i < team1.Length; ++i)
        {
            var player = team1[i];
            if (player != null)
            {
                player.gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < team2.Length; ++i)
        {
            var player = team2[i];
            if (player != null)
            {
                player.gameObject.SetActive(true);
            }
        }
        
        Reset();
    }

    /// <summary>
    /// Ignores a goal while an earlier one is still being celebrated, or when no match is running.
    /// </summary>
    private void OnGoal1(ggjGoalEventParams i_GoalParams)
    {
        if (m_Cheering)
        {
            return;
        }
        if (m_Status != eStatus.eGameStarted)
        {
            return;
        }

        m_Cheering = true;
        InternalSetTeam1InputEnable(false);
        InternalSetTeam2InputEnable(false);
        // Team1Score is broadcast before the increment, so a listener reading team1Score during it
        // sees the score before this goal.
        Messenger.Broadcast<ggjGoalEventParams>("Team1Score", i_GoalParams);
        m_Team1Score++;
        // When the effect finishes, it calls OnGoalEffectCompleted, which sets up the next
        // kickoff.
        EffectUtils.PlayEffect(team1GoalEffect, new Vector3(centerField.position.x, centerField.position.y, -2), Quaternion.identity, OnGoalEffectCompleted);

    }

    /// <summary>
    /// Same flow as OnGoal1, for team 2.
    /// </summary>
    private void OnGoal2(ggjGoalEventParams i_GoalParams)
    {
        if (m_Cheering)
        {
            return;
        }
        if (m_Status != eStatus.eGameStarted)
        {
            return;
        }
        m_Cheering = true;
        InternalSetTeam1InputEnable(false);
        InternalSetTeam2InputEnable(false);
        Messenger.Broadcast<ggjGoalEventParams>("Team2Score", i_GoalParams);
        m_Team2Score++;
        EffectUtils.PlayEffect(team2GoalEffect, new Vector3(centerField.position.x, centerField.position.y, -2), Quaternion.identity, OnGoalEffectCompleted);
    }

    /// <summary>
    /// Resets only if the match is still running when the effect ends.
    /// </summary>
    void OnGoalEffectCompleted() 
    {
        if (m_Status == eStatus.eGameStarted)
        {
            Reset();
        }
    }

    private enum eStatus
    {
        eBeforeStart,
        eGameStarted,
        eGamedEnded
    }
}
