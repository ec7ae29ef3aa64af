// Stand-in for Unity (UnityEngine), the host that runs this game: the part that Unity's player loop
// and scene loader play, so that the game's scripts run here as they do in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames over the objects of the scene in play, feeds contacts and sets serialized fields.
    /// </summary>
    public static class UnityHost
    {
        #region Member Variables

        public const float k_FrameTime = 1f / 60f;
        private const BindingFlags k_Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static List<GameObject> s_Objects = new List<GameObject>();

        #endregion

        #region Public Methods

        /// <summary>
        /// One frame, in the player loop's order: Awake and OnEnable for active objects not yet
        /// enabled, Start once, FixedUpdate, the bodies' moves, then Update.
        /// </summary>
        public static void Frame(float i_DeltaTime)
        {
            Time.deltaTime = i_DeltaTime;
            Input.NextFrame();
            GameObject[] objects = s_Objects.ToArray();
            foreach (GameObject gameObject in objects)
            {
                if (gameObject.activeSelf)
                {
                    Enable(gameObject);
                }
            }
            ForEachBehaviour(objects, behaviour => behaviour.m_Enabled && !behaviour.m_Started, behaviour =>
            {
                behaviour.m_Started = true;
                Call(behaviour, "Start", null);
            });
            ForEachBehaviour(objects, behaviour => behaviour.m_Started, behaviour => Call(behaviour, "FixedUpdate", null));
            foreach (GameObject gameObject in objects)
            {
                Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
                if (gameObject.activeSelf && body != null)
                {
                    Vector3 position = body.transform.position;
                    body.transform.position = new Vector3(position.x + body.velocity.x * i_DeltaTime, position.y + body.velocity.y * i_DeltaTime, position.z);
                }
            }
            ForEachBehaviour(objects, behaviour => behaviour.m_Started, behaviour => Call(behaviour, "Update", null));
        }

        /// <summary>
        /// Frames of k_FrameTime for the given seconds.
        /// </summary>
        public static void Run(float i_Seconds)
        {
            for (int frame = (int)Math.Round(i_Seconds / k_FrameTime); frame > 0; --frame)
            {
                Frame(k_FrameTime);
            }
        }

        /// <summary>
        /// The two objects touch: each is sent OnCollisionEnter2D with the other.
        /// </summary>
        public static void Collide(GameObject i_A, GameObject i_B)
        {
            i_A.SendMessage("OnCollisionEnter2D", new Collision2D(i_B));
            i_B.SendMessage("OnCollisionEnter2D", new Collision2D(i_A));
        }

        /// <summary>
        /// The object enters the trigger: it is sent OnTriggerEnter2D with that collider.
        /// </summary>
        public static void EnterTrigger(GameObject i_Object, Collider2D i_Trigger)
        {
            i_Object.SendMessage("OnTriggerEnter2D", i_Trigger);
        }

        /// <summary>
        /// Sets a field as the scene's loader does, private ones and those of a base class too.
        /// </summary>
        public static void SetSerializedField(object i_Target, string i_FieldName, object i_Value)
        {
            for (Type type = i_Target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(i_FieldName, k_Members);
                if (field != null)
                {
                    field.SetValue(i_Target, i_Value);
                    return;
                }
            }
            throw new MissingFieldException(i_Target.GetType().Name, i_FieldName);
        }

        #endregion

        #region Internal Methods

        internal static void Register(GameObject i_Object)
        {
            s_Objects.Add(i_Object);
        }

        internal static void EndScene()
        {
            List<GameObject> objects = s_Objects;
            s_Objects = new List<GameObject>();
            foreach (GameObject gameObject in objects)
            {
                gameObject.SetActive(false);
            }
        }

        internal static void Enable(GameObject i_Object)
        {
            foreach (MonoBehaviour behaviour in i_Object.behaviours)
            {
                if (!i_Object.activeSelf)
                {
                    return;
                }
                if (!behaviour.m_Awoken)
                {
                    behaviour.m_Awoken = true;
                    Call(behaviour, "Awake", null);
                }
                if (!behaviour.m_Enabled && i_Object.activeSelf)
                {
                    behaviour.m_Enabled = true;
                    Call(behaviour, "OnEnable", null);
                }
            }
        }

        internal static void Disable(GameObject i_Object)
        {
            foreach (MonoBehaviour behaviour in i_Object.behaviours)
            {
                if (behaviour.m_Enabled)
                {
                    behaviour.m_Enabled = false;
                    Call(behaviour, "OnDisable", null);
                }
            }
        }

        /// <summary>
        /// Calls the behaviour's method of that name, whatever its access and wherever it is
        /// declared, with the argument when it takes one.
        /// </summary>
        internal static void Call(MonoBehaviour i_Behaviour, string i_MethodName, object i_Value)
        {
            for (Type type = i_Behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(i_MethodName, k_Members);
                if (method != null)
                {
                    object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { i_Value };
                    method.Invoke(i_Behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                    return;
                }
            }
        }

        #endregion

        #region Private Methods

        private static void ForEachBehaviour(GameObject[] i_Objects, Func<MonoBehaviour, bool> i_Due, Action<MonoBehaviour> i_Action)
        {
            foreach (GameObject gameObject in i_Objects)
            {
                foreach (MonoBehaviour behaviour in gameObject.behaviours)
                {
                    if (gameObject.activeSelf && i_Due(behaviour))
                    {
                        i_Action(behaviour);
                    }
                }
            }
        }

        #endregion
    }
}
