/*
 * Drives the in-level HUD and its end-of-level flows, routing button presses to the audio, ads,
 * level and screen managers. It subscribes to static game and ad events in Awake and drops them in
 * OnDestroy. A level completion hides the HUD and runs a timed coroutine that reveals the
 * completion panel. A game over plays a countdown, then tries an interstitial, then fades to black
 * and raises the restart event. Whenever ad availability changes, the hint and extra-balls reward
 * buttons are refreshed, and two bool fields limit the extra-balls offer and claim to one each per
 * screen instance.
 */
using UnityEngine;
using UI;
using Core.Utils;
using Core.Localisation;
using Core.Audio;
using Core.Events;
using System.Collections;
using Core.Ads;
using Core;
using Kanga.Market;
using Kanga;

public class GameplayScreen : UI.Screen
{
    //=== Static ==============================================
    private const string ANIM_BLACKFADE = "BlackFade";
    private const string ANIM_BLACKFADEIN = "BlackFadeIn";
    private const string ANIM_COUNTDOWN = "Countdown";
    private const string AUDIO_KEY = "AUDIO";

    //=== Serialized ==========================================

    [SerializeField]
    private GameObject m_levelComplete;
    [SerializeField]
    private GameObject m_nextLevelButton;
    [SerializeField]
    private GameObject m_endflow;
    [SerializeField]
    private UIAnimator m_gameverAnim;
    [SerializeField]
    private UIAnimator m_fadeToBlack;
    [SerializeField]
    private GameObject m_hintLineButtonFade;
    [SerializeField]
    private GameObject m_hintLineButton;
    [SerializeField]
    private GameObject m_extraBallsButtonFade;
    [SerializeField]
    private GameObject m_extraBallsButton;
    [SerializeField]
    private RectTransform m_crossPromoAmbientContainer = null;
    [SerializeField]
    private CrossPromotionAmbient m_crossPromoAmbientModel = null;

    [Header("Audio")]
    [SerializeField]
    private GameObject m_muteIcon;
    [SerializeField]
    private GameObject m_audioIcon;

    [Header("HUD Buttons")]
    [SerializeField]
    private System.Collections.Generic.List<GameObject> m_hudButtons;

    //=== Private =============================================
    private bool m_extraBallsOffered;
    /// <summary>
    /// Set once an extra-balls reward ad finishes; from then on RewardAdAvailability keeps the
    /// button hidden for the rest of this screen's life.
    /// </summary>
    private bool m_extraBallsClaimed;

    //=== Methods =============================================
    protected override void Awake()
    {
        base.Awake();
        // These are static events, so each subscription must be removed in OnDestroy or the events
        // would keep calling into a destroyed screen.
        GameEvents.LevelComplete += HandleLevelComplete;
        GameEvents.GameOver += HandleGameOver;

        AdEvents.RewardAdAvailability += RewardAdAvailability;
        SetAudio();
    }

    private void SetAudio()
    {
        // Leaves exactly one of the two icons active, matching the manager's current AudioEnabled
        // flag.
        bool audioOn = MonoSingleton<AudioManager>.Instance.AudioEnabled;
        if (audioOn)
        {
            m_audioIcon.SetActive(true);
            m_muteIcon.SetActive(false);
        }
        else
        {
            m_audioIcon.SetActive(false);
            m_muteIcon.SetActive(true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.LevelComplete -= HandleLevelComplete;
        GameEvents.GameOver -= HandleGameOver;

        AdEvents.RewardAdAvailability -= RewardAdAvailability;
    }

    protected override void Start()
    {
        base.Start();

        // The argument is never read; this call only runs the first refresh so the buttons match
        // ad availability before any event arrives.
        RewardAdAvailability(false);
        GenerateAmbientCrossPromotion();
    }

    private void RewardAdAvailability(bool available)
    {
        // The hint button gets its fade overlay whenever AdsManager reports the hint reward ad
        // cannot be shown, whatever bool the event carried.
        m_hintLineButtonFade.SetActive(!MonoSingleton<AdsManager>.Instance.CanShowUserRequestedAd(AdLocations.REWARD_HINT));
        
        // Extra balls
        SpillzDropServerObjects.SpillzDropGameSettings settings = SpillzDropGameSettingsManager.Instance.GetGameSettings();
        int retries = MonoSingleton<LevelManager>.Instance.GetNumRestarts();
        // Example: with retriesUntilExtraBalls at 3, restart counts 3, 6 and 9 give 0 and qualify,
        // while 4 gives 1 and does not. The setting must be nonzero, since 0 makes this modulo
        // throw DivideByZeroException.
        int retriesSinceLastExtraBalls = retries % settings.gameplaySettings.retriesUntilExtraBalls;
        // The retries > 0 check keeps a fresh level, where 0 % n is also 0, from offering extra
        // balls. Each screen serves one restart count, so the offer is made once per screen.
        if (retries > 0 && retriesSinceLastExtraBalls == 0 && !m_extraBallsOffered && MonoSingleton<AdsManager>.Instance.CanShowUserRequestedAd(AdLocations.REWARD_EXTRA_BALLS))
        {
            m_extraBallsOffered = true;
            ShowExtraBallsPopUp();
            // The popup appears at once, while the offered event is sent from a coroutine a
            // fraction of a second later.
            StartCoroutine(DelayedExtraBallsOfferedEvent());
        }
        // The button is shown only when the server enables it and until it has been claimed, and
        // it is greyed by the fade overlay when no reward ad is ready.
        m_extraBallsButton.SetActive(settings.gameplaySettings.extraBallsAlwaysOn && !m_extraBallsClaimed);
        m_extraBallsButtonFade.SetActive(settings.gameplaySettings.extraBallsAlwaysOn && !MonoSingleton<AdsManager>.Instance.CanShowUserRequestedAd(AdLocations.REWARD_EXTRA_BALLS));
        
    }

    IEnumerator DelayedExtraBallsOfferedEvent()
    {
        yield return new WaitForSeconds(0.2f); // Wait for other popups to load
        GameEvents.SendExtraBallsOfferedEvent();
    }
    
    private void GenerateAmbientCrossPromotion()
    {
        bool canShowAmbient = MonoSingleton<CrossPromotionManager>.Instance.CanShowCrossPromotionAtLocation(CrossPromotionLocations.AMBIENT);
        // The childCount check keeps a second ambient promotion from being added when the
        // container already holds one, and a null model skips the step entirely.
        if (m_crossPromoAmbientModel != null && canShowAmbient && m_crossPromoAmbientContainer.transform.childCount == 0)
        {
            CrossPromotionAmbient cpa = Instantiate(m_crossPromoAmbientModel, m_crossPromoAmbientContainer);
            cpa.Init(CrossPromotionLocations.AMBIENT, AdLocations.CROSS_PROMO_RESULTS, null);
        }
    }

    public void NoInternetConnection()
    {
        PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
    }

    /// <summary>
    /// Runs on level completion, not game over. The end-flow object appears first, and only after
    /// 1.5 seconds of scaled time are the completion panel, the game-over special offer location
    /// and the level-up sound triggered.
    /// </summary>
    IEnumerator WaitToGameOver()
    {
        m_endflow.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        m_levelComplete.SetActive(true);

        MonoSingleton<SpecialOfferManager>.Instance.TryShowSpecialOfferAtLocation("location_game_over");
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.LEVEL_UP, 2);
    }

    private void SetHUDButtonVisibility(bool visable)
    {
        if (m_hudButtons != null)
        {
            foreach (GameObject go in m_hudButtons)
            {
                go.SetActive(visable);
            }
        }
    }

    private void HandleLevelComplete()
    {
        // Starts the same way as HandleGameOver: the HUD is hidden and the game FX channel is
        // stopped.
        SetHUDButtonVisibility(false);
        MonoSingleton<AudioManager>.Instance.Stop(ObjectCreation.GAME_FX_CHANNEL);
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.LEVEL_COMPLETE, 2);

        // Switches off the game-over and fade objects so neither is left over the completion panel
        // that the coroutine reveals.
        m_gameverAnim.gameObject.SetActive(false);
        m_fadeToBlack.gameObject.SetActive(false);
        StartCoroutine(WaitToGameOver());
    }

    private void HandleGameOver()
    {
        SetHUDButtonVisibility(false);
        MonoSingleton<AudioManager>.Instance.Stop(ObjectCreation.GAME_FX_CHANNEL);
        m_gameverAnim.gameObject.SetActive(true);
        // Starts a callback chain. When the countdown ends, CountdownOverInterstitial tries an
        // interstitial; its callback FadeIn plays the black fade-in; that animation's callback
        // sends the restart event. The level restarts only at the end of this chain.
        m_gameverAnim.PlayAnimation(ANIM_COUNTDOWN, CountdownOverInterstitial);
    }
    
    private void CountdownOverInterstitial()
    {
        MonoSingleton<AdsManager>.Instance.TryToShowInterstitial(AdLocations.INTERSTITAL_RESTART, FadeIn);
    }

    private void FadeIn()
    {
        m_fadeToBlack.PlayAnimation(ANIM_BLACKFADEIN, GameEvents.SendRestartLevelEvent);
    }
    
    /// <summary>
    /// Only Finished grants the hint: the button is hidden and the show-hint event is raised.
    /// Failed shows the no-connection popup with the no-ad text, and FailedNoInternet shows it with
    /// its default text. Any other result does nothing.
    /// </summary>
    private void RewardAdHintFinished(AdsManager.VideoResult result)
    {
        switch (result)
        {
            case AdsManager.VideoResult.Finished:
                m_hintLineButton.SetActive(false);
                GameEvents.SendShowHintLineEvent();
                break;
            case AdsManager.VideoResult.Failed:
                PopupNoConnection popup = PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
                popup.Init(TextManager.Get("PopupNoConnection.NoAdToShow"));
                break;
            case AdsManager.VideoResult.FailedNoInternet:
                PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
                break;
        }
    }

    /// <summary>
    /// Mirrors RewardAdHintFinished, except that on Finished the claimed flag is also set, so later
    /// availability refreshes keep the button hidden.
    /// </summary>
    private void RewardAdExtraBallsFinished(AdsManager.VideoResult result)
    {
        switch (result)
        {
            case AdsManager.VideoResult.Finished:
                m_extraBallsClaimed = true;
                m_extraBallsButton.SetActive(false);
                GameEvents.SendExtraBallsEvent();
                break;
            case AdsManager.VideoResult.Failed:
                PopupNoConnection popup = PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
                popup.Init(TextManager.Get("PopupNoConnection.NoAdToShow"));
                break;
            case AdsManager.VideoResult.FailedNoInternet:
                PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
                break;
        }
    }

    public void OnRetryPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        // The restart event is handed to the interstitial call as its callback, so the restart
        // waits for that call to invoke it.
        MonoSingleton<AdsManager>.Instance.TryToShowInterstitial(AdLocations.INTERSTITAL_RESTART, GameEvents.SendRestartLevelEvent);
    }

    public void OnMutePressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        // Toggles the flag and then reads it back, so the icons follow the manager's actual state
        // rather than the assumed toggle.
        MonoSingleton<AudioManager>.Instance.SetAudioEnable(!MonoSingleton<AudioManager>.Instance.AudioEnabled, true, true);
        bool audioOn = MonoSingleton<AudioManager>.Instance.AudioEnabled;
        if (!audioOn)
        {
            m_audioIcon.SetActive(false);
            m_muteIcon.SetActive(true);
        }
        else
        {
            m_audioIcon.SetActive(true);
            m_muteIcon.SetActive(false);

        }

    }

    public void OnHomePressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_BACK, 2);
        // Navigation happens first and the home interstitial is only attempted afterwards, with no
        // callback, so leaving the level does not wait on the ad.
        MonoSingleton<LevelManager>.Instance.QuitLevel();
        SpillzDropScreenManager.ReplaceScreen(ScreenID.START_SCREEN);
        MonoSingleton<AdsManager>.Instance.TryToShowInterstitial(AdLocations.INTERSTITAL_HOME);
    }

    public void OnNextLevelPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        // Loading the next level is deferred to the NextLevel callback, which plays the button
        // sound a second time before LoadNextLevel.
        MonoSingleton<AdsManager>.Instance.TryToShowInterstitial(AdLocations.INTERSTITAL_NEXTLEVEL, NextLevel);
    }

    private void NextLevel()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        MonoSingleton<LevelManager>.Instance.LoadNextLevel();
    }

    public void OnLevelSelectPressed()
    {
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_BACK, 2);
        MonoSingleton<AdsManager>.Instance.TryToShowInterstitial(AdLocations.INTERSTITAL_LEVELSELECT, LevelSelect);
    }

    private void LevelSelect()
    {
        MonoSingleton<LevelManager>.Instance.QuitLevel();
        SpillzDropScreenManager.ReplaceScreen(ScreenID.CHALLENGES_MAP_SCREEN);
    }

    public void OnShowHintPressed()
    {
        // When the network is unreachable, the popup is shown instead, no ad is requested and the
        // button sound is skipped.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetConnection();
            return;
        }
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        MonoSingleton<AdsManager>.Instance.ShowUserRequestedAd(RewardAdHintFinished, AdLocations.REWARD_HINT);
      
    }

    public void OnExtraBallsPressed()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternetConnection();
            return;
        }
        MonoSingleton<AudioManager>.Instance.Play(AudioClips.BUTTON_POSITIVE, 2);
        MonoSingleton<AdsManager>.Instance.ShowUserRequestedAd(RewardAdExtraBallsFinished, AdLocations.REWARD_EXTRA_BALLS);
    }

    public void ShowExtraBallsPopUp()
    {
        PopupBase.ShowPopup<PopUpExtraBalls>(PopUpExtraBalls.PREFAB_NAME);
    }

}
