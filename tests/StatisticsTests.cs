/*
 * Checks the events GameUsageData sends to Flurry, read back from the printed output. Times go
 * into bands such as "< 2 min", and a band takes its upper bound inclusively. Completions under 20
 * s are neither counted nor logged. The session summary averages the counted times, and it is left
 * out when there is no victory by either player or no portal.
 */
using UnityEngine;
using Xunit;

public class StatisticsTests : TestWorld
{
	GameUsageData StartUsage()
	{
		LoadScene();
		GameUsageData usage = new GameObject("GameUsageData").AddComponent<GameUsageData>();
		// One frame lets the new component start before any report.
		Run(0.02f);
		return usage;
	}

	static string Event(string id, string parameters)
	{
		// Builds the printed line for an event with parameters, with the False flag the tests
		// expect.
		return "FlurryAgent.logEvent(" + id + ", {" + parameters + "}, False)";
	}

	[Fact]
	public void ReportsReachFlurryWithTimesInBandsAndTheSessionSummary()
	{
		GameUsageData usage = StartUsage();
		Run(60, 0.5f);
		usage.SetupGameMode(StructureNames.GAME_MODES.SINGLE_PLAYER);
		usage.ReportGameStart();
		Run(90, 0.5f);
		// Help comes 90 s into the game, which falls in the "< 2 min" band.
		usage.ReportInGameHelp();
		usage.ReportSortFirstPlayer(1);
		usage.ReportFacebookShare("Score_shared");
		usage.ReportMatchComplete(0, 400);
		usage.ReportGameComplete(0, 100);
		usage.SetupGameMode(StructureNames.GAME_MODES.MULTI_PLAYER);
		usage.ReportGameComplete(1, 200);
		usage.ReportCrystalCapture(1, 250);
		usage.ReportPortal("blue", 30);
		usage.FinishAndSendGameData();

		string printed = output.ToString();
		Assert.Contains("FlurryAgent.logEvent(SINGLE_PLAYER_timed, True)", printed);
		Assert.Contains("FlurryAgent.logEvent(Game_start)", printed);
		Assert.Contains(Event("In_game_help", "timeUntilUse=< 2 min"), printed);
		Assert.Contains(Event("Player_selected", "playerIndex=1"), printed);
		Assert.Contains("FlurryAgent.logEvent(Score_shared)", printed);
		// Each time falls into its own band: 400 s is under 10 min, 100 s under 2, 200 s and 250 s
		// under 5, and 30 s under 1.
		Assert.Contains(Event("Match_complete", "gameMode=SINGLE_PLAYER, playerIndex=0, timeToComplete=< 10 min"), printed);
		Assert.Contains("FlurryAgent.endTimedEvent(SINGLE_PLAYER_timed)", printed);
		Assert.Contains(Event("Game_complete", "gameMode=SINGLE_PLAYER, playerIndex=0, timeToComplete=< 2 min"), printed);
		Assert.Contains(Event("Game_complete", "gameMode=MULTI_PLAYER, playerIndex=1, timeToComplete=< 5 min"), printed);
		Assert.Contains(Event("Player_1_crystal_captured", "timeToComplete=< 5 min"), printed);
		Assert.Contains(Event("Portal_open", "type=blue, timeToComplete=< 1 min"), printed);
		// The average of 100 s and 200 s is 150 s, which is "< 3 min". One victory each comes from
		// player indexes 0 and 1.
		Assert.Contains(Event("Game_session_data", "Game_complete_amount=2, Average_game_complete_time=< 3 min, "
			+ "Player_one_victories=1, Player_two_victories=1, Player_one_crystals_captured=0, Player_two_crystals_captured=1, "
			+ "Crystal_captures_amount=1, Average_crystal_capture_time=< 5 min, Portals_opened=1, Average_portal_open_time=< 1 min"), printed);
	}

	[Theory]
	[InlineData(60f, "< 1 min")]
	[InlineData(60.5f, "< 2 min")]
	[InlineData(1800f, "< 30 min")]
	[InlineData(1801f, "> 30 min")]
	public void TimeBandsHaveInclusiveUpperBounds(float seconds, string band)
	{
		StartUsage().ReportPortal("red", seconds);
		Assert.Contains(Event("Portal_open", "type=red, timeToComplete=" + band), output.ToString());
	}

	[Theory]
	[InlineData(19f, 0)]
	[InlineData(20f, 1)]
	public void UnderTwentySecondsNothingIsCountedOrLogged(float seconds, int counted)
	{
		GameUsageData usage = StartUsage();
		usage.ReportGameComplete(0, seconds);
		usage.ReportMatchComplete(0, seconds);
		usage.ReportCrystalCapture(0, seconds);
		Assert.Equal(counted, usage.playerOneVictories);
		Assert.Equal(counted, usage.game_complete_times.Count);
		Assert.Equal(counted, usage.playerOneCrystalsCaptured);
		Assert.Equal(counted, Count("logEvent(Game_complete,"));
		Assert.Equal(counted, Count("logEvent(Match_complete,"));
		Assert.Equal(counted, Count("logEvent(Player_0_crystal_captured,"));
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(0, false)]
	public void SessionSummaryNeedsAVictoryAndAPortal(int winner, bool portal)
	{
		GameUsageData usage = StartUsage();
		usage.ReportGameComplete(winner, 100);
		if (portal)
		{
			usage.ReportPortal("blue", 30);
		}
		usage.FinishAndSendGameData();
		Assert.Equal(0, Count("Game_session_data"));
	}
}
