using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state: the scene in play, Input and Messenger.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Begins each test with a fresh scene, no button held and no quit asked.
/// </summary>
public abstract class ggjSceneTest
{
    protected ggjSceneTest()
    {
        SceneManager.LoadScene("Test");
        Input.ResetInputAxes();
        Application.quitRequested = false;
    }

    /// <summary>
    /// The match scene, kicked off by the button "Start".
    /// </summary>
    protected static ggjMatchScene StartMatch(float i_MatchDuration = 240f)
    {
        ggjMatchScene scene = new ggjMatchScene();
        scene.gameManager.matchDuration = i_MatchDuration;
        UnityHost.Frame(UnityHost.k_FrameTime);
        Tap("Start");
        return scene;
    }

    /// <summary>
    /// Presses the button for a frame, then releases it for the next.
    /// </summary>
    protected static void Tap(string i_Button)
    {
        Input.PressButton(i_Button);
        UnityHost.Frame(UnityHost.k_FrameTime);
        Input.ReleaseButton(i_Button);
        UnityHost.Frame(UnityHost.k_FrameTime);
    }

    protected static void Play(ggjMatchScene i_Scene, params string[] i_Commands)
    {
        foreach (string command in i_Commands)
        {
            i_Scene.Execute(command, TextWriter.Null);
        }
    }

    protected static List<string> Listen(string i_EventName)
    {
        List<string> heard = new List<string>();
        Messenger.AddListener(i_EventName, () => heard.Add(i_EventName));
        return heard;
    }
}
