/*
 * The game is driven by the text commands load, wait, tap, key and call, and checked through
 * object positions, component fields, PlayerPrefs and what is printed, with Count giving how often
 * a line occurs. Each class here derives from GameTest, so every test starts from a freshly reset
 * engine and environment. Taps give screen x in pixels on the 1080-wide screen, so 200 falls in
 * the left half and 900 in the right. Waits advance time in seconds, which lets a test check a
 * state at a chosen moment of a sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job the game offers, through the start's scenes and commands.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void CameraFitsTheScreenWidthInEveryScene()
    {
        foreach (string scene in new[] { "Scenes/TitleScreen", "Scenes/Game", "Scenes/Ad" })
        {
            // The short wait lets each scene's start-up code run before the camera is read.
            Run($"load {scene}", "wait 0.1");
            // The camera shows 2 * orthographicSize * aspect world units across; with aspect
            // 1080/1920 = 0.5625 a size of 5 shows 5.625, so the size must have been set for
            // screenWorldWidth to match to three places.
            Assert.Equal(Get<ScaleToWidth>("MainCamera").screenWorldWidth, 2 * Camera.main.orthographicSize * Camera.main.aspect, 3);
        }
    }

    [Fact]
    public void TheFirstMusicHolderPlaysAndSurvivesSceneLoads()
    {
        Run("load Scenes/TitleScreen", "wait 0.1");
        GameObject music = GameObject.Find("MusicHolder");
        Run("load Scenes/Game", "wait 0.1");

        // The same instance after the load, and only one object of that name, shows the second
        // scene's copy is dropped and the first kept; a single music line shows it was not
        // restarted.
        Assert.Same(music, GameObject.Find("MusicHolder"));
        Assert.Single(Engine.objects, o => o.name == "MusicHolder");
        Assert.Equal(1, Count("sound music"));
    }

    [Fact]
    public void GooglePlayButtonSignsInOnlyWithAnAccountThenShowsAchievements()
    {
        // The constructor clears PLAY_GAMES_ACCOUNT, so this first click must fail to sign in.
        Run("load Scenes/TitleScreen", "wait 0.1", "call GooglePlayButton OnGoogleClick");
        Assert.Contains("sound sign-in failure", Output);
        Assert.Null(GameObject.Find("AchievementsIcon"));

        System.Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "ann");
        Run("call GooglePlayButton OnGoogleClick");
        Assert.Contains("sound sign-in success", Output);
        Assert.Null(GameObject.Find("GoogleGamesIcon"));
        Assert.NotNull(GameObject.Find("AchievementsIcon"));

        // Once signed in, the same button opens achievements instead of signing in again.
        Run("call GooglePlayButton OnGoogleClick");
        Assert.Contains("achievements:", Output);
    }

    [Fact]
    public void TextIsHiddenUntilActivatedThenBlinksEverySecond()
    {
        Run("load Scenes/TitleScreen", "wait 1.5");
        // At 1.5 s the text is still fully transparent, because blinking has not been activated.
        Assert.Equal(0, Get<Text>("TapText").color.a);

        Run("call TapText activateBlinking", "wait 1.1");
        // Alpha reads 1 at 1.1 s after activation and 0 one second later, so it flips once a
        // second.
        Assert.Equal(1, Get<Text>("TapText").color.a);
        Run("wait 1");
        Assert.Equal(0, Get<Text>("TapText").color.a);
    }

    [Fact]
    public void BlockRisesOnEntryThenDropsShakesOnceAndLoadsItsExitScene()
    {
        Run("load Scenes/TitleScreen", "wait 0.5");
        Assert.True(At("Block").y >= 13);

        // The field is set directly to start the exit drop without a command.
        Get<BlockTransitionHandler>("Block").exitingScreen = true;
        Run("wait 0.5");
        // After the drop the block rests at y 0 and the camera is off centre, which shows the
        // shake; a single landing sound shows it played only once.
        Assert.Equal(0, At("Block").y);
        Assert.NotEqual(0, Camera.main.transform.position.x);
        Assert.Equal(1, Count("sound block landing"));

        Run("wait 0.5");
        Assert.Equal("Scenes/Game", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CountdownShowsTwoOneGoThenUnfreezesThePolesAndHides()
    {
        Run("load Scenes/Game", "wait 1");
        // The sprite names trace the countdown: two at 1 s, one at 1.6 s and go at 2.2 s after the
        // load.
        Assert.Equal("two", Get<SpriteRenderer>("Countdown").sprite.name);
        Run("wait 0.6");
        Assert.Equal("one", Get<SpriteRenderer>("Countdown").sprite.name);
        // The left pole is still at its start height, so the poles stay frozen until go.
        Assert.Equal(0, At("LeftPole").y);

        Run("wait 0.6");
        Assert.Equal("go", Get<SpriteRenderer>("Countdown").sprite.name);
        Assert.NotEqual(0, At("LeftPole").y);
        // The left pole has left y 0 and the right pole y 4, so both are moving after go.
        Assert.NotEqual(4, At("RightPole").y);
        Assert.Equal(2, Count("sound count"));
        Assert.Equal(1, Count("sound go"));

        Run("wait 0.7");
        // The countdown object is gone 0.7 s after go.
        Assert.Null(GameObject.Find("Countdown"));
    }

    [Fact]
    public void PoleBobsAndATapOnItsHalfPokesItToTheCentreAndBack()
    {
        // Waiting 2.25 s passes go; the tap at x 200 pokes only the left pole, which is past -5
        // half a second later while the right pole stays at 5.86.
        Run("load Scenes/Game", "wait 2.25", "tap 200", "wait 0.5");
        Assert.True(At("LeftPole").x > -5);
        Assert.Equal(5.86f, At("RightPole").x);

        Run("wait 2");
        Assert.True(At("LeftPole").x <= -5.86f);
        float y = At("LeftPole").y;
        Run("wait 0.2");
        // Two seconds on, the left pole is home at -5.86 or beyond, and its changing y shows it
        // bobs again.
        Assert.NotEqual(y, At("LeftPole").y);
    }

    [Fact]
    public void PokesCarryTheStoneStateByStateAndTheFarEndWinsTheRound()
    {
        Run("load Scenes/Game");
        PushStone("LeftPole", 200);
        // Each finished push moves the stone by one state of 1.5 units, so two pushes take it from
        // 0 to 3.
        Assert.Equal(1.5f, At("Stone").x);

        PushStone("LeftPole", 200);
        Assert.Equal(3f, At("Stone").x);
        // Reaching 3 starts the round's death sequence, and the right pole's y no longer changes
        // over the next 0.5 s.
        Assert.True(Get<RestartSequence>("RoundBlock").deathSequence);
        float y = At("RightPole").y;
        Run("wait 0.5");
        Assert.Equal(y, At("RightPole").y);
    }
}

public class MatchJobTests : GameTest
{
    [Fact]
    public void WonRoundDropsTheBlockSavesTheScoreAndReloadsTheGame()
    {
        Run("load Scenes/Game");
        PushStone("LeftPole", 200);
        PushStone("LeftPole", 200);
        Run("wait 3");

        Assert.Equal(1, Count("sound block landing"));
        // Two load lines are the first load plus the reload after the won round.
        Assert.Equal(2, Count("scene Scenes/Game loaded"));
        // No winner icon appears, because one round does not end the match.
        Assert.Null(GameObject.Find("WinnerIcon"));
        Run("wait 0.1");
        // After the reload the scoreboard reads the saved left score of 1.
        Assert.Equal("1 - 0", Get<Text>("ScoreBoard").text);
    }

    [Fact]
    public void MatchWinningRoundShowsSwappedIconsForARightWinResetsScoresAndLoadsTheAd()
    {
        // The right score starts at 2, so one more round won by the right pole is the
        // match-winning one.
        PlayerPrefs.SetInt("RightPlayerScore", 2);
        Run("load Scenes/Game");
        PushStone("RightPole", 900);
        PushStone("RightPole", 900);
        Run("wait 1");

        // With the right side winning, the winner icon sits at x 193.6 and the loser at -181.7,
        // swapped from their places for a left win.
        Assert.Equal(new Vector3(193.6f, 32.6f), At("WinnerIcon"));
        Assert.Equal(new Vector3(-181.7f, 32.6f), At("LoserIcon"));
        Assert.Equal(1, Count("sound win"));
        Run("wait 2.5");
        Assert.Equal("Scenes/Ad", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The saved flag is 0 for a right win, and the right score is back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("LeftPlayerWon"));
        Assert.Equal(0, PlayerPrefs.GetInt("RightPlayerScore"));
    }

    [Fact]
    public void SpeedChangesOnlyAfterTenSecondsWithThePitchAndEndsWithItsTimer()
    {
        Run("load Scenes/Game");
        for (int frame = 0; frame < 590; frame++)
        {
            Run("wait 0.01");
            // Speed stays normal through the first 590 frames of 0.01 s.
            Assert.Equal(1, Time.timeScale);
        }
        RunUntil(() => Time.timeScale != 1);

        AudioSource music = Get<AudioSource>("MusicHolder");
        // The expected pitch depends on whether the speed went to 2 or below 1, and is compared as
        // an exact float.
        Assert.Equal(Time.timeScale == 2 ? 1.41418870640035f : 0.7937098088283632f, music.pitch);
        RunUntil(() => Time.timeScale == 1);
        // When the timer sets the speed back to 1, the pitch returns to 1 as well.
        Assert.Equal(1, music.pitch);
    }

    [Fact]
    public void PauseMutesAndStopsTimeResumeRestoresAndMainMenuDropsToTheTitle()
    {
        Run("load Scenes/Game", "wait 3", "key escape");
        // Pausing with escape mutes the music and freezes time, and a second escape restores
        // volume 0.8 and speed 1.
        Assert.Equal(0, Get<AudioSource>("MusicHolder").volume);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));

        Run("key escape");
        Assert.Equal(0.8f, Get<AudioSource>("MusicHolder").volume);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));

        // Leaving from the pause menu must still undo the mute and the frozen time, or the title
        // screen would start silent and stopped.
        Run("call PauseHandler OnPauseClick", "call PauseHandler OnMainMenuClick", "wait 1.2");
        Assert.Equal("Scenes/TitleScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(0.8f, Get<AudioSource>("MusicHolder").volume);
        Assert.Equal(1, Time.timeScale);
    }
}

public class AdJobTests : GameTest
{
    [Fact]
    public void WinnerScreenShowsTheMatchWinnersSide()
    {
        PlayerPrefs.SetInt("LeftPlayerWon", 1);
        Run("load Scenes/Ad", "wait 0.1");
        // A left win puts the marker at x -4; a right win puts it on the RightSide object's
        // position.
        Assert.Equal(-4, At("WinnerMarker").x);

        PlayerPrefs.SetInt("LeftPlayerWon", 0);
        Run("load Scenes/Ad", "wait 0.1");
        Assert.Equal(At("RightSide"), At("WinnerMarker"));
    }

    [Fact]
    public void WatchWithNoAdReadyBringsTheBlinkAdOnScreenOnceAndTheBackKeyIsIgnored()
    {
        // AD_READY is cleared by the constructor, so the watch choice falls back to BlinkAd; the
        // escape key is sent after the click.
        Run("load Scenes/Ad", "wait 0.5", "call AdChoice OnClick", "key escape", "wait 2");

        // BlinkAd is at the origin and the camera keeps size 5 and position (0, 0, -10).
        Assert.Equal(new Vector3(0, 0), At("BlinkAd"));
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        // Exactly one watchedAd=True event and no False one, with the Ad scene still active, show
        // that escape did nothing.
        Assert.Equal(1, Count("analytics AdWatchMetrics watchedAd=True"));
        Assert.DoesNotContain("watchedAd=False", Output);
        Assert.Equal("Scenes/Ad", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WatchWithAnAdReadyPlaysItAndLoadsTheTitle()
    {
        System.Environment.SetEnvironmentVariable("AD_READY", "1");
        Run("load Scenes/Ad", "wait 0.5", "call AdChoice OnClick", "wait 1.5");

        // With an ad ready it is played, then the title is loaded within 1.5 s.
        Assert.Contains("ad played", Output);
        Assert.Equal("Scenes/TitleScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SkipReportsAchievementsWhenSignedInSendsTheEventAndLoadsTheExitScene()
    {
        System.Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "ann");
        // The sign-in on the title screen is still in effect after the Ad scene is loaded.
        Run("load Scenes/TitleScreen", "wait 0.1", "call GooglePlayButton OnGoogleClick");
        Run("load Scenes/Ad", "wait 0.5", "key escape", "wait 1.5");

        // Skipping with escape while signed in reports the achievement and the event, sends
        // watchedAd=False and loads the title.
        Assert.Contains("achievement ACHIEVEMENT_ID_5 progress 100", Output);
        Assert.Contains("event EVENT_ID_2 count 1", Output);
        Assert.Contains("analytics AdWatchMetrics watchedAd=False", Output);
        Assert.Equal("Scenes/TitleScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NoAdPanelSkipsToTheTitleOrOpensTheStudioPageFirst()
    {
        // Both BlinkAd buttons end on the title screen; the find-out-more button prints an open
        // line for the studio page first.
        Run("load Scenes/Ad", "wait 0.1", "call BlinkAd OnSkipClick");
        Assert.Equal("Scenes/TitleScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        Run("load Scenes/Ad", "wait 0.1", "call BlinkAd OnFindOutMoreClick");
        Assert.Contains("open http://studio.example", Output);
        Assert.Equal("Scenes/TitleScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
