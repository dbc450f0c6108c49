using System.Linq;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boot, start screen, world map, level select, camera, save data, test scene.</summary>
public class BootTests : GameTest
{
    const string PERMISSION = "[device] storage permission asked";

    [Fact]
    public void FirstLaunchPlaysTheUnlockedLevelAndLaterLaunchesOpenTheStartScreen()
    {
        Play();

        string[] order = { "[debugger]", "GET /gamesettings", "[crosspromo] interstitials", "[quests]", "GET /spillzdrop/levels", PERMISSION };
        Assert.All(order, line => Assert.Contains(line, Output));
        // Sorting by first position in the output must leave the array unchanged, so these lines
        // must appear in exactly this sequence.
        Assert.Equal(order.OrderBy(Output.IndexOf), order);
        Assert.Single(All<GameplayScreen>());
        Assert.Single(All<TargetCup>());
        Assert.Equal(0, Levels.GetCurrentLevelIndex());
        Assert.True(SaveDataManager.GetBool(BucketGameplay.TUTORIAL_PLAYED));

        Relaunch();
        Run("wait 0");

        Assert.Single(All<SplashScreen>());
        Assert.Empty(All<GameplayScreen>());
        Assert.Empty(All<TargetCup>());
        // Still one line after the second launch, so the permission is asked on the first launch
        // only.
        Assert.Equal(1, Count(Output, PERMISSION));
    }

    [Fact]
    public void StartScreenShowsTheNextLevelAndItsButtonsLeadOn()
    {
        Play();
        SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, 4);
        Relaunch();

        // The unlocked level is a zero-based index, so 4 is shown as "Level 5".
        Assert.Contains("\"Level 5\"", Printed("show"));
        Run("call SplashScreen OnSettingsPressed");
        Assert.Single(All<PopUpSettings>());

        Run("call SplashScreen OnTapToContinuePressed");
        Assert.Single(All<GameplayScreen>());
        Assert.Equal(4, Levels.GetCurrentLevelIndex());

        Relaunch();
        Run("call SplashScreen OnLevelSelectPressed");
        Assert.Single(All<LevelMapScreen>());
        Assert.Empty(All<SplashScreen>());
    }

    [Fact]
    public void WorldMapHasOneCellPerWorldAndTheLastWorldIsPartial()
    {
        Play();
        Relaunch();
        Run("call SplashScreen OnLevelSelectPressed");
        // Ten levels per world and only levels 11 and 12 in the second, so two cells with the last
        // one partial.
        Assert.Equal(2, All<LevelGroupCell>().Length);

        Run("call LevelGroupCell#1 OnGroupPressed");
        Assert.Empty(All<LevelMapScreen>());
        Assert.Equal(new[] { "11", "12" }, All<LevelCell>().Select(c => Field<Text>(c, "m_levelNumber").text));

        Run("call LevelSelectScreen OnBackButtonPressed", "call LevelMapScreen OnBackButtonPressed");
        Assert.Single(All<SplashScreen>());
        Assert.Empty(All<LevelMapScreen>());
    }

    [Fact]
    public void LevelSelectLocksLevelsPastTheUnlockAndLoadsThePressedOne()
    {
        Play();
        SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, 1);
        Relaunch();
        Run("call SplashScreen OnLevelSelectPressed", "call LevelGroupCell OnGroupPressed");

        LevelCell[] cells = All<LevelCell>();
        Assert.Equal(Enumerable.Range(1, 10).Select(n => n.ToString()), cells.Select(c => Field<Text>(c, "m_levelNumber").text));
        // With the unlocked level at 1, indexes 0 and 1 are open and index 2 onward is locked.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i > 1), cells.Select(c => Field<GameObject>(c, "m_lockedState").activeSelf));

        Run("call LevelSelectScreen OnBackButtonPressed");
        Assert.Single(All<LevelMapScreen>());

        Run("call LevelGroupCell OnGroupPressed", "call LevelCell#2 OnLevelPressed");
        Assert.Equal(2, Levels.GetCurrentLevelIndex());
        Assert.Single(All<GameplayScreen>());
        Assert.Empty(All<LevelSelectScreen>());
    }

    [Theory]
    [InlineData(1125, 2436, 8f)]
    [InlineData(1080, 1620, 6.6f)]
    [InlineData(1920, 1080, 5f)]
    public void CameraSizeFollowsTheScreenShape(int width, int height, float size)
    {
        GameHost.Boot(false, width, height);

        Assert.Equal(size, Camera.main.orthographicSize);
    }

    [Fact]
    public void ProgressIsKeptInTheGameplayBucketAndSurvivesARelaunch()
    {
        Play();
        Run("ball in", "ball in", "ball in");
        Relaunch();

        Assert.Equal(1, Levels.GetUnlockedLevel());
        Assert.True(SaveDataManager.GetBool(BucketGameplay.TUTORIAL_PLAYED));
        // Progress is stored as JSON under the bucket key, not as separate keys.
        Assert.Equal("{\"tutorial_played\":1,\"unlocked_level\":1}", PlayerPrefs.GetString("BUCKET_GAMEPLAY"));
        // The plain key was never written, so reading it gives the default 0.
        Assert.Equal(0, PlayerPrefs.GetInt(BucketGameplay.UNLOCKED_LEVEL, 0));
    }

    [Fact]
    public void TestSceneOpensTheStartScreenOnItsOwnCanvas()
    {
        GameHost.Boot(mini: true);

        SplashScreen splash = Find<SplashScreen>();
        Assert.Equal("m_canvas", splash.transform.parent.gameObject.name);
        Assert.IsType<MiniBootstrap>(splash.transform.parent.parent.GetComponent<MiniBootstrap>());
    }
}
