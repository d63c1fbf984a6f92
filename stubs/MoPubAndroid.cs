// Stand-in for the MoPub ads SDK on Android: an ad service, not rebuilt. Each call prints what
// it was asked; no ad is shown. IsGdprApplicable is set by the host or a test.
using UnityEngine;

public class MoPubAndroid : MoPubBase
{
	public static bool? IsGdprApplicable = false;

	public static void LoadConsentDialog() { Debug.Log("MoPub: LoadConsentDialog"); }
	public static void ShowConsentDialog() { Debug.Log("MoPub: ShowConsentDialog"); }
	public static void CreateBanner(string adUnitId, AdPosition position) { Debug.Log("MoPub: CreateBanner " + adUnitId + " at " + position); }
	public static void ShowBanner(string adUnitId, bool shouldShow) { Debug.Log("MoPub: ShowBanner " + adUnitId + " " + shouldShow); }
	public static void DestroyBanner(string adUnitId) { Debug.Log("MoPub: DestroyBanner " + adUnitId); }
	public static void RequestInterstitialAd(string adUnitId) { Debug.Log("MoPub: RequestInterstitialAd " + adUnitId); }
	public static void ShowInterstitialAd(string adUnitId) { Debug.Log("MoPub: ShowInterstitialAd " + adUnitId); }
}
