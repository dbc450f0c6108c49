/*
 * Gives the ScreenManager its root canvas in Awake and pushes the start screen in Start. Awake
 * running before Start means the canvas is set before the first screen is shown.
 */
using Core.Utils;
using UI;
using UnityEngine;

public class MiniBootstrap : BaseBehaviour
{
    [SerializeField] private Canvas m_canvas;
    #region Overrides

    protected override void Awake()
    {
        base.Awake();

        MonoSingleton<ScreenManager>.Instance.SetRootCanvas(m_canvas);

        // Cap target frame rate to 60 FPS on iOS.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.targetFrameRate = 60;
        }
    }

    protected override void Start()
    {
        base.Start();

        SpillzDropScreenManager.PushScreen(ScreenID.START_SCREEN, false);
    }

    #endregion Overrides
}
