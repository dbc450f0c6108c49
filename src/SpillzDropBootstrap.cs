/*
 * Game-specific startup that overrides the shared bootstrap's hooks. These hooks create the
 * server, settings and save singletons, wire the ads and products, and append the quest system and
 * level manager to the init list. On Start it asks once for storage permission, then either shows
 * the start screen or, on first launch, loads the unlocked level a frame later.
 */
using System.Collections;
using Core.Ads;
using Core.Localisation;
using Core.Utils;
using Kanga.Market;
using UnityEngine;

public class SpillzDropBootstrap : Core.Bootstrap {
    const string PERMISSIONS_ASKED = "permissions_asked";

    protected override void Init() {
        base.Init();
    }

    protected override void InitDebugger() {
        Core.Debugging.Debugger.Init(typeof(SpillzDropSystems.Systems), null);
    }

    protected override void InitServer() {
        SpillzDropServer.Instance.Touch();
    }

    protected override void InitGameSettings() {
        SpillzDropGameSettingsManager.Instance.Touch();
    }

    protected override void InitSaveDataManager() {
        SpillzDropSaveManager.Instance.Touch();
    }

    protected override void InitCrossPromotionInterstitialsAndBanners() {
        CrossPromotionInterstitialPopup.ConfigureCrossPromotionAds(CrossPromotionLocations.INTERSTITIAL, CrossPromotionLocations.BOOT_INTERS);
        CrossPromotionBanner.ConfigureCrossPromotionBannerAds(CrossPromotionLocations.BANNER);
    }

    protected override void InitAdsCanShowInterstitial() {
        // Hands the settings manager's static check to the ads manager, which uses it to decide,
        // per location, whether an interstitial may appear.
        AdsManager.Instance.SetCanShowIntersitialAtLocationDelegate(SpillzDropGameSettingsManager.CanShowInterstitialAtLocation);
    }

    protected override void InitProductManager() {
        ProductManager.Instance.RegisterProducts(new SpillzDropProducts());
    }

    /// <summary>
    /// This override is empty and does not call base, so the base check is skipped.
    /// </summary>
    protected override void CheckProjectEnableSlowDeviceCheck() {
    }

    void InitQuestSystem() {
        Kanga.QuestSystemKanga.Initialize();
    }

    protected override void AmmendInitList() {
        // Appended in this order, with the quest system before the level manager.
        m_initList.Add(InitQuestSystem);

        m_initList.Add(LevelManager.Instantiate);
    }

    protected override void Awake() {
        // Call the base class
        base.Awake();
    }

    protected override void Start() {
        base.Start();

        // The PlayerPrefs flag is set before the request, so the prompt appears at most once even
        // if it is declined. A device that already has permission never sets the flag.
        if (PlayerPrefs.GetInt(PERMISSIONS_ASKED, 0) == 0 && !DeviceSettingsManager.Instance.Settings.HasStoragePermission()) {
            PlayerPrefs.SetInt(PERMISSIONS_ASKED, 1);
            DeviceSettingsManager.Instance.Settings.RequestStoragePermision(TextManager.Get("Android.StoragePermissionTitle"),
                                                                            TextManager.Get("Android.StoragePermissionBody"), TextManager.Get("Android.Okay"));
        }

        RateAppManager.Instance.SetPopupScreen(ScreenID.GAMEPLAY_SCREEN);

        bool tutorialPlayed = SaveDataManager.GetBool(BucketGameplay.TUTORIAL_PLAYED, false);
        // Returning players see the start screen, while a first launch goes straight to gameplay.
        if (tutorialPlayed) {
            SpillzDropScreenManager.PushScreen(ScreenID.START_SCREEN, false);
        } else {
            StartCoroutine(OneFrameDelayedLoadLevel());
        }
    }

    IEnumerator OneFrameDelayedLoadLevel() {
        // Waits one frame after Start. The tutorial flag is written only after the level load
        // call, so if the game stops before that point, the next launch takes the first-launch
        // path again.
        yield return null;

        SpillzDropScreenManager.PushScreen(ScreenID.GAMEPLAY_SCREEN, false);
        LevelManager.Instance.LoadUnlockedLevel();

        SaveDataManager.SetBool(BucketGameplay.TUTORIAL_PLAYED, true);
    }

}
