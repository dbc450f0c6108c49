/*
 * Counts Ball-tagged colliders inside its trigger and shows count/target. The target comes from
 * LevelManager's current level. The first time the count reaches the target it reports once to
 * Level.CupFull. The info panel hides on LevelComplete or GameOver, and solid collisions trigger a
 * haptic pulse.
 */
using TMPro;
using UnityEngine;
using Core.Utils;

public class TargetCup : MonoBehaviour
{
    [SerializeField] private TextMeshPro m_targetText;
    [SerializeField] private GameObject m_infoPanel;
    private int m_numberOfBallsInTarget = 0;
    /// <summary>
    /// Set once and never cleared, so balls leaving afterwards do not undo the report.
    /// </summary>
    private bool m_cupFull;
    private int m_targetCount;

    #region Overrides

    private void Start()
    {
        // Read in Start, so LevelManager must already point at a loaded server level.
        m_targetCount = MonoSingleton<LevelManager>.Instance.GetTargetForCurrentLevel();
        UpdateVisuals();
    }

    private void Awake()
    {
        GameEvents.LevelComplete += HandleGameOver;
        GameEvents.GameOver += HandleGameOver;
    }
    private void OnDestroy()
    {
        GameEvents.LevelComplete -= HandleGameOver;
        GameEvents.GameOver -= HandleGameOver;
    }
    private void HandleGameOver()
    {
        m_infoPanel.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Ball"))
        {
            m_numberOfBallsInTarget++;
            // The count is clamped to 0–100, so a 101st ball still shows 100.
            m_numberOfBallsInTarget = Mathf.Clamp(m_numberOfBallsInTarget, 0, 100);

            UpdateVisuals();
            CheckCount();
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Ball"))
        {
            m_numberOfBallsInTarget--;
            // The clamp at 0 stops extra exit events from making the count negative.
            m_numberOfBallsInTarget = Mathf.Clamp(m_numberOfBallsInTarget, 0, 100);

            UpdateVisuals();
            CheckCount();
        }
    }

    private void CheckCount()
    {
        // With a target of 3, the third ball to enter gives 3 >= 3 and reports once. A target of 0
        // reports on the first enter or exit.
        if (m_numberOfBallsInTarget >= m_targetCount && m_cupFull == false)
        {
            m_cupFull = true;
            // Needs a Level component in the loaded scenes; without one this call throws.
            FindObjectOfType<Level>().CupFull();
        }
    }

    #endregion Overrides

    #region Public API

    public int GetNumBalls()
    {
        return m_numberOfBallsInTarget;
    }

    #endregion Public API
    #region Private API

    private void UpdateVisuals()
    {
        m_targetText.text = m_numberOfBallsInTarget.ToString() + "/" + m_targetCount.ToString();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Fires on every solid collision with the cup, separate from the trigger counting.
        HapticFeedbackManager.SELECTION_HAPTIC.Trigger();

    }


    #endregion Private API
}
