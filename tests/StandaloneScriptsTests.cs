/*
 * Tests single scripts outside any game scene. Each test starts from Play.Load(null), then either
 * uses a plain object or builds a scene "t" by hand with Engine.AddScene and loads it. Time moves
 * only through Engine.Run, in seconds, or Engine.RunFrames, so results follow from the exact
 * amounts given.
 */
using UnityEngine;
using Xunit;

public class StandaloneScriptsTests
{
	/// <summary>
	/// Starts the timer one second into the run, so the elapsed times below are counted from that
	/// point.
	/// </summary>
	static Timer Started()
	{
		Play.Load(null);
		Engine.Run(1);
		var timer = new Timer();
		timer.StartTimer();
		return timer;
	}

	[Fact]
	public void TimerMeasuresFromItsStartShiftedByIncrementAndDecrement()
	{
		Play.Load(null);
		var timer = new Timer();
		// Before StartTimer, GetElapsedTime returns -1.
		Assert.Equal(-1, timer.GetElapsedTime());
		Engine.Run(1);
		timer.StartTimer();
		Engine.Run(2);
		Assert.Equal(2, timer.GetElapsedSeconds(), 3);
		// Calling StartTimer again while it runs keeps the first start, so elapsed is still 2.
		timer.StartTimer();
		Assert.Equal(2, timer.GetElapsedSeconds(), 3);
		// Increment takes away from the elapsed time and Decrement adds to it: 2 - 0.5 = 1.5, then
		// 1.5 + 1 = 2.5. Incrementing by 3, more than the 2.5 elapsed, stops the timer; after a
		// restart, Decrement(4) also leaves it stopped.
		timer.Increment(0.5f);
		Assert.Equal(1.5, timer.GetElapsedSeconds(), 3);
		timer.Decrement(1);
		Assert.Equal(2.5, timer.GetElapsedSeconds(), 3);
		timer.Increment(3);
		Assert.False(timer.isStarted);
		timer.StartTimer();
		timer.Decrement(4);
		Assert.False(timer.isStarted);
	}

	[Fact]
	public void PausedTimeIsLeftOutOfTheElapsedTime()
	{
		Timer timer = Started();
		Engine.Run(1);
		Assert.Equal(1, timer.GetElapsedSeconds(), 3);
		// Time spent paused is not counted: 1 s running, then 2 s paused, still reads 1. Toggle
		// returns false while paused. Another 1 s running and 1 s paused brings the total to 2.
		timer.pause();
		Engine.Run(2);
		Assert.Equal(1, timer.GetElapsedSeconds(), 3);
		Assert.False(timer.Toggle());
		timer.resume();
		Engine.Run(1);
		timer.pause();
		Engine.Run(1);
		timer.resume();
		Assert.Equal(2, timer.GetElapsedSeconds(), 3);
	}

	[Fact]
	public void ToggleFiresAnIntervalAfterItsLastFiring()
	{
		Timer timer = Started();
		// With a 2 s interval, Toggle is false at 1.9 s and true at 2.3 s, and an immediate second
		// call is false. The next firing is due 2 s after 2.3 s, not after 4.0 s, so it is false
		// at 4.2 s and true at 4.4 s.
		timer.SetTimeDuration(2);
		Engine.Run(1.9f);
		Assert.False(timer.Toggle());
		Engine.Run(0.4f);
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		Engine.Run(1.9f);
		Assert.False(timer.Toggle());
		Engine.Run(0.2f);
		Assert.True(timer.Toggle());
		Assert.Equal(2, timer.GetToggleCount());
		timer.ResetToggleCounter();
		Assert.Equal(0, timer.GetToggleCount());
	}

	[Fact]
	public void GarbageTruckLowersLifterThenShutterThenBody()
	{
		Play.Load(null);
		GarbageTruckAnimation truck = null;
		Engine.AddScene("t", () =>
		{
			// The lifter starts at x = 300 and the body at -30, and all three parts are set to
			// turn 50 degrees.
			truck = new GameObject("Truck").AddComponent<GarbageTruckAnimation>();
			truck.lifter = new GameObject("Lifter");
			truck.lifter.transform.eulerAngles = new Vector3(300, 0, 0);
			truck.shutter = new GameObject("Shutter");
			truck.body = new GameObject("Body");
			truck.body.transform.eulerAngles = new Vector3(-30, 0, 0);
			truck.lifterAngle = truck.shutterAngle = truck.truckBodyAngle = 50;
		});
		Engine.LoadScene("t");
		// Each part's first and last frame of turning, over 8 s.
		GameObject[] parts = { truck.lifter, truck.shutter, truck.body };
		int[] first = new int[3], last = new int[3];
		for (int frame = 1; frame <= 400; frame++)
		{
			// Each part's rotation is recorded before the frame and compared exactly afterwards.
			// This records the first and last frame in which each part moved.
			Quaternion[] before = System.Array.ConvertAll(parts, p => p.transform.rotation);
			Engine.RunFrames(1);
			for (int i = 0; i < 3; i++)
				if (!before[i].Equals(parts[i].transform.rotation))
				{
					if (first[i] == 0) first[i] = frame;
					last[i] = frame;
				}
		}
		Assert.Equal(1, first[0]);
		// Each part finishes before the next one starts, and all are done before frame 400. On
		// failure the message prints the recorded frames.
		Assert.True(last[0] < first[1] && last[1] < first[2] && last[2] < 400, string.Join(",", first) + " " + string.Join(",", last));
		Assert.InRange(truck.lifter.transform.eulerAngles.x, 0, 270);
		Assert.InRange(truck.shutter.transform.eulerAngles.x, 100, 331);
		Assert.InRange(truck.body.transform.eulerAngles.x, 290, 300);
	}

	/// <summary>
	/// xUnit creates a new instance of the class for each test, so these fields do not carry over
	/// between tests.
	/// </summary>
	JoyStickCharacter player;
	GameObject stick, model, hurdle;

	// The stick at the origin, seen by an orthographic camera at 72 pixels a unit, made before the
	// player so the player reads it in the same frame; the player far off.
	void Character()
	{
		Play.Load(null);
		Engine.AddScene("t", () =>
		{
			var camera = new GameObject("Camera").AddComponent<Camera>();
			camera.orthographic = true;
			camera.transform.position = new Vector3(0, 0, -10);
			stick = new GameObject("Stick");
			stick.AddComponent<BoxCollider>();
			stick.AddComponent<JoyStick>().cameraObject = camera.gameObject;
			player = new GameObject("Player").AddComponent<JoyStickCharacter>();
			player.transform.position = new Vector3(100, 0, 0);
			player.moveJoystickObject = stick;
			player.CharacterToMove = model = new GameObject("Model");
			model.AddComponent<Animation>();
			model.AddComponent<Rigidbody>();
			new GameObject("RunningSound").AddComponent<AudioSource>();
			hurdle = new GameObject("Hurdle");
			hurdle.tag = "Hurdle";
			// The hurdle is 1000 units tall and starts inactive until a test places it.
			hurdle.AddComponent<BoxCollider>().size = new Vector3(1, 1000, 1);
			hurdle.SetActive(false);
		});
		Engine.LoadScene("t");
		Engine.RunFrames(1);
	}

	// Touch 0 at the stick's rest point plus (x, y) units, for one frame.
	static void Touch(float x, float y, TouchPhase phase)
	{
		// The stick at the origin is at screen point (640, 360), with 72 pixels per unit. For
		// example, Touch(0, 0.5) touches pixel (640, 396).
		Engine.SetTouch(0, new Vector2(640 + 72 * x, 360 + 72 * y), phase);
		Engine.RunFrames(1);
	}

	string Clip() { return model.GetComponent<Animation>().playingClip; }

	bool Sound() { return GameObject.Find("RunningSound").GetComponent<AudioSource>().isPlaying; }

	[Fact]
	public void StickWalksRunsAndTurnsTheCharacterAndTheButtonJumps()
	{
		Character();
		// The character starts in Standby. A half-unit push up gives Walk with the running sound,
		// and moves it 1.25 units along z in one second.
		Assert.Equal("Standby", Clip());
		Touch(0, 0, TouchPhase.Began);
		Touch(0, 0.5f, TouchPhase.Moved);
		Assert.Equal("Walk", Clip());
		Assert.True(Sound());
		float z = player.transform.position.z;
		Engine.Run(1);
		Assert.Equal(z + 5 * 0.25f, player.transform.position.z, 3);
		// A 9-unit push is clamped to 3 units on the stick and switches to Run.
		Touch(0, 9, TouchPhase.Moved);
		Assert.Equal(new Vector3(0, 3, 0), stick.transform.position);
		Assert.Equal("Run", Clip());
		// A push straight sideways stops walking and the sound, and only turns the character: 51
		// degrees after a second. Ending the touch returns the stick to the origin.
		Touch(2, 0, TouchPhase.Moved);
		Assert.Equal("Standby", Clip());
		Assert.False(Sound());
		Engine.Run(1);
		Assert.Equal(51, player.transform.eulerAngles.y, 2);
		Touch(2, 0, TouchPhase.Ended);
		Assert.Equal(Vector3.zero, stick.transform.position);
		float y = player.transform.position.y;
		// The jump adds an upward force of 5000 to the model's rigidbody and lifts the player
		// within one frame.
		player.JumbButton_OnClick(null);
		Engine.RunFrames(1);
		Assert.True(player.transform.position.y > y);
		Assert.Equal(new Vector3(0, 5000, 0), model.GetComponent<Rigidbody>().addedForce);
		// It lands on a ledge and stands there; stepping off, the fall starts from rest.
		var ledge = new GameObject("Ledge").AddComponent<BoxCollider>();
		ledge.transform.position = player.transform.position - new Vector3(0, 1, 0);
		Engine.Run(5);
		// After landing, the player rests 0.5 above the ledge's centre.
		Assert.Equal(ledge.transform.position.y + 0.5f, player.transform.position.y, 3);
		ledge.gameObject.SetActive(false);
		y = player.transform.position.y;
		Engine.RunFrames(1);
		// In the first frame after the ledge goes, the player drops less than 0.01, so the fall
		// starts from zero speed.
		Assert.InRange(player.transform.position.y, y - 0.01f, y);
	}

	[Fact]
	public void RunWaitsForAClearWayAheadAndForTheJumpToFall()
	{
		Character();
		Touch(0, 0, TouchPhase.Began);
		Touch(0, 0.5f, TouchPhase.Moved);
		// A hurdle ahead of the player keeps a 3-unit push at Walk.
		hurdle.transform.position = player.transform.position + new Vector3(-5, 0, 4);
		hurdle.SetActive(true);
		Touch(0, 3, TouchPhase.Moved);
		Assert.Equal("Walk", Clip());
		hurdle.SetActive(false);
		// During a jump, Run is held back for three frames and begins on the fourth.
		player.JumbButton_OnClick(null);
		Engine.RunFrames(3);
		Assert.Equal("Walk", Clip());
		Engine.RunFrames(1);
		Assert.Equal("Run", Clip());
		// With the joystick disabled, the jump button still adds its force.
		stick.GetComponent<JoyStick>().joystickEnabled = false;
		player.JumbButton_OnClick(null);
		Assert.Equal(new Vector3(0, 5000, 0), model.GetComponent<Rigidbody>().addedForce);
	}

	[Fact]
	public void StickFollowsOnlyItsOwnTouchAndPullingBackWalksBackward()
	{
		Character();
		// A touch that begins away from the stick is not followed, even when it moves over the
		// stick.
		Touch(3, 3, TouchPhase.Began);
		Touch(0, 1, TouchPhase.Moved);
		Assert.Equal(Vector3.zero, stick.transform.position);
		Touch(0, 1, TouchPhase.Ended);
		Touch(0, 0, TouchPhase.Began);
		// Pulling back one unit moves the player 2.5 units backward in a second and plays Run.
		Touch(0, -1, TouchPhase.Moved);
		float z = player.transform.position.z;
		Engine.Run(1);
		Assert.Equal(z - 2.5f, player.transform.position.z, 3);
		Assert.Equal("Run", Clip());
	}

	static T Load<T>() where T : Component
	{
		Play.Load(null);
		T script = null;
		Engine.AddScene("t", () =>
		{
			// The camera is tagged MainCamera so that Camera.main finds it.
			var camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			script = new GameObject("Script").AddComponent<T>();
		});
		Engine.LoadScene("t");
		return script;
	}

	[Fact]
	public void ScopeSwaysTheMainCameraSlightlyAlongADiagonal()
	{
		Load<Scope>();
		Engine.RunFrames(25);
		double sway = 0;
		// Expected sway is summed over 25 frames of 0.02 s: sin(frame * 0.02 * 3.25) / 4800 per
		// frame. Both x and y get the same sum, so the sway runs along a diagonal.
		for (int frame = 1; frame <= 25; frame++) sway += System.Math.Sin(frame * 0.02 * 3.25) / 4800;
		Vector3 angles = Camera.main.transform.localEulerAngles;
		Assert.Equal(sway, angles.x, 4);
		Assert.Equal(sway, angles.y, 4);
	}

	[Fact]
	public void CentreOfMassIsSetAgainEachFrame()
	{
		var body = Load<Rigidbody>();
		SetCenterOFMass script = body.gameObject.AddComponent<SetCenterOFMass>();
		script.com = new Vector3(0, -1, 0.5f);
		Engine.RunFrames(1);
		Assert.Equal(script.com, body.centerOfMass);
		script.com = Vector3.up;
		// After the body's centre of mass is overwritten, the next frame sets it to com again.
		body.centerOfMass = Vector3.zero;
		Engine.RunFrames(1);
		Assert.Equal(Vector3.up, body.centerOfMass);
	}

	[Fact]
	public void PopInGrowsToAQuarterThenHidesAndStartsFromNothingNextTime()
	{
		var pop = Load<ScaleAnimation>();
		pop.transform.localScale = Vector3.zero;
		for (int time = 0; time < 2; time++)
		{
			Engine.Run(1);
			// Starting from zero scale, one second brings x into 0.2 to 0.3. About 1.1 s later the
			// object is inactive and its scale is back to zero, so reactivating repeats the same
			// run.
			Assert.InRange(pop.transform.localScale.x, 0.2f, 0.3f);
			Engine.Run(1.1f);
			Assert.False(pop.gameObject.activeSelf);
			Assert.Equal(Vector3.zero, pop.transform.localScale);
			pop.gameObject.SetActive(true);
		}
	}
}
