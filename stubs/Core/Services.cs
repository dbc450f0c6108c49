// Plain stand-ins for the framework's device and service layers: audio, ads and their events,
// analytics, the debugger, local push notifications, haptics and device settings. Each prints one
// line per thing it is asked to do, so a run shows what the game did.
using System;
using Core.Events;
using Core.Utils;
using Kanga.Market;
using UnityEngine;

namespace Core.Audio
{
    public static class AudioClips
    {
        public const string BUTTON_POSITIVE = "button_positive";
        public const string BUTTON_BACK = "button_back";
        public const string LEVEL_UP = "level_up";
        public const string LEVEL_COMPLETE = "level_complete";
        public const string GAME_OVER = "game_over";
        public const string PENCIL_SFX = "pencil_sfx";
    }

    public class AudioManager : MonoSingleton<AudioManager>
    {
        const string AUDIO_ENABLED = "AudioEnabled";

        public bool AudioEnabled { get { return PlayerPrefs.GetInt(AUDIO_ENABLED, 1) == 1; } }

        public void SetAudioEnable(bool enabled, bool save, bool fade)
        {
            PlayerPrefs.SetInt(AUDIO_ENABLED, enabled ? 1 : 0);
            Console.WriteLine("[audio] audio " + (enabled ? "on" : "off"));
        }

        public void Play(string clip, int channel = 0, float delay = 0, bool loop = false, bool unique = false, Action onDone = null, GameObject source = null)
        {
            if (AudioEnabled) Console.WriteLine($"[audio] play {clip} on channel {channel}{(loop ? " (loop)" : "")}");
        }

        public void Stop(int channel)
        {
            Console.WriteLine($"[audio] stop channel {channel}");
        }
    }
}

namespace Core.Events
{
    public static class AdEvents
    {
        public static Action RewardAdShown;
        public static Action InterstitialAdShown;
        public static Action CrossPromotionAdShown;
        public static Action<bool> RewardAdAvailability;
    }
}

namespace Core.Ads
{
    /// <summary>
    /// Reward ads finish when online and fail with FailedNoInternet offline. An interstitial shows
    /// only when the no-ads product is not owned, the device is online and the game's delegate
    /// allows the location; its callback runs either way.
    /// </summary>
    public class AdsManager : MonoSingleton<AdsManager>
    {
        public enum VideoResult { Finished, Failed, FailedNoInternet }

        /// <summary>Set by a test to make reward ads fail as with no ad to show.</summary>
        public bool m_rewardAdsFail;

        Func<string, bool> m_canShowInterstitialAtLocation;

        static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

        public void SetCanShowIntersitialAtLocationDelegate(Func<string, bool> canShowAtLocation)
        {
            m_canShowInterstitialAtLocation = canShowAtLocation;
        }

        public bool CanShowUserRequestedAd(string placement)
        {
            return Online && !m_rewardAdsFail;
        }

        public void ShowUserRequestedAd(Action<VideoResult> onDone, string placement)
        {
            VideoResult result = !Online ? VideoResult.FailedNoInternet : m_rewardAdsFail ? VideoResult.Failed : VideoResult.Finished;
            Console.WriteLine($"[ads] reward {placement}: {result}");
            if (result == VideoResult.Finished) AdEvents.RewardAdShown?.Invoke();
            onDone(result);
        }

        public void TryToShowInterstitial(string location, Action onDone = null)
        {
            bool show = !MonoSingleton<ProductManager>.Instance.IsNoAdsOwned() && Online
                && m_canShowInterstitialAtLocation != null && m_canShowInterstitialAtLocation(location);
            Console.WriteLine($"[ads] interstitial {location}: {(show ? "shown" : "not shown")}");
            if (show) AdEvents.InterstitialAdShown?.Invoke();
            onDone?.Invoke();
        }
    }
}

namespace Core.Analytics
{
    public static class Dispatcher
    {
        public static void SendEvent(string eventName, string paramName, object value)
        {
            Console.WriteLine($"[analytics] {eventName} {paramName}={value}");
        }
    }
}

namespace Core.Debugging
{
    public static class Debugger
    {
        public static void Init(Type systems, Type services)
        {
            Console.WriteLine("[debugger] systems: " + string.Join(", ", Enum.GetNames(systems)));
        }
    }
}

namespace Core.Utils
{
    public static class LocalPushNotification
    {
        public static void SendLocalPushNotification(long delayMilliseconds, string title, string message, string data)
        {
            Console.WriteLine($"[push] in {delayMilliseconds} ms: {title} / {message}");
        }

        public static void CancelAllLocalNotifications()
        {
            Console.WriteLine("[push] all cancelled");
        }
    }

    public static class HapticFeedbackManager
    {
        public static readonly Haptic SELECTION_HAPTIC = new Haptic("selection");

        public class Haptic
        {
            readonly string m_name;
            public Haptic(string name) { m_name = name; }
            public void Trigger() { Console.WriteLine("[haptics] " + m_name); }
        }
    }

    /// <summary>No storage permission is ever granted here; the request prints its texts.</summary>
    public class DeviceSettingsManager : MonoSingleton<DeviceSettingsManager>
    {
        public readonly DeviceSettings Settings = new DeviceSettings();

        public class DeviceSettings
        {
            public bool HasStoragePermission() { return false; }

            public void RequestStoragePermision(string title, string body, string okay)
            {
                Console.WriteLine($"[device] storage permission asked: {title} / {body} / {okay}");
            }
        }
    }
}
