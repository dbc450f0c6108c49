/*
 * Holds the event name strings passed to analytics calls, grouped by feature. The value of each
 * constant, not its identifier, is the name that is sent and reported, so editing a value starts a
 * new event series. Because these are const, the values are copied into calling code at compile
 * time, so other assemblies see a change only after they are rebuilt.
 */
namespace Core.Analytics {
public class Events {
    /// <summary>
    /// Most event names here use lower snake case. A few do not, and each string is sent exactly as
    /// written, so its casing must be kept.
    /// </summary>
    public const string DOODLEBALLS_GAME_OVER_STATS = "doodleballs_game_over_stats";
    public const string ONE_LAST_CHANCE = "one_last_chance";

	// Generic
	public const string GAME_OVER_STATS = "rocketdodge_game_over_stats";
	public const string TUTORIAL_COMPLETE = "tutorial_complete";
	public const string WORLD_UNLOCKED = "world_unlocked";
	public const string TRAVEL_TO_PLANET = "travel_to_planet";
	public const string FREE_PRIZE_AWARDED = "free_prize_awarded";
	public const string COINS_TOWARDS_VEHICLE= "coins_towards_vehicle";
	public const string REWARD_VID_TOWARDS_VEHICLE= "reward_vid_towards_vehicle";
	public const string VEHICLE_UPGRADE= "vehicle_upgrade";
	/// <summary>
	/// The identifier and the value differ here (shown versus popup), so search by the string when
	/// tracing this event in reports.
	/// </summary>
	public const string FORCE_UPGRADE_SHOWN= "forced_upgrade_popup";
	public const string PUSH_NOTIFICATIONS_ACCEPTED_IOS = "push_notifications_accepted_ios";
	public const string NEW_GAME_INSTALLATION = "new_game_installation";
	public const string SESSION_LENGTH = "session_length";
	// UI
	public const string UI_SCREEN = "uiscreen";
	/// <summary>
	/// The sent name is uiselect, not uibutton, so look up button presses under that value.
	/// </summary>
	public const string UI_BUTTON = "uiselect";
	public const string IMAGE_OVER_SIZE_LIMIT = "imageOverSizeLimit";
	
	// Ads
	public const string AD_INTERSTITIAL_DISPLAYED = "ad_interstitial_displayed";
	public const string AD_INTERSTITIAL_SHOW_FAILED = "ad_interstitial_show_failed";
	public const string AD_INTERSTITIAL_NOT_LOADED = "ad_interstitial_not_loaded";
	public const string AD_REWARD_DISPLAYED = "ad_reward_displayed";
	public const string AD_INTERSTITIAL_CLOSED = "ad_interstitial_closed";
    public const string AD_INTERSTITIAL_CLICKED = "ad_interstitial_clicked";
    public const string AD_REWARD_CLOSED = "ad_reward_closed";
	public const string AD_REWARD_REWARDED = "ad_reward_rewarded";
	public const string AD_REWARD_SKIPPED = "ad_reward_skipped";
	public const string AD_REWARD_FAILED = "ad_reward_failed";
	public const string AD_BANNER_CLICKED = "ad_banner_clicked";
	public const string AD_VIDEO_CONTINUE = "ad_video_continue";
	public const string NO_ADS_PRESSED = "no_ads_pressed";

	// Ad Attribution
	public const string AD_ATTRIBUTION = "adAttribution";
    public const string AD_ATTRIBUTION_ANON_PLAYER = "adAttributionAnonPlayer";

	// Unity Ads
	public const string AD_WATCHED = "AdWatched";

	// Tutorial 
	public const string TUTORIAL_PLAYED = "tutorial_played";

	// IAP 
	public const string APPSFLYER_PRODUCT_PURCHASED = "appsflyer_product_purchased";
	public const string PURCHASED_PRODUCT = "purchased_product";
	public const string KANGA_PURCHASE_SPEND = "kanga_purchase_spend";

	// Moment sharing
	public const string EVERYPLAY_REPLAY_MOMENT_CLICKED = "replay_moment_clicked";
	public const string EVERYPLAY_MOMENT_SHARED = "replay_moment_shared";

	// Game over 
	public const string GAME_OVER = "game_over";

	// Adventure Mode
	public const string ADVENTURE_RETRY = "adventure_retry";
	public const string ADVENTURE_HOME = "adventure_home";
	public const string ADVENTURE_NEXT = "adventure_next";
	public const string LEVEL_SKIPPED = "level_skipped";
	public const string ADVENTURE_PRESSED = "adventure_pressed";

	// Facebook
	public const string FACEBOOK_LOGIN_SUCCESS = "facebook_login_success";
	public const string FACEBOOK_LOGIN_FAIL = "facebook_login_fail";
	public const string MOMENT_SHARED = "moment_shared";

	// Ellavio XP
	public const string AMBIENT_VIDEO_CLICK = "ambient_video_clicked";
	/// <summary>
	/// The sent value names a banner click, while the identifier says add. Identifier and value use
	/// different wording.
	/// </summary>
	public const string BANNER_ADD_CLICK = "ellavio_banner_clicked";
	/// <summary>
	/// The spelling INTERSITIAL appears in both identifiers and values, and references must use it
	/// exactly.
	/// </summary>
	public const string ELLAVIO_INTERSITIAL_DISPLAYED = "ellavio_intersitial_displayed";
	public const string ELLAVIO_INTERSITIAL_CLICKED = "ellavio_intersitial_clicked";
	public const string ELLAVIO_INTERSITIAL_CLOSED = "ellavio_intersitial_closed";
    public const string NATIVE_RATEAPP_SHOW = "native_rateapp_show";
    public const string RATE_US_PRESSED = "rate_us_pressed";

    // Competition
    public const string COMPETITION_ACKNOWLEDGED = "competition_acknowledged";
    public const string COMPETITION_PICKED_TEAM = "competition_picked_team";
    public const string COMPETITION_STATS_PRESSED = "competition_stats_pressed";
    public const string COMPETITION_PRIZE_CLAIMED = "competition_prize_claimed";
    public const string COMPETITION_PERSONAL_GOAL_ACHIEVED = "competition_personal_goal_achieved";
    public const string DOUBLE_XP_DISPLAYED = "double_xp_displayed";
    public const string DOUBLE_XP_ACCEPTED = "double_xp_accepted";
    public const string PRIZE_AWARDED = "prize_awarded";
    public const string PRIZE_REROLL = "prize_reroll";

    // Cosmetics
    public const string COSMETICS_PRESSED = "cosmetics_pressed";
    /// <summary>
    /// The value is spelled costmetics_changed, which differs from the identifier. Reports are
    /// keyed by that value.
    /// </summary>
    public const string COSMETICS_CHANGED = "costmetics_changed";

    // Video to level up cars
    public const string VIDEO_TO_LEVEL_UP_OFFERED = "video_to_level_up_offered";
    public const string VIDEO_TO_LEVEL_UP_ACCEPTED = "video_to_level_up_accepted";

    // Special Offer
    public const string SPECIAL_OFFER_POPUP = "special_offer_popup";

    // Settings options
    public const string EMAIL_FEEDBACK_CLICKED = "email_feedback_clicked";
    public const string FACEBOOK_CLICKED = "facebook_clicked";
    public const string TWITTER_CLICKED = "twitter_clicked";
    public const string SOUND_TOGGLED = "sound_toggled";
    public const string HAPTIC_TOGGLED = "haptic_toggled";

	// Privacy
	public const string GDPR_POPUP_SHOWN = "gdpr_popup_shown";
	public const string GDPR_LINK_PRESSED = "gdpr_link_pressed";
	public const string GDPR_NO_THANKS_PRESSED = "gdpr_no_thanks_pressed";
	/// <summary>
	/// This value keeps a capital I, so its casing differs from the other consent events.
	/// </summary>
	public const string GDPR_I_AGREE_OK_PRESSED = "gdpr_I_agree_ok_pressed"; 

	public const string VIP_PRESSED = "vip_pressed";

	// SECOND BATCH OF EVENTS
	public const string MISSION_SWAP = "mission_swap";
	public const string MISSION_COMPLETE = "mission_complete";
	public const string MULTI_PRIZE_AWARDED = "multi_prize_awarded";
	/// <summary>
	/// This is separate from TRAVEL_TO_PLANET above, and each is its own event name.
	/// </summary>
	public const string TRAVEL_TO_WORLD ="travel_to_world";

    //ar
    public const string AR_GAME_OVER_STATS = "ar_game_over_stats";
    public const string AR_GAME_STARTED = "ar_game_started";
    public const string AR_PRESSED = "ar_pressed";
    public const string AR_NEXT_OPTION = "ar_next_option";
    public const string AR_LOST_CONNECTION = "ar_lost_connection";
}
}
