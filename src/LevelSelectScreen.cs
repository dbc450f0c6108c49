/*
 * Builds one level cell per level in a caller-given range, flagging each by comparing it with the
 * saved unlocked index; back returns to the map screen.
 */
using Core.Audio;
using Core.Utils;
using UI;
using UnityEngine;

public class LevelSelectScreen : UI.Screen
{
    //=== Serialized ==========================================

    [SerializeField]
    private LevelCell m_cell;
    [SerializeField]
    private RectTransform m_content;

    //=== Methods =============================================

    public void OnBackButtonPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_BACK, 2);
        SpillzDropScreenManager.ReplaceScreen(ScreenID.CHALLENGES_MAP_SCREEN);
    }


    public void Configure(int startIndex, int numLevels)
    {
        var levels = MonoSingleton<LevelManager>.Instance.GetLevels();
        int unlockedLevel = SaveDataManager.GetInt(BucketGameplay.UNLOCKED_LEVEL);
        // The range is clamped to the level list: start 20, count 10 and 25 levels gives cells 20
        // to 24. A cell gets true when its index exceeds the saved index, so with 3 saved, levels
        // 0 to 3 get false.
        for (int i = startIndex; i < levels.Count && i < startIndex + numLevels; i++)
        {
            LevelCell cell = Instantiate(m_cell, m_content, false);
            cell.Configure(i, i > unlockedLevel);
        }
    }
}
