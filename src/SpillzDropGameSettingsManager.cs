/*
 * Extends the shared settings manager with this game's settings type, push notification scheduling
 * on pause, and interstitial cooldown checks. Initialize installs an empty SpillzDropGameSettings
 * and subscribes to ad events. Those events feed the static timestamps that record when reward,
 * interstitial and cross-promotion ads were shown. CanShowInterstitialAtLocation first applies the
 * global gates in CanShowAnyInterstitial, all measured in milliseconds, and then reads a
 * per-location switch from the ad settings.
 */
using Core;
using Core.Analytics;
using Core.Events;
using Core.Localisation;
using Core.Utils;
using Kanga;
using UnityEngine;

public class SpillzDropGameSettingsManager : GameSettingsManager
{
    /// <summary>
    /// Reads the singleton registered under the base type and returns it typed as this subclass.
    /// </summary>
    public new static SpillzDropGameSettingsManager Instance { get { return MonoSingleton<GameSettingsManager>.GetTypedInstance<SpillzDropGameSettingsManager>(); } }

    public const string REWARD_FREE_PRIZE = "reward_free_prize";
    public const string REWARD_BONUS_PRIZE = "reward_bonus_prize";
    public const string REWARD_ONE_LAST_CHANCE = "reward_one_last_chance";
    public const string REWARD_XP_VIDEO = "reward_xp_video";
    public const string REWARD_UNLOCK_VIDEO = "reward_unlock_video";

    /// <summary>
    /// Epoch timestamps of the last ad shown. At 0, every "since" check passes after startup.
    /// </summary>
    private static long m_lastRewardAdTime = 0;
    private static long m_lastInterstitialTime = 0;

    protected override void Initialize()
    {
        m_gameSettings = new SpillzDropServerObjects.SpillzDropGameSettings();
        AdEvents.RewardAdShown += UpdateLastRewardAdTime;
        AdEvents.InterstitialAdShown += UpdateLastInterstialAdTime;
        // Cross-promotion ads update the same timestamp as interstitials, so they also restart the
        // global interstitial cooldown.
        AdEvents.CrossPromotionAdShown += UpdateLastInterstialAdTime;
    }

    // Data

    public SpillzDropServerObjects.SpillzDropGameSettings GetGameSettings()
    {
        // The cast needs the base to hold a SpillzDropGameSettings object, as Initialize installs;
        // any other type would throw InvalidCastException.
        return (SpillzDropServerObjects.SpillzDropGameSettings)base.GetGameSettings();
    }

    // Application Events

    public void OnApplicationPause(bool paused)
    {
        // On pause, one local notification is scheduled per configured entry, with title and
        // message resolved through TextManager; a null list schedules none. On resume, every
        // pending local notification is cancelled, so none scheduled at pause remain once the app
        // returns.
        if (paused)
        {
            if (m_gameSettings.pushNotificationInfos != null)
            {
                for (int i = 0; i < m_gameSettings.pushNotificationInfos.Length; i++)
                {
                    LocalPushNotification.SendLocalPushNotification(m_gameSettings.pushNotificationInfos[i].timeInMilliSeconds, TextManager.Get(m_gameSettings.pushNotificationInfos[i].title), TextManager.Get(m_gameSettings.pushNotificationInfos[i].message), string.Empty);
                }
            }
        }
        else
        {
            LocalPushNotification.CancelAllLocalNotifications();
        }
    }

    private void UpdateLastInterstialAdTime()
    {
        m_lastInterstitialTime = Date.GetEpochTimeMills();
    }

    public static void UpdateLastRewardAdTime()
    {
        m_lastRewardAdTime = Date.GetEpochTimeMills();
    }

    // Interstitials coolsdowns
    public static bool CanShowAnyInterstitial()
    {
        SpillzDropServerObjects.SpillzDropGameSettings settings = Instance.GetGameSettings();
        SpillzDropServerObjects.SpillzDropGameSettings.AdSettings adSettings = settings.adSettings;

        long nowTime = Date.GetEpochTimeMills();
        long timeSinceStartup = (long)(Time.realtimeSinceStartup * 1000); //miliseconds since app started

        int numberOfBoots = MonoSingleton<UseStatsManager>.Instance.GetNumberOfBoots();

        //has the app been booted for long enough, if it's not the first boot
        //AND is there a short enough time since reward ad
        //AND is there long enough since last global interstitial time
        bool cdIS = (timeSinceStartup > adSettings.interstitialStartDelay) && (numberOfBoots > 1 || timeSinceStartup > adSettings.firstTimeInterstitialStartDelay);
        // Example: with interstitialStartDelay 30000 and firstTimeInterstitialStartDelay 60000, a
        // first boot 45 s in fails cdIS while a later boot passes. A reward ad 10 s ago with a
        // 20000 cooldown also blocks.
        bool cdRewardAd = (nowTime - m_lastRewardAdTime > adSettings.rewardAdInterstitialCooldown);
        bool cdGlobal = (nowTime - m_lastInterstitialTime > adSettings.interstitialGlobalCoolDown);

        return cdIS && cdRewardAd && cdGlobal;
    }

    public static bool CanShowInterstitialAtLocation(string location)
    {
        if (CanShowAnyInterstitial())
        {
            SpillzDropServerObjects.SpillzDropGameSettings settings = Instance.GetGameSettings();
            SpillzDropServerObjects.SpillzDropGameSettings.AdSettings adSettings = settings.adSettings;

            // The first entry whose location matches decides; a location with no entry, or a
            // failed global gate, yields false.
            for (int i = 0; i < adSettings.interstitialLocationSettings.Length; i++)
            {
                if (adSettings.interstitialLocationSettings[i].location == location)
                {
                    return adSettings.interstitialLocationSettings[i].canShow;
                }
            }
        }
        return false;
    }
}
