/*
 * Tracks per-session play statistics and reports gameplay events to Flurry, tagging game events
 * with the active game mode. SetupGameMode sets that mode, ReportGameStart opens a timed event for
 * it, and ReportGameComplete closes the event, records the result and resets the mode. Durations
 * are sent as coarse buckets from GetFilteredTime rather than raw seconds, and several reports
 * drop durations under 20 seconds. FinishAndSendGameData summarises the collected counts and
 * averages in one final event.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUsageData : MonoBehaviour
{
    public bool played = false;
    public bool playedCompleteGame = false;
    public int playerOneVictories = 0;
    public int playerTwoVictories = 0;
    public int playerOneCrystalsCaptured = 0;
    public int playerTwoCrystalsCaptured = 0;
    /// <summary>
    /// The three time lists are created in Start, so reports that append to them need Start to have
    /// run.
    /// </summary>
    public List<float> game_complete_times;
    public List<float> crystal_captures_times;
    public List<float> portal_open_times;
    private float _startTime = 0.0f;

    /// <summary>
    /// NOT_SETTED marks no active mode; ResetGame and each completed game restore it.
    /// </summary>
    private StructureNames.GAME_MODES _activeGameMode = StructureNames.GAME_MODES.NOT_SETTED;

    private void Start()
    {
        // Recreated here, so any list contents set in the inspector are replaced by empty lists.
        game_complete_times = new List<float>();
        crystal_captures_times = new List<float>();
        portal_open_times = new List<float>();
        ResetGame();
    }

    private string GetFilteredTime(float time)
    {
        // Bounds are inclusive: exactly 60 seconds gives "< 1 min", 61 gives "< 2 min", 301 gives
        // "< 10 min", and anything above 1800 gives "> 30 min".
        if (time <= 60.0f)
            return "< 1 min";
        if (time <= 120.0f)
            return "< 2 min";
        if (time <= 180.0f)
            return "< 3 min";
        if (time <= 300.0f)
            return "< 5 min";
        if (time <= 600.0f)
            return "< 10 min";
        if (time <= 900.0f)
            return "< 15 min";
        if (time <= 1200.0f)
            return "< 20 min";
        if (time <= 1500.0f)
            return "< 25 min";
        if (time <= 1800.0f)
            return "< 30 min";
        return "> 30 min";
    }

    public void ResetGame()
    {
        _activeGameMode = StructureNames.GAME_MODES.NOT_SETTED;
    }

    public void SetupGameMode(StructureNames.GAME_MODES gameMode)
    {
        _activeGameMode = gameMode;
    }

    public void ReportGameStart()
    {
        played = true;
        // The timed event name is the mode name plus "_timed"; ReportGameComplete ends that same
        // name, so the mode must not change in between.
        Flurry.LogTimedEvent(_activeGameMode.ToString() + "_timed");
        Flurry.LogEvent("Game_start");
        // Read later by ReportInGameHelp.
        _startTime = Time.realtimeSinceStartup;
    }

    public void ReportGameComplete(int winnerPlayerIndex, float timeToComplete)
    {
        // Games under 20 seconds are dropped entirely: no stored time, no victory, and the timed
        // event stays open.
        if (timeToComplete < 20.0f)
            return;

        game_complete_times.Add(timeToComplete);

        // Only indexes 0 and 1 count as victories; any other index is still reported.
        if (winnerPlayerIndex == 0)
            ++playerOneVictories;
        if (winnerPlayerIndex == 1)
            ++playerTwoVictories;
        playedCompleteGame = true;

        Flurry.EndTimedEvent(_activeGameMode.ToString() + "_timed");
        // Parameters are passed as alternating key and value strings.
        Flurry.LogEvent("Game_complete", new string[] { "gameMode", _activeGameMode.ToString(), "playerIndex", winnerPlayerIndex.ToString(), "timeToComplete", GetFilteredTime(timeToComplete) });
        // Later events carry NOT_SETTED until SetupGameMode is called again.
        _activeGameMode = StructureNames.GAME_MODES.NOT_SETTED;
    }

    public void ReportMatchComplete(int winnerPlayerIndex, float timeToComplete)
    {
        if (timeToComplete < 20.0f)
            return;

        Flurry.LogEvent("Match_complete", new string[] { "gameMode", _activeGameMode.ToString(), "playerIndex", winnerPlayerIndex.ToString(), "timeToComplete", GetFilteredTime(timeToComplete) });
    }

    public void ReportSortFirstPlayer(int playerIndex)
    {
        Flurry.LogEvent("Player_selected", new string[] { "playerIndex", playerIndex.ToString() });
    }

    public void ReportCrystalCapture(int playerIndex, float timeToComplete)
    {
        if (timeToComplete < 20.0f)
            return;

        if (playerIndex == 0)
            ++playerOneCrystalsCaptured;
        else if (playerIndex == 1)
            ++playerTwoCrystalsCaptured;
        crystal_captures_times.Add(timeToComplete);
        // The event name embeds the index, for example "Player_1_crystal_captured".
        Flurry.LogEvent("Player_" + playerIndex.ToString() + "_crystal_captured", new string[] { "timeToComplete", GetFilteredTime(timeToComplete) });
    }

    public void ReportFacebookShare(string eventName, string[] parameters = null)
    {
        if (parameters == null)
        {
            Flurry.LogEvent(eventName);
            return;
        }

        Flurry.LogEvent(eventName, parameters);
    }

    public void ReportVirtualAlbum(string eventName, string[] parameters = null)
    {
        if (parameters == null)
        {
            Flurry.LogEvent(eventName);
            return;
        }       

        Flurry.LogEvent(eventName, parameters);
    }

    public void ReportNewCollectionButtonTap()
    {
        Flurry.LogEvent("New_collection_click");
    }

    public void ReportWatchTutorial(int tutorialIndex)
    {
        Flurry.LogEvent("Tutorial_watch", new string[] { "index", tutorialIndex.ToString() });
    }

    public void ReportVirtualAlbumSearch(string[] parameters)
    {
        Flurry.LogEvent("Virtual_album_search", parameters);
    }

    public void ReportPortal(string portalType, float timeToComplete)
    {
        // Unlike games, matches and captures, portal openings have no 20 second minimum.
        portal_open_times.Add(timeToComplete);
        Flurry.LogEvent("Portal_open", new string[] { "type", portalType, "timeToComplete", GetFilteredTime(timeToComplete) });
    }

    public void ReportInGameHelp()
    {
        // Measured from the last ReportGameStart; without one, _startTime is 0 and this is time
        // since the app started.
        Flurry.LogEvent("In_game_help", new string[] { "timeUntilUse", GetFilteredTime(Time.realtimeSinceStartup - _startTime) });
    }

    public void FinishAndSendGameData()
    {
        // Sends nothing unless at least one victory and one portal opening were recorded.
        if ((playerOneVictories == 0 && playerTwoVictories == 0) || portal_open_times.Count == 0)
            return;

        float averageTime = 0.0f;
        for (int i = 0; i < game_complete_times.Count; ++i)
            averageTime += game_complete_times[i];
        // A victory is only counted after its time is added, so the divisor is at least 1; games
        // of 100 and 200 seconds average 150, sent as "< 3 min".
        averageTime /= game_complete_times.Count;

        float averageCaptureTime = 0.0f;
        for (int i = 0; i < crystal_captures_times.Count; ++i)
            averageCaptureTime += crystal_captures_times[i];
        // Captures may number zero, so the division is guarded and the average stays 0, sent as "<
        // 1 min".
        if (crystal_captures_times.Count > 0)
            averageCaptureTime /= crystal_captures_times.Count;

        float averagePortalTime = 0.0f;
        for (int i = 0; i < portal_open_times.Count; ++i)
            averagePortalTime += portal_open_times[i];
        // The early return above guarantees at least one portal time here.
        averagePortalTime /= portal_open_times.Count;

        string[] parameters = new string[]
        {
            "Game_complete_amount", game_complete_times.Count.ToString(),
            "Average_game_complete_time", GetFilteredTime(averageTime),
            "Player_one_victories", playerOneVictories.ToString(),
            "Player_two_victories", playerTwoVictories.ToString(),
            "Player_one_crystals_captured", playerOneCrystalsCaptured.ToString(),
            "Player_two_crystals_captured", playerTwoCrystalsCaptured.ToString(),
            "Crystal_captures_amount", crystal_captures_times.Count.ToString(),
            "Average_crystal_capture_time", GetFilteredTime(averageCaptureTime),
            "Portals_opened", portal_open_times.Count.ToString(),
            "Average_portal_open_time", GetFilteredTime(averagePortalTime)
        };

        Flurry.LogEvent("Game_session_data", parameters);
    }
}
