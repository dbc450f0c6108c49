/*
 * Checks server-driven data: booting loads the twelve-level list and the first scene, level loads
 * replace the scene and wrap past the end, a missing level list falls back to the default scene,
 * and fetched settings match the served JSON while keeping defaults for omitted fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SpillzDropServerObjects;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The level list and game settings from the server.</summary>
public class ServerTests : GameTest
{
    [Fact]
    public void LevelsFollowLevelOrderWrapPastTheEndAndReplaceTheLoadedScene()
    {
        var loaded = new List<string>();
        GameHost.Boot();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
        Run("wait 0");

        Assert.Equal(Enumerable.Range(1, 12).Select(n => "Level " + n), Levels.GetLevels().Select(l => l.name));
        TargetCup firstCup = Find<TargetCup>();

        Run("call LevelManager LoadLevel 3");
        // A destroyed Unity object converts to false, so the previous level's cup is gone.
        Assert.False(firstCup);
        Assert.Single(All<TargetCup>());
        Assert.Single(All<GameplayScreen>());

        // Index 12 is one past the last level and wraps to 0; indexes are zero-based, which is why
        // index 3 loaded Level04.
        Run("call LevelManager LoadLevel 12");
        Assert.Equal(0, Levels.GetCurrentLevelIndex());
        Assert.Equal(new[] { "Level01", "Level04", "Level01" }, loaded);
    }

    [Fact]
    public void WithoutServerLevelsTheDefaultSceneLoads()
    {
        ServeEdited(settings => { }, "spillzdrop/levels.json");
        var loaded = new List<string>();
        GameHost.Boot();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
        Run("wait 0");

        Assert.Contains("[server] GET /spillzdrop/levels: not found", Output);
        Assert.Empty(Levels.GetLevels());
        Assert.Equal(new[] { LevelManager.DEFAULT_LEVEL }, loaded);

        // With no level list, filling the cup leaves the unlocked level at 0.
        Find<Level>().CupFull();
        Assert.Equal(0, Levels.GetUnlockedLevel());
    }

    [Fact]
    public void EveryMappedSettingIsFilledFromTheServer()
    {
        Play();
        SpillzDropGameSettings settings = SpillzDropGameSettingsManager.Instance.GetGameSettings();
        JObject server = JObject.Parse(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "server", "gamesettings.json")));

        // Each section is compared with the client object serialized back to JSON, so any field
        // that differs, or that is present on only one side, fails.
        Assert.Equal(server["gameplaySettings"], JObject.FromObject(settings.gameplaySettings));
        Assert.Equal(server["adSettings"], JObject.FromObject(settings.adSettings));
        Assert.Equal(server["iapProducts"], JObject.FromObject(settings.iapProducts));
        Assert.Equal(server["pushNotificationInfos"], JArray.FromObject(settings.pushNotificationInfos));
    }

    [Fact]
    public void MaxPointsKeepsItsDefaultWhenTheServerSendsNone()
    {
        // The value's Parent is its property, so this drops the maxPoints key entirely.
        ServeEdited(settings => settings["gameplaySettings"]["maxPoints"].Parent.Remove());
        Play();

        Assert.Equal(300, SpillzDropGameSettingsManager.Instance.GetGameSettings().gameplaySettings.maxPoints);
        Assert.Equal(10, SpillzDropGameSettingsManager.Instance.GetGameSettings().gameplaySettings.levelsPerWorld);
    }
}
