/// <summary>
/// Gives the game's own names to the Google Play Games IDs held in GPGSConstants: three
/// leaderboards (all bricks, points, bricks without errors) and twelve achievements. Each entry is
/// a constant equal to its GPGSConstants value, so an ID changes only there. One entry,
/// achievement_ok_ill_stop_counting, keeps the GPGSConstants form of its name.
/// </summary>
public static class LeaderboardsAndAchievements
{
	public const string leaderboardAllBricks = GPGSConstants.leaderboard_all_bricks;
	public const string leaderboardPoints = GPGSConstants.leaderboard_points;
	public const string leaderboardBricksWithoutErrors = GPGSConstants.leaderboard_bricks_without_errors;
	public const string achievementImJustStarting = GPGSConstants.achievement_im_just_starting;
	public const string achievementImGood = GPGSConstants.achievement_im_good;
	public const string achievementImAwesome = GPGSConstants.achievement_im_awesome;
	public const string achievementImInvencible = GPGSConstants.achievement_im_invencible;
	public const string achievementImOnFire = GPGSConstants.achievement_im_on_fire;
	public const string achievement_ok_ill_stop_counting = GPGSConstants.achievement_ok_ill_stop_counting;
	public const string achievementTonMakesNoMistakes = GPGSConstants.achievement_ton_makes_no_mistakes;
	public const string achievementTonShouldBeOnThatMovieDoingImpossibleThings = GPGSConstants.achievement_ton_should_be_on_that_movie_doing_impossible_things;
	public const string achievementIllNotGiveUp = GPGSConstants.achievement_ill_not_give_up;
	public const string achievementFastThumbs = GPGSConstants.achievement_fast_thumbs;
	public const string achievementReallyFastThumbs = GPGSConstants.achievement_really_fast_thumbs;
	public const string achievementThumbsOnFire = GPGSConstants.achievement_thumbs_on_fire;
}
