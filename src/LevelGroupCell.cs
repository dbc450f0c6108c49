using Core.Audio;
using Core.Utils;
using UnityEngine;

/// <summary>
/// One world on the map. Pressing it opens level select for that world's levels.
/// </summary>
public class LevelGroupCell : BaseBehaviour
{
    #region Variables

    private int m_startIndex;
    private int m_numLevels;

    #endregion Variables

    #region Public API

    public void Configure(int startIndex, int numLevels)
    {
        m_startIndex = startIndex;
        m_numLevels = numLevels;
    }

    public void OnGroupPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        LevelSelectScreen levelSelect = (LevelSelectScreen)SpillzDropScreenManager.ReplaceScreen(ScreenID.LEVEL_SELECT_SCREEN);
        levelSelect.Configure(m_startIndex, m_numLevels);
    }

    #endregion Public API
}
