/*
 * Runs the start screen. On start it shows the next playable level number and tries the
 * home-screen special offer. It also adds one ambient cross-promotion when allowed and may show a
 * boot-time cross-promotion interstitial. Its buttons open settings, go to the map, or enter
 * gameplay at the unlocked level.
 */
using Core.Ads;
using Core.Audio;
using Core.Localisation;
using Core.Utils;
using Kanga;
using Kanga.Market;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class SplashScreen : UI.Screen
{
    //=== Serialized ==========================================

    [SerializeField]
    private Text m_currentLevel = default;
    [SerializeField]
    private RectTransform m_crossPromoAmbientContainer = null;
    [SerializeField]
    private CrossPromotionAmbient m_crossPromoAmbientModel = null;

    //=== Methods =============================================

    protected override void Start()
    {
        base.Start();

        // The unlocked index is zero-based, so index 0 is shown as level 1 through the localized
        // format string.
        m_currentLevel.text = string.Format(TextManager.Get("Gameplay.Level"), MonoSingleton<LevelManager>.Instance.GetUnlockedLevel() + 1);
        MonoSingleton<SpecialOfferManager>.Instance.TryShowSpecialOfferAtLocation("location_home_screen");
        GenerateAmbientCrossPromotion();

        CrossPromotionInterstitialPopup.TryShowBootPromotionInterstitial();
    }

    private void GenerateAmbientCrossPromotion()
    {
        bool canShowAmbient = MonoSingleton<CrossPromotionManager>.Instance.CanShowCrossPromotionAtLocation(CrossPromotionLocations.AMBIENT);
        // The empty-container check stops a second ambient promotion from being added, and a null
        // model skips the step.
        if (m_crossPromoAmbientModel != null && canShowAmbient && m_crossPromoAmbientContainer.transform.childCount == 0)
        {
            CrossPromotionAmbient cpa = Instantiate(m_crossPromoAmbientModel, m_crossPromoAmbientContainer);
            cpa.Init(CrossPromotionLocations.AMBIENT, AdLocations.CROSS_PROMO_START_SCREEN, null);
        }

    }

    public void OnSettingsPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        PopupBase.ShowPopup<PopUpSettings>("Prefabs/PopUps/PopUpSettings");
    }

    public void OnTapToContinuePressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        // The gameplay screen is put in place before the unlocked level is loaded.
        SpillzDropScreenManager.ReplaceScreen(ScreenID.GAMEPLAY_SCREEN);
        MonoSingleton<LevelManager>.Instance.LoadUnlockedLevel();
    }

    public void OnLevelSelectPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        SpillzDropScreenManager.ReplaceScreen(ScreenID.CHALLENGES_MAP_SCREEN);
    }
}
