/*
 * Moves a footballer by applying forces to its Rigidbody2D from two input schemes. Joystick
 * direction is read in FixedUpdate and only pushes when a slow or fast button was pressed and that
 * push's cooldown has run out. Keyboard arrows, read in Update with their own cooldown, queue one
 * fixed direction that the next FixedUpdate applies at a medium force. Update latches presses into
 * flags and ticks the timers, FixedUpdate consumes and clears them, and Reset clears everything
 * between kickoffs.
 */
using UnityEngine;

public class ggjFootballerController : ggjPlayerController
{
    #region Member Variables

    [SerializeField]
    private float m_MinForce = 100.0f;
    [SerializeField]
    private float m_MaxForce = 500.0f;
    [SerializeField]
    private string m_ActionLeft = "P1_Left";
    [SerializeField]
    private string m_ActionRight = "P1_Right";
    [SerializeField]
    private string m_ActionUp = "P1_Up";
    [SerializeField]
    private string m_ActionDown = "P1_Down";
    [SerializeField]
    private string m_ActionSlow = "P1_Slow";
    [SerializeField]
    private string m_ActionFast = "P1_Fast";
    [SerializeField]
    private string m_ActionJoystickHorizontal = "P1_Joystick_Horizontal";
    [SerializeField]
    private string m_ActionJoystickVertical = "P1_Joystick_Vertical";
    [SerializeField]
    private string m_ActionJoystickFast = "P1_Joystick_Fast"; // Key pressed once for fast move
    [SerializeField]
    private string m_ActionJoystickSlow = "P1_Joystick_Slow"; // Key pressed once for slow move
    /// <summary>
    /// Seconds that must pass after a slow push before the next one; m_CooldownB does the same for
    /// fast pushes.
    /// </summary>
    [SerializeField]
    private float m_CooldownA = 0.5f;
    [SerializeField]
    private float m_CooldownB = 4.0f;
    [SerializeField]
    private float m_KeyboardCooldown = 1.0f;
    /// <summary>
    /// Remaining cooldowns in seconds, counted down in Update and clamped at zero; a push is
    /// allowed only when its timer is exactly zero.
    /// </summary>
    private float m_CooldownTimerA = 0.0f;
    private float m_CooldownTimerB = 0.0f;
    private float m_CooldownTimerKeyboard = 0.0f;
    /// <summary>
    /// Set in Update and cleared at the end of each FixedUpdate, so a press seen in a frame with no
    /// physics step survives until the next one.
    /// </summary>
    private bool m_MoveSlow = false;
    private bool m_MoveFast = false;
    /// <summary>
    /// Direction queued by the keyboard; any non-zero value means one push is pending.
    /// </summary>
    private Vector2 m_ForcedDirection = Vector2.zero;
    private Rigidbody2D m_Rigidbody;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        m_CooldownTimerA = Mathf.Max(m_CooldownTimerA - Time.deltaTime, 0.0f);
        m_CooldownTimerB = Mathf.Max(m_CooldownTimerB - Time.deltaTime, 0.0f);
        // Keyboard buttons count while held, joystick buttons only on the frame they go down.
        if (Input.GetButton(m_ActionSlow) || Input.GetButtonDown(m_ActionJoystickSlow))
        {
            m_MoveSlow = true;
        }
        if (Input.GetButton(m_ActionFast) || Input.GetButtonDown(m_ActionJoystickFast))
        {
            m_MoveFast = true;
        }
        // Keys are read here even while input is disabled; a direction stored then waits in
        // m_ForcedDirection until input is enabled again or Reset clears it.
        ManageKeyboard(Time.deltaTime);
    }

    private void FixedUpdate()
    {
        if (inputEnabled)
        {
            if (m_ForcedDirection.sqrMagnitude > Mathf.Epsilon)
            {
                // Keyboard pushes use the midpoint of the two forces: with the defaults, Lerp(100,
                // 500, 0.5) = 300.
                m_Rigidbody.AddForce(m_ForcedDirection * Mathf.Lerp(m_MinForce, m_MaxForce, 0.5f));
                m_ForcedDirection = Vector2.zero;
            }
            else
            {
                Vector2 direction = Vector2.zero;
                float horizontal = Input.GetAxis(m_ActionJoystickHorizontal);
                float vertical = Input.GetAxis(m_ActionJoystickVertical);
                direction += new Vector2(horizontal, vertical);
                // Normalizing gives any tilt full length, so a small deflection of (0.2, 0) pushes
                // as hard as (1, 0); the strength comes only from the chosen force.
                direction.Normalize();
                float force = 0.0f;
                if (direction.sqrMagnitude > Mathf.Epsilon)
                {
                    // Slow wins when both are pressed and ready. If the slow cooldown is still
                    // running, a fast press can still fire. With neither ready, force stays 0 and
                    // AddForce adds nothing.
                    if (m_MoveSlow && m_CooldownTimerA == 0.0f)
                    {
                        force = m_MinForce;
                        m_CooldownTimerA = m_CooldownA;
                    }
                    else if (m_MoveFast && m_CooldownTimerB == 0.0f)
                    {
                        force = m_MaxForce;
                        m_CooldownTimerB = m_CooldownB;
                    }
                    m_Rigidbody.AddForce(direction * force);
                }
            }
        }
        // Cleared even when input is disabled, so presses made while disabled are dropped.
        m_MoveSlow = false;
        m_MoveFast = false;
    }
    #endregion

    #region ggjPlayerController inherited

    public override PlayerType GetPlayerType()
    {
        return PlayerType.Footballer;
    }

    public override void Reset()
    {
        // After the base reset, it drops all timers and pending input, so the new kickoff starts
        // with both pushes available.
        base.Reset();
        m_CooldownTimerA = 0.0f;
        m_CooldownTimerB = 0.0f;
        m_CooldownTimerKeyboard = 0.0f;
        m_ForcedDirection = Vector2.zero;
        m_MoveSlow = false;
        m_MoveFast = false;
    }
    #endregion

    #region Private Methods

    private void ManageKeyboard(float i_DeltaTime)
    {
        m_CooldownTimerKeyboard = Mathf.Max(m_CooldownTimerKeyboard - i_DeltaTime, 0.0f);
        if (m_CooldownTimerKeyboard == 0.0f)
        {
            bool pressed = false;
            // The checks run in order and later ones overwrite earlier ones: pressing left and up
            // in the same frame queues up, and down beats all others.
            if (Input.GetButtonDown(m_ActionLeft))
            {
                m_ForcedDirection = Vector2.left;
                pressed = true;
            }
            if (Input.GetButtonDown(m_ActionRight))
            {
                m_ForcedDirection = Vector2.right;
                pressed = true;
            }
            if (Input.GetButtonDown(m_ActionUp))
            {
                m_ForcedDirection = Vector2.up;
                pressed = true;
            }
            if (Input.GetButtonDown(m_ActionDown))
            {
                m_ForcedDirection = Vector2.down;
                pressed = true;
            }
            if (pressed)
            {
                // The cooldown only starts when a key was actually accepted.
                m_CooldownTimerKeyboard = m_KeyboardCooldown;
            }
        }
    }
    #endregion
}
