/*
 * Checks the scoring rules of one game through the GamePlay helpers. These cover how the time
 * between taps sets the multiplier, coin value and achievement, how the side chosen on a special
 * brick picks a heart or a bonus, which achievements are reported at game over, and that a loss in
 * the idle after jetpack mode is counted once. The last test checks that the brick pool hands out
 * each clone only once.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameRuleTests : GamePlay
{
	string[] BonusPoints()
	{
		// Reads the points text of every active BonusItem, skipping items with no Text.
		return GameObject.FindGameObjectsWithTag("BonusItem").Select(item => item.GetComponent<Text>()).Where(text => text != null).Select(text => text.text).ToArray();
	}

	string Achievements(int from = 0)
	{
		// Scans the printed output from offset from, keeps the part of each ID after the prefix
		// and sorts the IDs alphabetically. The result is them joined by spaces, or "" when none
		// were reported.
		var found = Regex.Matches(output.ToString().Substring(from), "ReportProgress YOUR_ACHIEVEMENT_ID_(\\S+)").Select(match => match.Groups[1].Value);
		return string.Join(" ", found.OrderBy(id => id));
	}

	void Set(string field, int value)
	{
		// Writes a private int field of the game by reflection. A misspelled name makes GetField
		// return null, and SetValue then throws.
		typeof(OnFirePrototype).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Game, value);
	}

	/// <summary>
	/// frames are 0.02 s steps between taps. For example, 2 frames is 0.04 s, which gives x9.0 and
	/// a 3-point coin, while 21 frames is 0.42 s, which gives x1 and no coin.
	/// </summary>
	[Theory]
	[InlineData(2, "x9.0", "3", "THUMBS_ON_FIRE")]
	[InlineData(5, "x7.5", "3", "REALLY_FAST_THUMBS")]
	[InlineData(9, "x5.5", "2", "FAST_THUMBS")]
	[InlineData(15, "x2.5", "1", "")]
	[InlineData(21, "x1", null, "")]
	public void TapIntervalSetsMultiplierCoinAndOnlyTheFastestTapAchievement(int frames, string multiplier, string coin, string achievement)
	{
		PlayGamesPlatform.Instance.Authenticate(null);
		PlayUntilStarted();
		TapRight();
		Run(0.1f);
		// Takes the coin off the brick now at the front, so only the coin of the timed tap can
		// show.
		Game.bricks[0].HasCoin = false;
		TapRight();
		// The 0.1 s gap of the setup tap already gives x7.5, the same as the 5-frame row.
		Assert.Equal("x7.5", Game.multiplyerLabel.text);

		// Marks the current output length, so only the achievements from the timed tap are
		// compared.
		var mark = output.ToString().Length;
		Run(frames * 0.02f);
		Game.bricks[0].HasCoin = true;
		TapRight();
		Assert.Equal(multiplier, Game.multiplyerLabel.text);
		Assert.Equal(coin == null ? new string[0] : new[] { coin }, BonusPoints());
		Assert.Equal(achievement, Achievements(mark));
	}

	[Theory]
	[InlineData(Brick.Type.SPECIAL, Brick.Side.LEFT, true)]
	[InlineData(Brick.Type.SPECIAL, Brick.Side.RIGHT, false)]
	[InlineData(Brick.Type.SPECIAL_INVERTED, Brick.Side.LEFT, false)]
	[InlineData(Brick.Type.SPECIAL_INVERTED, Brick.Side.RIGHT, true)]
	public void SpecialBrickGivesAHeartOrTheBigBonusBySide(Brick.Type type, Brick.Side side, bool heart)
	{
		PlayUntilStarted();
		TapWrong();
		Front(type, Brick.Side.BOTH);
		Tap(side);
		// SPECIAL tapped left gives a heart and right gives a 10-point bonus, and SPECIAL_INVERTED
		// swaps the two. The score is 1 for the tap plus 10 when the bonus was taken.
		Assert.Equal(heart ? new string[0] : new[] { "10" }, BonusPoints());
		Run(2);
		Assert.Equal(heart ? 3 : 2, Hearts);
		Assert.Equal(heart ? 1 : 11, Score);
	}

	[Theory]
	[InlineData(false, 5, 5, "")]
	[InlineData(true, 9, 9, "IM_JUST_STARTING")]
	[InlineData(true, 10, 10, "")]
	[InlineData(true, 49, 99, "")]
	[InlineData(true, 50, 100, "IM_GOOD TON_MAKES_NO_MISTAKES")]
	[InlineData(true, 65, 199, "IM_AWESOME IM_GOOD TON_MAKES_NO_MISTAKES")]
	[InlineData(true, 80, 200, "IM_AWESOME IM_GOOD IM_INVENCIBLE TON_MAKES_NO_MISTAKES TON_SHOULD_BE_ON_THAT_MOVIE")]
	[InlineData(true, 300, 300, "IM_AWESOME IM_GOOD IM_INVENCIBLE IM_ON_FIRE OK_ILL_STOP_COUNTING TON_MAKES_NO_MISTAKES TON_SHOULD_BE_ON_THAT_MOVIE")]
	public void GameOverReportsTheAchievementsWhoseThresholdsAreReached(bool signedIn, int correct, int streak, string achievements)
	{
		if (signedIn)
		{
			PlayGamesPlatform.Instance.Authenticate(null);
		}
		PlayUntilStarted();
		// Sets the counters just before losing, so game over reports these exact values. Without
		// sign-in, neither the streak nor any achievement is reported.
		Set("correctBricks", correct);
		Set("maxCorrectBricksWithoutErrorsOnThisMatch", streak);
		LoseGame();
		Assert.Equal(1, Count("Analytics: GameCompleted {totalTime="));
		Assert.Equal(signedIn ? 1 : 0, Count("Social: ReportScore " + GPGSConstants.leaderboard_bricks_without_errors + " " + streak));
		Assert.Equal(achievements, Achievements());
	}

	[Fact]
	public void GameLostDuringTheIdleAfterJetpackModeEndsOnce()
	{
		PlayUntilStarted();
		Game.StartJetpackMode();
		Assert.True(RunUntil(() => !Game.jetPack.activeSelf));
		Front(Brick.Type.NORMAL, Brick.Side.LEFT);
		LoseGame();
		// Runs on for 6 s after the loss to cover the idle that follows jetpack mode, and the
		// completion must still be logged only once.
		Run(6);
		Assert.Equal(1, Count("Analytics: GameCompleted"));
	}

	[Fact]
	public void PoolHoldsDisabledClonesAndHandsOutEachOnce()
	{
		LoadScene();
		var pool = new GameObject("Pool").AddComponent<BrickPoolManager>();
		pool.brickTypes = Game.GetComponent<BrickPoolManager>().brickTypes;
		// Init(2) makes two disabled clones of each kind, so 16 clones means eight kinds.
		pool.Init(2);
		var clones = Enumerable.Range(0, pool.transform.childCount).Select(i => pool.transform.GetChild(i).GetComponent<Brick>()).ToArray();
		Assert.Equal(16, clones.Length);
		Assert.All(clones, brick => Assert.False(brick.gameObject.activeSelf));

		var first = pool.GetBrick(Brick.Type.BOMB, Brick.Side.RIGHT);
		var second = pool.GetBrick(Brick.Type.BOMB, Brick.Side.RIGHT);
		// Two BOMB clones on the right exist, so a third request finds none and gives null.
		Assert.Null(pool.GetBrick(Brick.Type.BOMB, Brick.Side.RIGHT));
		Assert.NotSame(first, second);
		Assert.All(new[] { first, second }, brick =>
		{
			Assert.Contains(brick, clones);
			Assert.True(brick.gameObject.activeSelf);
			Assert.Equal(Brick.Type.BOMB, brick.type);
			Assert.Equal(Brick.Side.RIGHT, brick.side);
		});

		pool.DisableAll();
		// DisableAll takes every clone back, so a request succeeds again.
		Assert.All(clones, brick => Assert.False(brick.gameObject.activeSelf));
		Assert.NotNull(pool.GetBrick(Brick.Type.BOMB, Brick.Side.RIGHT));
	}
}
