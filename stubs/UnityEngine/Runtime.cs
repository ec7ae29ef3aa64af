// Stand-in for Unity (UnityEngine), the host that runs this game: time, input, application,
// cursor and scene loading as the game's scripts call them, with the input device's side.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Seconds of the frame that UnityHost is running.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Buttons and axes by name; PressButton, ReleaseButton and SetAxis are the device's side.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<string> s_Held = new HashSet<string>();
        private static readonly HashSet<string> s_Pressed = new HashSet<string>();
        private static readonly HashSet<string> s_Down = new HashSet<string>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static bool GetButton(string i_Name)
        {
            return s_Held.Contains(i_Name);
        }

        /// <summary>
        /// True in the frame after the button was pressed, and in no other.
        /// </summary>
        public static bool GetButtonDown(string i_Name)
        {
            return s_Down.Contains(i_Name);
        }

        public static float GetAxis(string i_Name)
        {
            float value;
            return s_Axes.TryGetValue(i_Name, out value) ? value : 0f;
        }

        /// <summary>
        /// Releases every button and sets every axis back to 0.
        /// </summary>
        public static void ResetInputAxes()
        {
            s_Held.Clear();
            s_Pressed.Clear();
            s_Down.Clear();
            s_Axes.Clear();
        }

        public static void PressButton(string i_Name)
        {
            if (s_Held.Add(i_Name))
            {
                s_Pressed.Add(i_Name);
            }
        }

        public static void ReleaseButton(string i_Name)
        {
            s_Held.Remove(i_Name);
        }

        public static void SetAxis(string i_Name, float i_Value)
        {
            s_Axes[i_Name] = i_Value;
        }

        internal static void NextFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Pressed);
            s_Pressed.Clear();
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Whether the game has asked to quit; the host that runs it stops then.
        /// </summary>
        public static bool quitRequested { get; set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The name of the scene loaded last.
        /// </summary>
        public static string loadedSceneName { get; private set; }

        /// <summary>
        /// Ends the scene in play (its objects are disabled and dropped) and records the new one.
        /// </summary>
        public static void LoadScene(string i_SceneName)
        {
            UnityHost.EndScene();
            loadedSceneName = i_SceneName;
        }
    }
}
