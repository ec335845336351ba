/// <summary>
/// Holds string constants that name three leaderboards and thirteen achievements, so other code can
/// refer to each entry by one field instead of repeating the literal text.
/// </summary>
public static class GPGSConstants {
	/// <summary>
	/// Each const value is copied into the code that reads it at compile time, so a changed value
	/// reaches other assemblies only after they are rebuilt.
	/// </summary>
	public const string leaderboard_all_bricks = "YOUR_LEADERBOARD_ID_ALL_BRICKS";
	public const string achievement_im_good = "YOUR_ACHIEVEMENT_ID_IM_GOOD";
	public const string leaderboard_points = "YOUR_LEADERBOARD_ID_POINTS";
	public const string achievement_im_on_fire = "YOUR_ACHIEVEMENT_ID_IM_ON_FIRE";
	public const string achievement_im_just_starting = "YOUR_ACHIEVEMENT_ID_IM_JUST_STARTING";
	public const string achievement_im_invencible = "YOUR_ACHIEVEMENT_ID_IM_INVENCIBLE";
	public const string achievement_really_fast_thumbs = "YOUR_ACHIEVEMENT_ID_REALLY_FAST_THUMBS";
	public const string achievement_fast_thumbs = "YOUR_ACHIEVEMENT_ID_FAST_THUMBS";
	public const string achievement_ok_ill_stop_counting = "YOUR_ACHIEVEMENT_ID_OK_ILL_STOP_COUNTING";
	public const string achievement_im_the_best = "YOUR_ACHIEVEMENT_ID_IM_THE_BEST";
	public const string achievement_im_awesome = "YOUR_ACHIEVEMENT_ID_IM_AWESOME";
	public const string achievement_ill_not_give_up = "YOUR_ACHIEVEMENT_ID_ILL_NOT_GIVE_UP";
	public const string achievement_thumbs_on_fire = "YOUR_ACHIEVEMENT_ID_THUMBS_ON_FIRE";
	public const string leaderboard_bricks_without_errors = "YOUR_LEADERBOARD_ID_BRICKS_WITHOUT_ERRORS";
	public const string achievement_ton_makes_no_mistakes = "YOUR_ACHIEVEMENT_ID_TON_MAKES_NO_MISTAKES";
	/// <summary>
	/// Callers use the field name, so this value's text does not need to match the longer name.
	/// </summary>
	public const string achievement_ton_should_be_on_that_movie_doing_impossible_things = "YOUR_ACHIEVEMENT_ID_TON_SHOULD_BE_ON_THAT_MOVIE";
}
