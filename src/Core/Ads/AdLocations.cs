/*
 * Holds string keys that name ad placements: two rewarded slots, four interstitial slots shown on
 * game screens, and two cross-promotion slots.
 */
namespace Core.Ads
{
    public class AdLocations
    {
        public const string REWARD_HINT = "reward_hint";
        public const string REWARD_EXTRA_BALLS = "reward_extra_balls";

        public const string INTERSTITAL_HOME = "interstitial_home";
        public const string INTERSTITAL_RESTART = "interstitial_restart";
        public const string INTERSTITAL_NEXTLEVEL = "interstitial_nextlevel";
        public const string INTERSTITAL_LEVELSELECT = "interstitial_levelselect";

        // Used as keys in-app.
        public const string CROSS_PROMO_START_SCREEN = "StartScreen";
        public const string CROSS_PROMO_RESULTS = "Results";
    }
}
