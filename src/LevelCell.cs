/*
 * Drives one button in the level-select grid. Configure stores a zero-based index, shows it
 * one-based and toggles the locked overlay; pressing the button loads that stored index.
 */
using Core.Audio;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class LevelCell : BaseBehaviour
{
    #region Variables Editor

        [SerializeField]  private Text m_levelNumber;
        [SerializeField]  private GameObject m_lockedState;

    #endregion Variables Editor
    #region Variables
        private int m_level;

    #endregion Variables

    #region Public API

    public void Configure(int level, bool locked)
    {
        m_level = level;

        // The label is one-based, so index 0 displays "1".
        m_levelNumber.text = (level + 1).ToString();
        m_lockedState.SetActive(locked);
    }

    public void OnLevelPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE);

        // The locked flag only drives the overlay; this method loads whatever index Configure
        // stored.
        MonoSingleton<LevelManager>.Instance.LoadLevel(m_level);
    }
    #endregion Public API
}
