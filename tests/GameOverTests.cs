/*
 * Drives the Game Over scene through the Play helper. Each test loads the scene with set commands
 * for the result and the saved progress, then advances scaled time with wait and taps buttons by
 * object name. It checks typed text, active objects, PlayerPrefs, the loaded scene and the printed
 * ad and URL lines.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
	/// <summary>
	/// Plays defaults to 0, so a completion takes GamePlayCount to 1. The unlock and count checks
	/// need nothing more than this 0.02-second wait.
	/// </summary>
	static GameOverScript Load(string result, int level, int unlocked, int plays = 0)
	{
		Play.Load("Game Over", "set GameOver " + result, "set Level " + level, "set UnlockedLevel " + unlocked, "set GamePlayCount " + plays);
		Play.Do("wait 0.02");
		return Play.Get<GameOverScript>("Game Over");
	}

	[Fact]
	public void LevelCompleteTypesTheMessageUnlocksTheNextLevelAndNextPlaysIt()
	{
		Load("LevelComplete", 3, 3);
		// The message is typed a few letters at a time, so one second in it reads only part and
		// two seconds in it is whole.
		Play.Do("wait 1");
		Assert.Equal("You Are Vi", Play.Get<TextMesh>("Message").text);
		Play.Do("wait 1");
		Assert.Equal("You Are Victorious.", Play.Get<TextMesh>("Message").text);
		Assert.Equal("typing", Play.Get<AudioSource>("Game Over").lastOneShot.name);
		Assert.True(Play.Find("Level complete").activeSelf && Play.Find("LevelComplete").activeSelf && Play.Find("Banner frame").activeSelf);
		// Finishing level 3 while 3 is the highest unlocked level raises UnlockedLevel to 4.
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("GamePlayCount"));
		Assert.True(Play.Printed("MoPub: ShowBanner banner-ad-unit") && Play.Printed("MoPub: ShowInterstitialAd interstitial-on-gameplay-end"));
		Play.Do("tap Next");
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal(3, GameConstants.levelNo);
	}

	[Theory]
	[InlineData("TimeUp", "You Have Failed To Kill All The Enemies", "Time up")]
	[InlineData("Crash", "You Failed To Survive.\nBetter Luck Next Time", "Crash")]
	public void AFailureTypesItsOwnMessageAndHidesNext(string result, string message, string banner)
	{
		Load(result, 2, 2);
		// Five seconds lets the longer failure messages finish typing. A failure leaves
		// UnlockedLevel and GamePlayCount as they were.
		Play.Do("wait 5");
		Assert.Equal(message, Play.Get<TextMesh>("Message").text);
		Assert.True(Play.Find(banner).activeSelf);
		Assert.False(Play.Find("Next").activeSelf || Play.Find("LevelComplete").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("GamePlayCount"));
		Play.Do("tap Restart");
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void MainMenuLoadsLevelSelection()
	{
		Load("TimeUp", 2, 2);
		Play.Do("tap Main menu");
		Assert.Equal("Level Selection", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(4, 2, 4)]
	[InlineData(10, 10, 10)]
	[InlineData(5, 5, 6)]
	public void OnlyPlayingTheHighestUnlockedLevelUnlocksTheNextUpToTen(int unlocked, int level, int expected)
	{
		Load("LevelComplete", level, unlocked);
		Assert.Equal(expected, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Theory]
	[InlineData(1, 0, false)]
	[InlineData(2, 0, true)]
	[InlineData(3, 0, false)]
	[InlineData(4, 0, true)]
	[InlineData(4, 1, false)]
	public void TheRatingDialogSlidesInOnTheThirdFifthAndLaterOddCompletions(int playsBefore, int rated, bool shown)
	{
		Play.Load("Game Over", "set GameOver LevelComplete", "set Level 1", "set UnlockedLevel 5", "set GamePlayCount " + playsBefore, "set RateUs " + rated);
		Play.Do("wait 1.1");
		Assert.Equal(shown ? 0 : -5, Play.Find("Rate dialog").transform.position.y, 3);
	}

	[Fact]
	public void TheRatingDialogsButtonsRateDismissOrSendFeedback()
	{
		// Two earlier plays make this the third completion, so the dialog is up after 1.1 seconds.
		// Each part reloads the scene to start again from that state.
		Load("LevelComplete", 1, 5, 2);
		Play.Do("wait 1.1", "tap Rate no", "wait 1.1");
		Assert.Equal(-5, Play.Find("Rate dialog").transform.position.y, 3);

		Load("LevelComplete", 1, 5, 2);
		Play.Do("wait 1.1", "tap Rate feedback", "wait 1.1");
		Assert.True(Play.Printed("Application.OpenURL: " + AGameUtils.feedbackMail));
		Assert.Equal(-5, Play.Find("Rate dialog").transform.position.y, 3);

		Load("LevelComplete", 1, 5, 2);
		Play.Do("wait 1.1", "tap Rate yes");
		Assert.True(Play.Printed("Application.OpenURL: " + AGameUtils.rateUsUrl));
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.False(Play.Find("Rate dialog").activeSelf);
	}

	[Fact]
	public void NoAdShowsOnceAdsAreRemoved()
	{
		Play.Load("Game Over", "set GameOver TimeUp", "set RemoveAds 1");
		Play.Do("wait 0.1");
		Assert.False(Play.Printed("MoPub:"));
		Assert.False(Play.Find("Remove ads").activeSelf);
	}
}
