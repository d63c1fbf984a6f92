using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void PlayShowsTheInterstitialAndLoadsLevelSelection()
	{
		Play.Load("Main Menu");
		Play.Do("wait 0.1", "tap Play");
		Assert.True(Play.Printed("MoPub: CreateBanner banner-ad-unit"));
		Assert.True(Play.Printed("MoPub: ShowInterstitialAd interstitial-on-start"));
		Assert.Equal("Level Selection", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}
}
