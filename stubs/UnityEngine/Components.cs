// Stand-in for Unity (UnityEngine), the host that runs this game: the physics, rendering and UI
// components that the game's scripts call. Nothing is drawn; bodies move in UnityHost's frames.
namespace UnityEngine
{
    /// <summary>
    /// A body of mass 1 that UnityHost moves by its velocity every frame.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }

        public void AddForce(Vector2 i_Force)
        {
            velocity = velocity + i_Force * Time.deltaTime;
        }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        private readonly GameObject m_GameObject;

        internal Collision2D(GameObject i_Other)
        {
            m_GameObject = i_Other;
        }

        /// <summary>
        /// The other object of the contact.
        /// </summary>
        public GameObject gameObject { get { return m_GameObject; } }
    }

    public class MeshRenderer : Component
    {
    }

    public class Animator : Component
    {
        public float speed { get; set; } = 1f;

        /// <summary>
        /// The last trigger set, which here stands for the animation it plays.
        /// </summary>
        public string lastTrigger { get; private set; }

        public void SetTrigger(string i_Name)
        {
            lastTrigger = i_Name;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.black;
    }
}
