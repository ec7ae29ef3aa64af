/*
 * Tests a player's pushes from keyboard and joystick, the goalkeeper's two-stick movement and the
 * name on the goal text. Each test starts the match and reads the body's velocity, the keeper's
 * position or the text. The host never changes a body's velocity, so each push stays in it and
 * adds up.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The footballers' and goalkeepers' controls, and who a goal is credited to.
/// </summary>
public class ggjPlayerTests : ggjSceneTest
{
    private const float k_Frame = UnityHost.k_FrameTime;

    [Fact]
    public void KeyboardTapPushesOnceAtTheMiddleForcePerCooldownWhileInputIsOn()
    {
        ggjMatchScene scene = StartMatch();
        Rigidbody2D body = scene.players[0].GetComponent<Rigidbody2D>();
        Tap("P1_Left");
        // One tap is one push: 300 × 1/60 = 5 units per second to the left.
        Assert.Equal(-300f * k_Frame, body.velocity.x, 4);
        Tap("P1_Up");
        // A push within the cooldown leaves y at 0. After a second it goes through, and with input
        // off a Down tap changes nothing.
        Assert.Equal(0f, body.velocity.y);
        UnityHost.Run(1f);
        Tap("P1_Up");
        Assert.Equal(300f * k_Frame, body.velocity.y, 4);
        scene.players[0].GetComponent<ggjPlayerController>().SetInputEnable(false);
        UnityHost.Run(1f);
        Tap("P1_Down");
        Assert.Equal(300f * k_Frame, body.velocity.y, 4);
    }

    [Fact]
    public void JoystickPushIsSlowOrFastEachWithItsOwnCooldown()
    {
        ggjMatchScene scene = StartMatch();
        Rigidbody2D body = scene.players[0].GetComponent<Rigidbody2D>();
        Input.SetAxis("P1_Joystick_Horizontal", 1f);
        Tap("P1_Joystick_Slow");
        // Slow gives 100 and fast brings x to 600, each times 1/60. Both cooldowns refuse the pair
        // that follows at once, and after half a second a pair brings x to 700.
        Assert.Equal(100f * k_Frame, body.velocity.x, 4);
        Tap("P1_Joystick_Fast");
        Assert.Equal(600f * k_Frame, body.velocity.x, 4);
        Tap("P1_Joystick_Slow");
        Tap("P1_Joystick_Fast");
        Assert.Equal(600f * k_Frame, body.velocity.x, 4);
        UnityHost.Run(0.5f);
        Tap("P1_Joystick_Slow");
        Tap("P1_Joystick_Fast");
        Assert.Equal(700f * k_Frame, body.velocity.x, 4);
    }

    [Fact]
    public void GoalkeeperMovesOnlyWhenBothSticksAgreeAndStopsAtItsBounds()
    {
        ggjMatchScene scene = StartMatch();
        Transform keeper = scene.players[1].transform;
        Input.SetAxis("P1_Joystick_GoalKeeper", 1f);
        Input.SetAxis("P2_Joystick_GoalKeeper", -1f);
        UnityHost.Run(0.5f);
        // Opposite sticks leave the keeper still. Agreeing sticks move it 0.25 down in half a
        // second, and at that rate each 5 s run is long enough to reach its bound at -1 or 1.
        Assert.Equal(0f, keeper.position.y);
        Input.SetAxis("P2_Joystick_GoalKeeper", 1f);
        UnityHost.Run(0.5f);
        Assert.Equal(-0.25f, keeper.position.y, 3);
        UnityHost.Run(5f);
        Assert.InRange(keeper.position.y, -1.01f, -1f);
        Input.SetAxis("P1_Joystick_GoalKeeper", -1f);
        Input.SetAxis("P2_Joystick_GoalKeeper", -1f);
        UnityHost.Run(5f);
        Assert.InRange(keeper.position.y, 1f, 1.01f);
    }

    [Fact]
    public void GoalTextNamesTheScorerOrTheOwnGoalPassingOverTheOtherTeamsKeeper()
    {
        ggjMatchScene scene = StartMatch();
        // wait 1.1 lets each goal effect end before the next goal.
        Play(scene, "touch Marco", "enter Goal1", "wait 1.1");
        Assert.Equal("MARCO SCORED!", scene.goalText.text);
        Assert.Equal(ggjTeamColors.s_Team1, scene.goalText.color);
        Assert.Equal("Anim", scene.goalText.GetComponent<Animator>().lastTrigger);
        Play(scene, "touch Lars", "enter Goal1", "wait 1.1");
        Assert.Equal("LARS AUTOGOL!", scene.goalText.text);
        // Lars's goal into Goal1 is called an own goal, and Nils's two touches after Marco's do
        // not take the credit from Marco.
        Play(scene, "touch Marco", "touch Nils", "touch Nils", "enter Goal1", "wait 1.1");
        Assert.Equal("MARCO SCORED!", scene.goalText.text);
        Play(scene, "touch Lars", "enter Goal2");
        Assert.Equal("LARS SCORED!", scene.goalText.text);
        Assert.Equal(ggjTeamColors.s_Team2, scene.goalText.color);
    }
}
