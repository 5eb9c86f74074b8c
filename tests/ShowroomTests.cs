/*
 * Drives VehicleSelectionScript through its public actions and checks browsing, buying and
 * selecting against PlayerPrefs and the active panels and cars.
 */
using UnityEngine;
using Xunit;

public class ShowroomTests {

	/// <summary>
	/// The first frame runs Awake and Start, so the showroom reads the coins set here.
	/// </summary>
	static VehicleSelectionScript Showroom (int coins) {
		PlayerPrefs.SetInt (GameManager.CoinsCounterKey, coins);
		PlayerPrefs.SetInt ("IsVehicle2Bought?", 0);
		Program.LoadShowroom ();
		Engine.Frame ();
		return Program.Showroom;
	}

	static void AssertOnlyCarActive (VehicleSelectionScript showroom, int car) {
		for (int i = 0; i < showroom.Vehicle.Length; i++) {
			Assert.Equal (i == car, showroom.Vehicle [i].activeSelf);
		}
	}

	[Fact]
	public void BrowsingWrapsBothWaysAndKeepsOneCarActive () {
		VehicleSelectionScript showroom = Showroom (0);
		showroom.PreviousVehicle ();
		// Nine cars, so stepping back from the first lands on index 8.
		AssertOnlyCarActive (showroom, 8);
		showroom.NextVehicle ();
		AssertOnlyCarActive (showroom, 0);
		showroom.NextVehicle ();
		AssertOnlyCarActive (showroom, 1);
	}

	[Fact]
	public void BuyingTakesThePriceAndSavesTheCoinsAndTheCarOnlyWhenTheCoinsSuffice () {
		VehicleSelectionScript showroom = Showroom (6000);
		showroom.NextVehicle ();
		showroom.BuyVehicle ();
		// 6000 less 4000 shows the second car costs 2000, which leaves too little for the third.
		Assert.Equal (4000, PlayerPrefs.GetInt (GameManager.CoinsCounterKey, 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("IsVehicle2Bought?", 0));
		// The coin text and panels are expected to change only after a frame.
		Engine.Frame ();
		Assert.Equal ("4000", showroom.CoinsTxt.text);
		Assert.True (showroom.SelectBtnPanel.activeSelf);
		PlayerPrefs.SetInt ("IsVehicle3Bought?", 0);
		showroom.NextVehicle ();
		showroom.BuyVehicle ();
		Assert.True (showroom.NotEnoughMoney.activeSelf);
		Assert.Equal (4000, PlayerPrefs.GetInt (GameManager.CoinsCounterKey, 0));
		Assert.Equal (0, PlayerPrefs.GetInt ("IsVehicle3Bought?", 0));
		Engine.Frame ();
		Assert.True (showroom.BuyButton.activeSelf);
	}

	[Fact]
	public void SelectingSavesTheCarAndAsksForSceneOne () {
		VehicleSelectionScript showroom = Showroom (0);
		showroom.PreviousVehicle ();
		showroom.SelectVehicle ();
		Assert.Equal (8, PlayerPrefs.GetInt ("SelectedVehicle", 0));
		Assert.Equal (1, Application.askedLevel);
		Assert.True (showroom.LoadImage.activeSelf);
	}
}
