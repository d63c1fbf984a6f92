/*
 * Drives the HUD camera script of Level_1 through the Play helper and checks what it shows and
 * does. Each test loads the scene with a Level preference, lets it start, asks for the objective
 * screen, and then either waits on the clock or calls HUD methods directly. Results are read from
 * transforms, active flags, audio sources, the loaded scene name and the saved GameOver
 * preference. Play.Load resets the engine and the static game state, so no test depends on
 * another.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
	static HudCameraScript Load(int level)
	{
		// The Level preference is set before the scene loads. The 0.1 s wait lets the scene's
		// start-up code run before the objective screen is requested.
		Play.Load("Level_1", "set Level " + level);
		Play.Do("wait 0.1", "send Objective enableObjectiveScreen");
		return Play.Get<HudCameraScript>("HUD Camera");
	}

	[Fact]
	public void TheLevelStripSlidesInThenOut()
	{
		Load(3);
		// The strip's sprite is named after the level, so level 3 shows "l3".
		Assert.Equal("l3", Play.Get<SpriteRenderer>("Level strip").sprite.name);
		// At 1.95 s the strip sits at x ≈ 0 (checked to one decimal). 1.1 s later it has left for
		// x = -8, so it slides in, holds and slides out.
		Play.Do("wait 1.95");
		Assert.Equal(0, Play.Find("Level strip").transform.position.x, 1);
		Play.Do("wait 1.1");
		Assert.Equal(-8, Play.Find("Level strip").transform.position.x, 3);
	}

	[Fact]
	public void TheTimeBarCountsDownAndAtZeroTheLevelEndsAsTimeUp()
	{
		HudCameraScript hud = Load(1);
		Play.Do("wait 1");
		// About a second in, mytime rounds to 49, and the time bar's x scale equals timeBarValue.
		Assert.Equal(49, hud.mytime, 0);
		Assert.Equal(hud.timeBarValue, Play.Find("Time bar").transform.localScale.x);
		// With most of the time left, earning is 200, the top tier in the tier test below.
		Assert.Equal(200, hud.earning);
		// Putting mytime just above zero lets the next 0.1 s run it out. That loads Game Over with
		// GameOver saved as "TimeUp".
		hud.mytime = 0.01f;
		Play.Do("wait 0.1");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
	}

	[Fact]
	public void EarningTiersShareTheirEdgesAndTheLaterCheckWins()
	{
		HudCameraScript hud = Load(1);
		// A time scale of 0 stops the countdown, so mytime keeps the value each loop step gives
		// it. The short wait lets the scene settle first.
		Time.timeScale = 0;
		Play.Do("wait 0.02");
		// Each pair is a share of totalTime and the earning expected at it. Share 0.8 pays 150,
		// not 200, so the edge value goes to the lower tier. Likewise 0.3 pays 90, the same as
		// 0.1.
		foreach (var (share, earning) in new[] { (0.9f, 200), (0.8f, 150), (0.6f, 150), (0.5f, 120), (0.3f, 90), (0.1f, 90) })
		{
			hud.mytime = share * hud.totalTime;
			// gameCalculation is called directly because frozen time means no frame would
			// recompute it.
			hud.gameCalculation();
			Assert.Equal(earning, hud.earning);
		}
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndHelpFreezesItWithoutPausing()
	{
		HudCameraScript hud = Load(1);
		// The 0.6 s wait is when the objective screen has appeared, as LevelTests shows.
		Play.Do("wait 0.6", "tap Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(hud.isPause && Play.Find("Pause menu").activeSelf);
		// Pausing hides the HUD buttons and disables the audio listener. Resume turns both back
		// on.
		Assert.False(Play.Find("HUD buttons").activeSelf || hud.audioListener.enabled);
		Play.Do("tap Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(hud.isPause || Play.Find("Pause menu").activeSelf);
		Assert.True(Play.Find("HUD buttons").activeSelf && hud.audioListener.enabled);
		// Help also sets the time scale to 0, but it leaves isPause false and mutes the Sound
		// Manager instead. A second tap undoes both.
		Play.Do("tap Help");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Find("Help screen").activeSelf);
		Assert.False(hud.isPause);
		Assert.True(Play.Get<AudioSource>("Sound Manager").mute);
		Play.Do("tap Help");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Find("Help screen").activeSelf || Play.Get<AudioSource>("Sound Manager").mute);
	}

	[Fact]
	public void TheHealthBarShowsTheShareOfHealthLeftAndBloodFlashes()
	{
		HudCameraScript hud = Load(1);
		// The bar's x scale is health over maximum: 30 / 120 = 0.25. The Blood overlay shows and
		// is gone within 0.04 s.
		hud.updateHealthBar(30, 120);
		Assert.Equal(0.25f, Play.Find("Health bar").transform.localScale.x);
		Assert.True(Play.Find("Blood").activeSelf);
		Play.Do("wait 0.04");
		Assert.False(Play.Find("Blood").activeSelf);
		// A negative health value leaves the bar at its last scale of 0.25.
		hud.updateHealthBar(-10, 120);
		Assert.Equal(0.25f, Play.Find("Health bar").transform.localScale.x);
		int lifes = hud.lifes;
		// consumeLife lowers lifes by exactly one and plays the "crash" clip as a one-shot on the
		// HUD camera.
		hud.consumeLife();
		Assert.Equal(lifes - 1, hud.lifes);
		Assert.Equal("crash", Play.Get<AudioSource>("HUD Camera").lastOneShot.name);
	}

	[Fact]
	public void TheProgressBarsEndAnswersByTheTagOfTheObjectShown()
	{
		HudCameraScript hud = Load(1);
		Play.Do("wait 0.6");
		GameObject station = Play.Find("Scenery");
		// The tag of the object passed to showProgressBar picks the outcome once the bar finishes.
		// "gasStation" sets only the gasStation flag, hides the object and the bar, and shows the
		// objective check.
		station.tag = "gasStation";
		Play.Do("send HUD Camera showProgressBar Scenery");
		Assert.Equal("ShowProgress", Play.Get<Animation>("Progress bar").playingClip);
		// The objective dialog's resting y is recorded. It rises 5 units within a second and is
		// back 2.1 s later, with the check hidden again.
		float rest = Play.Find("Objective dialog").transform.position.y;
		Play.Do("send Progress bar progressBarFinished", "wait 0.05");
		Assert.True(hud.gasStation);
		Assert.False(hud.repairShop || station.activeSelf || Play.Find("Progress bar").activeSelf);
		Assert.True(Play.Find("Objective check").activeSelf);
		Play.Do("wait 1");
		Assert.Equal(rest + 5, Play.Find("Objective dialog").transform.position.y, 3);
		Play.Do("wait 2.1");
		Assert.Equal(rest, Play.Find("Objective dialog").transform.position.y, 3);
		Assert.False(Play.Find("Objective check").activeSelf);

		// With the "endPosition1" tag, finishing sets endPosition, saves "LevelComplete", disables
		// the HUD camera and hides the buttons, all in the same step.
		station.tag = "endPosition1";
		Play.Do("send HUD Camera showProgressBar Scenery", "send Progress bar progressBarFinished");
		Assert.True(hud.endPosition);
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		Assert.False(hud.HudCamera.enabled || Play.Find("HUD buttons").activeSelf);

		float listRest = Play.Find("Check list dialog").transform.position.y;
		// showGasStationDialog raises the check list dialog 5 units above rest after 4.6 s. It has
		// moved to 5 below rest 2.1 s later.
		Play.Do("send HUD Camera showGasStationDialog", "wait 4.6");
		Assert.Equal(listRest + 5, Play.Find("Check list dialog").transform.position.y, 3);
		Play.Do("wait 2.1");
		Assert.Equal(listRest - 5, Play.Find("Check list dialog").transform.position.y, 3);
	}
}
