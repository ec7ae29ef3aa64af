// The host's part for this game, which Unity plays in the real one: it starts the game, builds
// the match scene in code from the game's own classes and plays it from typed commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The match scene as Unity would load it: a footballer and a goalkeeper a team, the ball, the
/// goals, the players, the quotes, the goal text and the effects.
/// </summary>
public class ggjMatchScene
{
    #region Member Variables

    /// <summary>
    /// Every effect made by MakeEffect gets this as its m_Duration. Effect.Update counts that down
    /// by Time.deltaTime, and once it reaches zero it hides the effect and calls the completion
    /// callback, so an effect stays up for one second of host frames.
    /// </summary>
    public const float k_EffectDuration = 1f;
    /// <summary>
    /// Each name yields both a field and an input of the team 2 footballer: "Joystick_Horizontal"
    /// sets field m_ActionJoystickHorizontal to input "P2_Joystick_Horizontal".
    /// </summary>
    private static readonly string[] s_FootballerActions = { "Left", "Right", "Up", "Down", "Slow", "Fast", "Joystick_Horizontal", "Joystick_Vertical", "Joystick_Fast", "Joystick_Slow" };
    private readonly ggjGameManager m_GameManager;
    private readonly ggjBall m_Ball;
    private readonly ggjPlayer[] m_Players;
    /// <summary>
    /// Execute's enter command searches these by tag, so the tags set in MakeGoal are the only
    /// names that command accepts.
    /// </summary>
    private readonly Collider2D[] m_Goals;
    private readonly Text m_GoalText;
    private readonly ggjSpeakerQuotesDatabaseManager m_QuotesDatabase;

    #endregion

    #region Constructor

    public ggjMatchScene()
    {
        m_GameManager = new GameObject("GameManager").AddComponent<ggjGameManager>();
        m_GameManager.team1GoalEffect = MakeEffect("Team1GoalEffect");
        m_GameManager.team2GoalEffect = MakeEffect("Team2GoalEffect");
        m_GameManager.startGameEffect = MakeEffect("StartGameEffect");
        m_GameManager.endGameEffect = MakeEffect("EndGameEffect");

        // Ids 1 to 4 are what ggjPlayersManager.GetPlayerMain searches, and the shooter ids
        // printed by Program resolve against them. Index 2 must stay the team 2 footballer,
        // because the loop below rebinds that entry.
        m_Players = new ggjPlayer[]
        {
            MakePlayer<ggjFootballerController>(1, "Marco", Team.Team1),
            MakePlayer<ggjGoalKeeperController>(2, "Paolo", Team.Team1),
            MakePlayer<ggjFootballerController>(3, "Lars", Team.Team2),
            MakePlayer<ggjGoalKeeperController>(4, "Nils", Team.Team2)
        };
        foreach (string action in s_FootballerActions)
        {
            // Only this footballer's action fields are overwritten, so team 1's footballer keeps
            // the names its fields already hold and the two read different inputs.
            UnityHost.SetSerializedField(m_Players[2].GetComponent<ggjFootballerController>(), "m_Action" + action.Replace("_", ""), "P2_" + action);
        }
        m_GameManager.team1 = new ggjPlayerController[] { m_Players[0].GetComponent<ggjPlayerController>(), m_Players[1].GetComponent<ggjPlayerController>() };
        m_GameManager.team2 = new ggjPlayerController[] { m_Players[2].GetComponent<ggjPlayerController>(), m_Players[3].GetComponent<ggjPlayerController>() };
        // All points lie on y = 0. In each pair the second point is nearer that team's own goal:
        // -4.5 beside the goal at -5, and 4.5 beside the one at 5.
        m_GameManager.startingPointsTeam1 = new Transform[] { MakePoint(-2f), MakePoint(-4.5f) };
        m_GameManager.startingPointsTeam2 = new Transform[] { MakePoint(2f), MakePoint(4.5f) };
        m_GameManager.centerField = MakePoint(0f);

        GameObject ballObject = new GameObject("Ball");
        ballObject.AddComponent<Rigidbody2D>();
        m_Ball = ballObject.AddComponent<ggjBall>();
        UnityHost.SetSerializedField(m_Ball, "m_Mesh", new GameObject("BallMesh").AddComponent<MeshRenderer>());
        UnityHost.SetSerializedField(m_Ball, "hitBallEffect", MakeEffect("HitBallEffect"));
        m_GameManager.ball = m_Ball;
        // Team 1 attacks the goal on the right, team 2 the one on the left.
        m_Goals = new Collider2D[] { MakeGoal("Goal1", 5f), MakeGoal("Goal2", -5f) };

        // No field keeps this manager. GetPlayerMain reaches it through its static s_Main while it
        // is enabled, and it is given m_Players as its list.
        UnityHost.SetSerializedField(new GameObject("PlayersManager").AddComponent<ggjPlayersManager>(), "m_Players", m_Players);
        m_QuotesDatabase = new GameObject("SpeakerQuotesDatabase").AddComponent<ggjSpeakerQuotesDatabaseManager>();
        // With three quotes, GetRandomQuoteMain draws Random.Range(0, 3), which is an index from 0
        // to 2.
        UnityHost.SetSerializedField(m_QuotesDatabase, "m_Quotes", new ggjSpeakerQuote[]
        {
            new ggjSpeakerQuote("What a pass!"),
            new ggjSpeakerQuote("The keepers are holding on, together."),
            new ggjSpeakerQuote("Nobody here has slept since Friday.")
        });

        GameObject goalTextObject = new GameObject("GoalText");
        m_GoalText = goalTextObject.AddComponent<Text>();
        goalTextObject.AddComponent<Animator>();
        new GameObject("GoalTextController").AddComponent<ggjGoalTextController>().text = m_GoalText;
        new GameObject("ExitGame").AddComponent<ggjExitGame>();
    }

    #endregion

    #region Public Methods

    public ggjGameManager gameManager { get { return m_GameManager; } }
    public ggjBall ball { get { return m_Ball; } }
    public ggjPlayer[] players { get { return m_Players; } }
    public Text goalText { get { return m_GoalText; } }
    public ggjSpeakerQuotesDatabaseManager quotesDatabase { get { return m_QuotesDatabase; } }

    /// <summary>
    /// Runs one typed command: press, release, axis, wait, touch, enter or show.
    /// </summary>
    public void Execute(string i_Command, TextWriter i_Output)
    {
        // A null separator array splits on any whitespace and empty entries are dropped. So "
        // press   Fire " gives ["press", "Fire"], and a blank line gives no words, which matches
        // the empty case.
        string[] words = i_Command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : null;
        float value;
        // A case whose when clause fails falls to default: "press" alone, "axis X" without a value
        // or "wait abc" all print unknown command.
        switch (words.Length > 0 ? words[0] : string.Empty)
        {
            case "":
                break;
            case "press" when argument != null:
                Input.PressButton(argument);
                break;
            case "release" when argument != null:
                Input.ReleaseButton(argument);
                break;
            // The value must parse with the invariant culture and NumberStyles.Float, which allows
            // no group separator. So "0.5" and "-1e-1" are read, but "0,5" is an unknown command.
            case "axis" when words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value):
                Input.SetAxis(argument, value);
                break;
            // float.TryParse returns false on a null argument, so a bare wait is an unknown
            // command.
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out value):
                UnityHost.Run(value);
                break;
            case "touch" when argument != null:
                // Names are matched case-insensitively against playerName and the first match
                // wins, so "touch lars" finds Lars.
                ggjPlayer player = Array.Find(m_Players, candidate => candidate.playerName.Equals(argument, StringComparison.OrdinalIgnoreCase));
                if (player == null)
                {
                    i_Output.WriteLine("unknown player: " + argument);
                }
                else
                {
                    // ggjPlayer.OnCollisionEnter2D, when called with the ball as the other object,
                    // records this player's id on the ball through SetLastTouchedPlayer.
                    UnityHost.Collide(player.gameObject, m_Ball.gameObject);
                }
                break;
            case "enter" when argument != null:
                // Tags compare exactly, so only "Goal1" and "Goal2" are found; "goal1" prints
                // unknown goal.
                Collider2D goal = Array.Find(m_Goals, candidate => candidate.CompareTag(argument));
                if (goal == null)
                {
                    i_Output.WriteLine("unknown goal: " + argument);
                }
                else
                {
                    UnityHost.EnterTrigger(m_Ball.gameObject, goal);
                }
                break;
            case "show":
                // The clock is shown with one decimal and the scores under fixed team names, all
                // formatted with the invariant culture.
                i_Output.WriteLine(string.Format(CultureInfo.InvariantCulture, "clock {0:0.0}, GGJ ITALY {1} - {2} GGJ DENMARK, goal text \"{3}\"", m_GameManager.time, m_GameManager.team1Score, m_GameManager.team2Score, m_GoalText.text));
                foreach (ggjPlayer shown in m_Players)
                {
                    i_Output.WriteLine(Where(shown.playerName + (shown.gameObject.activeSelf ? string.Empty : " (hidden)"), shown.transform));
                }
                i_Output.WriteLine(Where("Ball", m_Ball.transform));
                break;
            default:
                i_Output.WriteLine("unknown command: " + i_Command.Trim());
                break;
        }
    }

    #endregion

    #region Private Methods

    private static Effect MakeEffect(string i_Name)
    {
        Effect effect = new GameObject(i_Name).AddComponent<Effect>();
        UnityHost.SetSerializedField(effect, "m_Duration", k_EffectDuration);
        return effect;
    }

    /// <summary>
    /// T fixes the controller, and with it what ggjPlayer.playerType reports, since that property
    /// asks the object's ggjPlayerController. The object name and m_PlayerName are the same string.
    /// </summary>
    private static ggjPlayer MakePlayer<T>(int i_Id, string i_Name, Team i_Team) where T : ggjPlayerController
    {
        GameObject playerObject = new GameObject(i_Name);
        playerObject.AddComponent<Rigidbody2D>();
        playerObject.AddComponent<T>();
        playerObject.AddComponent<ggjCharacterAnimation>();
        ggjPlayer player = playerObject.AddComponent<ggjPlayer>();
        UnityHost.SetSerializedField(player, "m_Id", i_Id);
        UnityHost.SetSerializedField(player, "m_PlayerName", i_Name);
        UnityHost.SetSerializedField(player, "m_Team", i_Team);
        return player;
    }

    private static Transform MakePoint(float i_X)
    {
        Transform point = new GameObject("Point").transform;
        point.position = new Vector3(i_X, 0f, 0f);
        return point;
    }

    private static Collider2D MakeGoal(string i_Tag, float i_X)
    {
        // Only the tag, which equals the object's name, and the position tell the two goals apart.
        Collider2D goal = new GameObject(i_Tag).AddComponent<Collider2D>();
        goal.gameObject.tag = i_Tag;
        goal.transform.position = new Vector3(i_X, 0f, 0f);
        return goal;
    }

    private static string Where(string i_Name, Transform i_Transform)
    {
        // Positions are printed with two decimals in the invariant culture: a position of (1.234,
        // -0.5) prints "  Ball at (1.23, -0.50)".
        return string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0.00}, {2:0.00})", i_Name, i_Transform.position.x, i_Transform.position.y);
    }

    #endregion
}

/// <summary>
/// Starts the game as Unity would, then reads commands, one a line, until the input ends or the
/// game quits, printing each broadcast as it happens.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader i_Input, TextWriter i_Output)
    {
        new GameObject("Bootstrapper").AddComponent<ggjBootstrapper>();
        // Any scene the bootstrapper loads during this frame ends the scene in play before the
        // match objects below exist, so those objects are not dropped with it.
        UnityHost.Frame(UnityHost.k_FrameTime);
        i_Output.WriteLine("Loaded scene " + SceneManager.loadedSceneName + "; the match scene follows.");
        ggjMatchScene scene = new ggjMatchScene();
        // Listeners are added only now, so nothing broadcast during the first frame or while the
        // scene is built gets printed. Messenger is static, so a second Run would print each event
        // twice.
        Listen(i_Output);
        string command;
        // quitRequested is checked before each read, so once a command makes the game quit no
        // further line is consumed.
        while (!Application.quitRequested && (command = i_Input.ReadLine()) != null)
        {
            scene.Execute(command, i_Output);
        }
        if (Application.quitRequested)
        {
            i_Output.WriteLine("Quit");
        }
    }

    private static void Listen(TextWriter i_Output)
    {
        foreach (string eventName in new[] { "StartGame", "RestartGame", "HideQuote" })
        {
            Messenger.AddListener(eventName, () => i_Output.WriteLine(eventName));
        }
        // These events carry ggjGoalEventParams. Messenger.Broadcast casts the stored delegate to
        // Action<T>, so a broadcast of the same name with another argument type reaches none of
        // these handlers and prints nothing.
        foreach (string eventName in new[] { "Goal1", "Goal2", "Team1Score", "Team2Score" })
        {
            Messenger.AddListener<ggjGoalEventParams>(eventName, goal => i_Output.WriteLine("{0}: last shooter {1}, previous shooter {2}", eventName, Shooter(goal.lastShooterId), Shooter(goal.prevLastShooterId)));
        }
        Messenger.AddListener<ggjShowQuoteEventParams>("ShowQuote", quote => i_Output.WriteLine("ShowQuote: " + quote.quote.text));
        Messenger.AddListener<ggjEndGameEventParams>("EndGame", result => i_Output.WriteLine("EndGame: {0} {1} - {2} {3}, {4}", result.team1Name, result.team1Score, result.team2Score, result.team2Name, result.gameResult));
    }

    private static string Shooter(int i_Id)
    {
        // An id with no player, or no enabled players manager, prints as nobody; id 3 prints Lars.
        ggjPlayer player = ggjPlayersManager.GetPlayerMain(i_Id);
        return player != null ? player.playerName : "nobody";
    }
}
