// Stand-in for Unity (UnityEngine), the host that runs this game: the scene objects and components
// that the game's scripts call. It is not the engine; UnityHost plays the part of its player loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field that the scene sets, as UnityHost.SetSerializedField does here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// A component type that AddComponent adds first when the object lacks it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        private Type m_Type;

        public RequireComponent(Type i_Type)
        {
            m_Type = i_Type;
        }

        public Type type { get { return m_Type; } }
    }

    /// <summary>
    /// An object of the scene in play: a name, a tag, whether it is active and its components.
    /// </summary>
    public class GameObject
    {
        #region Member Variables

        private readonly List<Component> m_Components = new List<Component>();
        private readonly Transform m_Transform;
        private bool m_Active = true;

        #endregion

        #region Constructor

        public GameObject(string i_Name)
        {
            name = i_Name;
            tag = "Untagged";
            m_Transform = AddComponent<Transform>();
            UnityHost.Register(this);
        }

        #endregion

        #region Public Methods

        public string name { get; set; }
        public string tag { get; set; }
        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_Active; } }

        /// <summary>
        /// Activating sends Awake (the first time) and OnEnable; deactivating sends OnDisable.
        /// </summary>
        public void SetActive(bool i_Value)
        {
            if (m_Active != i_Value)
            {
                m_Active = i_Value;
                if (i_Value)
                {
                    UnityHost.Enable(this);
                }
                else
                {
                    UnityHost.Disable(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type i_Type)
        {
            foreach (RequireComponent required in i_Type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(i_Type);
            component.gameObject = this;
            m_Components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof(T)) as T;
        }

        public Component GetComponent(Type i_Type)
        {
            return m_Components.Find(i_Type.IsInstanceOfType);
        }

        /// <summary>
        /// Calls the method of that name on each MonoBehaviour of this object that has one.
        /// </summary>
        public void SendMessage(string i_MethodName, object i_Value)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                UnityHost.Call(behaviour, i_MethodName, i_Value);
            }
        }

        internal MonoBehaviour[] behaviours
        {
            get { return m_Components.OfType<MonoBehaviour>().ToArray(); }
        }

        #endregion
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Objects here have no children, so this finds the object's own component.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string i_Tag)
        {
            return gameObject.tag == i_Tag;
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Turns by the given Euler angles, in degrees, around the object's own axes.
        /// </summary>
        public void Rotate(Vector3 i_EulerAngles)
        {
            rotation = rotation * Quaternion.Euler(i_EulerAngles.x, i_EulerAngles.y, i_EulerAngles.z);
        }
    }

    /// <summary>
    /// A script: the host calls its messages (Awake, OnEnable, Start, FixedUpdate, Update, ...) by
    /// name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool m_Awoken;
        internal bool m_Enabled;
        internal bool m_Started;
    }
}
