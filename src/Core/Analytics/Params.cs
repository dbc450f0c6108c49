/*
 * Holds the parameter key strings attached to analytics events, where each key names one value in
 * an event's payload. The constants are plain strings with no link to any event, so the calling
 * code must pair each key with the right event. Because they are const, they are compiled into
 * their callers.
 */
namespace Core.Analytics {
public class Params {
    public const string BALLS_TARGET = "balls_target";
    public const string BALLS_IN_CUP = "balls_in_cup";

    /// <summary>
    /// The _int suffix is part of the key text itself. It is not a type applied by this class.
    /// </summary>
    public const string EXTRA_BALLS_OFFERED_INT = "extra_balls_offered_int";
    public const string EXTRA_BALLS_TAKEN_INT = "extra_balls_taken_int";

	// Competition
	public const string COMPETITION_ID = "competition_id";
	public const string TEAM_ID = "team_id";

	// ix info
	public const string SESSIONS = "sessions";

	// balls
	public const string TENS_MADE = "tens_made";
	public const string UNDOS_USED = "undos_used";
	public const string SHUFFLES_USED = "shuffles_used";
	public const string BOMB_USED = "bomb_used";
	public const string COMBOS_DONE = "combos_done";
	public const string MULTILINE_DONE = "multiline_done";
	public const string CLEARS_DONE = "clears_done";

	// level info
	public const string SCORE = "score";
	/// <summary>
	/// These are distinct keys, so one payload can send both a level identifier and a level number.
	/// </summary>
	public const string LEVEL_ID = "level_id";
	public const string LEVEL_NUMBER = "level_number";
	public const string TIME_STARTED = "time_started";
	public const string REASON = "reason";
	public const string LOCATION = "location";
	public const string MESSAGE = "message";

	public const string DICE = "dice";
	public const string DICE_ID = "dice_id";
	public const string MULTIPLIER = "multiplier";
	public const string AMOUNT = "amount";
	public const string COUNT = "count";
	public const string TOTAL = "total";

	public const string PRODUCT_ID = "product_id";
	public const string COST = "cost";

	public const string CHOICE = "choice";
	public const string METHOD = "method";
	public const string BALANCE = "balance";

	public const string COIN_AMOUNT = "coin_amount";
	public const string COIN_BONUS = "coin_bonus";

	public const string ROTATES_USED = "rotates_used";
	public const string DAYS_REMAINING = "days_remaining";

	/// <summary>
	/// Generic keys such as id, name and type carry no event context of their own, so the event
	/// name they travel with is what sets them apart.
	/// </summary>
	public const string ID = "id";
	public const string CAUSE = "cause";
	public const string ENABLED = "enabled";
	public const string NAME = "name";
	public const string STARS = "stars";
	public const string HIGH_STARS = "high_stars";
	public const string HIGH_SCORE = "high_score";
	/// <summary>
	/// The identifier and the value differ here. The keys actually sent are the bare words bonus
	/// and, on the next line, day.
	/// </summary>
	public const string DAILY_SPIN_BONUS = "bonus";
	public const string DAILY_SPIN_DAY = "day"; 

	public const string PRODUCT_CODE = "product_code";
	public const string PURCHASE_ID = "purchase_id";
	public const string IS_CASH_SPEND = "is_cash_spend";

	public const string COST_CODE = "cost_code";
	public const string COST_TYPE = "cost_type";
	public const string COST_VALUE = "cost_value";
	public const string COST_VALUE_USD = "cost_value_usd";

	/// <summary>
	/// The new and old product keys are separate, so one payload can report both ids.
	/// </summary>
	public const string PRODUCT_ID_NEW = "product_id_new";
	public const string PRODUCT_ID_OLD = "product_id_old";

	public const string EQUIP = "equip";
	/// <summary>
	/// The key is later_shown, without the equip prefix of its identifier.
	/// </summary>
	public const string EQUIP_LATER_SHOWN = "later_shown";

	public const string XP_LEVEL = "xp_level";
	public const string CAR_TYPE = "car_type";

	public const string XP_AWARDED = "xp_awarded";

	public const string STATUS = "status";
	public const string NUM_LAPS = "num_laps";
	public const string LAST_LAP = "last_lap";
	public const string LAST_CHANCE_USED = "last_chance_used";
	public const string SKIP_LEVEL_USED = "skip_level_used";
    public const string HINT_USED = "hint_used";
	public const string NEXT_OPTION = "next_option";

	public const string SPEED = "speed";
	public const string TIME_SPENT = "time_spent";

	public const string TIME = "time";

	public const string CURRENT_TIME = "current_time";
	public const string TOTAL_BEATS = "total_beats";
	public const string LAST_BEAT = "last_beat";
	public const string BEAT_ID = "beat_id";

    public const string SEE_SOLUTION = "see_solution";
    public const string SLOW_DOWN = "slow_down";
    /// <summary>
    /// The sent key is reboot_helper, not boot_speed_helper.
    /// </summary>
    public const string BOOT_SPEED_HELPER = "reboot_helper";
    public const string HELPING_HAND = "helping_hand";

	public const string UNLOCK_OFFERED = "unlock_offered";

	public const string TYPE = "type";

    /// <summary>
    /// The value is spelled no_consent_allowed, which differs from the identifier. Callers send the
    /// value as written.
    /// </summary>
    public const string NO_CONSTENT_ALLOWED = "no_consent_allowed";

	public const string VERSION = "version";


	public const string VEHICLE_ID = "vehicle_id";
	public const string ENEMY_ID = "enemy_id";

	public const string HIGHEST_COMBO = "highest_combo";
	public const string COINS_COLLECTED = "coins_collected";
	public const string WHO = "who";

	public const string VEHICLE_COST = "vehicle_cost";

	public const string REWARD_TYPE = "reward_type";

	// second batch
	public const string CURRENCY_TYPE = "currency_type";
	public const string MISSION_ID = "mission_id";

	/// <summary>
	/// This is a paired before and after key. The two are independent, so a payload can carry both
	/// values for one event.
	/// </summary>
	public const string SCORE_BEFORE = "score_before";
	public const string SCORE_AFTER = "score_after";

	public const string WORLD_ID = "world_id";

	public const string ABILITY_USED = "ability_used";

	public const string TRAVEL_FROM = "travel_from";
	public const string TRAVEL_TO = "travel_to";

	/// <summary>
	/// The current and maximum upgrade levels are sent as two separate keys.
	/// </summary>
	public const string LEVEL_OF_UPGRADE = "level_of_upgrade";
	public const string MAX_LEVEL_OF_UPGRADE = "max_level_of_upgrade";

	public const string TIME_AFTER = "time_after";
	public const string COIN_AMOUNT_AFTER = "coin_amount_after";

	// competition result
	public const string OPPONENT = "opponent";
	public const string RESULT = "result";



}
}
