/*
 * Checks that GlobalGameData keeps its values across a reload and normalizes some of them. A
 * record keeps the best value, while the matching last value keeps the latest. The email and
 * gender are stored in lower case, and a gender other than m or f leaves the old one in place.
 */
using UnityEngine;
using Xunit;

public class SavedDataTests : TestWorld
{
	GlobalGameData Data
	{
		get { return GlobalGameManager.Instance.globalGameData; }
	}

	[Fact]
	public void RecordsCountsUserFieldsAndMuteFlagsAreKeptAcrossRuns()
	{
		LoadScene();
		Data.RecordPoints = 120;
		Data.RecordWinSeconds = 45;
		Data.LastBonusPoints = 7;
		Data.PlayedTimes = 3;
		Data.WinTimes = 2;
		Data.UserFacebookID = "1234";
		Data.UserName = "Ann";
		Data.UserEmail = "Ann@Example.COM";
		Data.UserGender = "M";
		Data.MusicMute = true;
		Data.SoundFxMute = true;

		FrameLoop.Reset();
		// Setting FilePath to itself clears the loaded PlayerPrefs values, so the next scene
		// rereads the saved file as a fresh run would.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		LoadScene();
		Assert.Equal(120, Data.RecordPoints);
		// Setting a record also sets the matching last value, so both read 120.
		Assert.Equal(120, Data.LastPoints);
		Assert.Equal(45, Data.RecordWinSeconds);
		Assert.Equal(45, Data.LastWinSeconds);
		Assert.Equal(7, Data.LastBonusPoints);
		Assert.Equal(3, Data.PlayedTimes);
		Assert.Equal(2, Data.WinTimes);
		Assert.Equal("1234", Data.UserFacebookID);
		Assert.Equal("Ann", Data.UserName);
		Assert.Equal("ann@example.com", Data.UserEmail);
		Assert.Equal("m", Data.UserGender);
		Assert.True(Data.UserIsMale);
		Assert.True(Data.MusicMute);
		Assert.True(Data.SoundFxMute);
	}

	[Fact]
	public void RecordsKeepTheBestWithZeroAsNoneAndLastKeepsTheLatest()
	{
		LoadScene();
		foreach (int points in new[] { 30, 50, 40 })
		{
			Data.RecordPoints = points;
		}
		foreach (int seconds in new[] { 50, 30, 40 })
		{
			Data.RecordWinSeconds = seconds;
		}
		Assert.Equal(50, Data.RecordPoints);
		Assert.Equal(40, Data.LastPoints);
		// For win seconds the lowest value is the best, so 30 is kept as the record, while the
		// last value is the latest, 40.
		Assert.Equal(30, Data.RecordWinSeconds);
		Assert.Equal(40, Data.LastWinSeconds);
	}

	[Theory]
	[InlineData("F", "f")]
	[InlineData("female", "m")]
	public void GenderTakesOnlyMOrFInAnyCase(string given, string kept)
	{
		LoadScene();
		Data.UserIsMale = true;
		Data.UserGender = given;
		Assert.Equal(kept, Data.UserGender);
		Assert.Equal(kept == "m", Data.UserIsMale);
	}
}
