/*
 * Plays the game scene as a player would and checks the outcome of whole rounds. GamePlay reads
 * the counter label, hearts and score straight from the scene. It taps through the side buttons
 * and swaps pooled bricks into the queue to force a case. GameRoundTests uses these to cover the
 * countdown and scoring, the special, jetpack and bomb bricks, and the ad extra life. It also
 * covers the video shown on every fourth Play Again and the reports sent to analytics, Play Games
 * and Facebook once a game ends.
 */
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game scene as a player would: taps, clicks and game time.
/// </summary>
public abstract class GamePlay : TestWorld
{
	/// <summary>
	/// The log line printed when the video zone is shown; tests count how often it appears.
	/// </summary>
	protected const string VIDEO = "AdColony: show video zone " + GlobalGameData.ADCOLONY_ZONE_ID;

	protected Text Label
	{
		get { return Game.startGameCounterLabel; }
	}

	protected int Hearts
	{
		get { return Game.hearts.Count(heart => heart.isOn); }
	}

	protected int Score
	{
		// Reads the score from the label text, so a label that is not an integer makes int.Parse
		// throw.
		get { return int.Parse(Game.scoreLabel.text); }
	}

	protected bool Shown(string name)
	{
		// Uses activeInHierarchy, so an object counts as hidden when it or any of its parents is
		// inactive.
		return scene.Find(name).activeInHierarchy;
	}

	protected void PlayUntilStarted()
	{
		if (scene == null)
		{
			LoadScene();
		}
		// Prefixing "" turns a null label text into an empty string. A label beginning with "TAP"
		// means the countdown is over and the bricks are ready.
		Assert.True(RunUntil(() => ("" + Label.text).StartsWith("TAP")));
	}

	protected void Tap(Brick.Side side)
	{
		(side == Brick.Side.RIGHT ? Game.rightButton : Game.leftButton).Click();
	}

	protected void TapRight()
	{
		Tap(Game.bricks[0].side);
	}

	protected void TapWrong()
	{
		// Taps whichever side is not the front brick's, which costs a heart for a normal brick.
		Tap(Game.bricks[0].IsLeft ? Brick.Side.RIGHT : Brick.Side.LEFT);
	}

	protected Brick Front(Brick.Type type, Brick.Side side, int index = 0)
	{
		var pool = Game.GetComponent<BrickPoolManager>();
		// The old brick goes back to the pool first. GetBrick gives null when no disabled clone of
		// that kind is left, as the pool test shows, so freeing one keeps the swap from running
		// dry.
		pool.DisableBrick(Game.bricks[index]);
		var brick = pool.GetBrick(type, side);
		return Game.bricks[index] = brick;
	}

	protected void LoseGame()
	{
		// Makes at most three wrong taps and stops early once hearts reach zero, so a round
		// already lost by a bomb is not tapped further.
		for (int tap = 0; tap < 3 && Hearts > 0; tap++)
		{
			TapWrong();
		}
		Assert.True(RunUntil(() => Shown("PlayAgainButton")));
	}
}

public class GameRoundTests : GamePlay
{
	[Fact]
	public void RoundCountsDownScoresCostsHeartsAndRestartsAtZero()
	{
		LoadScene();
		Assert.True(RunUntil(() => Label.text == "READY"));
		foreach (var count in new[] { "3", "2", "1" })
		{
			Assert.True(RunUntil(() => Label.text == count, 1.1f));
		}
		PlayUntilStarted();
		Assert.Equal(7, Game.bricks.Count);
		Assert.Equal("TAP " + Game.bricks[0].side, Label.text);

		// A for the left side and RightArrow for the right side show that the keyboard works as
		// well as the buttons.
		FrameLoop.PressKey(Game.bricks[0].IsLeft ? KeyCode.A : KeyCode.RightArrow);
		Run(0.5f);
		Assert.True(Score >= 1);
		Assert.Equal("x1", Game.multiplyerLabel.text);
		Assert.EndsWith(" sec", Game.speedLabel.text);
		var walked = Mathf.Abs(Game.ton.transform.localPosition.x);
		Run(0.3f);
		// The walking character is expected to head back toward the centre: its distance shrinks
		// by at least 5 but stays at 1 or more.
		Assert.InRange(Mathf.Abs(Game.ton.transform.localPosition.x), 1, walked - 5);
		Run(2);
		TapRight();
		Run(0.3f);
		TapRight();
		Run(0.5f);
		Assert.InRange(Game.speedScaleBar.rectTransform.localScale.y, 0f, 1f);

		TapWrong();
		// Each wrong tap takes one of the three hearts.
		Assert.Equal(2, Hearts);
		TapWrong();
		TapWrong();
		Assert.Equal(0, Hearts);
		Assert.True(RunUntil(() => Label.text == "GAME OVER"));
		Assert.True(RunUntil(() => Shown("PlayAgainButton")));

		Game.playAgainButton.Click();
		Assert.True(RunUntil(() => Label.text == "READY"));
		// Play Again resets the score to 0 and the hearts to 3.
		Assert.Equal(0, Score);
		Assert.Equal(3, Hearts);
		Assert.False(Shown("PlayAgainButton"));
	}

	[Fact]
	public void SpecialBrickHealsJetpackRunsItselfAndBombEndsGame()
	{
		PlayUntilStarted();
		TapWrong();
		// A wrong tap first leaves two hearts, so that the special brick has a heart to restore.
		Front(Brick.Type.SPECIAL, Brick.Side.BOTH);
		Tap(Brick.Side.LEFT);
		Assert.Equal(3, Hearts);

		Front(Brick.Type.JETPACK, Brick.Side.LEFT);
		// The test expects a jetpack brick to start jetpack mode even when tapped on the other
		// side.
		Tap(Brick.Side.RIGHT);
		Assert.True(Game.jetPack.activeSelf);
		Assert.True(RunUntil(() => !Game.jetPack.activeSelf));
		Run(1);
		// Jetpack mode scores more than 100 points by itself, and the queue is refilled to seven
		// bricks.
		Assert.True(Score > 100);
		Assert.Equal(7, Game.bricks.Count);
		Assert.True(RunUntil(() => scene.Get<Text>("TOnMessages").text == "3 - Let's go", 5));
		Front(Brick.Type.NORMAL, Game.bricks[0].side, 1);
		TapRight();
		var idle = Game.ton.transform.localPosition.x;
		Run(0.1f);
		Assert.NotEqual(idle, Game.ton.transform.localPosition.x);

		Front(Brick.Type.BOMB, Brick.Side.LEFT);
		Tap(Brick.Side.RIGHT);
		// A bomb takes all remaining hearts at once and spawns an explosion copy.
		Assert.NotNull(scene.Find("Explosion(Clone)"));
		Assert.Equal(0, Hearts);
		Assert.True(RunUntil(() => Label.text == "GAME OVER"));
	}

	[Fact]
	public void ExtraLifeAfterTheAdRestoresAHeartAndPlayGoesOn()
	{
		PlayUntilStarted();
		TapWrong();
		TapWrong();
		TapWrong();
		Assert.True(RunUntil(() => Shown("GetAdBenefitButton")));
		// After the third heart is lost, the extra-life offer shows a "3" countdown instead of
		// ending the game.
		Assert.Equal("3", Label.text);

		scene.Get<Button>("GetAdBenefitButton").Click();
		Assert.Equal(1, Count("Ads: show rewardedVideo"));
		Assert.True(Shown(StructureNames.CONFIRMATION_STATE));
		Assert.Contains("Extra Life", scene.Get<Text>("TitleLabel").text);
		// The extra-life confirmation only offers Close, and closing it gives back one heart.
		Assert.False(Shown("ConfirmButton"));
		Assert.True(Shown("CloseButton"));

		scene.Get<Button>("CloseButton").Click();
		Run(0.5f);
		Assert.False(Shown(StructureNames.CONFIRMATION_STATE));
		Assert.Equal(1, Hearts);
		Assert.False(Shown("GetAdBenefitButton"));
		Run(4);
		Assert.NotEqual("GAME OVER", Label.text);
		TapRight();
		Run(1);
		Assert.True(Score >= 1);

		Front(Brick.Type.NORMAL, Brick.Side.LEFT);
		TapWrong();
		// A second loss in the same game waits for either button, and the extra-life offer must
		// not come back.
		Assert.True(RunUntil(() => Shown("GetAdBenefitButton") || Shown("PlayAgainButton")));
		Assert.False(Shown("GetAdBenefitButton"));
	}

	[Fact]
	public void FourthPlayAgainAndZoneAvailabilityShowTheVideo()
	{
		PlayUntilStarted();
		var videos = new int[8];
		for (int game = 0; game < 8; game++)
		{
			LoseGame();
			Game.playAgainButton.Click();
			// Counts are cumulative, so the expected { 0, 0, 0, 1, 1, 1, 1, 2 } means a video on
			// the 4th and 8th Play Again.
			videos[game] = Count(VIDEO);
			Assert.NotEqual("READY", Label.text);
			PlayUntilStarted();
		}
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1, 2 }, videos);

		// The zone becoming available mid-game shows nothing. After a loss, it shows the video
		// only on the change to available.
		AdColony.OnAdAvailabilityChange(true, GlobalGameData.ADCOLONY_ZONE_ID);
		Assert.Equal(2, Count(VIDEO));
		LoseGame();
		AdColony.OnAdAvailabilityChange(false, GlobalGameData.ADCOLONY_ZONE_ID);
		Assert.Equal(2, Count(VIDEO));
		AdColony.OnAdAvailabilityChange(true, GlobalGameData.ADCOLONY_ZONE_ID);
		Assert.Equal(3, Count(VIDEO));
		Run(0.1f);
		Assert.True(Shown("PlayAgainButton"));
	}

	[Fact]
	public void ScoresAfterAGameReachAnalyticsPlayGamesAndFacebook()
	{
		// Signs in to Play Games and Facebook first, so the end-of-game reports and the share
		// prompt go out.
		PlayGamesPlatform.Instance.Authenticate(null);
		FB.LogInWithReadPermissions(new[] { "public_profile" }, null);
		PlayUntilStarted();
		TapRight();
		Run(0.1f);
		TapRight();
		LoseGame();

		Assert.Equal(1, Count("Analytics: GameCompleted"));
		// Two right taps in a row give a no-error streak of 2. Each leaderboard and the two
		// achievements are reported exactly once.
		Assert.Equal(1, Count("Social: ReportScore " + GPGSConstants.leaderboard_bricks_without_errors + " 2"));
		Assert.Equal(1, Count("Social: ReportScore " + GPGSConstants.leaderboard_points + " " + Score));
		Assert.Equal(1, Count("Social: ReportScore " + GPGSConstants.leaderboard_all_bricks));
		Assert.Equal(1, Count("Social: ReportProgress " + GPGSConstants.achievement_im_just_starting));
		Assert.Equal(1, Count("Social: ReportProgress " + GPGSConstants.achievement_really_fast_thumbs));

		// After the game, Facebook is offered. Confirming asks for publish permission, the overlay
		// closes a frame later, and the score is posted.
		Assert.Equal("Facebook", scene.Get<Text>("TitleLabel").text);
		scene.Get<Button>("ConfirmButton").Click();
		Assert.True(Shown(StructureNames.FACEBOOK_OVERLAY_STATE));
		Assert.Equal(1, Count("Facebook: login publish_actions"));
		Run(0.02f);
		Assert.False(Shown(StructureNames.FACEBOOK_OVERLAY_STATE));
		Assert.Equal(1, Count("Facebook: API POST /me/scores {score=" + Score + "}"));
	}
}
