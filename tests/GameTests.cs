/*
 * Drives the game through Program.Build and Program.Do, then checks the status line Do returns,
 * the captured console log, the camera and the transforms. Each test gets a new instance, whose
 * constructor points PlayerPrefs at an empty temp file, captures Console output and builds a fresh
 * scene, so no saved level or log line carries over. RunUntil steps single frames, TapOnCoin waits
 * for the player over the coin then taps, and ScoreAtLevel2 starts a level-2 round and scores
 * once.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class: no two tests share the engine stand-in at once.
public class GameTests
{
    private StringWriter output = new StringWriter();
    private Controller controller;

    public GameTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(output);
        controller = Program.Build();
    }

    private float Marker => controller.playerRotator.transform.eulerAngles.z;

    private void Unlocked(int maxLevel)
    {
        // The tests expect the rebuilt scene to open with this many levels unlocked.
        controller.MaxLevel = maxLevel;
        controller = Program.Build();
    }

    private void RunUntil(Func<bool> condition)
    {
        // Capped at 600 frames, ten seconds at the stub's 1/60 s step; if the condition never
        // holds, the loop just stops.
        for (int i = 0; i < 600 && !condition(); i++) Program.Do("1");
    }

    // Within 1.5 times the coin's radius of 0.5.
    private bool OnCoin() => Vector3.Distance(controller.player.transform.position, controller.coin.transform.position) < 0.75f;

    private void TapOnCoin()
    {
        RunUntil(OnCoin);
        Program.Do("tap");
    }

    private void ScoreAtLevel2()
    {
        Unlocked(2);
        Program.Do("tap");
        TapOnCoin();
    }

    private void AssertRoundEnded()
    {
        Assert.Contains("sound: game over\nad: banner\nad: interstitial", output.ToString());
        Assert.Equal(controller.wrongColor, Camera.main.backgroundColor);
        Vector3 camera = Camera.main.transform.position;
        float marker = Marker;
        // One frame later the round is still over at 1 point, the marker has not moved and the
        // camera has left its place.
        Assert.StartsWith("Level 2 | Points 1 | GameOver", Program.Do("1"));
        Assert.Equal(marker, Marker);
        Assert.NotEqual(camera, Camera.main.transform.position);

        RunUntil(() => controller.State != GameState.GameOver);
        // Once the shake ends, the level is back to Ready, with both points restored and the
        // marker at 0.
        Assert.StartsWith("Level 2 | Points 2 | Ready | marker 0", Program.Do("0"));
        Assert.Equal(controller.normalColor, Camera.main.backgroundColor);
    }

    [Fact]
    public void OpensAtLevelOneWhenNothingIsSaved()
    {
        Assert.StartsWith("Level 1 | Points 1 | Ready", Program.Do("0"));
        Assert.Equal(controller.normalColor, Camera.main.backgroundColor);
    }

    [Fact]
    public void FirstTapStartsTheMarker()
    {
        // One frame at 120 degrees a second turns the marker 2 degrees.
        Assert.StartsWith("Level 1 | Points 1 | Playing | marker 2 ", Program.Do("tap"));
        Program.Build();
        Input.Tap(false, false);    // a mouse click, no finger down
        // A mouse click alone must start the round too.
        Assert.StartsWith("Level 1 | Points 1 | Playing | marker 2 ", Program.Do("1"));
    }

    [Fact]
    public void TapOnTheCoinScores()
    {
        ScoreAtLevel2();
        Assert.Contains("sound: click", output.ToString());
        Assert.Equal(1, controller.RemainPoints);
        float marker = Marker;
        // The coin's angle from the marker, offset by 358 to stay positive, must fall between 60
        // and 301 degrees.
        Assert.InRange((controller.coinRotator.transform.eulerAngles.z - marker + 358) % 360, 60f, 301f);
        Program.Do("1");
        // The next frame turns the marker back by 2, so a score reverses its direction.
        Assert.Equal(marker - 2f, Marker, 3);
    }

    [Fact]
    public void TapOffTheCoinEndsTheRound()
    {
        ScoreAtLevel2();
        Program.Do("tap");
        AssertRoundEnded();
    }

    [Fact]
    public void LettingTheCoinPassEndsTheRound()
    {
        ScoreAtLevel2();
        RunUntil(OnCoin);
        RunUntil(() => controller.State == GameState.GameOver);
        AssertRoundEnded();
    }

    [Fact]
    public void ClearingTheHighestLevelUnlocksTheNext()
    {
        Transform shackle = controller.myLock.shackle;
        Vector3 closed = shackle.localPosition;
        Program.Do("tap");
        TapOnCoin();
        Assert.Contains("sound: win\nad: interstitial", output.ToString());
        Assert.True(shackle.localPosition.y > closed.y);
        RunUntil(() => controller.State == GameState.Ready);
        Assert.Equal(closed, shackle.localPosition);

        Program.Do("tap");
        TapOnCoin();
        Assert.Equal(2, controller.MaxLevel);
        // The next start opens at the highest unlocked level.
        Assert.Equal(2, Program.Build().CurrentLevel);
    }

    [Fact]
    public void LevelButtonsStayWithinTheUnlockedLevels()
    {
        Unlocked(2);
        Assert.StartsWith("Level 2 | Points 2 | Ready", Program.Do("next"));
        Assert.StartsWith("Level 1 | Points 1 | Ready", Program.Do("prev"));
        Assert.StartsWith("Level 1 | Points 1 | Ready", Program.Do("prev"));
        Assert.StartsWith("Level 2 | Points 2 | Ready", Program.Do("next"));
        Assert.Contains("sound: click", output.ToString());
    }

    [Fact]
    public void NoSoundWhileSoundIsOff()
    {
        Program.Do("sound");
        Program.Do("next");
        Program.Do("tap");
        Program.Do("tap");
        Assert.DoesNotContain("sound:", output.ToString());
    }
}
