/*
 * Plays races through Program and Engine and checks what LapManager shows and saves: the countdown
 * and time-limit ending, drift scoring and its labels, crashes during drifts, the rival's score,
 * lap checkpoints and Escape. Every test starts from Race, which clears the static flags that
 * outlive a scene, and drives time with Engine.Frame and Engine.Wait at 0.02 seconds a frame.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RaceTests {

	static LapManager Race (int level) {
		// These statics survive Engine.LoadScene, so a flag left set by an earlier test would
		// carry into this race.
		RCC_CarControllerV3.NowShowDriftingText = false;
		CollisionDetection.NoDrifting = false;
		SubPointsScript.FirstSubPoint = SubPointsScript.SecondSubPoint = false;
		Program.LoadRace (level);
		// The first frame, with no drift, clears the drift text 0.2 seconds later.
		Engine.Wait (0.3f);
		return Program.Lap;
	}

	/// <summary>
	/// Drifts for a number of frames, then ends the drift.
	/// </summary>
	static void Drift (int frames) {
		RCC_CarControllerV3.NowShowDriftingText = true;
		for (int i = 0; i < frames; i++) {
			Engine.Frame ();
		}
		// The extra frame after the flag drops lets an Update see the drift end.
		RCC_CarControllerV3.NowShowDriftingText = false;
		Engine.Frame ();
	}

	[Fact]
	public void TheClockCountsDownAndTheRaceEndsOnTimeWithCoinsResultsAndTheNextLevel () {
		PlayerPrefs.SetInt (GameManager.CoinsCounterKey, 100);
		PlayerPrefs.SetInt ("IsLevel3Bought?", 0);
		LapManager lap = Race (1);
		// After Race's 0.3 seconds this reaches about 29.8 seconds of game time.
		Engine.Wait (29.5f);
		Assert.StartsWith ("0:50:", lap.TimeTxt.text);
		// 150 frames at 0.02 seconds is a three-second drift.
		Drift (150);
		while (!LapManager.GameOver) {
			Engine.Frame ();
		}
		Assert.InRange (Time.timeSinceLevelLoad, LapManager.MaxFinishTime, LapManager.MaxFinishTime + 0.1f);
		Assert.Equal ("6000", lap.LevDriftScore.text);
		Assert.Equal ("250", lap.LevDriftCoins.text);
		// The coins start at 100 and the race pays 250 on top.
		Assert.Equal (350, PlayerPrefs.GetInt (GameManager.CoinsCounterKey, 0));
		Assert.False (lap.LevelComplete.activeSelf);
		Engine.Wait (1.1f);
		Assert.True (lap.LevelComplete.activeSelf && lap.Winner.activeSelf && lap.TryAgain.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("IsLevel3Bought?", 0));
	}

	[Fact]
	public void ADriftPaysWhenItEnds () {
		LapManager lap = Race (1);
		Drift (150);
		Assert.Equal ("SUPERB", lap.Xstate.text);
		Assert.Equal ("+1200", lap.TempDriftCounterTxt.text);
		Assert.Equal (Color.green, lap.TempDriftCounterTxt.color);
		Assert.Equal ("You:6000", lap.DriftCounterTxt.text);
		Engine.Wait (0.3f);
		Assert.Equal (string.Empty, lap.TempDriftCounterTxt.text);
	}

	[Theory]
	[InlineData (50, "", 400)]
	[InlineData (70, "GOOD", 1680)]
	[InlineData (100, "AWESOME", 3200)]
	[InlineData (200, "FANTASTIC", 9600)]
	[InlineData (320, "FANTASTIC", 12800)]
	public void DriftBandsSetTheLabelAndMultiplierAndOnlyDriftsUpTo2500AddTheirBase (int frames, string label, int points) {
		LapManager lap = Race (1);
		Drift (frames);
		Assert.Equal (label, lap.Xstate.text);
		Assert.Equal ("You:" + points, lap.DriftCounterTxt.text);
	}

	[Fact]
	public void ACrashDuringADriftShowsItRedAndPaysNothingButACrashOutsideADriftCostsNothing () {
		LapManager lap = Race (1);
		// No drift is on, so CollisionDetection leaves NoDrifting unset and the next drift still
		// pays 400.
		Program.Act ("crash", string.Empty);
		Drift (50);
		Assert.Equal ("You:400", lap.DriftCounterTxt.text);
		RCC_CarControllerV3.NowShowDriftingText = true;
		Engine.Wait (0.5f);
		Program.Act ("crash", string.Empty);
		Drift (50);
		Assert.Equal (Color.red, lap.TempDriftCounterTxt.color);
		Assert.Equal ("You:400", lap.DriftCounterTxt.text);
		Engine.Wait (0.3f);
		// After the red drift, a clean one adds 400 again, reaching 800.
		Drift (50);
		Assert.Equal ("You:800", lap.DriftCounterTxt.text);
	}

	[Fact]
	public void TheRivalScoresFromEightSecondsWithinItsLevelsRangeEvenAfterAnEarlierRace () {
		LapManager.LevelDone = true;
		LapManager lap = Race (0);
		// Race already ran 0.3 seconds, so this stops just short of 8 seconds.
		Engine.Wait (7.6f);
		Assert.Equal (string.Empty, lap.RivalDriftCounterTxt.text);
		int score = 0;
		while (Time.timeSinceLevelLoad < 20) {
			Engine.Frame ();
			if (lap.RivalDriftCounterTxt.text != string.Empty) {
				Assert.StartsWith ("John:", lap.RivalDriftCounterTxt.text);
				// Five characters skip the name prefix, leaving the running score.
				int next = int.Parse (lap.RivalDriftCounterTxt.text.Substring (5));
				Assert.InRange (next - score, 0, 119);
				score = next;
			}
		}
		Assert.True (score > 0);
		Assert.Equal ("2nd / 2", lap.LapNoTxt.text);
	}

	[Fact]
	public void ALapNeedsBothSubPointsAndCompletingItShowsTheResultsAndSavesTheCoinsOnce () {
		PlayerPrefs.SetInt (GameManager.CoinsCounterKey, 100);
		LapManager lap = Race (1);
		Drift (150);
		Program.Act ("pass", "line");
		Program.Act ("pass", "sub1");
		// This second line pass comes without SubPoint2, so the test expects no lap and no coins.
		Program.Act ("pass", "line");
		Engine.Wait (2.1f);
		Assert.False (lap.LevelComplete.activeSelf);
		Assert.Equal (100, PlayerPrefs.GetInt (GameManager.CoinsCounterKey, 0));
		Program.Act ("pass", "sub1");
		Program.Act ("pass", "sub2");
		// With both sub-points passed, the test expects the coins saved at once but the results
		// panel only after two seconds.
		Program.Act ("pass", "line");
		Assert.Equal (350, PlayerPrefs.GetInt (GameManager.CoinsCounterKey, 0));
		Assert.False (lap.LevelComplete.activeSelf);
		Engine.Wait (2);
		Assert.True (lap.LevelComplete.activeSelf && lap.Defeated.activeSelf && lap.Congrats.activeSelf);
		// The time limit passing after the lap ends nothing again.
		Engine.Wait (LapManager.MaxFinishTime);
		Assert.Equal (350, PlayerPrefs.GetInt (GameManager.CoinsCounterKey, 0));
		Assert.False (lap.Winner.activeSelf);
	}

	[Fact]
	public void EscapeAsksForSceneOneAndShowsTheLoadingImage () {
		LapManager lap = Race (1);
		Program.Act ("escape", string.Empty);
		Assert.Equal (1, Application.askedLevel);
		Assert.True (lap.LoadImage.activeSelf);
	}
}
