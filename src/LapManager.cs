/*
 * Runs one timed drift race. Update counts down from StartTime against Time.timeSinceLevelLoad.
 * While the car controller reports drifting, Update builds a running drift score, and when the
 * drift ends without a collision it banks that score into DriftCount with a band multiplier. A
 * self-rescheduling RivalDriftCounter adds random rival points, and OnTriggerEnter counts laps
 * from the static sub-point flags in SubPointsScript. Either the time limit or the final lap turns
 * DriftCount into saved coins, then LevelCompleted shows the result, unlocks the next level and
 * may show an ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LapManager : MonoBehaviour {

	/// <summary>
	/// NoOfLapsPasses counts completed laps; LapNo is the lap being driven, set to 1 on the first
	/// finish-line crossing.
	/// </summary>
	private int NoOfLapsPasses, LapNo;
	/// <summary>
	/// Start overwrites LevelNo from the saved selection; it picks the rival image, the rival point
	/// range and the level unlock key.
	/// </summary>
	public static int LevelNo = 1;
	public static int MaxFinishTime = 80;
	public static int NoOfLapsToPass = 1;

	public Text LapNoTxt,TimeTxt,DriftCounterTxt,RivalDriftCounterTxt,Xstate,TempDriftCounterTxt, TotalCoinsEarnedTxt;

	/// <summary>
	/// DriftTemporaryCount is the score of the current drift and DriftCount the banked total, which
	/// pays out at DriftCount / 24 coins.
	/// </summary>
	private int DriftCount,DriftTemporaryCount,DriftCoins,TimeCoins,BestFinishTime, CoinsEarned,TimeScore, RivalDrift, DriftAmount;

	//Check for Visual Effects//
	bool x2 = false,x3 = false, x4 = false,x5 = false;
	/// <summary>
	/// Makes the end-of-drift scoring run once per drift; it is set when drifting stops and cleared
	/// when drifting resumes.
	/// </summary>
	bool OneTime = false;

	//Last Sub Point Detection//
	public static bool LevelDone= false;

	//if there are no first sub point the believe that its the first lap.//
	bool FirstTime = true;

	// Use this for initialization
	void Start () {
		// These statics keep their values across scene loads, so a previous race's end state is
		// cleared before the timer starts.
		GameOver = false;
		LevelDone = false;
		// The race runs from scene load until MaxFinishTime seconds after it, or until the laps are
		// done.
		StartGame = true;
		StartTime = MaxFinishTime;
		if (PlayerPrefs.GetInt("firsttime", 0) == 0) {
			PlayerPrefs.SetInt ("firsttime", 1);
		}
		// Orange for the drift popup; the /255f keeps the division in float, since 180/255 in ints
		// is 0.
		OrigionalColor = new Color (1, 180/255f, 20/255f, 1);


		LevelNo = PlayerPrefs.GetInt("SelectedLevel", 1);
		// The rival starts scoring 8 seconds into the race, and the method then reschedules
		// itself.
		Invoke ("RivalDriftCounter", 8);
	}

	public static bool StartGame = false, GameOver;
	public GameObject LevelComplete,MainCamera,RccCamera,Defeated,Winner,TryAgain,Congrats, LoadImage;
	public Text New,LevDriftScore,LevDriftCoins;

	float Timer;
	public static float StartTime;
	public Sprite[] RivalImages;
	public Image Rival;

	Color OrigionalColor;



	//Visual States
	void LevelCompleted()
	{


		Rival.GetComponent<Image>().sprite = RivalImages[LevelNo];
		// Winner and TryAgain appear when the rival's score is higher or the time limit ended the
		// race; otherwise Defeated and Congrats appear. A finish by laps reaches here with
		// GameOver false, so the drift comparison alone decides.
		if (RivalDrift > DriftCount || GameOver) {
			NoOfLapsPasses = 0;
			Winner.gameObject.SetActive (true);
			TryAgain.gameObject.SetActive (true);
		} else {
			NoOfLapsPasses = 0;
			Defeated.gameObject.SetActive (true);
			Congrats.gameObject.SetActive (true);
		}
 

		// Unlocks level LevelNo + 2 whatever the result, e.g. level 1 sets IsLevel3Bought?; values
		// outside 0..5 unlock nothing.
		switch (LevelNo) {
		case 0:
			PlayerPrefs.SetInt ("IsLevel2Bought?", 1);
			break;
		case 1:
			PlayerPrefs.SetInt ("IsLevel3Bought?", 1);
			break;

		case 2:
			PlayerPrefs.SetInt ("IsLevel4Bought?", 1);
			break;

		case 3:
			PlayerPrefs.SetInt ("IsLevel5Bought?", 1);
			break;

		case 4:
			PlayerPrefs.SetInt ("IsLevel6Bought?", 1);
			break;

		case 5:
			PlayerPrefs.SetInt ("IsLevel7Bought?", 1);
			break;

		}
		LevelDone = true;
		// The int Random.Range excludes its upper bound, so this draws 0..3. Case 0 uses Unity Ads
		// when it is ready; otherwise an AdMob interstitial follows after a random delay under 1.5
		// s.
		switch(Random.Range (0, 4)){
		case 0:
			if(Advertisement.isInitialized&&Advertisement.IsReady()){
				Advertisement.Show ();
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			}
			else{
				Invoke ("showInterstitial", Random.Range (0f, 1.5f));
			}
			break;
		case 1:

			Invoke ("showInterstitial", Random.Range (0f, 1.5f));


			break;
		case 2:
			Invoke ("showInterstitial", Random.Range (0f, 1.5f));

			break;
		case 3:
			Invoke ("showInterstitial", Random.Range (0f, 1.5f));

			break;
		}

		LevelComplete.gameObject.SetActive (true);
	}

	/// <summary>
	/// Runs 0.2 s after a drift ends: hides the popup, clears the collision flag and zeroes the
	/// running count.
	/// </summary>
	void RemoveTempDrift(){
		TempDriftCounterTxt.text = string.Empty;
		CollisionDetection.NoDrifting = false;
		DriftTemporaryCount = 0;
	}

	void showInterstitial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	// Update is called once per frame
	void Update () {




		if (Input.GetKey (KeyCode.Escape)) {
			showInterstitial ();
			LoadImage.gameObject.SetActive (true);
			Application.LoadLevel (1);
		}

		if (StartGame == true && GameOver == false) {
			// Time is up: coins are DriftCount / 24 with integer division, e.g. 1800 points give
			// 75, added to the saved balance; the result screen follows 1 s later.
			if (StartTime <= Time.timeSinceLevelLoad) {
				GameOver = true;
				LevDriftScore.text = string.Empty + DriftCount;
				LevDriftCoins.text = string.Empty + DriftCount/24;
				DriftCoins = DriftCount / 24;
				CoinsEarned = PlayerPrefs.GetInt(GameManager.CoinsCounterKey, 0);
				CoinsEarned = CoinsEarned + DriftCoins;
				PlayerPrefs.SetInt (GameManager.CoinsCounterKey, CoinsEarned);
				TotalCoinsEarnedTxt.text = string.Empty + CoinsEarned;


				TimeTxt.text = "00:00:000 ";

				Invoke ("LevelCompleted", 1);
			}
			// Example: 80 - 5.25 = 74.75 shows "1:14:75" as minutes, seconds and hundredths, none
			// zero-padded. On the frame the limit is reached this line still overwrites the zero
			// text, and the else branch writes it from the next frame.
			Timer = StartTime - Time.timeSinceLevelLoad;
			string minutes = ((int)Timer / 60).ToString();
			string seconds = ((int)(Timer % 60)).ToString();
			string milliseconds = ((int)(Timer*100 % 100)).ToString();

			TimeTxt.text = minutes + ":" + seconds + ":" + milliseconds;
		} else {
			Timer = 0;
			TimeTxt.text = "00:00:000 ";
		}
		// While drifting, the running score grows by 8 per frame, so a drift's score depends on
		// the frame rate.
		if (RCC_CarControllerV3.NowShowDriftingText) {
			OneTime = false;
			TempDriftCounterTxt.color = OrigionalColor;
			DriftTemporaryCount = DriftTemporaryCount + 8;
			if (CollisionDetection.NoDrifting == false) {


				// Bands apply only while no collision is flagged; the 850..1250 branch is reached
				// only from 1000 on, since 700..1000 is checked first.
				if (DriftTemporaryCount > 500 && DriftTemporaryCount < 700) {
					x2 = true;
					Xstate.text = "GOOD";
				} else if (DriftTemporaryCount > 700 && DriftTemporaryCount < 1000) {
					Xstate.text = "AWESOME";
					x3 = true;
					x2 = false;
				} else if (DriftTemporaryCount > 850 && DriftTemporaryCount < 1250) {
					Xstate.text = "SUPERB";
					x4 = true;
					x3 = false;
					x2 = false;
				} else if (DriftTemporaryCount > 1000) {
					Xstate.text = "FANTASTIC";
					x5 = true;
					x4 = false;
					x3 = false;
					x2 = false;
				} else {
					Xstate.text = string.Empty;
					x5 = false;
					x4 = false;
					x3 = false;
					x2 = false;
				}
			}
			// A collision during the drift cancels any multiplier.
			if (CollisionDetection.NoDrifting == true) {
				Xstate.text = string.Empty;
				x5 = false;
				x4 = false;
				x3 = false;
				x2 = false;
			}
			Invoke ("Drifting", 0.1f);

		} else {
			// Drift just ended: if a collision was flagged it shows red and nothing is banked;
			// otherwise it shows green and the score is banked.
			if (OneTime == false) {
				OneTime = true;
				if (CollisionDetection.NoDrifting == true) {
					TempDriftCounterTxt.color = Color.red;
					if (DriftTemporaryCount > 0) {
						TempDriftCounterTxt.text = "+" + DriftTemporaryCount;
					}
					Invoke ("RemoveTempDrift", 0.2f);
				} else {
					TempDriftCounterTxt.color = Color.green;
					if (DriftTemporaryCount > 0) {
						TempDriftCounterTxt.text = "+" + DriftTemporaryCount;
					}
					Invoke ("RemoveTempDrift", 0.2f);

					// Example: a 600 drift banks 600*2 + 600 = 1800, and a 1256 drift banks 1256*5
					// + 1256 = 7536.
					if (x2 == true) {
						DriftCount = DriftCount + (DriftTemporaryCount * 2);
					}
					if (x3 == true) {
						DriftCount = DriftCount + (DriftTemporaryCount * 3);
					}
					if (x4 == true) {
						DriftCount = DriftCount + (DriftTemporaryCount * 4);
					}
					if (x5 == true) {
						DriftCount = DriftCount + (DriftTemporaryCount * 5);
					}
					if (DriftTemporaryCount <= 2500) {
						DriftCount = DriftCount + DriftTemporaryCount;
					}
				}
			}
		}
		DriftCounterTxt.text = "You:" + DriftCount;

	}
	/// <summary>
	/// Invoked 0.1 s after each drifting frame to show the running count, turning it red once a
	/// collision is flagged.
	/// </summary>
	void Drifting(){
		if (CollisionDetection.NoDrifting == true) {
			TempDriftCounterTxt.color = Color.red;
		}
		if (DriftTemporaryCount > 0) {
			TempDriftCounterTxt.text = "+" + DriftTemporaryCount;
		}
	}


	/// <summary>
	/// Reschedules itself every 0.4 to 1.2 s; Timer is written by Update, so the chain stops when
	/// time runs out or LevelCompleted sets LevelDone.
	/// </summary>
	void RivalDriftCounter(){
		if (LevelDone == false && Timer > 0 && GameOver == false) {
			Invoke ("RivalDriftCounter", Random.Range (0.4f, 1.2f));
			// Range bounds rise with the level and the upper bound is excluded, e.g. level 0 adds
			// 0..119 per tick; other levels add nothing.
			switch (LevelNo) {
			case 0:
				DriftAmount = Random.Range (0, 120);
				RivalDrift = RivalDrift + DriftAmount;
				RivalDriftCounterTxt.text = "John:" + RivalDrift;
				break;
			case 1:
				DriftAmount = Random.Range (50, 160);
				RivalDrift = RivalDrift + DriftAmount;
				RivalDriftCounterTxt.text = "Sophia:" + RivalDrift;
				break;

			case 2:
				DriftAmount = Random.Range (50, 250);
				RivalDrift = RivalDrift + DriftAmount;
				RivalDriftCounterTxt.text = "Carol:" + RivalDrift;
				break;

			case 3:
				DriftAmount = Random.Range (100, 300);
				RivalDrift = RivalDrift + DriftAmount;
				RivalDriftCounterTxt.text = "Adam:" + RivalDrift;
				break;

			case 4:
				DriftAmount = Random.Range (100, 350);
				RivalDrift = RivalDrift + DriftAmount;
				RivalDriftCounterTxt.text = "Amanda:" + RivalDrift;
				break;

			case 5:
				DriftAmount = Random.Range (150, 400);
				RivalDrift = RivalDrift + DriftAmount;
				RivalDriftCounterTxt.text = "Vasily:" + RivalDrift;
				break;
			}

			// LapNoTxt shows the position against the player's banked DriftCount.
			if (RivalDrift > DriftCount) {
				LapNoTxt.text = "2nd / 2";
			} else {
				LapNoTxt.text = "1st / 2";
			}
		}
	}



	/// <summary>
	/// Reacts to any collider; a lap counts only if SubPointsScript set both static flags since the
	/// last crossing.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (SubPointsScript.FirstSubPoint == true && SubPointsScript.SecondSubPoint == false) {
			Debug.Log ("1");
			SubPointsScript.FirstSubPoint = false;
		} 
		if (SubPointsScript.FirstSubPoint == false && SubPointsScript.SecondSubPoint == true) {
			Debug.Log ("2");
			SubPointsScript.SecondSubPoint = false;
		}


		// The first crossing starts lap 1 without counting a lap.
		if (FirstTime == true) {
			NoOfLapsPasses = 0;
			FirstTime = false;
			LapNo = 1;
		}else{
			if (SubPointsScript.FirstSubPoint == true && SubPointsScript.SecondSubPoint == true) {
				Debug.Log ("hi");

				SubPointsScript.FirstSubPoint = false;
				SubPointsScript.SecondSubPoint = false;
				NoOfLapsPasses = NoOfLapsPasses + 1;
				// Example with NoOfLapsToPass = 1: the next crossing after both sub-points makes
				// NoOfLapsPasses 1 and ends the race.
				if (NoOfLapsPasses != NoOfLapsToPass) {
					LapNo = NoOfLapsPasses + 1;
				} 
				if (NoOfLapsPasses == NoOfLapsToPass) {
					// Stops the race clock, so the time limit can't end the race a second time.
					StartGame = false;
					RccCamera.gameObject.SetActive(false);
					MainCamera.gameObject.SetActive(true);
					// The result screen shows 2 s later; the payout below matches the time-limit
					// path.
					Invoke("LevelCompleted", 2);
					LevDriftScore.text = string.Empty + DriftCount;
					LevDriftCoins.text = string.Empty + DriftCount/24;
					DriftCoins = DriftCount / 24;
					CoinsEarned = PlayerPrefs.GetInt(GameManager.CoinsCounterKey, 0);
					CoinsEarned = CoinsEarned + DriftCoins;
					// Saves under GameManager.CoinsCounterKey, the key the showroom reads.
					PlayerPrefs.SetInt (GameManager.CoinsCounterKey, CoinsEarned);
					TotalCoinsEarnedTxt.text = string.Empty + CoinsEarned;


				}
			} 
		}
	}

}
