using UnityEngine;

/// <summary>
/// Keys for the saved player progress. The string values are what gets stored, so changing one
/// leaves data saved under the old string unread. Two keys sharing a string would overwrite each
/// other. The fields are static readonly rather than const, so they are not compile-time constants.
/// They cannot be used as switch case labels or attribute arguments.
/// </summary>
public class BBConstants {

	/// <summary>
	/// The current level which the player is in
	/// </summary>
	public static readonly string CURRENT_GAME_LEVEL = "current_game_level";

	/// <summary>
	/// The current player car level i.e. player's meta progress
	/// </summary>
	public static readonly string CURRENT_PLAYER_CAR_LEVEL = "current_player_car_level";

	/// <summary>
	/// The current player car weapon level i.e. player's meta progress
	/// </summary>
	public static readonly string CURRENT_PLAYER_CAR_WEAPON_LEVEL = "current_player_car_weapon_level";

	/// <summary>
	/// The current player's progress XP i.e. player's meta progress
	/// </summary>
	public static readonly string CURRENT_PLAYER_PROGRESS_XP = "current_player_progress_xp";

	/// <summary>
	/// The current currency cash.
	/// </summary>
	public static readonly string CURRENT_CURRENCY_CASH = "current_currency_cash";

	/// <summary>
	/// The current currency gems.
	/// </summary>
	public static readonly string CURRENT_CURRENCY_GEMS = "current_currency_gems";

	/// <summary>
	/// The player owned cars.
	/// </summary>
	public static readonly string PLAYER_OWNED_CARS = "player_owned_cars";

	/// <summary>
	/// The player owned weapons.
	/// </summary>
	public static readonly string PLAYER_OWNED_WEAPONS = "player_owned_weapons";

	/// <summary>
	/// The player owned armor.
	/// </summary>
	public static readonly string PLAYER_OWNED_ARMORS = "player_owned_armors";

	/// <summary>
	/// The player owned secondary weapons.
	/// </summary>
	public static readonly string PLAYER_OWNED_SECONDARY_WEAPONS = "player_owned_secondary_weapons";

	/// <summary>
	/// The player current equipped car.
	/// </summary>
	public static readonly string PLAYER_CURRENT_EQUIPPED_CAR = "player_current_equipped_car";

	/// <summary>
	/// The player current power up heal level.
	/// </summary>
	public static readonly string POWER_UP_HEAL_LEVEL = "power_up_heal_level";

	/// <summary>
	/// The player current power up nitrous level.
	/// </summary>
	public static readonly string POWER_UP_NITROUS_LEVEL = "power_up_nitrous_level";

	/// <summary>
	/// The player current power up damage level.
	/// </summary>
	public static readonly string POWER_UP_DAMAGE_LEVEL = "power_up_damage_level";

	/// <summary>
	/// The player current power up rep level.
	/// </summary>
	public static readonly string POWER_UP_REP_LEVEL = "power_up_rep_level";

	/// <summary>
	/// The player current power up magnetic field level.
	/// </summary>
	public static readonly string POWER_UP_MAGNETIC_FIELD_LEVEL = "power_up_magnetic_field_level";

	/// <summary>
	/// The gas refill timer.
	/// </summary>
	public static readonly string GAS_CURRENT_COOLDOWN = "gas_current_cooldown";

	/// <summary>
	/// The gas count.
	/// </summary>
	public static readonly string GAS_CURRENT_COUNT = "gas_current_count";

	/// <summary>
	/// The last quit time.
	/// </summary>
	public static readonly string LAST_QUIT_TIME = "last_quit_time";

	/// <summary>
	/// The jackpot gem count.
	/// </summary>
	public static readonly string JACKPOT_GEM_COUNT = "jackpot_gem_count";

	/// <summary>
	/// The tutorial current step.
	/// </summary>
	public static readonly string TUTORIAL_CURRENT_STEP = "tutorial_current_step";

	/// <summary>
	/// The player high score.
	/// </summary>
	public static readonly string PLAYER_HIGH_SCORE = "player_high_score";

	/// <summary>
	/// Have the player acquire the this power up.
	/// </summary>
	public static readonly string IS_DOUBLE_CASH_ACQUIRED = "is_double_cash_acquired";

	/// <summary>
	/// The player name.
	/// </summary>
	public static readonly string PLAYER_NAME = "player_name";

	/// <summary>
	/// The player name set indicating whether the player has given us a name
	/// </summary>
	public static readonly string PLAYER_NAME_SET = "player_name_set";

	/// <summary>
	/// Follows the same rule as the other keys: the stored string is the constant name in
	/// lower-case snake case. Keep it unique among the keys above.
	/// </summary>
	public static readonly string GAS_GIFT = "gas_gift"; 

}
