// Stand-in for the AdMob plug-in (AdmobAd), which can't run here: each call prints what it stands for.
using System;

public class AdmobAd {
	public enum BannerAdType { ADSIZE_SMART_BANNER }
	public enum AdLayout { TopCenter }

	static readonly AdmobAd instance = new AdmobAd ();

	public static AdmobAd Instance () {
		return instance;
	}

	public void LoadInterstitialAd (bool isHidden) {
		Console.WriteLine ("interstitial ad loaded");
	}

	public void ShowInterstitialAd () {
		Console.WriteLine ("interstitial ad shown");
	}

	public void LoadBannerAd (BannerAdType size, AdLayout layout) {
		Console.WriteLine ("banner ad loaded: " + size + " at " + layout);
	}

	public void ShowBannerAd () {
		Console.WriteLine ("banner ad shown");
	}
}
