/*
 * Drives the ad, notification and debug services through scripted commands and asserts on printed
 * output and state: when interstitials may show and what is checked first, how pausing schedules
 * reminders from the served list, and what debug buttons change.
 */
using System;
using System.Linq;
using Core.Debugging.Live;
using Core.Events;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Interstitial rules, push reminders, the no-ads product, the debug menu.</summary>
public class ServiceTests : GameTest
{
    const string RESTART = "interstitial_restart";

    [Fact]
    public void InterstitialsAskTheGameRulesAndTheNoAdsProduct()
    {
        Play();
        // Right after Play the start delay has not passed, so the first retry shows nothing.
        Assert.Contains(RESTART + ": not shown", Printed("call GameplayScreen OnRetryPressed"));
        Run("wait 120");

        string retry = Printed("call GameplayScreen OnRetryPressed");
        string[] order = { "[log] spillzdrop.noads", "[billing] spillzdrop.noads not owned", "[ads] interstitial " + RESTART + ": shown" };
        Assert.All(order, line => Assert.Contains(line, retry));
        // Sorting the expected lines by their position in the output gives back this list only if
        // they appeared in this order: the no-ads lookup, then the billing check, then the ad.
        Assert.Equal(order.OrderBy(retry.IndexOf), order);
    }

    [Fact]
    public void InterstitialRulesWaitForStartDelaysAndCooldownsAndListedLocations()
    {
        // The waits below bound each window: the first delay ends after 31 s, a hint press blocks
        // for about 30 s, a shown interstitial or cross-promotion ad blocks for about 60 s, and
        // after a relaunch the delay ends between 29.9 and 30.1 s.
        Func<string, bool> canShow = SpillzDropGameSettingsManager.CanShowInterstitialAtLocation;
        Play();
        Run("wait 31");
        Assert.False(canShow(RESTART));
        Run("wait 90");
        Assert.True(canShow(RESTART));
        Assert.False(canShow("interstitial_home"));
        Assert.False(canShow("interstitial_unlisted"));

        Run("call GameplayScreen OnShowHintPressed");
        Assert.False(canShow(RESTART));
        Run("wait 30.1");
        Assert.True(canShow(RESTART));

        Run("call GameplayScreen OnRetryPressed");
        Assert.False(canShow(RESTART));
        Run("wait 60.1");
        Assert.True(canShow(RESTART));
        AdEvents.CrossPromotionAdShown();
        Assert.False(canShow(RESTART));

        Run("wait 60.1");
        Relaunch();
        Run("wait 29.9");
        Assert.False(canShow(RESTART));
        Run("wait 0.2");
        Assert.True(canShow(RESTART));
    }

    [Fact]
    public void PausingSchedulesOneReminderPerEntryAndResumingCancelsThem()
    {
        // The added entry's title key has no translation, and the print below shows it passed
        // through unchanged while the message key is translated.
        ServeEdited(settings => ((JArray)settings["pushNotificationInfos"]).Add(new JObject { ["timeInMilliSeconds"] = 5000, ["title"] = "Unknown.Title", ["message"] = "Push.Reminder.Message" }));
        Play();

        string paused = Printed("pause");
        Assert.Equal(2, Count(paused, "[push] in"));
        Assert.Contains("[push] in 86400000 ms: Your cup is empty / The balls are waiting. Come back and draw a line!", paused);
        Assert.Contains("[push] in 5000 ms: Unknown.Title / The balls are waiting. Come back and draw a line!", paused);
        Assert.Contains("[push] all cancelled", Printed("resume"));
    }

    [Fact]
    public void DebugMenuUnlocksTogglesHintLinesAndJumpsToLevels()
    {
        Play();
        Run("debug Unlock All Levels");
        Assert.Equal(1000, Levels.GetUnlockedLevel());

        Run("debug Hint Lines off");
        // The toggle button's name flips to the opposite command after each use.
        Assert.Contains(All<EllavioDebugButton>(), b => b.name == "Hint Lines On");
        Run("debug Go To Level 3", "wait 0");
        Assert.Equal(3, Levels.GetCurrentLevelIndex());
        Assert.True(HintShown());

        // A non-numeric level argument ends at index 0.
        Run("debug Hint Lines On", "debug Go To Level abc", "wait 0");
        Assert.Contains(All<EllavioDebugButton>(), b => b.name == "Hint Lines Off");
        Assert.Equal(0, Levels.GetCurrentLevelIndex());
        Assert.False(HintShown());

        // Unlocking a single level also moves the current level to it.
        Run("debug Unlock Level 5");
        Assert.Equal(5, Levels.GetUnlockedLevel());
        Assert.Equal(5, Levels.GetCurrentLevelIndex());
    }
}
