/*
 * Moves a goalkeeper up and down by setting its transform directly, but only when the P1 and P2
 * goalkeeper axes both push the same way; mixed or centred input leaves it still. It moves at
 * movementSpeed units per second, bounded by yDownGoal and yUpGoal.
 */
using UnityEngine;

public class ggjGoalKeeperController : ggjPlayerController
{
    #region Member Variables

    [SerializeField]
    private string m_ActionJoystickVerticalP1 = "P1_Joystick_GoalKeeper";
    [SerializeField]
    private string m_ActionJoystickVerticalP2 = "P2_Joystick_GoalKeeper";
    [SerializeField]
    private float movementSpeed = 0.5f;
    [SerializeField]
    private float yUpGoal = 1f;
    [SerializeField]
    private float yDownGoal = -1f;

    #endregion

    #region MonoBehaviour

    private void Update()
    {
        if(!inputEnabled)
        {
            return;
        }

        float verticalP1 = Input.GetAxis(m_ActionJoystickVerticalP1);
        float verticalP2 = Input.GetAxis(m_ActionJoystickVerticalP2);
        // A positive value on both axes moves the keeper down, and a negative one moves it up.
        if (verticalP1 > 0 && verticalP2 > 0)
        {
            // The bound is checked before the step, so the keeper can pass it by up to one frame's
            // movement: 0.5 units/s at 60 fps is about 0.0083 units.
            if (transform.position.y > yDownGoal)
            {
                // Assigning a Vector2 sets the position's z to 0.
                transform.position = new Vector2(transform.position.x, transform.position.y - movementSpeed * Time.deltaTime);
            }
        }
        else if (verticalP1 < 0 && verticalP2 < 0)
        {
            if (transform.position.y < yUpGoal)
            {
                transform.position = new Vector2(transform.position.x, transform.position.y + movementSpeed * Time.deltaTime);
            }
        }
    }
    #endregion

    #region ggjPlayerController inherited

    public override PlayerType GetPlayerType()
    {
        return PlayerType.Goalkeeper;
    }
    #endregion
}
