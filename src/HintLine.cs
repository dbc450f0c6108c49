/*
 * Shows or hides every child of this object. At Start it uses LevelManager's per-level hint flag,
 * and a later ShowHintLine event turns the children on for the rest of the scene.
 */
using Core.Utils;
using UnityEngine;

public class HintLine : BaseBehaviour
{
    #region Overrides

    protected override void Awake()
    {
        GameEvents.ShowHintLine += ShowHintLine;
    }

    protected override void Start()
    {
        bool show = MonoSingleton<LevelManager>.Instance.AreHintLinesEnabledThisLevel();
        ShowChildren(show);
    }

    private void ShowHintLine()
    {
        ShowChildren(true);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.ShowHintLine -= ShowHintLine;
    }

    #endregion Overrides

    #region Private Methods

    private void ShowChildren(bool show)
    {
        // Enumerating a Transform yields only direct children; deeper objects follow their
        // parent's active state.
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(show);
        }
    }

    #endregion Private Methods
}
