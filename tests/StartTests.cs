/*
 * Runs Main on typed actions: a race at level 2 with a three-second drift, a wait meant to outlast
 * it, then the showroom, whose coin text must match the coins the race paid from zero.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests {

	[Fact]
	public void TheStartPlaysARaceToItsResultsAndShowsTheCoinsWonInTheShowroom () {
		PlayerPrefs.SetInt (GameManager.CoinsCounterKey, 0);
		RCC_CarControllerV3.NowShowDriftingText = false;
		Console.SetIn (new StringReader ("race 2\ndrift on\nwait 3\ndrift off\nwait 80\nshowroom\nfly\n"));
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Program.Main ();
		Match coins = Regex.Match (output.ToString (), "LevDriftCoins: ([1-9][0-9]*)");
		Assert.True (coins.Success);
		Assert.Contains ("CoinsTxt: " + coins.Groups [1].Value, output.ToString ());
		Assert.Contains ("no such action here: fly", output.ToString ());
	}
}
