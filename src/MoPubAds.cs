using UnityEngine;

/// <summary>
/// The game's ads over MoPub: a banner and two interstitials. Once ads are removed
/// (_RemoveAdPrefs is 1) no ad is shown.
/// </summary>
public class MoPubAds {

	public static string _RemoveAdPrefs = "RemoveAds";
	public static string _bannerAdUnitId = "banner-ad-unit";
	public static string _interstitialOnStartId = "interstitial-on-start";
	public static string _interstitialOnGpEndId = "interstitial-on-gameplay-end";

	static bool adsRemoved () {
		return PlayerPrefs.GetInt (_RemoveAdPrefs) == 1;
	}

	public static void initBanner (string adUnitId, MoPubBase.AdPosition position) {
		if (!adsRemoved ()) {
			MoPubAndroid.CreateBanner (adUnitId, position);
		}
	}

	public static void loadAd (string adUnitId) {
		if (!adsRemoved ()) {
			MoPubAndroid.RequestInterstitialAd (adUnitId);
		}
	}

	public static void showAd (string adUnitId) {
		if (!adsRemoved ()) {
			MoPubAndroid.ShowInterstitialAd (adUnitId);
		}
	}

	public static void showBanner (string adUnitId) {
		if (!adsRemoved ()) {
			MoPubAndroid.ShowBanner (adUnitId, true);
		}
	}

	public static void destroyBanner () {
		MoPubAndroid.DestroyBanner (_bannerAdUnitId);
	}
}
