/*
 * Plays the match scene through ggjGameManager. Tests kick off with StartMatch, often with a
 * shorter matchDuration, and then step play with typed commands through Play or with raw UnityHost
 * frames. Messenger listeners collect the events the manager sends, and the asserts read its
 * clock, scores and effects. The last test runs the same command reader end to end through
 * Program.Run and checks its printed output.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The match as ggjGameManager runs it: kickoff, goals, commentary, final whistle and restart.
/// </summary>
public class ggjMatchTests : ggjSceneTest
{
    [Fact]
    public void StartShowsThePlayersAtTheirPointsAndStartsTheClockAndEditorResetPutsThemBack()
    {
        // Built without StartMatch, so the second of frames below shows that nothing kicks off
        // until Start is pressed, and matchDuration keeps the value the scene gives it, which the
        // clock then shows as 240.
        ggjMatchScene scene = new ggjMatchScene();
        List<string> started = Listen("StartGame");
        UnityHost.Run(1f);
        Assert.All(scene.players, player => Assert.False(player.gameObject.activeSelf));
        Assert.Equal(0f, scene.gameManager.time);
        Input.PressButton("Start");
        UnityHost.Frame(UnityHost.k_FrameTime);
        Assert.All(scene.players, player => Assert.True(player.gameObject.activeSelf));
        Assert.Equal(4.5f, scene.players[3].transform.position.x);
        Assert.Equal(240f, scene.gameManager.time);
        Assert.Equal(0, scene.gameManager.team1Score + scene.gameManager.team2Score);
        Assert.Single(started);
        Assert.True(scene.gameManager.startGameEffect.gameObject.activeSelf);

        // Player and ball are moved, and the player's body given speed, by hand, so that
        // EditorReset is seen to put player 0 back at x -2, stop its body and return the ball to y
        // 0.
        scene.players[0].transform.position = new Vector3(3f, 3f, 0f);
        scene.players[0].GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 1f);
        scene.ball.transform.position = new Vector3(1f, 2f, 0f);
        scene.gameManager.EditorReset();
        Assert.Equal(-2f, scene.players[0].transform.position.x);
        Assert.Equal(0f, scene.players[0].GetComponent<Rigidbody2D>().velocity.sqrMagnitude);
        Assert.Equal(0f, scene.ball.transform.position.y);
    }

    [Fact]
    public void GoalScoresOnceFreezesTheMatchAndKicksOffAfterTheGoalEffect()
    {
        ggjMatchScene scene = StartMatch();
        List<ggjGoalEventParams> scored = new List<ggjGoalEventParams>();
        Messenger.AddListener<ggjGoalEventParams>("Team1Score", scored.Add);
        // The ball starts off centre, so the x of 0 asserted after the goal effect shows that the
        // kickoff put it back.
        scene.ball.transform.position = new Vector3(5f, 0f, 0f);
        Play(scene, "touch Marco", "touch Lars", "enter Goal1");
        float time = scene.gameManager.time;
        // Half a second on, the clock still reads its value at the goal and a second entry into
        // Goal1 adds nothing. The one event names Lars, the last toucher (3), and Marco before him
        // (1).
        Play(scene, "wait 0.5", "enter Goal1");
        ggjGoalEventParams goal = Assert.Single(scored);
        Assert.Equal(3, goal.lastShooterId);
        Assert.Equal(1, goal.prevLastShooterId);
        Assert.Equal(1, scene.gameManager.team1Score);
        Assert.Equal(time, scene.gameManager.time);
        Assert.False(scene.players[0].GetComponent<ggjPlayerController>().inputEnabled);
        // One more second, 1.5 s after the goal, ends the pause: input is back on, the ball is
        // centred and the clock runs again.
        Play(scene, "wait 1");
        Assert.True(scene.players[0].GetComponent<ggjPlayerController>().inputEnabled);
        Assert.Equal(0f, scene.ball.transform.position.x);
        Assert.True(scene.gameManager.time < time);
        Play(scene, "enter Goal2");
        Assert.Equal(1, scene.gameManager.team2Score);
    }

    [Fact]
    public void CommentaryComesAfterAQuarterThenEveryHalfAndSkipsASlotWithNoQuotes()
    {
        // In an 8 s match, commentary comes at 2 s, a quarter, then every 4 s. The 2 s slot passes
        // with no quotes and is skipped, 3.8 s more stops just short of 6 s, and 0.2 s more
        // crosses it for one quote.
        ggjMatchScene scene = StartMatch(8f);
        List<ggjSpeakerQuote> shown = new List<ggjSpeakerQuote>();
        Messenger.AddListener<ggjShowQuoteEventParams>("ShowQuote", quote => shown.Add(quote.quote));
        UnityHost.SetSerializedField(scene.quotesDatabase, "m_Quotes", new ggjSpeakerQuote[0]);
        UnityHost.Run(2.1f);
        ggjSpeakerQuote quote = new ggjSpeakerQuote("Still level.");
        UnityHost.SetSerializedField(scene.quotesDatabase, "m_Quotes", new ggjSpeakerQuote[] { quote });
        UnityHost.Run(3.8f);
        Assert.Empty(shown);
        UnityHost.Run(0.2f);
        Assert.Same(quote, Assert.Single(shown));
    }

    [Fact]
    public void FinalWhistleStopsThePlayAndSendsTheResult()
    {
        ggjMatchScene scene = StartMatch(2f);
        List<string> hidden = Listen("HideQuote");
        List<ggjEndGameEventParams> ended = new List<ggjEndGameEventParams>();
        Messenger.AddListener<ggjEndGameEventParams>("EndGame", ended.Add);
        // The goal pauses the clock, so wait 1.1 covers the goal effect and wait 2 then runs the 2
        // s match out.
        Play(scene, "touch Marco", "enter Goal1", "wait 1.1", "wait 2");
        Assert.Equal(0f, scene.gameManager.time);
        Assert.Single(hidden);
        ggjEndGameEventParams result = Assert.Single(ended);
        Assert.Equal(new object[] { "GGJ ITALY", "GGJ DENMARK", 1, 0, GameResult.Winner }, new object[] { result.team1Name, result.team2Name, result.team1Score, result.team2Score, result.gameResult });
        Assert.False(scene.players[3].GetComponent<ggjPlayerController>().inputEnabled);
        Assert.True(scene.gameManager.endGameEffect.gameObject.activeSelf);
        Play(scene, "enter Goal2");
        Assert.Equal(0, scene.gameManager.team2Score);
    }

    [Fact]
    public void ResultIsFromTeamOnesSide()
    {
        // Together with the Winner for 1-0 in the test above, the result is read from team one's
        // side.
        Assert.Equal(GameResult.Loser, new ggjEndGameEventParams("GGJ ITALY", "GGJ DENMARK", 1, 3).gameResult);
        Assert.Equal(GameResult.Draw, new ggjEndGameEventParams("GGJ ITALY", "GGJ DENMARK", 2, 2).gameResult);
    }

    [Fact]
    public void StartRestartsTheMatchOnlyAfterTheEndDelay()
    {
        ggjMatchScene scene = StartMatch(1f);
        List<string> restarted = Listen("RestartGame");
        // In a 1 s match the goal pause and the second of play are over within wait 2.5. A Start
        // tap right away is ignored, and only a second later does Start restart, with the score at
        // 0 and the clock back at 1 s.
        Play(scene, "touch Marco", "enter Goal1", "wait 2.5");
        Tap("Start");
        Assert.Empty(restarted);
        Assert.Equal(1, scene.gameManager.team1Score);
        UnityHost.Run(1f);
        Input.PressButton("Start");
        UnityHost.Frame(UnityHost.k_FrameTime);
        Assert.Single(restarted);
        Assert.Equal(0, scene.gameManager.team1Score);
        Assert.Equal(1f, scene.gameManager.time);
    }

    [Fact]
    public void ExamplePlaysAMatchFromTypedCommandsUntilTheGameQuits()
    {
        StringWriter output = new StringWriter();
        // Each line of the reader is one command. The output must end with Quit, so the wait and
        // show typed after press Quit print nothing. Bob and fly each print an error line and play
        // goes on, and show lists Marco back at his kickoff point.
        Program.Run(new StringReader("press Start\nwait 0.1\ntouch Marco\nenter Goal1\nwait 1.5\nshow\ntouch Bob\nfly\npress Quit\nwait 0.1\nshow\n"), output);
        string text = output.ToString();
        Assert.StartsWith("Loaded scene Intro", text);
        Assert.Contains("StartGame", text);
        Assert.Contains("Team1Score: last shooter Marco, previous shooter nobody", text);
        Assert.Contains("GGJ ITALY 1 - 0 GGJ DENMARK, goal text \"MARCO SCORED!\"", text);
        Assert.Contains("  Marco at (-2.00, 0.00)", text);
        Assert.Contains("unknown player: Bob", text);
        Assert.EndsWith("unknown command: fly" + output.NewLine + "Quit" + output.NewLine, text);
    }
}
