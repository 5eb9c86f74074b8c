/*
 * Runs the vehicle showroom. Start reads the coin balance and nine ownership flags from
 * PlayerPrefs, and Update spins the shown vehicle, switches between the buy and select panels by
 * ownership and sets the price labels. NextVehicle and PreviousVehicle cycle through Vehicle with
 * wrap-around, keeping one vehicle active. BuyVehicle spends coins and saves both the balance and
 * the flag, and SelectVehicle saves the chosen index and loads scene index 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelectionScript : MonoBehaviour {


	/// <summary>
	/// Update indexes both this array and the 9-entry VehicleBought with VehicleNumber, so it must
	/// hold at most 9 entries, and only entry 0 starts as the shown vehicle.
	/// </summary>
	public GameObject[] Vehicle;
	int VehicleNumber;
	public Scrollbar DriftBar, AccelerationBar, ControlBar, TopSpeedBar;
	public GameObject  SelectBtnPanel, PricePanel, NotEnoughMoney,LoadImage,BuyButton, BuyPanel;
	public Text CoinsTxt, VehiclePrice,BuyVehiclePrice;
	int Coins;
	float Speed = 20f;
	public AudioSource audio;
	public AudioClip ButtonClickSound;
	int Music;
	/// <summary>
	/// 1 marks an owned vehicle and 0 one for sale; index n maps to the key IsVehicle{n+1}Bought?.
	/// </summary>
	int[] VehicleBought = new int[9];


	void Awake()
	{
		// Loads an interstitial early and shows a top smart banner while this scene is open.
		AdmobAd.Instance().LoadInterstitialAd(true);
		AdmobAd.Instance ().LoadBannerAd (AdmobAd.BannerAdType.ADSIZE_SMART_BANNER, AdmobAd.AdLayout.TopCenter);
		AdmobAd.Instance().ShowBannerAd();

	}

	// Use this for initialization
	void Start () {
		Coins = PlayerPrefs.GetInt (GameManager.CoinsCounterKey,0);


		// The first vehicle defaults to owned and the rest to not owned.
		VehicleBought[0] = PlayerPrefs.GetInt("IsVehicle1Bought?",1);
		VehicleBought[1] = PlayerPrefs.GetInt("IsVehicle2Bought?",0);
		VehicleBought[2] = PlayerPrefs.GetInt("IsVehicle3Bought?",0);
		VehicleBought[3] = PlayerPrefs.GetInt("IsVehicle4Bought?",0);
		VehicleBought[4] = PlayerPrefs.GetInt("IsVehicle5Bought?",0);
		VehicleBought[5] = PlayerPrefs.GetInt("IsVehicle6Bought?",0);
		VehicleBought[6] = PlayerPrefs.GetInt("IsVehicle7Bought?",0);
		VehicleBought[7] = PlayerPrefs.GetInt("IsVehicle8Bought?",0);
		VehicleBought[8] = PlayerPrefs.GetInt("IsVehicle9Bought?",0);	

	}
	// Update is called once per frame
	void Update () {
		CoinsTxt.text = string.Empty + Coins;
		Vehicle [VehicleNumber].transform.Rotate (-Vector3.up * (Speed * Time.deltaTime));
		// Checked every frame, so a purchase in BuyVehicle switches to the select panel on the
		// next frame.
		if (VehicleBought [VehicleNumber] == 0) {
			BuyButton.gameObject.SetActive (true);
			SelectBtnPanel.gameObject.SetActive (false);
			PricePanel.gameObject.SetActive (true);
		} else {
			BuyButton.gameObject.SetActive (false);
			SelectBtnPanel.gameObject.SetActive (true);
			PricePanel.gameObject.SetActive (false);
		}

		// Index 0 has no price; these labels must match the amounts BuyVehicle checks.
		if (VehicleNumber == 1) {
			VehiclePrice.text = "2,000";
			BuyVehiclePrice.text = "2,000";
		}
		if (VehicleNumber == 2) {
			VehiclePrice.text = "5,000";
			BuyVehiclePrice.text = "5,000";
		}
		if (VehicleNumber == 3) {
			VehiclePrice.text = "8,000";
			BuyVehiclePrice.text = "8,000";
		}
		if (VehicleNumber == 4) {
			VehiclePrice.text = "10,000";
			BuyVehiclePrice.text = "10,000";
		}
		if (VehicleNumber == 5) {
			VehiclePrice.text = "15,000";
			BuyVehiclePrice.text = "15,000";
		}
		if (VehicleNumber == 6) {
			VehiclePrice.text = "25,000";
			BuyVehiclePrice.text = "25,000";
		}
		if (VehicleNumber == 7) {
			VehiclePrice.text = "50,000";
			BuyVehiclePrice.text = "50,000";
		}
		if (VehicleNumber == 8) {
			// This label is the 500000 that BuyVehicle charges.
			VehiclePrice.text = "5,00,000";
			BuyVehiclePrice.text = "5,00,000";
		}



	}



	public void NextVehicle(){
		
		audio.clip = ButtonClickSound;
		audio.Play ();
		// Wraps around, e.g. with 9 vehicles index 8 goes to 0 and vehicle 8 is hidden.
		if (VehicleNumber != Vehicle.Length - 1) {
			VehicleNumber = VehicleNumber + 1;
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[VehicleNumber-1].gameObject.SetActive(false);
		} else {
			VehicleNumber = 0;
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[Vehicle.Length-1].gameObject.SetActive(false);
		}

	}
	public void PreviousVehicle(){
		
		audio.clip = ButtonClickSound;
		audio.Play ();
		// From 0 it wraps to the last index and hides vehicle 0.
		if (VehicleNumber != 0) {
			VehicleNumber = VehicleNumber - 1;

			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[VehicleNumber+1].gameObject.SetActive(false);
		} else {
			VehicleNumber = Vehicle.Length - 1;
			Vehicle[VehicleNumber].gameObject.SetActive(true);
			Vehicle[0].gameObject.SetActive(false);
		}

	}
	public void BuyVehicle(){
		
		audio.clip = ButtonClickSound;
		audio.Play ();
		// The buy panel closes first, whatever the outcome.
		BuyPanel.gameObject.SetActive (false);
			// Each branch checks one price. With enough coins it deducts them, saves the balance
			// and the flag, and marks the array, e.g. 6000 coins buying index 2 leave 1000.
			// Otherwise NotEnoughMoney shows and nothing is saved; index 0 matches no branch.
			if (VehicleNumber == 1) {

				if (Coins >= 2000) {
					Coins = Coins - 2000;

					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, Coins);
					PlayerPrefs.SetInt ("IsVehicle2Bought?", 1);
					VehicleBought [VehicleNumber] = 1;
				} else {
					BuyPanel.gameObject.SetActive (false);
					NotEnoughMoney.gameObject.SetActive (true);
				}
			}

			if (VehicleNumber == 2) {

				if (Coins >= 5000) {
					Coins = Coins - 5000;

					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, Coins);
					PlayerPrefs.SetInt ("IsVehicle3Bought?", 1);
					VehicleBought [VehicleNumber] = 1;
				} else {
					BuyPanel.gameObject.SetActive (false);
					NotEnoughMoney.gameObject.SetActive (true);
				}
			}
			if (VehicleNumber == 3) {

				if (Coins >= 8000) {
					Coins = Coins - 8000;


					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, Coins);
					PlayerPrefs.SetInt ("IsVehicle4Bought?", 1);
					VehicleBought [VehicleNumber] = 1;
				} else {
					BuyPanel.gameObject.SetActive (false);
					NotEnoughMoney.gameObject.SetActive (true);
				}
			}

			if (VehicleNumber == 4) {

				if (Coins >= 10000) {
					Coins = Coins - 10000;


					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, Coins);
					PlayerPrefs.SetInt ("IsVehicle5Bought?", 1);
					VehicleBought [VehicleNumber] = 1;
				} else {
					BuyPanel.gameObject.SetActive (false);
					NotEnoughMoney.gameObject.SetActive (true);
				}
			}
			if (VehicleNumber == 5) {

				if (Coins >= 15000) {
					Coins = Coins - 15000;

					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, Coins);
					PlayerPrefs.SetInt ("IsVehicle6Bought?", 1);
					VehicleBought [VehicleNumber] = 1;
				} else {
					NotEnoughMoney.gameObject.SetActive (true);
					BuyPanel.gameObject.SetActive (false);
				}
			}

			if (VehicleNumber == 6) {

				if (Coins >= 25000) {
					Coins = Coins - 25000;


					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, Coins);
					PlayerPrefs.SetInt ("IsVehicle7Bought?", 1);
					VehicleBought [VehicleNumber] = 1;
				} else {
					BuyPanel.gameObject.SetActive (false);
					NotEnoughMoney.gameObject.SetActive (true);
				}
			}

			if (VehicleNumber == 7) {

				if (Coins >= 50000) {
					Coins = Coins - 50000;


					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, Coins);
					PlayerPrefs.SetInt ("IsVehicle8Bought?", 1);
					VehicleBought [VehicleNumber] = 1;
				} else {
					BuyPanel.gameObject.SetActive (false);
					NotEnoughMoney.gameObject.SetActive (true);
				}
			}

			if (VehicleNumber == 8) {

				if (Coins >= 500000) {
					Coins = Coins - 500000;

					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, Coins);
					PlayerPrefs.SetInt ("IsVehicle9Bought?", 1);
					VehicleBought [VehicleNumber] = 1;
				} else {
					BuyPanel.gameObject.SetActive (false);
					NotEnoughMoney.gameObject.SetActive (true);
				}
			}

	
	}

	/// <summary>
	/// Saves the index under SelectedVehicle before loading scene 1; the interstitial is queued for
	/// 1.5 s after the call.
	/// </summary>
	public void SelectVehicle()
	{ 
		Invoke ("showInterstitial", 1.5f);
		audio.clip = ButtonClickSound;
		audio.Play ();
		PlayerPrefs.SetInt ("SelectedVehicle", VehicleNumber);
		LoadImage.gameObject.SetActive (true);
		Application.LoadLevel(1);
	}

	void showInterstitial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	/// <summary>
	/// Opens whatever URL the caller passes.
	/// </summary>
	public void RateUs(string link){
		Application.OpenURL (link);
	}
}
