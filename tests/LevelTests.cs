/*
 * Plays Level_1 as the player would, with the Level preference choosing which level the scene sets
 * up. Most tests start through Begin, which shows the objective screen and taps Begin. They then
 * use the brake, joystick, fire and weapon-switch controls, or set enemy and player health
 * directly. Outcomes are read from object states, audio sources, the loaded scene name and the
 * GameOver preference.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>Loads Level_1 as the given level, shows the objective screen and taps Begin.</summary>
	static void Begin(int level)
	{
		Play.Load("Level_1", "set Level " + level);
		Play.Do("wait 0.1", "send Objective enableObjectiveScreen", "wait 0.6", "tap Begin");
	}

	[Fact]
	public void TheObjectiveScreenShowsTheLevelsObjectiveAndBeginStartsPlay()
	{
		Play.Load("Level_1", "set Level 2");
		// The objective screen is still hidden at 0.4 s and shown by 0.6 s, with level 2's
		// objective text.
		Play.Do("wait 0.1", "send Objective enableObjectiveScreen", "wait 0.4");
		Assert.False(Play.Find("Objective screen").activeSelf);
		Play.Do("wait 0.2");
		Assert.Equal("Kill 7 Troops & Destroy 2 Tanks", Play.Get<TextMesh>("Objective text").text);
		// playHornSound plays the "train horn" clip as a one-shot on the Effects sound source.
		Play.Do("send Objective playHornSound", "wait 0.1");
		Assert.Equal("train horn", Play.Get<AudioSource>("Effects sound").lastOneShot.name);
		// Guns, enemies and scenery stay inactive until Begin. Begin hides the Objective object
		// and turns all three on.
		Assert.False(Play.Find("Guns").activeSelf || Play.Find("Enemies").activeSelf || Play.Find("Scenery").activeSelf);
		Play.Do("tap Begin");
		Assert.False(Play.Find("Objective").activeSelf);
		Assert.True(Play.Find("Guns").activeSelf && Play.Find("Enemies").activeSelf && Play.Find("Scenery").activeSelf);
	}

	[Fact]
	public void BackLoadsGunSelection()
	{
		Play.Load("Level_1", "set Level 1");
		// Back on the objective screen loads the GunSelection scene.
		Play.Do("wait 0.1", "send Objective enableObjectiveScreen", "wait 0.6", "tap Back");
		Assert.Equal("GunSelection", Application.loadedLevelName);
	}

	[Fact]
	public void TheBrakeButtonRunsAndStopsTheTrainAndTheStopNodeEndsTheLevel()
	{
		// Level 5 starts the engine at node 124, at z = 1240.
		Begin(5);
		var engine = Play.Get<Way_Points>("Engine");
		Assert.Equal(124, engine.currentNodeIndex);
		Assert.Equal(1240, engine.transform.position.z, 2);
		// The first Brake tap starts the train: its sound plays, the engine moves past node 124
		// and Bogie 2 passes z = 1216. The second tap stops it in place and silences it.
		Play.Do("tap Brake", "wait 1");
		Assert.True(Play.Get<AudioSource>("Train sound").isPlaying);
		Assert.True(engine.currentNodeIndex > 124);
		Assert.True(Play.Get<Way_Points>("Bogie 2").transform.position.z > 1216);
		Play.Do("tap Brake");
		float stoppedAt = engine.transform.position.z;
		Play.Do("wait 1");
		Assert.Equal(stoppedAt, engine.transform.position.z);
		Assert.False(Play.Get<AudioSource>("Train sound").isPlaying);
		// The engine heads for node 162 once it passes node 161, 370 units from the start.
		Play.Do("tap Brake", "wait 17");
		// Seventeen seconds after restarting, the scene is still Level_1. Within one more second
		// Game Over loads, and the result is saved as "TimeUp".
		Assert.Equal("Level_1", Application.loadedLevelName);
		Play.Do("wait 1");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
	}

	[Fact]
	public void EachLevelStartsAtItsNodeAndOnlyLevelsThreeToFiveShowTheWeaponSwitch()
	{
		// Start node per level, indexed by level - 1. Levels 1, 2 and 9 start at node 0, and
		// levels 3, 4 and 10 start at node 41.
		int[] startNodes = { 0, 0, 41, 41, 124, 44, 162, 271, 0, 41 };
		for (int level = 1; level <= 10; level++)
		{
			Play.Load("Level_1", "set Level " + level);
			// A 0.02 s wait is enough for start-up to place the bogie; the objective screen is not
			// needed here.
			Play.Do("wait 0.02");
			Assert.Equal(startNodes[level - 1], Play.Get<Way_Points>("Bogie 1").currentNodeIndex);
			Assert.Equal(level >= 3 && level <= 5, Play.Find("Switch weapon").activeSelf);
			Transform seat = Play.Find("Player position").transform;
			// Only level 6 seats the player on Bogie 2, turned 180 degrees. Every other level
			// seats the player on the Engine facing forward.
			Assert.Equal(level == 6 ? "Bogie 2" : "Engine", seat.parent.name);
			Assert.Equal(level == 6 ? 180 : 0, seat.localEulerAngles.y, 2);
		}
	}

	[Fact]
	public void DraggingTheJoystickTurnsTheTurretWithTheMovementSoundAndReleaseSnapsBack()
	{
		Begin(1);
		Transform player = Play.Find("Player").transform;
		Vector3 rest = Play.Find("Joystick").transform.position;
		// A 60-pixel drag to the right turns the player's yaw into the 1 to 90 degree range and
		// plays the movement sound. Release snaps the stick back; the yaw then holds and the sound
		// stops.
		Play.Do("drag Joystick 60 0", "wait 0.5");
		Assert.InRange(player.localEulerAngles.y, 1f, 90f);
		Assert.True(Play.Get<AudioSource>("Movement sound").isPlaying);
		Play.Do("release", "wait 0.1");
		Assert.Equal(rest, Play.Find("Joystick").transform.position);
		float yaw = player.localEulerAngles.y;
		Play.Do("wait 0.5");
		Assert.Equal(yaw, player.localEulerAngles.y);
		Assert.False(Play.Get<AudioSource>("Movement sound").isPlaying);
	}

	[Fact]
	public void HoldingFireShootsAndTakesTheHealthOfTheEnemyUnderTheCrossHair()
	{
		Begin(1);
		// After 0.15 s of holding Fire: the muzzle flash is on, the Fire button shows "Race2", the
		// gatling shot has played, and Troop 1 still has 100 health. Within a further 0.1 s Troop
		// 1 is deactivated.
		Play.Do("press Fire", "wait 0.15");
		Assert.True(Play.Find("Muzzle flash").activeSelf);
		Assert.Equal("Race2", Play.Get<SpriteRenderer>("Fire").sprite.name);
		Assert.Equal("gatling shot", Play.Get<AudioSource>("Effects sound").lastOneShot.name);
		Assert.Equal(100, Play.Get<Enemy>("Troop 1").health);
		Play.Do("wait 0.1");
		Assert.False(Play.Find("Troop 1").activeSelf);
		Play.Do("release");
		// The shots label reads bulletShot out of 100. It does not change after release, and the
		// flash turns off.
		string shots = Play.Get<TextMesh>("Shots").text;
		Assert.Equal(GameConstants.bulletShot + "/100", shots);
		Play.Do("wait 0.5");
		Assert.Equal(shots, Play.Get<TextMesh>("Shots").text);
		Assert.False(Play.Find("Muzzle flash").activeSelf);
	}

	[Fact]
	public void RunningOutOfShotsWithoutTheObjectiveEndsTheLevelAsCrash()
	{
		Begin(1);
		// Play.Load does not reset bulletCountForLevel, so it is cut to 3 here to run out during
		// one burst. It is restored in finally so later tests still get 100.
		GameConstants.bulletCountForLevel = 3;
		try
		{
			Play.Do("press Fire", "wait 0.15");
			// The Crash result is not immediate: the scene changes to Game Over only after another
			// 0.1 s.
			Assert.Equal("Level_1", Application.loadedLevelName);
			Play.Do("wait 0.1");
			Assert.Equal("Game Over", Application.loadedLevelName);
			Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		}
		finally { GameConstants.bulletCountForLevel = 100; }
	}

	[Fact]
	public void TheAntiAircraftGunRaisesTheRigAndItsMissilesStrikeForTwentyTimesTheHitPower()
	{
		Begin(3);
		// Switching to the anti-aircraft gun raises the rig to (0, 20, -35) and shows the scope.
		// The switch icon then shows the gatling, the weapon a second tap returns to.
		Play.Do("send HUD Camera SwitchWeapon");
		Assert.Equal(new Vector3(0, 20, -35), Play.Find("Rig").transform.localPosition);
		Assert.True(Play.Find("Scope").activeSelf && Play.Find("Anti-aircraft gun").activeSelf);
		Assert.False(Play.Find("Gatling").activeSelf || Play.Find("Cross hair").activeSelf);
		Assert.Equal("gatling", Play.Get<UnityEngine.UI.Image>("Switch weapon").sprite.name);
		Play.Do("press Fire", "wait 0.02", "release");
		// The missile has not struck right after firing. After 1.2 s, health is 300 - 100 * 20 =
		// -1700 and the helicopter is hidden.
		Assert.Equal(300, Play.Get<Enemy>("Helicopter 1").health);
		Play.Do("wait 1.2");
		Assert.Equal(300 - 100 * 20, Play.Get<Enemy>("Helicopter 1").health);
		Assert.False(Play.Find("Helicopter 1").activeSelf);
		// Switching back restores the rig to zero and brings back the gatling and cross hair. The
		// icon shows the anti-aircraft gun again.
		Play.Do("send HUD Camera SwitchWeapon");
		Assert.Equal(Vector3.zero, Play.Find("Rig").transform.localPosition);
		Assert.True(Play.Find("Gatling").activeSelf && Play.Find("Cross hair").activeSelf);
		Assert.False(Play.Find("Scope").activeSelf);
		Assert.Equal("antiair-craft", Play.Get<UnityEngine.UI.Image>("Switch weapon").sprite.name);
	}

	[Fact]
	public void TheScopeReplacesTheCrossHairAndTheZoomLeverNarrowsTheFieldOfView()
	{
		Begin(3);
		Play.Do("send HUD Camera SwitchWeapon", "wait 0.1", "send Player enableScope");
		// While the scope is on, both the cross hair and the anti-aircraft barrel are hidden.
		Assert.False(Play.Find("Cross hair").activeSelf || Play.Find("Anti-aircraft barrel").activeSelf);
		Assert.True(Play.Find("Scope").activeSelf);
		// The lever rises a unit for 72 pixels: field of view 60 - (60 - scope power 20) * 0.5.
		Play.Do("drag Zoom lever 0 36", "release");
		// A 36-pixel drag is half a unit, giving 60 - 40 * 0.5 = 40. A 500-pixel drag goes past
		// the top and stops at the scope power of 20.
		Assert.Equal(40, Play.Get<Camera>("Scope Camera").fieldOfView, 1);
		Play.Do("drag Zoom lever 0 500", "release");
		Assert.Equal(20, Play.Get<Camera>("Scope Camera").fieldOfView, 1);
		// A second enableScope turns the scope off. It resets the field of view to 60 and the
		// lever to 0, and shows the cross hair and barrel again.
		Play.Do("send Player enableScope");
		Assert.Equal(60, Play.Get<Camera>("Scope Camera").fieldOfView);
		Assert.Equal(0, Play.Find("Zoom lever").transform.localPosition.y);
		Assert.True(Play.Find("Cross hair").activeSelf && Play.Find("Anti-aircraft barrel").activeSelf);
	}

	[Fact]
	public void EnemyMissilesShrinkTheHealthBarAndZeroHealthEndsTheLevelAsCrash()
	{
		Begin(1);
		// Six seconds of enemy fire leave the health bar between half and 0.95. With playerHealth
		// set to 10, the next hits end the level as "Crash" within 5 s.
		Play.Do("wait 6");
		Assert.InRange(Play.Find("Health bar").transform.localScale.x, 0.5f, 0.95f);
		Play.Get<JoyStickFPSController>("Player").playerHealth = 10;
		Play.Do("wait 5");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
	}

	[Fact]
	public void EveryEnemyDownEndsTheLevelAsLevelComplete()
	{
		Begin(1);
		var manager = Play.Get<EnemyManager>("Enemies");
		// Each named enemy is downed both ways, by zero health and by deactivation.
		foreach (string name in new[] { "Troop 1", "Car 1", "Helicopter 1" })
		{
			Play.Get<Enemy>(name).health = 0;
			Play.Find(name).SetActive(false);
		}
		// The paratroopers have not dropped yet: they are still to be killed.
		Assert.False(manager.checkIfLevelComplete());
		// For the paratroopers zero health alone is enough, even though they stay inactive.
		for (int i = 1; i <= 3; i++) Play.Get<Enemy>("Paratrooper " + i).health = 0;
		Assert.True(manager.checkIfLevelComplete());
		// The last second before the result runs at 0.2 time scale.
		Play.Do("wait 5.1");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
	}

	[Fact]
	public void TheEngineInTheTriggerDropsOneParatrooperASecondEachLandingArmed()
	{
		Begin(1);
		// The Brake tap moves the engine into the trigger. The first paratrooper is absent at 2.4
		// s and present at 3.4 s, and the second appears one second later.
		Play.Do("tap Brake", "wait 2.4");
		Assert.False(Play.Find("Paratrooper 1").activeSelf);
		Play.Do("wait 1");
		Assert.True(Play.Find("Paratrooper 1").activeSelf);
		Assert.False(Play.Find("Paratrooper 2").activeSelf);
		Play.Do("wait 1");
		Assert.True(Play.Find("Paratrooper 2").activeSelf);
		// A paratrooper may not shoot while descending. After landing its gun shows, its parachute
		// is destroyed and its hoMove component is removed, while the second one still has its
		// parachute.
		Assert.True(Play.Get<Enemy>("Paratrooper 1").shootingNotAllowed);
		Play.Do("wait 3.5");
		Assert.False(Play.Get<Enemy>("Paratrooper 1").shootingNotAllowed);
		Assert.True(Play.Find("Trooper gun 1").activeSelf);
		Assert.Null(Play.Find("Parachute 1"));
		Assert.Null(Play.Get<hoMove>("Paratrooper 1"));
		Assert.NotNull(Play.Find("Parachute 2"));
	}
}
