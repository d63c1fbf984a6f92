/*
 * Runs the Main Menu scene and checks its ad, billing, privacy, exit and pause handling. Most
 * results are read from the text that plugin and Application calls print to standard output,
 * captured by Play. Purchase callbacks are called on the PurchaseHandler directly rather than
 * through a store.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void PlayShowsTheInterstitialAndLoadsLevelSelection()
	{
		Play.Load("Main Menu");
		// Tapping Play creates the banner, shows the start interstitial and loads Level Selection
		// with the time scale back at 1. The menu itself idles at 0.2.
		Play.Do("wait 0.1", "tap Play");
		Assert.True(Play.Printed("MoPub: CreateBanner banner-ad-unit"));
		Assert.True(Play.Printed("MoPub: ShowInterstitialAd interstitial-on-start"));
		Assert.Equal("Level Selection", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeSlidesTheExitDialogInNoSlidesItOutAndYesQuits()
	{
		Play.Load("Main Menu");
		// Escape slides the exit dialog to y = 0.5 within 1.1 s at full time scale. No slides it
		// to -5 and drops the time scale back to 0.2. Yes quits the application.
		Play.Do("wait 0.1", "key Escape", "wait 1.1");
		Assert.Equal(0.5f, Play.Find("Exit dialog").transform.position.y, 3);
		Assert.Equal(1, Time.timeScale);
		Play.Do("tap No", "wait 1.1");
		Assert.Equal(-5f, Play.Find("Exit dialog").transform.position.y, 3);
		Assert.Equal(0.2f, Time.timeScale);
		Play.Do("key Escape", "wait 1.1", "tap Yes");
		Assert.True(Play.Printed("Application.Quit"));
	}

	[Fact]
	public void StoreButtonsOpenTheStoreAndGetTheBillingServicesUnpaidAnswer()
	{
		Play.Load("Main Menu");
		// The billing plugin answers the remove-ads purchase with "not paid", so the Remove ads
		// button stays visible. The Feedback button is hidden.
		Play.Do("wait 0.1", "tap More apps", "tap Remove ads", "tap Restore", "wait 0.1");
		Assert.True(Play.Printed("Application.OpenURL: " + AGameUtils.moreAppsUrl));
		Assert.True(Play.Printed("IAPPlugin: BuyProduct gbbt_remove_ads: not paid"));
		Assert.True(Play.Printed("IAPPlugin: RestorePurchases"));
		Assert.True(Play.Find("Remove ads").activeSelf);
		Assert.False(Play.Find("Feedback").activeSelf);
	}

	[Fact]
	public void OnceAdsAreRemovedNoAdShowsAndTheButtonHides()
	{
		// With RemoveAds already saved, Play makes no ad call and still loads Level Selection. The
		// menu is reloaded to check that the button starts hidden.
		Play.Load("Main Menu", "set RemoveAds 1");
		Play.Do("wait 0.1", "tap Play");
		Assert.False(Play.Printed("MoPub:"));
		Assert.Equal("Level Selection", Application.loadedLevelName);
		Play.Load("Main Menu", "set RemoveAds 1");
		Play.Do("wait 0.1");
		Assert.False(Play.Find("Remove ads").activeSelf);
	}

	[Fact]
	public void ARemoveAdsPurchaseOrRestoreHidesTheButtonSavesTheFlagAndDestroysTheBanner()
	{
		Play.Load("Main Menu");
		Play.Do("wait 0.1");
		var handler = Play.Get<PurchaseHandler>("Main Menu");
		// A success callback for the remove-ads product hides the button, saves 1 under
		// _RemoveAdPrefs and destroys the banner. The restore callback on a fresh load hides the
		// button and saves the flag as well.
		handler.onSuccess("ads", "gbbt_remove_ads", 0.99f);
		Assert.False(Play.Find("Remove ads").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
		Assert.True(Play.Printed("MoPub: DestroyBanner banner-ad-unit"));

		Play.Load("Main Menu");
		Play.Do("wait 0.1");
		Play.Get<PurchaseHandler>("Main Menu").onRestored("ads", "gbbt_remove_ads", 0.99f);
		Assert.False(Play.Find("Remove ads").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
	}

	[Fact]
	public void OtherProductsAreIgnored()
	{
		Play.Load("Main Menu");
		Play.Do("wait 0.1");
		var handler = Play.Get<PurchaseHandler>("Main Menu");
		// Callbacks for any other product id change nothing: the button stays, the flag reads 0,
		// and no banner is destroyed.
		handler.onSuccess("coins", "coins_pack", 0.99f);
		handler.onRestored("coins", "coins_pack", 0.99f);
		Assert.True(Play.Find("Remove ads").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
		Assert.False(Play.Printed("DestroyBanner"));
	}

	[Fact]
	public void PrivacyOpensThePolicyOrWhereGdprAppliesLoadsThenShowsTheConsentDialog()
	{
		Play.Load("Main Menu");
		// Without GDPR, Privacy opens the policy page and no consent dialog is loaded.
		Play.Do("wait 0.1", "tap Privacy");
		Assert.True(Play.Find("Privacy").activeSelf);
		Assert.True(Play.Printed("Application.OpenURL: https://example.com/privacy"));
		Assert.False(Play.Printed("ConsentDialog"));

		Play.Load("Main Menu", "gdpr on");
		Play.Do("wait 0.1", "tap Privacy");
		// With GDPR on, Privacy loads the consent dialog instead of opening the page. The wait is
		// split at 9.8 s and 10.2 s so the show call falls between them.
		Assert.True(Play.Printed("MoPub: LoadConsentDialog"));
		Assert.False(Play.Printed("OpenURL"));
		// The menu idles at 0.2 time scale, so the 2 s of game time take 10 s.
		Play.Do("wait 9.8");
		Assert.False(Play.Printed("MoPub: ShowConsentDialog"));
		Play.Do("wait 0.4");
		Assert.True(Play.Printed("MoPub: ShowConsentDialog"));
	}

	[Fact]
	public void LosingFocusDrawsGamePausedAndResumingWithIsShownLoadsSceneOne()
	{
		Play.Load("Main Menu");
		// Losing focus draws a "Game paused" label and regaining it clears the labels. Pausing and
		// resuming changes the scene only once AppPaused.IsShown is set; then it loads Level
		// Selection.
		Play.Do("wait 0.1", "focus off");
		Assert.Contains("Game paused", Engine.Labels);
		Play.Do("focus on");
		Assert.Empty(Engine.Labels);
		Play.Do("pause on", "pause off");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		AppPaused.IsShown = true;
		Play.Do("pause on", "pause off");
		Assert.Equal("Level Selection", Application.loadedLevelName);
	}
}
