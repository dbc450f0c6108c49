using System.Collections.Generic;
using System.Linq;
using Core.Ads;
using Core.Audio;
using Core.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Playing a level.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void FillingTheCupCompletesTheLevelOnce()
    {
        Play();
        Run("ball in", "ball in", "ball out", "ball in");
        TargetCup cup = Find<TargetCup>();
        Assert.Equal("2/3", Field<TextMeshPro>(cup, "m_targetText").text);
        Assert.False(Levels.IsGameOver());

        string completed = Printed("ball in");
        Assert.Contains("play level_complete", completed);
        Assert.Equal(1, Levels.GetUnlockedLevel());
        Assert.False(Field<GameObject>(cup, "m_infoPanel").activeSelf);
        GameObject panel = Part(Find<GameplayScreen>(), "m_levelComplete");
        Run("wait 1.4");
        Assert.False(panel.activeSelf);
        Run("wait 0.1");
        Assert.True(panel.activeSelf);

        string after = Printed("ball out", "ball in", "wait 2");
        Assert.DoesNotContain("level_complete", after);
        Assert.Equal("3/3", Field<TextMeshPro>(cup, "m_targetText").text);
        Assert.Equal(1, Levels.GetUnlockedLevel());
    }

    [Fact]
    public void UnlockMovesOnlyFromTheNewestLevelAndWorldUnlockedMarksTheEndOfAWorld()
    {
        Play();
        Run("ball in", "ball in", "ball in");
        Assert.DoesNotContain("world_unlocked", Output);

        Run("call LevelManager LoadLevel 0", "ball in", "ball in", "ball in");
        Assert.Equal(1, Levels.GetUnlockedLevel());

        SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, 9);
        Run("call LevelManager LoadLevel 9", "ball in", "ball in", "ball in", "ball in", "ball in", "ball in");
        Assert.Contains("[analytics] world_unlocked world_id=lv-z0", Output);
        Assert.Equal(10, Levels.GetUnlockedLevel());

        SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, 11);
        Run("call LevelManager LoadLevel 11");
        for (int i = 0; i < Levels.GetTargetForCurrentLevel(); i++) Run("ball in");
        Assert.Equal(11, Levels.GetUnlockedLevel());
    }

    [Fact]
    public void GameOverCountsDownAndReloadsTheLevelAndRetryDoesTheSame()
    {
        Play();
        TargetCup cup = Find<TargetCup>();
        string gameOver = Printed("call GameEvents SendGameOverEvent");

        string[] order = { "[anim] Countdown", "[ads] interstitial interstitial_restart", "[anim] BlackFadeIn", "play game_over" };
        Assert.All(order, line => Assert.Contains(line, gameOver));
        Assert.Equal(order.OrderBy(gameOver.IndexOf), order);
        Assert.False(cup);
        Assert.Equal(0, Levels.GetCurrentLevelIndex());
        Assert.Equal(1, Levels.GetNumRestarts());

        cup = Find<TargetCup>();
        Assert.Contains("play game_over", Printed("call GameplayScreen OnRetryPressed"));
        Assert.False(cup);
        Assert.Equal(2, Levels.GetNumRestarts());
    }

    [Fact]
    public void GameplayButtonsAskForTheirInterstitialAndLeadOn()
    {
        Play();
        Assert.Contains("interstitial interstitial_nextlevel", Printed("call GameplayScreen OnNextLevelPressed"));
        Assert.Equal(1, Levels.GetCurrentLevelIndex());

        Assert.Contains("interstitial interstitial_home", Printed("call GameplayScreen OnHomePressed"));
        Assert.Single(All<SplashScreen>());
        Assert.Empty(All<TargetCup>());

        Run("call SplashScreen OnTapToContinuePressed");
        Assert.Contains("interstitial interstitial_levelselect", Printed("call GameplayScreen OnLevelSelectPressed"));
        Assert.Single(All<LevelMapScreen>());
        Assert.Empty(All<TargetCup>());
        Assert.Empty(All<GameplayScreen>());

        Run("call LevelGroupCell OnGroupPressed", "call LevelCell OnLevelPressed", "call GameplayScreen OnMutePressed");
        GameplayScreen screen = Find<GameplayScreen>();
        Assert.False(MonoSingleton<AudioManager>.Instance.AudioEnabled);
        Assert.True(Part(screen, "m_muteIcon").activeSelf);
        Assert.False(Part(screen, "m_audioIcon").activeSelf);
        Run("call GameplayScreen OnMutePressed");
        Assert.True(MonoSingleton<AudioManager>.Instance.AudioEnabled);
        Assert.False(Part(screen, "m_muteIcon").activeSelf);
        Assert.True(Part(screen, "m_audioIcon").activeSelf);
    }

    [Fact]
    public void AWatchedAdShowsTheHintLineAlsoAfterARestart()
    {
        Play();
        Assert.False(HintShown());

        Run("call GameplayScreen OnShowHintPressed");
        Assert.True(HintShown());
        Assert.False(Part(Find<GameplayScreen>(), "m_hintLineButton").activeSelf);

        Run("call GameplayScreen OnRetryPressed");
        Assert.True(HintShown());

        Run("call GameplayScreen OnNextLevelPressed", "wait 0");
        Assert.False(HintShown());
    }

    [Fact]
    public void OfflineOrWithoutAnAdTheHintOpensTheNoConnectionPopup()
    {
        Play();
        string offline = Printed("offline", "call GameplayScreen OnShowHintPressed");
        Assert.DoesNotContain("[ads] reward", offline);
        Assert.Equal("", Field<Text>(Find<PopupNoConnection>(), "m_message").text);
        Assert.False(HintShown());

        Run("call PopupNoConnection Close", "online");
        MonoSingleton<AdsManager>.Instance.m_rewardAdsFail = true;
        Run("call GameplayScreen OnShowHintPressed");
        Assert.Equal("There is no ad to show right now. Try again later.", Field<Text>(Find<PopupNoConnection>(), "m_message").text);
        Assert.False(HintShown());
        Assert.True(Part(Find<GameplayScreen>(), "m_hintLineButton").activeSelf);
    }

    [Fact]
    public void ExtraBallsAreOfferedEveryThirdRestartAndGivenForAWatchedAd()
    {
        Play();
        int given = 0, offered = 0;
        GameEvents.BasicDelegate onGiven = () => given++, onOffered = () => offered++;
        GameEvents.ExtraBalls += onGiven;
        GameEvents.ExtraBallsOffered += onOffered;
        Assert.True(Part(Find<GameplayScreen>(), "m_extraBallsButton").activeSelf);

        Run("call GameplayScreen OnRetryPressed", "call GameplayScreen OnRetryPressed");
        Assert.Empty(All<PopUpExtraBalls>());

        Run("call GameplayScreen OnRetryPressed", "wait 0.2");
        Assert.Equal("Watch a video for 5 extra balls!", Field<Text>(Find<PopUpExtraBalls>(), "m_ballsText").text);
        Assert.Equal(1, offered);

        Run("call PopUpExtraBalls OnExtraBallsButtonPressed");
        Assert.Empty(All<PopUpExtraBalls>());
        Assert.Equal(1, given);

        Run("call GameplayScreen OnExtraBallsPressed");
        GameEvents.ExtraBalls -= onGiven;
        GameEvents.ExtraBallsOffered -= onOffered;
        Assert.Equal(2, given);
        Assert.False(Part(Find<GameplayScreen>(), "m_extraBallsButton").activeSelf);
    }

    [Fact]
    public void ThePlayerWakesWhenClickedOrHitAndReachingTheStarCompletesTheLevel()
    {
        Play();
        Run("click PlayerObject");
        PlayerObject player = Find<PlayerObject>();
        Assert.Equal(RigidbodyType2D.Dynamic, player.GetComponent<Rigidbody2D>().bodyType);
        Assert.False(Part(player, "m_asleep").activeSelf);
        Assert.True(Part(player, "m_awake").activeSelf);

        Run("call LevelManager LoadCurrentLevel", "collide PlayerObject Star 1 -4");
        Rigidbody2D body = Find<PlayerObject>().GetComponent<Rigidbody2D>();
        Assert.Equal(new Vector2(1, -4), body.velocity);
        Assert.False(body.simulated);
        Assert.True(Part(Find<Star>(), "m_heartObject").activeSelf);

        Run("wait 1.9");
        Assert.False(Levels.IsGameOver());
        Run("wait 0.1");
        Assert.True(Levels.IsGameOver());
        Assert.Equal(1, Levels.GetUnlockedLevel());
    }

    [Fact]
    public void LevelScriptsCanReadAndChangeTheLevelState()
    {
        Play();
        Run("down 100 1200", "move 150 1200", "move 200 1200", "move 250 1200", "up 250 1200", "ball in");
        Assert.Equal("Level 1", Levels.GetCurrentLevel().name);
        Assert.Equal(3, Levels.GetTargetForCurrentLevel());
        Assert.Equal(Vector2.zero, Levels.GetMinVelForBalls());
        Assert.Equal(1, Find<TargetCup>().GetNumBalls());

        ObjectCreationLine line = Find<ObjectCreationLine>();
        line.RemoveEnd();
        Assert.Equal(2, line.GetPoints().Count);
        var points = new List<Vector2> { Vector2.zero };
        line.SetPoints(points);
        Assert.Same(points, line.GetPoints());

        Run("call LevelManager LoadCurrentLevel");
        Assert.Equal(0, Find<TargetCup>().GetNumBalls());
        Assert.Equal(0, Levels.GetCurrentLevelIndex());
        Run("call LevelManager LoadLevel 11");
        Assert.True(Levels.IsLastLevel());

        SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, 5);
        Levels.ClearSaveData();
        Assert.Equal(0, Levels.GetUnlockedLevel());

        SpillzDropScreenManager.ReplaceAllScreens(ScreenID.START_SCREEN);
        Run("wait 0");
        Assert.Single(All<UI.Screen>());
        Assert.Contains("\"Level 1\"", Printed("show"));
    }
}
