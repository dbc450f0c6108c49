/*
 * Counts cups reported full. Once the count reaches the serialized target, it raises TargetCupFull
 * and then LevelComplete.
 */
using UnityEngine;
using Core.Utils;

public class Level : BaseBehaviour
{
    [SerializeField] private int m_numberOfTargetCupsInLevel = 1;
    private int m_numberOfCupsFull;

    #region Overrides

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    #endregion Overrides

    #region Public API

    public void CupFull()
    {
        m_numberOfCupsFull++;
        // Example with a target of 2: the first call leaves the count at 1 and does nothing; the
        // second call fires both events. Any further call fires them again.
        if (m_numberOfCupsFull >= m_numberOfTargetCupsInLevel)
        {
            GameEvents.SendTargetCupFull();
            GameEvents.SendLevelCompleteEvent();
        }
    }
    #endregion Public API
}
