/*
 * Defines the server-driven settings tree. The top object maps three nested groups for gameplay,
 * ads and in-app products, and each group maps its own fields by key. The keys match the camelCase
 * field names. The settings manager compares the ad group's cooldowns and delays in milliseconds.
 */
using KangaObjects;
using System;

namespace SpillzDropServerObjects
{

    [Serializable]
    public class SpillzDropGameSettings : GameSettings
    {
        public GameplaySettings gameplaySettings;
        public AdSettings adSettings;
        public IAPProducts iapProducts;

        protected override void AddMappings()
        {
            // base.AddMappings runs first so the inherited settings keep their mappings.
            base.AddMappings();
            this.AddMapping("gameplaySettings", () => gameplaySettings);
            this.AddMapping("adSettings", () => adSettings);
            this.AddMapping("iapProducts", () => iapProducts);
        }

        [Serializable]
        public class GameplaySettings: Kanga.ServerObjectBase
        {
            /// <summary>
            /// Restart interval for the automatic extra-balls offer: every nonzero multiple of this
            /// count triggers it.
            /// </summary>
            public int retriesUntilExtraBalls;
            public int numExtraBalls;
            /// <summary>
            /// Starts at 300 on construction, while the other fields start at zero or false.
            /// </summary>
            public int maxPoints = 300;
            /// <summary>
            /// Divides the level count into worlds on the map screen, so it needs to be positive.
            /// </summary>
            public int levelsPerWorld;
            /// <summary>
            /// When true, the gameplay screen shows the extra-balls button until it is claimed.
            /// </summary>
            public bool extraBallsAlwaysOn;

            protected override void AddMappings()
            {
                this.AddMapping ("maxPoints", () => maxPoints);
                this.AddMapping("retriesUntilExtraBalls", () => retriesUntilExtraBalls);
                this.AddMapping("numExtraBalls", () => numExtraBalls);
                this.AddMapping("levelsPerWorld", () => levelsPerWorld);
                this.AddMapping("extraBallsAlwaysOn", () => extraBallsAlwaysOn);
            }
        }

        [Serializable]
        public class AdSettings : Kanga.ServerObjectBase
        {
            /// <summary>
            /// All four values are milliseconds, compared against epoch and since-startup times.
            /// </summary>
            public long interstitialGlobalCoolDown;
            public long rewardAdInterstitialCooldown;
            public long firstTimeInterstitialStartDelay;
            public long interstitialStartDelay;
            /// <summary>
            /// Per-location switches read by CanShowInterstitialAtLocation; a location absent here
            /// never shows.
            /// </summary>
            public InterstitialLocation[] interstitialLocationSettings;

            protected override void AddMappings()
            {
                this.AddMapping("interstitialGlobalCoolDown", () => interstitialGlobalCoolDown);
                this.AddMapping("rewardAdInterstitialCooldown", () => rewardAdInterstitialCooldown);
                this.AddMapping("firstTimeInterstitialStartDelay", () => firstTimeInterstitialStartDelay);
                this.AddMapping("interstitialStartDelay", () => interstitialStartDelay);
                this.AddMapping("interstitialLocationSettings", () => interstitialLocationSettings);
            }

            [Serializable]
            public class InterstitialLocation : Kanga.ServerObjectBase
            {
                public string location;
                public bool canShow;

                protected override void AddMappings()
                {
                    this.AddMapping("location", () => location);
                    this.AddMapping("canShow", () => canShow);
                }
            }
        }

        [Serializable]
        public class IAPProducts : Kanga.ServerObjectBase
        {
            public string noAdsProductID;

            protected override void AddMappings()
            {
                this.AddMapping("noAdsProductID", () => noAdsProductID);
            }
        }
    }
}
