/*
 * Shows who scored. It listens for the Team1Score and Team2Score broadcasts and looks up the last
 * and previous touchers through ggjPlayersManager to pick the player to credit. It then tints the
 * text in the scoring team's colour and writes SCORED! for that team's player or AUTOGOL! for the
 * other team's, and triggers the text animation. The two handlers differ only in the team they
 * score for.
 */
using UnityEngine;
using UnityEngine.UI;

public class ggjGoalTextController : MonoBehaviour
{
    #region Inspector Variables

    public Text text;

    #endregion

    #region Member Variables

    private Animator m_Animator = null;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        if (text != null)
        {
            // The animator is taken from the text object; without text there is none.
            m_Animator = text.GetComponent<Animator>();
        }
    }

    private void OnEnable()
    {
        Messenger.AddListener<ggjGoalEventParams>("Team1Score", OnGoal1);
        Messenger.AddListener<ggjGoalEventParams>("Team2Score", OnGoal2);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener<ggjGoalEventParams>("Team1Score", OnGoal1);
        Messenger.RemoveListener<ggjGoalEventParams>("Team2Score", OnGoal2);
    }
    #endregion


    #region Private Methods
    
    private void OnGoal1(ggjGoalEventParams i_GoalParams)
    {
        if (text != null)
        {
            int lastShooterId = i_GoalParams.lastShooterId;
            int prevShooterId = i_GoalParams.prevLastShooterId;

            var player1 = ggjPlayersManager.GetPlayerMain(lastShooterId);
            var player2 = ggjPlayersManager.GetPlayerMain(prevShooterId);
            // The colour is set before the credited player is known, so it changes even when no
            // text is written.
            text.color = ggjTeamColors.s_Team1;

            ggjPlayer scoredPlayer = player1;

            // A touch by the conceding side's goalkeeper does not take the credit: if team 2's
            // keeper (id 7) last deflected a shot from team 1's player 3, the goal goes to 3 and
            // reads SCORED!.
            if (player1.team != Team.Team1 && player1.playerType == PlayerType.Goalkeeper)
            {
                scoredPlayer = player2;
            }

            if (scoredPlayer != null)
            {
                // A credited player from the other team turns the message into an own goal.
                if (scoredPlayer.team == Team.Team1)
                {
                    text.text = scoredPlayer.playerName.ToUpper() + " SCORED!";
                }
                else
                {
                    text.text = scoredPlayer.playerName.ToUpper() + " AUTOGOL!";
                }

                // Play Animation
                if (m_Animator != null)
                {
                    m_Animator.SetTrigger("Anim");
                }
            }
        }
    }
    private void OnGoal2(ggjGoalEventParams i_GoalParams)
    {
        if (text != null)
        {
            int lastShooterId = i_GoalParams.lastShooterId;
            int prevShooterId = i_GoalParams.prevLastShooterId;

            var player1 = ggjPlayersManager.GetPlayerMain(lastShooterId);
            var player2 = ggjPlayersManager.GetPlayerMain(prevShooterId);
            text.color = ggjTeamColors.s_Team2;

            ggjPlayer scoredPlayer = player1;

            // Same keeper rule as OnGoal1, with the teams swapped.
            if (player1.team != Team.Team2 && player1.playerType == PlayerType.Goalkeeper)
            {
                scoredPlayer = player2;
            }

            if (scoredPlayer != null)
            {
                if (scoredPlayer.team == Team.Team2)
                {
                    text.text = scoredPlayer.playerName.ToUpper() + " SCORED!";
                }
                else
                {
                    text.text = scoredPlayer.playerName.ToUpper() + " AUTOGOL!";
                }

                // Play Animation
                if (m_Animator != null)
                {
                    m_Animator.SetTrigger("Anim");
                }
            }
        }
    }

    #endregion
}
