/*
 * Drives the match ball. Each frame it spins the visual mesh to match the 2D rigidbody's velocity,
 * and it plays a hit effect on any collision. It also keeps a two-entry history of which players
 * touched it. When the ball enters a trigger tagged Goal1 or Goal2, it packs that history into a
 * ggjGoalEventParams and broadcasts it under the same name, which ggjGameManager listens for to
 * score.
 */
using UnityEngine;

public class ggjBall : MonoBehaviour
{
    #region Member Variables

    [SerializeField]
    private MeshRenderer m_Mesh;
    [SerializeField]
    private Effect hitBallEffect;
    private Rigidbody2D m_Rigidbody2D;
    /// <summary>
    /// Player id of the toucher before the last one; it stays -1 until two different players have
    /// touched the ball.
    /// </summary>
    private int m_PrevLastTouchedPlayerId = -1;
    private int m_LastTouchedPlayerId = -1;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        // The rigidbody is only looked up when a mesh is assigned, so without a mesh Update does
        // nothing.
        if (m_Mesh != null)
        {
            m_Rigidbody2D = GetComponentInChildren<Rigidbody2D>();
        }
    }

    private void Update()
    {
        if (m_Mesh != null && m_Rigidbody2D != null)
        {
            var circumference = 2f * Mathf.PI;
            var velocity = m_Rigidbody2D.velocity;
            // Turns linear speed into degrees per second by dividing by the mesh scale and by 2π,
            // then multiplying by 360: velocity.x = 2 with scale 1 gives -2 / 6.283 * 360 ≈
            // -114.6. Horizontal motion turns the mesh about its Y axis and vertical motion about
            // X.
            var angularVelocityX = ((-velocity.x / m_Mesh.transform.localScale.x) / circumference) * 360f;
            var angularVelocityY = ((velocity.y / m_Mesh.transform.localScale.y) / circumference) * 360f;
            var rotY = angularVelocityX * Time.deltaTime;
            var rotX = angularVelocityY * Time.deltaTime;
            m_Mesh.transform.Rotate(new Vector3(rotX, rotY, 0f));
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        EffectUtils.PlayEffect(hitBallEffect, new Vector3(0f, 0f, 0f));
    }

    private void OnTriggerEnter2D(Collider2D i_OtherCollider)
    {
        if (i_OtherCollider.CompareTag("Goal1"))
        {
            // The event carries the touch history as it stands at the moment the ball enters the
            // trigger.
            ggjGoalEventParams goalParams = new ggjGoalEventParams(m_LastTouchedPlayerId, m_PrevLastTouchedPlayerId);
            Messenger.Broadcast<ggjGoalEventParams>("Goal1", goalParams);
        }
        else if (i_OtherCollider.CompareTag("Goal2"))
        {
            ggjGoalEventParams goalParams = new ggjGoalEventParams(m_LastTouchedPlayerId, m_PrevLastTouchedPlayerId);
            Messenger.Broadcast<ggjGoalEventParams>("Goal2", goalParams);
        }
    }
    #endregion

    #region Public Methods

    public void SetLastTouchedPlayer(int i_PlayerId)
    {
        // History only shifts when a different player touches, so repeated touches keep the
        // earlier toucher: touches by 3, 3, 5 leave last = 5 and previous = 3.
        if (i_PlayerId != m_LastTouchedPlayerId)
        {
            m_PrevLastTouchedPlayerId = m_LastTouchedPlayerId;
            m_LastTouchedPlayerId = i_PlayerId;
        }
    }

    #endregion

}
