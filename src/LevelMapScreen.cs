/*
 * Fills a scrolling list with one world cell per block of levels when the screen starts, sized
 * from the server's levelsPerWorld setting, and goes back to the start screen on back.
 */
using Core.Audio;
using Core.Utils;
using UI;
using UnityEngine;

public class LevelMapScreen : UI.Screen
{
    //=== Serialized ==========================================

    [SerializeField]
    private LevelGroupCell m_levelGroupCell;
    [SerializeField]
    private RectTransform m_content;

    //=== Method ==============================================

    public void OnBackButtonPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_BACK, 2);
        SpillzDropScreenManager.ReplaceScreen(ScreenID.START_SCREEN);
    }

    protected override void Start()
    {
        base.Start();
        SpillzDropServerObjects.SpillzDropGameSettings settings = SpillzDropGameSettingsManager.Instance.GetGameSettings();
        var levels = MonoSingleton<LevelManager>.Instance.GetLevels();
        // The float cast keeps the last partial world: 25 levels at 10 per world gives
        // CeilToInt(2.5) = 3 cells, starting at indices 0, 10 and 20.
        int numWorlds = Mathf.CeilToInt((float)levels.Count / settings.gameplaySettings.levelsPerWorld);
        for (int i = 0; i < numWorlds; i++)
        {
            LevelGroupCell cell = Instantiate(m_levelGroupCell, m_content, false);
            cell.Configure(i * settings.gameplaySettings.levelsPerWorld, settings.gameplaySettings.levelsPerWorld);
        }
    }
}
