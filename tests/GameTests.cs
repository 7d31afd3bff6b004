/*
 * Plays the game end to end through Host by feeding it text commands: "scene X", "click Component
 * Method", "touch Object" and "wait seconds". Each test checks the status text Host returns, the
 * saved PlayerPrefs values and the live scene objects. Every test gets its own temporary data
 * folder, and console output is redirected into a buffer so tests can count logged lines.
 * StartWith starts once, edits the saved progress and starts again, so a test can begin from a
 * chosen save.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins.Demo;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's host, as a player would, on a fresh data folder.</summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance per test, so every test gets a new folder, and Dispose removes
    /// it.
    /// </summary>
    readonly string data = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// The real console is kept here so Dispose can put it back after the test has written into the
    /// log buffer.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    public GameTests() => Console.SetOut(log);

    public void Dispose()
    {
        Console.SetOut(console);
        // The recursive delete also removes whatever the game wrote into the folder during the
        // test.
        Directory.Delete(data, true);
    }

    string Start() => Host.Start(data);

    /// <summary>
    /// Only the status of the last command is returned, and the earlier ones are discarded; with no
    /// lines the result is "".
    /// </summary>
    string Run(params string[] lines)
    {
        var status = "";
        foreach (var line in lines) status = Host.Run(line);
        return status;
    }

    /// <summary>A first start, then the saved progress changed as a player's would be, then a new start.</summary>
    string StartWith(params (string key, int value)[] saved)
    {
        Start();
        // The first Start has already written the defaults, so these values replace them and the
        // second Start shows whether saved progress survives a relaunch.
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        return Start();
    }

    /// <summary>
    /// Status entries are separated by a newline and two spaces; the first piece is the scene
    /// header such as "[MainMenu] music playing", which is why tests often Skip(1).
    /// </summary>
    static string[] Lines(string status) => status.Split("\n  ");

    /// <summary>
    /// The count covers every line logged since the test began, not just the last command's output.
    /// </summary>
    int Count(string text) => log.ToString().Split('\n').Count(l => l.Contains(text));

    [Fact]
    public void FirstStartSetsDefaultsOnceAndProgressStays()
    {
        Start();
        // On a fresh save, level 1 and bike 1 start unlocked and level 2 starts locked.
        Assert.Equal(new[] { 0, 0, 1 }, new[] { "Level1Locked", "Bike1Locked", "Level2Locked" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(150f, PlayerPrefs.GetFloat("level1Time"));

        // After a relaunch, the unlock written between starts must still be 0, not reset to the
        // default 1.
        StartWith(("Level2Locked", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));

        // Leaving MainMenu and coming back must not create second copies of the objects that
        // persist across scenes.
        var status = Run("scene LevelSelection", "scene MainMenu");
        Assert.Single(Object.FindObjectsOfType<GlobalGameObject>());
        Assert.Single(Object.FindObjectsOfType<PopUpManager>());
        Assert.StartsWith("[MainMenu] music playing", status);
    }

    [Fact]
    public void PopupConfirmsQuitAndHides()
    {
        Start();
        var status = Run("click PopUpManager displayApplicationQuitPopup");
        Assert.Contains("Heading = \"Alert\"", status);
        Assert.Contains("Are you sure you want to quit this game?", status);
        Assert.Equal(new[] { "QuitYes image", "QuitNo image" }, Lines(status).Where(l => l.EndsWith("image")));

        // OKPressed hides the popup, so the "Alert" heading drops out of the status.
        Assert.DoesNotContain("Alert", Run("click PopUpManager OKPressed"));
        Assert.Equal("bye", Run("click PopUpManager quitGame"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RatingPromptAfterFiveMinutesUntilNever()
    {
        Start();
        // An immediate second start is within five minutes of the first, so no prompt appears.
        Assert.DoesNotContain("RATE THIS GAME", Start());

        // Backdating the stored time by six minutes puts it past the five-minute wait.
        PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-6).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
        var status = Start();
        Assert.Contains("RATE THIS GAME", status);
        Assert.Contains("RateYes image\n  RateLater image\n  RateNever image", status);
        Assert.DoesNotContain("RATE THIS GAME", Run("click PopUpManager RatingYesPressed"));
        Assert.Equal(1, Count("rating page requested"));

        // After "never", even a backdated time must not bring the prompt back.
        Run("click PopUpManager RatingNeverPressed");
        Assert.Equal(1, PlayerPrefs.GetInt("NeverRate"));
        PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-6).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
        Assert.DoesNotContain("RATE THIS GAME", Start());
    }

    [Fact]
    public void BikeSelectionLocksStepsAndSaves()
    {
        Start();
        var status = Run("scene BikeSelection");
        Assert.DoesNotContain("BikeLock", status);
        // On the first bike there is nothing before it, so Previous is off and the bike is
        // selectable.
        Assert.Equal(new[] { "Next button", "Previous button (off)", "Select button" }, Lines(status).Skip(1));

        status = Run("click BikeSelectManager NextBike");
        // The second bike is locked by default, so Select turns off and the lock image appears.
        Assert.Equal(new[] { "Next button", "Previous button", "Select button (off)", "BikeLock image" }, Lines(status).Skip(1));
        // The third bike is the last one, so Next turns off.
        Assert.Contains("Next button (off)", Run("click BikeSelectManager NextBike"));

        // Unlocking levels 6 and 11 in the save is what frees bikes 2 and 3 on this visit.
        StartWith(("Level6Locked", 0), ("Level11Locked", 0));
        Run("scene BikeSelection", "click BikeSelectManager NextBike", "click BikeSelectManager NextBike");
        Assert.Equal(new[] { 0, 0 }, new[] { "Bike2Locked", "Bike3Locked" }.Select(PlayerPrefs.GetInt));
        Assert.StartsWith("[PlayerSelection]", Run("click BikeSelectManager SelectBike"));
        // Two NextBike steps from bike index 0 give index 2, which is the value saved.
        Assert.Equal(2, PlayerPrefs.GetInt("bikes"));

        Run("scene BikeSelection");
        Assert.StartsWith("[MainMenu]", Run("click BikeSelectManager MainMenu"));
    }

    [Fact]
    public void LevelSelectionShowsLocksMessagesAndPanels()
    {
        Start();
        var status = Run("scene LevelSelection");
        // Only the first panel's locks show, and the first word of each image line is its name;
        // levels 2 to 5 are locked.
        Assert.Equal(new[] { "Lock2", "Lock3", "Lock4", "Lock5" }, Lines(status).Where(l => l.EndsWith("image")).Select(l => l.Split(' ')[0]));

        status = Run("click LevelSelectManager SelectLevel 2");
        Assert.Contains("Hold On!!", status);
        Assert.Contains("You need to complete the previous level to play this one", status);
        Assert.Contains("need more than 50 points", Run("click LevelSelectManager SelectLevel 6"));
        status = Run("click LevelSelectManager SelectLevel 11");
        Assert.StartsWith("[LevelSelection]", status);
        // Levels 6 and 11 have point gates of 50 and 100, and the warning keeps the player on
        // LevelSelection.
        Assert.Contains("Heading = \"WARNING!!\"\n  Message = \"You need more than 100 points to unlock this level\"", status);

        // The warning is dismissed first, then the second panel shows the locks for levels 6 to
        // 10.
        Assert.Contains("Lock6 image", Run("click PopUpManager OKPressed", "click LevelSelectManager NextPanel"));
        status = Run("click LevelSelectManager NextPanel");
        // The third panel is the last, so Next is off there.
        Assert.Equal(new[] { "Lock15 image", "Next button (off)", "Previous button" }, Lines(status).TakeLast(3));
        Assert.Equal(new[] { "Lock10 image", "Next button", "Previous button" }, Lines(Run("click LevelSelectManager PreviousPanel")).TakeLast(3));

        Assert.StartsWith("[The Game]", Run("click LevelSelectManager SelectLevel 1"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
    }

    /// <summary>
    /// Worked cases: 49 keeps both gates shut, 50 opens level 6 only, and 100 opens both.
    /// </summary>
    [Theory]
    [InlineData(49, 1, 1)]
    [InlineData(50, 0, 1)]
    [InlineData(100, 0, 0)]
    public void HighscoreOpensGateLevels(int highscore, int level6Locked, int level11Locked)
    {
        StartWith(("highscore", highscore));
        Run("scene LevelSelection");
        Assert.Equal(new[] { level6Locked, level11Locked }, new[] { "Level6Locked", "Level11Locked" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void LevelSetsUpRiderClockAndPauses()
    {
        // "bikes" 1 picks the green colour and "players" 2 picks cyclist[2] and yAngle[2].
        StartWith(("Level3Locked", 0), ("bikes", 1), ("players", 2));
        var status = Run("scene LevelSelection", "click LevelSelectManager SelectLevel 3");
        Assert.StartsWith("[The Game] music playing, volume 0.1", status);
        Assert.Contains("Heading = \"Task To Do\"\n  Message = \"Clear all the checkpoints\"", status);
        // Level 3 starts its clock at 03:19.
        Assert.Contains("Time = \"Time: 03:19\"\n  Stunt3 button", status);

        var game = Object.FindObjectOfType<TheGameManager>();
        var rider = game.cyclist[2].transform;
        Assert.Equal(Color.green, game.bikeColor.color);
        Assert.Equal(GameObject.Find("SpawnPoint").transform.position, rider.position);
        Assert.Equal(Quaternion.Euler(0, game.yAngle[2], 0), rider.rotation);
        Assert.Same(rider, GameObject.Find("Main Camera").GetComponent<PlayerFollow>().target);
        Assert.Equal("CheckPoint1", game.checkPointArrow.GetComponent<LookAtTargetController>().Target.name);

        // Two seconds while paused leave the clock at 03:19.
        status = Run("click TheGameManager Pause", "wait 2");
        Assert.Contains("music paused", status);
        Assert.Contains("Time: 03:19\"\n  Resume button", status);
        // Two seconds after resuming take it from 03:19 to 03:17.
        status = Run("click TheGameManager Resume", "wait 2");
        Assert.Contains("music playing", status);
        Assert.Contains("Time: 03:17", status);

        Assert.Contains("Time: 03:19", Run("click TheGameManager Replay"));
        // A fixed 1/60 s frame step makes "wait 10" advance exactly ten game seconds, so 03:19
        // becomes 03:09.
        Time.captureDeltaTime = 1 / 60f;
        Assert.Contains("Time: 03:09", Run("wait 10"));
        Assert.StartsWith("[MainMenu]", Run("click TheGameManager MainMenu"));
    }

    [Fact]
    public void CheckpointsScoreAndFinalWritesHighscore()
    {
        StartWith(("highscore", 40));
        Run("scene LevelSelection", "click LevelSelectManager SelectLevel 1");
        // A checkpoint adds 1 point and moves the arrow on to the next checkpoint.
        Assert.Contains("Score: 1", Run("touch CheckPoint1"));
        Assert.Equal("CheckPoint2", Object.FindObjectOfType<LookAtTargetController>().Target.name);

        // The final checkpoint adds 3, giving 4, and the saved highscore grows by that amount: 40
        // + 4 = 44.
        Assert.Contains("Score: 4", Run("touch FinalCheckPoint"));
        Assert.Equal(44, PlayerPrefs.GetInt("highscore"));
        Assert.Equal(4, PlayerPrefs.GetInt("currentScore"));
    }

    [Fact]
    public void BoundaryWarns()
    {
        Start();
        // OKPressed first dismisses the task popup the level opens with.
        var status = Run("scene LevelSelection", "click LevelSelectManager SelectLevel 1", "click PopUpManager OKPressed", "touch Boundary");
        Assert.Contains("Heading = \"ALERT\"\n  Message = \"You are trying to leave your premises\"", status);
    }

    [Fact]
    public void LevelCompleteCelebratesUnlocksAndGoesOn()
    {
        StartWith(("Level5Locked", 0));
        // The score here is 1 + 1 + 3 = 5, which the LevelComplete screen later shows.
        Run("scene LevelSelection", "click LevelSelectManager SelectLevel 5", "touch CheckPoint1", "touch CheckPoint2", "touch FinalCheckPoint");
        var game = Object.FindObjectOfType<TheGameManager>();
        Run("wait 1");
        // One second after finishing, the rider is frozen, the particles are on and the rider is
        // turned to yAngle[4], the angle for level 5.
        Assert.True(game.cyclist[0].GetComponent<Rigidbody>().isKinematic);
        Assert.True(game.levelComplete_PS[0].activeSelf);
        Assert.Equal(game.yAngle[4], game.cyclist[0].transform.rotation.eulerAngles.y, 3);

        // About four more seconds move the game to the LevelComplete scene.
        var status = Run("wait 4.1");
        Assert.StartsWith("[LevelComplete] music playing, volume 1", status);
        Assert.Equal(new[] { "YourScore = \"Current Score  5\"", "Congratulations1 = \"Congratulations you have unlocked new bike\"", "Next button" },
            Lines(status).TakeLast(3));
        Assert.Equal(0, PlayerPrefs.GetInt("Level6Locked"));
        Assert.True(File.Exists(Utility.GetScreenshotPath()));

        var camera = Object.FindObjectOfType<WinCamera>().transform;
        var before = camera.position;
        Run("wait 1");
        Assert.NotEqual(before, camera.position);
        // The camera moves while its distance from the origin stays the same, so it circles around
        // the origin.
        Assert.Equal(before.magnitude, camera.position.magnitude, 3);

        Assert.StartsWith("[Loading]", Run("click LevelCompleteManager NextLevel"));
        // Next level goes through Loading and then starts level 6.
        Assert.Contains("Time: 04:59", Run("wait 5.1"));
        Assert.Equal(6, PlayerPrefs.GetInt("LevelSelected"));
    }

    [Fact]
    public void LevelCompleteMessagesOnlyWhenFirstEarned()
    {
        // Finishing level 10 with 11 unlocked shows the second message, and only the first time.
        StartWith(("LevelSelected", 10), ("Level6Locked", 0), ("Level7Locked", 0), ("Level11Locked", 0));
        var status = Run("scene LevelComplete");
        Assert.Contains("Congratulations2", status);
        Assert.DoesNotContain("Congratulations1", status);
        Assert.DoesNotContain("Congratulations2", Run("click LevelCompleteManager Replay", "scene LevelComplete"));

        PlayerPrefs.SetInt("LevelSelected", 14);
        // Level 14 still has a next level; level 15 is the last one, so Next is off.
        Assert.EndsWith("Next button", Run("scene LevelComplete"));
        PlayerPrefs.SetInt("LevelSelected", 15);
        status = Run("scene LevelComplete");
        Assert.Contains("Congratulations3 = \"Congratulations you have completed the game\"\n  Next button (off)", status);
        Assert.StartsWith("[MainMenu]", Run("click LevelCompleteManager MainMenu"));
    }

    [Fact]
    public void LevelFailsWhenTimeRunsOut()
    {
        Start();
        // A one-second limit runs out well within the 1.3-second wait.
        PlayerPrefs.SetFloat("level1Time", 1);
        var status = Run("scene LevelSelection", "click LevelSelectManager SelectLevel 1", "wait 1.3");
        Assert.StartsWith("[LevelFailed] music playing, volume 1", status);
        Assert.True(Count("Level Fail") > 0);

        Run("click LevelFailManager MoreGames");
        Assert.Equal(1, Count("more apps requested"));
        Assert.StartsWith("[The Game]", Run("click LevelFailManager Replay"));
        Assert.StartsWith("[MainMenu]", Run("wait 1.3", "click LevelFailManager MainMenu"));
    }

    [Fact]
    public void InterstitialAdsAskedForByScreens()
    {
        Start();
        Run("scene LevelSelection", "click LevelSelectManager MainMenu", "scene LevelSelection", "click LevelSelectManager SelectLevel 1",
            "click TheGameManager Pause", "click TheGameManager MainMenu");
        // The whole sequence of screens and clicks above yields exactly four ad requests.
        Assert.Equal(4, Count("interstitial ad requested"));
    }
}
