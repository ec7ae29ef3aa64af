/*
 * Checks scripts that need no match scene. Each test builds its objects in code, drives them with
 * UnityHost frames and reads back the engine state they change. The base class gives each test a
 * fresh scene, so the objects made here are the only ones the frames reach.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The scripts that stand alone: boot, quit, character animation and the ball.
/// </summary>
public class ggjEngineTests : ggjSceneTest
{
    [Fact]
    public void BootstrapperSetsTheFrameRateHidesTheCursorAndLoadsTheIntro()
    {
        // The opposite values are set first, so the asserts pass only if the single frame below
        // changes them; that frame runs Awake, OnEnable, Start and Update once each.
        Application.targetFrameRate = -1;
        Cursor.visible = true;
        new GameObject("Bootstrapper").AddComponent<ggjBootstrapper>();
        UnityHost.Frame(UnityHost.k_FrameTime);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.False(Cursor.visible);
        Assert.Equal("Intro", SceneManager.loadedSceneName);
    }

    [Fact]
    public void ExitGameQuitsOnTheQuitButtonOnly()
    {
        new GameObject("ExitGame").AddComponent<ggjExitGame>();
        // Tap spends two frames, pressed then released, so the script has seen the Start button
        // before the quit flag is checked.
        Tap("Start");
        Assert.False(Application.quitRequested);
        Tap("Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void EachCharacterAnimatesAtItsOwnSpeed()
    {
        // Twenty characters give the later Distinct check many speeds to compare.
        Animator[] animators = Enumerable.Range(0, 20).Select(i => new GameObject("Character").AddComponent<ggjCharacterAnimation>().GetComponent<Animator>()).ToArray();
        UnityHost.Frame(UnityHost.k_FrameTime);
        Assert.All(animators, animator => Assert.InRange(animator.speed, 0.5f, 2f));
        Assert.True(animators.Select(animator => animator.speed).Distinct().Count() > 1);
    }

    [Fact]
    public void BallSpinsItsMeshFromItsVelocityAndPlaysItsHitEffect()
    {
        GameObject ballObject = new GameObject("Ball");
        ballObject.AddComponent<Rigidbody2D>().velocity = new Vector2(2f, 0f);
        ggjBall ball = ballObject.AddComponent<ggjBall>();
        MeshRenderer mesh = new GameObject("BallMesh").AddComponent<MeshRenderer>();
        Effect hitEffect = new GameObject("HitBallEffect").AddComponent<Effect>();
        UnityHost.SetSerializedField(ball, "m_Mesh", mesh);
        UnityHost.SetSerializedField(ball, "hitBallEffect", hitEffect);
        UnityHost.Run(1f);
        Quaternion rotation = mesh.transform.rotation;
        Assert.Equal(0f, rotation.x, 4);
        Assert.Equal(0f, rotation.z, 4);
        // Run(1f) is 60 frames, each moving the body 2 × 1/60, so 2 units in all. With x and z at
        // 0, twice atan2(y, w) is the mesh's angle about the y axis, and -114.6 degrees is -2
        // radians.
        Assert.Equal(-114.6, 2.0 * Math.Atan2(rotation.y, rotation.w) * 180.0 / Math.PI, 1);
        Assert.False(hitEffect.gameObject.activeSelf);
        UnityHost.Collide(ballObject, new GameObject("Player"));
        Assert.True(hitEffect.gameObject.activeSelf);
    }
}
