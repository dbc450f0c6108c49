/*
 * Popup offering extra balls for watching a rewarded ad. On wake it fills its text with the
 * configured ball count. The ad callback raises the extra balls event on a finished view, or shows
 * a no-connection popup, and then closes in every case.
 */
using Core.Ads;
using Core.Localisation;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class PopUpExtraBalls : PopupBase {
    public const string PREFAB_NAME = "Prefabs/PopUps/PopUpExtraBalls";

    [SerializeField] Text m_ballsText;
    
    protected override void Awake() {
        base.Awake();

        var gameSettings = SpillzDropGameSettingsManager.Instance.GetGameSettings();

        // The localised text needs a {0} slot, because string.Format puts the count there. For
        // example, a setting of 3 gives the text with 3 in that slot.
        m_ballsText.text = string.Format(TextManager.Get("ExtraBalls.Content"), gameSettings.gameplaySettings.numExtraBalls);
    }

    protected override void OnEnable() {
        base.OnEnable();
    }

    protected override void OnDisable() {
        base.OnDisable();
    }

    public void OnClosePressed() {
        Close();
    }

    public void OnExtraBallsButtonPressed() {
        AdsManager.Instance.ShowUserRequestedAd(RewardAdExtraBallsFinished, AdLocations.REWARD_EXTRA_BALLS);
    }

    /// <summary>
    /// Any other result just closes the popup and grants nothing.
    /// </summary>
    void RewardAdExtraBallsFinished(AdsManager.VideoResult result) {
        switch (result) {
            case AdsManager.VideoResult.Finished:
                GameEvents.SendExtraBallsEvent();
                break;
            case AdsManager.VideoResult.FailedNoInternet:
                PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
                break;
        }
        Close();
    }
}
