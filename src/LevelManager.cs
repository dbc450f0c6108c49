/*
 * Singleton that owns the ordered level list and the level scene that is currently loaded.
 * FetchLevelsData replaces the list and asks the levels server for data; GetLevelsSuccess refills
 * it in the order the server gives. LoadLevel unloads the previous scene and loads the chosen one
 * additively, falling back to DEFAULT_LEVEL while the list is empty. GameEvents handlers track
 * game over, restarts and the hint flag, and completing a level advances the saved unlock index.
 */
using System;
using System.Collections.Generic;
using Core.Analytics;
using Core.Utils;
using Kanga;
using Kanga.Utils;
using KangaObjects;
using SpillzDropServerObject;
using SpillzDropServerObjects;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoSingleton<LevelManager>, SpillzDropLevelsServer.IDelegate
{
    public const string PREFAB_NAME = "Prefabs/LevelManager";
    /// <summary>
    /// Scene name loaded when no server level list is available.
    /// </summary>
    public const string DEFAULT_LEVEL = "Ash028";

    #region Variables Editor

    [SerializeField] private Vector2 m_minVel;

    #endregion Variable Editor

    #region Variables

    private List<SpillzDropLevel> m_levels;
    private SpillzDropLevelsServer m_levelsServer;

    private string m_loadedScene;
    /// <summary>
    /// -1 means no level scene is loaded; DestroyLevel resets the index to this value.
    /// </summary>
    private int m_currentLevelNumber = -1;
    private int m_levelRestarts;
    private bool m_isGameOver;
    private bool m_hintLinesEnabledForThisLevel;

    #endregion Variables

    #region Overrides

    /// <summary>
    /// Subscribes the four GameEvents handlers that OnDestroy removes.
    /// </summary>
    protected override void Init()
    {
        GameEvents.RestartLevel += HandleRestartLevel;
        GameEvents.LevelComplete += HandleLevelComplete;
        GameEvents.GameOver += HandleGameOver;
        GameEvents.ShowHintLine += HandleShowHintLine;
    }

    protected override void Awake()
    {
        base.Awake();

        FetchLevelsData();
    }

    protected override void Start()
    {
        base.Start();

        // A new player causes a fresh fetch, which empties the level list until the server
        // responds.
        KangaEvents.NewPlayer += HandleNewPlayer;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        KangaEvents.NewPlayer -= HandleNewPlayer;
        GameEvents.RestartLevel -= HandleRestartLevel;
        GameEvents.LevelComplete -= HandleLevelComplete;
        GameEvents.GameOver -= HandleGameOver;
        GameEvents.ShowHintLine -= HandleShowHintLine;
    }

    #endregion Overrides

    #region Public API

    private void HandleNewPlayer(Player player)
    {
        FetchLevelsData();
    }

    private void HandleShowHintLine()
    {
        m_hintLinesEnabledForThisLevel = true;
    }

    public bool AreHintLinesEnabledThisLevel()
    {
        // The debug page flag turns hint lines on for every level, whatever the per-level state.
        return m_hintLinesEnabledForThisLevel || SpillDropDebugPage.m_debugHelperLines;
    }

    public void FetchLevelsData()
    {
        // The list is replaced before the request, so readers see an empty list until
        // GetLevelsSuccess fills it.
        m_levels = new List<SpillzDropLevel>();
        m_levelsServer = new SpillzDropLevelsServer(this);
        m_levelsServer.GetLevels();
    }

    /// <summary>
    /// The hint flag is not reset, so a hint unlocked before the restart stays on after the reload.
    /// </summary>
    private void HandleRestartLevel()
    {
        m_isGameOver = false;
        m_levelRestarts++;
        // The index is passed by value before LoadLevel calls DestroyLevel, which sets the field
        // to -1.
        LoadLevel(m_currentLevelNumber);
    }

    public int GetNumRestarts()
    {
        return m_levelRestarts;
    }

    public int GetCurrentLevelIndex()
    {
        return m_currentLevelNumber;
    }

    private void HandleGameOver()
    {
        m_isGameOver = true;
    }

    public Vector2 GetMinVelForBalls()
    {
        return m_minVel;
    }

    public int GetUnlockedLevel()
    {
        return SaveDataManager.GetInt(BucketGameplay.UNLOCKED_LEVEL);
    }

    public bool IsGameOver()
    {
        return m_isGameOver;
    }

    private void HandleLevelComplete()
    {
        // Setting game over here makes ObjectCreation stop reading drawing input once the level is
        // won.
        m_isGameOver = true;
        m_levelRestarts = 0;

        int unlockedLevel = GetUnlockedLevel();
        
        // Progress only moves when the finished level is at or past the saved unlock, so replaying
        // older levels keeps it. Without a server level list there is no progress to save.
        if (m_levels.Count > 0 && m_currentLevelNumber >= unlockedLevel)
        {
            // Example with 10 levels: a saved unlock of 4 and a finished index of 4 gives 5; at
            // index 9 the result is Min(10, 9), so it stays 9.
            unlockedLevel = Mathf.Min(unlockedLevel + 1, m_levels.Count - 1);
            
            // Save progress.
            SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, unlockedLevel);

            // Example for the world check below: with levelsPerWorld set to 10, finishing index 9
            // gives 10 % 10 == 0. The value sent under WORLD_ID is the finished level's objectID
            // from GetLevelID.
            SpillzDropGameSettings gameSettings = SpillzDropGameSettingsManager.Instance.GetGameSettings();


            // Sent when the finished level is the last of its world, which unlocks the next world.
            // A levelsPerWorld of zero would throw.
            if (((m_currentLevelNumber + 1) % gameSettings.gameplaySettings.levelsPerWorld) == 0)
            {
                // Analytics
                Dispatcher.SendEvent(Events.WORLD_UNLOCKED, Params.WORLD_ID, MonoSingleton<LevelManager>.Instance.GetLevelID());
            }

        }

        // The completion trigger fires on every completion, whether or not progress was saved.
        MonoSingleton<MenuObserver>.Instance.FireTrigger(MenuObserver.Triggers.COMPLETED_CHALLENGE, m_currentLevelNumber);
    }

    
    /// <summary>
    /// Acts only when a scene name is recorded, and then clears both the name and the index.
    /// </summary>
    private void DestroyLevel()
    {
        if (!string.IsNullOrEmpty(m_loadedScene))
        {
            SceneManager.UnloadScene(m_loadedScene);
            m_currentLevelNumber = -1;
            m_loadedScene = null;
        }
    }

    public List<SpillzDropLevel> GetLevels()
    {
        return m_levels;
    }

    public bool IsLastLevel()
    {
        // With an empty list this compares against -1, which matches the index when no level is
        // loaded.
        return m_currentLevelNumber == m_levels.Count - 1;
    }

    public void LoadNextLevel()
    {
        m_isGameOver = false;
        m_hintLinesEnabledForThisLevel = false;
        m_levelRestarts = 0;
        // From index 3 this loads 4; from the last index, LoadLevel wraps to 0.
        LoadLevel(m_currentLevelNumber + 1);
    }

    public void LoadCurrentLevel()
    {
        LoadLevel(m_currentLevelNumber);
    }

    public void LoadUnlockedLevel()
    {
        LoadLevel(GetUnlockedLevel());
    }

    /// <summary>
    /// Only indices at or beyond the list count are wrapped. With an empty list every index leads
    /// to DEFAULT_LEVEL.
    /// </summary>
    public void LoadLevel(int level)
    {
        m_isGameOver = false;
        DestroyLevel();

        // Example with 10 levels: a request for 10 loads index 0.
        if (level >= m_levels.Count)
        {
            level = 0;
        }

        // Bootstrap to first level if there's not valid server data.
        m_loadedScene = m_levels.Count > 0 ? m_levels[level].clientID : DEFAULT_LEVEL;

        // Additive loading keeps the scene that holds the managers and UI; DestroyLevel later
        // unloads this scene by name.
        SceneManager.LoadScene(m_loadedScene, LoadSceneMode.Additive);

        // The index is stored only after DestroyLevel has reset it to -1.
        m_currentLevelNumber = level;

        SpillzDropScreenManager.ReplaceScreen(ScreenID.GAMEPLAY_SCREEN, false);
    }

    public int GetTargetForCurrentLevel()
    {
        // Needs a loaded level from the server list: an index of -1 or an empty list throws an
        // out-of-range exception. GetCurrentLevel and GetLevelID share this requirement.
        return m_levels[m_currentLevelNumber].target;
    }

    public SpillzDropLevel GetCurrentLevel()
    {
        return m_levels[m_currentLevelNumber];
    }

    public void ClearSaveData()
    {
        // Resets the saved unlock to index 0, as for a new save.
        SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, 0);
    }

    #endregion Public API

    /// <summary>
    /// Unloads the level without loading another and clears the per-level hint and restart state.
    /// </summary>
    internal void QuitLevel()
    {
        m_hintLinesEnabledForThisLevel = false;
        m_levelRestarts = 0;
        DestroyLevel();
    }

    public string GetLevelID()
    {
        return m_levels[m_currentLevelNumber].objectID;
    }

    #region Static Interface

    /// <summary>
    /// Creates the prefab from Resources only when no LevelManager exists in the loaded scenes; a
    /// missing resource is silently ignored.
    /// </summary>
    public static void Instantiate()
    {
        var levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
        if (levelManager == null)
        {
            var resource = Resources.Load(PREFAB_NAME) as GameObject;
            if(resource != null)
            {
                // The argument is a GameObject, so this call goes to Unity's Object.Instantiate
                // rather than to this static method.
                Instantiate(resource);
            }
        }
    }

    #endregion Static Interface

    #region IDelegates

    /// <summary>
    /// Builds the list in LevelOrder's sequence. The count comes from GetNumHits, so
    /// orderedLevelIDs must have at least that many entries.
    /// </summary>
    public void GetLevelsSuccess(ResponseObjectHandler objHandler)
    {
        int numHits = objHandler.GetNumHits();
        LevelOrder levelOrder = objHandler.GetHelperObject<LevelOrder>();

        // Clearing first stops a second response for the same list from adding duplicates.
        m_levels.Clear();

        // Add Hits in order.
        for (int i = 0; i < numHits; i++)
        {
            string id = levelOrder.orderedLevelIDs[i];

            SpillzDropLevel currentLevel = objHandler.GetHit<SpillzDropLevel>(id);

            m_levels.Add(currentLevel);
        }
    }

    /// <summary>
    /// On failure the list stays as FetchLevelsData left it, which is empty, so LoadLevel falls
    /// back to DEFAULT_LEVEL.
    /// </summary>
    public void GetLevelsFail(System.Collections.Hashtable error)
    {
    }

    #endregion IDelegates
}
