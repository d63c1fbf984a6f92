/*
 * Runs the in-level HUD: each frame it raycasts touches and mouse clicks from the HUD camera
 * against button colliders and passes the presses to the JoyStickFPSController for firing, braking
 * and weapon switching. It also counts down the level time, turns the remaining fraction into the
 * time bar's scale and an earning tier, and raises game over when the time runs out. Objective
 * points arrive through showProgressBar. When the progress bar's animation event fires,
 * progressbarFinished checks the stored object's tag, sets the matching flag and starts iTween
 * dialog chains whose oncomplete callbacks call further methods on this object. Results go to
 * PlayerPrefs for the "Game Over" scene, and Start must run setLevelValues before totalTime copies
 * mytime.
 */
using UnityEngine;
using UnityEngine.UI;
public class HudCameraScript : MonoBehaviour {
	public Camera				HudCamera;
	public JoyStickFPSController jSFpsController;
	public AudioListener		audioListener;
	public GameObject			pauseButton;
	public GameObject			raceButton;
	public GameObject			breakButton;
	public GameObject			switchButton;
	public GameObject			healthBar;
	public GameObject			timeBar;
	public GameObject			progressBar;
	public GameObject			lifesNumber;
	public GameObject			objectiveDialog;
	public GameObject			objectiveText;
	public GameObject			levelStrip;
	public GameObject			insideView;
	public GameObject			outsideView;
	public GameObject			pauseMenu;
	public GameObject			pauseMainMenuButton;
	public GameObject			pauseRestartButton;
	public GameObject			pauseResumeButton;
	public GameObject			hudObj;
	public GameObject			checkListDialog;
	private Vector3				checkListDialogOldPosition;
	public GameObject			objectiveCheck;


	public bool insideCamera = true;
	public bool isPause;
	/// <summary>
	/// Set true by gameCalculation once the time bar reaches zero. After that, timeBarValue is no
	/// longer recomputed.
	/// </summary>
	public 	bool gameOver;
	/// <summary>
	/// startPosition, endPosition, gasStation, repairShop and sleepStation are set by
	/// progressbarFinished from the tag of the finished object.
	/// </summary>
	public bool startPosition;
	public bool endPosition;
	public  bool gasStation;
	public bool repairShop;
	public bool sleepStation;
	private int isListOn;
	/// <summary>
	/// Seconds left in the level. setLevelValues sets it, gameCalculation lowers it by
	/// Time.deltaTime, and setPrefrences stores it truncated.
	/// </summary>
	public 	float mytime;
	/// <summary>
	/// Remaining time as a fraction of totalTime, applied each frame as the time bar's x scale.
	/// Start first reads it from the bar's own scale.
	/// </summary>
	public  float timeBarValue ;
	/// <summary>
	/// Copy of the starting mytime, used as the denominator of timeBarValue.
	/// </summary>
	public 	float totalTime ;
	public int lifes;
	public int earning;
	public AudioClip hornClip;
	public AudioClip breakClip;


	public AudioClip busStartClip;
	public AudioClip busSoundClip;
	public AudioClip crashSoundClip;
	public AudioClip lightSoundClip;
	public AudioClip bumpClip;
	public AudioClip ringCollectionClip;

	public GameObject		helpButton;
	public GameObject		helpScreen;
	bool isHelpShown;

	public float direction = 1.0f;
	public GameObject	blood;

	/// <summary>
	/// Starts true and mirrors the brake button: each tap of that button flips it, and
	/// startTrainOnStart clears it.
	/// </summary>
	private bool isTrainStopped = true;
	/// <summary>
	/// Only mAudioSource2 is created, in Start, and every one-shot sound method uses it, so those
	/// methods need Start to have run.
	/// </summary>
	private AudioSource mAudioSource;
	private AudioSource mAudioSource1;
	private AudioSource mAudioSource2;
	/// <summary>
	/// True from showCheckListDialog until hideCheckListDialog, so pauseFunction knows whether to
	/// pull the checklist away.
	/// </summary>
	private bool checkListDialogeShown;
	public   Timer		startTimer;
	public   Timer		endTimer;
	public   Timer		hornTimer;

	/// <summary>
	/// No method clears this flag, so playBreakSound plays the brake clip and starts hornTimer at
	/// most once.
	/// </summary>
	private bool isBrakeApplied;

	public TargetObjectives tObjectives;

	public SoundManager soundManager;
	void Awake()
	{
		isTrainStopped = true;
		isAntiAirCraftGunActive = false;
	}


	/// <summary>
	/// Order matters: setLevelValues fills mytime before totalTime copies it. Otherwise the time
	/// fraction would use the inspector value.
	/// </summary>
	void Start () {
		Debug.Log("Hud Camera Script");
		setLevelValues ();
		totalTime = mytime;
		timeBarValue = timeBar.transform.localScale.x;
		Debug.Log("Time Bar value "+timeBarValue );
		consumeLifeFlag = true;
		gameOver = false;
		PlayerPrefs.SetInt ("Earning", 0);
		levelStrip.GetComponent<SpriteRenderer>().sprite=(Sprite)Resources.Load ( "2D/LevelSelection/Levels Text/l"+PlayerPrefs.GetInt("Level")  , typeof (Sprite));
		// Two tweens on the level strip. The first waits 1 s and slides it to x = 0 over 1 s. The
		// second waits 2 s, so it starts as the first ends and slides the strip out to x = -8.
		iTween.MoveTo(levelStrip,iTween.Hash("x",0.0f,"easeType"  ,iTween.EaseType.easeOutBack,
											"loopType",iTween.LoopType.none,"time",1.0f, "delay", 1.0f));
		iTween.MoveTo(levelStrip,iTween.Hash("x",-8.0f,"easeType"  ,iTween.EaseType.easeInBack,
											"loopType",iTween.LoopType.none,"time",1.0f, "delay", 2.0f));
		// The progress bar's animation event drives the objective flow, because
		// progressbarFinished runs when that animation reports it has finished.
		progressBar.GetComponent<AnimationEventsScript> ().progressBarFinished_Event += progressbarFinished;
		// Saved once so the checklist show and hide tweens move relative to a fixed base and not
		// to wherever the dialog currently sits.
		checkListDialogOldPosition = checkListDialog.transform.position;
		lifeAndTimeBar = GameObject.Find ("life and time");
		mAudioSource2 = gameObject.AddComponent<AudioSource>();
		// gameCalculation only counts down while this bar is active, so hiding it in Level_0 stops
		// the level timer there.
		if (Application.loadedLevelName == "Level_0") {
			lifeAndTimeBar.SetActive(false);
		}
	}

	/// <summary>
	/// The argument is inverted: true hides the button.
	/// </summary>
	public void hideWeaponSwitchButton (bool hide)
	{
		switchButton.SetActive (!hide);
	}
	/// <summary>
	/// Touches are handled whatever isPause says. A hit on Began goes to touchBegainFunctions and a
	/// hit on Ended goes to touchEndFunctions. Only the mouse path checks isPause.
	/// </summary>
	void Update () {
		for(int i = 0; i < Input.touchCount; i++)
		{
			touch = Input.GetTouch(i);
			ray = HudCamera.ScreenPointToRay(touch.position);      
			
			if(Physics.Raycast(ray, out hit))
			{
				if (touch.phase == TouchPhase.Began)
				{
					touchBegainFunctions(hit);
				}
				
				if (touch.phase == TouchPhase.Ended)
				{
					touchEndFunctions(hit);
					
				}
			}

		}

		// The mouse path acts on button release only and is the only route to the pause and help
		// buttons.
		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);    
		if(Physics.Raycast(myRay, out hit))
		{
			if(Input.GetMouseButtonDown(0)&& !isPause)
			{
			}
			
			if(Input.GetMouseButtonUp(0) && !isPause)
			{
				BtnFunctions(hit);
			}
		}

		// Cleared every frame just before gameCalculation reads it through
		// checkLevelCompleteFlags.
		loadNextLevelAfterDelay = false;
		gameCalculation ();
		// Runs even while paused, so the bar always shows the last computed fraction.
		timeBar.transform.localScale = new Vector3(timeBarValue,1,1);
	}
	void startTrainOnStart()
	{
		isTrainStopped = false;
		jSFpsController.toggleTrainStart();
		soundManager.playeTrainSound();
	}
	/// <summary>
	/// Pressing the race button starts firing and swaps in the pressed sprite. touchEndFunctions
	/// undoes both on release.
	/// </summary>
	void touchBegainFunctions (RaycastHit mhit)
	{
		Debug.Log ("touch began function called");
		if (mhit.collider.gameObject == raceButton.gameObject) {
			jSFpsController.startFire ();
			raceButton.GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("2D/GamePlay/Race2", typeof (Sprite));
		}
	}
	/// <summary>
	/// The brake branch calls toggleTrainStart on every tap, in both directions, so the
	/// controller's state must stay in step with isTrainStopped. For example, starting stopped, the
	/// first tap clears the flag, plays the train sound and shows Break2.
	/// </summary>
	void touchEndFunctions(RaycastHit mhit)
	{
		if(mhit.collider.gameObject == raceButton.gameObject)
		{
			jSFpsController.stopFire();
			raceButton.GetComponent<SpriteRenderer>().sprite =	(Sprite)Resources.Load ( "2D/GamePlay/Race", typeof (Sprite));
			
		}
		if (mhit.collider.gameObject == breakButton.gameObject) {
						isTrainStopped = !isTrainStopped;
						if (isTrainStopped) {

								soundManager.stopTrainSound ();
								breakButton.GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("2D/GamePlay/Break", typeof (Sprite));

						} else {
								soundManager.playeTrainSound ();
								breakButton.GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("2D/GamePlay/Break2", typeof (Sprite));
	
						}

						jSFpsController.toggleTrainStart ();
		}
		if(mhit.collider.gameObject == switchButton.gameObject)
		{
		}
		raceIsOn = false;
	}
	private bool raceIsOn;
	private bool isAntiAirCraftGunActive = false;
	/// <summary>
	/// Flips the weapon state, tells the controller, and picks the switch button's sprite from the
	/// new state. This button uses a UI Image, not a SpriteRenderer.
	/// </summary>
	public void SwitchWeapon()
	{
		isAntiAirCraftGunActive = !isAntiAirCraftGunActive;
		jSFpsController.switchWeapon (isAntiAirCraftGunActive);
		if (isAntiAirCraftGunActive) {
			switchButton.GetComponent<Image>().sprite = (Sprite)Resources.Load ( "2D/Update/gatling", typeof (Sprite));
		} else {
			switchButton.GetComponent<Image>().sprite = (Sprite)Resources.Load ( "2D/Update/antiair-craft", typeof (Sprite));
		}
	}
	/// <summary>
	/// StartFiring and StopFiring pass straight through to the controller, for callers outside the
	/// raycast input.
	/// </summary>
	public void StartFiring()
	{
		jSFpsController.startFire();
	}
	
	public void StopFiring()
	{
		jSFpsController.stopFire();
	}
	/// <summary>
	/// The help branch freezes time with Time.timeScale rather than isPause. With timeScale 0,
	/// Time.deltaTime is 0, so mytime stops dropping anyway. The sound manager's AudioSource stays
	/// muted while help is shown.
	/// </summary>
	void BtnFunctions(RaycastHit mhit)
	{
 
		if(mhit.collider.gameObject == pauseButton.gameObject)
		{
			pauseFunction();

			Debug.Log("Paused With Leadbolt interstitial ");
		}
		if(mhit.collider.gameObject == helpButton.gameObject)
		{
			isHelpShown = !isHelpShown;
			if(isHelpShown)
			{
				Time.timeScale=0;
			}else
			{
				Time.timeScale=1;
			}
			helpScreen.SetActive(isHelpShown);
			soundManager.GetComponent<AudioSource>().mute = isHelpShown;
			Debug.Log("Paused With Leadbolt interstitial ");
		}
	}
	private RaycastHit hit;
	private Ray myRay;
	private Ray ray;
	private Touch touch;
	private GameObject lifeAndTimeBar;
	/// <summary>
	/// The countdown needs three things: not paused, the "life and time" object found and active,
	/// and no game over for the fraction update. For example, with totalTime 50 and mytime 25,
	/// timeBarValue is about 0.5.
	/// </summary>
	public void gameCalculation()
	{
		checkLevelCompleteFlags ();
		if (!isPause ) {
			if(lifeAndTimeBar && lifeAndTimeBar.activeSelf)
			{
			mytime = mytime - Time.deltaTime;
			if(!gameOver)
				{
				timeBarValue = (mytime -Time.deltaTime)/totalTime;
				}
			}
		}

		// Because timeBarValue stops changing once gameOver is set, this branch and timesUp run
		// again on every later frame.
		if (timeBarValue <= 0.0) {
			gameOver =true;
			PlayerPrefs.SetInt("Time",0);
			jSFpsController.timesUp();
		}
		// The earning tiers are checked in order, so a boundary value falls into the lower tier.
		// 0.65 gives 150, exactly 0.5 gives 120, exactly 0.3 gives 90, and 0.9 gives 200. A
		// negative fraction matches no tier and keeps the previous earning.
		if (timeBarValue <= 0.8f && timeBarValue >= 0.5f) {
			earning = 150;
		}
		if (timeBarValue <= 0.5f && timeBarValue >= 0.3f) {
			earning = 120;
		}
		if (timeBarValue <= 0.3f && timeBarValue >= 0.0f) {
			earning = 90;
		}
		else if( timeBarValue > 0.8f)
		{
			earning = 200;
		}
	}
	
	/// <summary>
	/// Writes the level results. Time is cast to int, so 37.9 seconds is stored as 37.
	/// </summary>
	public void setPrefrences()
	{
		PlayerPrefs.SetInt ("Earning", earning);
		PlayerPrefs.SetInt ("Time", (int)mytime);
		PlayerPrefs.SetString ("GameOver", "LevelComplete");
	}
	
	/// <summary>
	/// The blood flash runs on every call. A negative currentValue leaves the bar unchanged. For
	/// example, 30 of 120 scales the bar to 0.25.
	/// </summary>
	public void updateHealthBar(int currentValue,int totalValue)
	{
		showBlood ();
		if (currentValue >= 0) {
			float healthVal = currentValue / (1.0f * totalValue);
			healthBar.transform.localScale = new Vector3 (healthVal, 1, 1);
		}
	}
	private bool isBloodShown = false;
	private bool outSideCamera;
	/// <summary>
	/// The isBloodShown guard stops overlapping flashes: a second hit inside the 0.02 s window
	/// neither restarts nor extends it.
	/// </summary>
	private void showBlood()
	{
		if( ! isBloodShown)
		{
				isBloodShown = true;
				blood.SetActive(true);
				Invoke("hideBlood",0.02f);
		}
	}
	
	private void hideBlood()
	{
		isBloodShown = false;
		blood.SetActive(false);
	}

	public void loadNextLevel()
	{
		Application.LoadLevel("Game Over");
	}

	/// <summary>
	/// Starts startTimer and hides the whole HUD through enableStartObjects.
	/// </summary>
	public void truckStartAnimation()
	{
		Debug.Log ("Start Animation of Truck");
		startTimer.StartTimer ();
		enableStartObjects(false);
	}

	public void enableStartObjects(bool enable)
	{
		if(outSideCamera)
		{
		}
		hudObj.SetActive (enable);
	}

	public void animateTruckForEnd()
	{
	}

	/// <summary>
	/// animateTruck and animate2Truck do the same steps. Both hide both views, disable the HUD
	/// camera and HUD, and save results before starting endTimer.
	/// </summary>
	public void animateTruck()
	{
		insideView.SetActive (false);
		outsideView.SetActive (false);
		insideCamera = false;
		HudCamera.enabled = false;
		hudObj.SetActive (false);
		setPrefrences ();
		endTimer.StartTimer ();

	}

	public void animate2Truck()
	{
			insideView.SetActive (false);
			outsideView.SetActive (false);

			insideCamera = false;
			HudCamera.enabled = false;
			hudObj.SetActive (false);
		setPrefrences ();
		endTimer.StartTimer ();
		
	}

	/// <summary>
	/// Saves results only while loadNextLevelAfterDelay is set.
	/// </summary>
	public void checkLevelCompleteFlags()
	{
		if (loadNextLevelAfterDelay ) {
			setPrefrences();
		}
	}

	/// <summary>
	/// All clip methods share mAudioSource2, so stopHorn stops that one source rather than a
	/// horn-only source.
	/// </summary>
	public void playHorn()
	{
		mAudioSource2.PlayOneShot(hornClip);
	}
	public void playCrashSound()
	{
		mAudioSource2.PlayOneShot(crashSoundClip);
	}
	public void playLightSound()
	{
		mAudioSource2.PlayOneShot(lightSoundClip);
	}
	public void playRingCollectionSound()
	{
		mAudioSource2.PlayOneShot(ringCollectionClip);
	}
	public void stopHorn()
	{
		mAudioSource2.Stop();
	}
	
	public void playBusStart()
	{
	}
	
	public void playBreakSound()
	{
		if (isBrakeApplied) {
			return;
		}
		isBrakeApplied = true;
		mAudioSource2.PlayOneShot(breakClip);
		hornTimer.StartTimer ();
	}
	
	public void playBusSound()
	{
	}
	
	public void stopBusSound()
	{
	}

	private bool consumeLifeFlag = true;
	private float timebarOffsetx;
	private bool loadNextLevelAfterDelay;
	private double delayTimer;
	/// <summary>
	/// consumeLifeFlag works as a cooldown. After a hit, later hits are ignored until the four 0.3
	/// s pulse tweens (delays 0, 0.3, 0.6 and 0.9 s, about 1.2 s in all) finish and their
	/// oncomplete calls setConsumeLifeFlag. In Level_0 the flag is re-armed at once, so every hit
	/// there counts.
	/// </summary>
	public void consumeLife()
	{
		if (consumeLifeFlag) {
			playCrashSound();
			lifes -= 1;
			consumeLifeFlag = false;
			iTween.ScaleTo(lifesNumber,iTween.Hash("x",0.2f,"y",0.2f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",0.3f));
			iTween.ScaleTo(lifesNumber,iTween.Hash("x",0.1f,"y",0.1f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",0.3f,"delay",0.3f));
			iTween.ScaleTo(lifesNumber,iTween.Hash("x",0.2f,"y",0.2f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",0.3f,"delay",0.6f));
			iTween.ScaleTo(lifesNumber,iTween.Hash("x",0.1f,"y",0.1f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",0.3f,"delay",0.9f,"oncomplete","setConsumeLifeFlag","oncompletetarget",gameObject));
			if( Application.loadedLevelName == "Level_0")
			{
				setConsumeLifeFlag();
			}
		}
	}
	public void setConsumeLifeFlag()
	{
		consumeLifeFlag = true;
	}
	
	void startFunction()
	{
		playBusStart();
		playBusSound();
	}
	/// <summary>
	/// Turns off the audio listener, freezes time, swaps the HUD for the pause menu, and pulls back
	/// the checklist if it is up.
	/// </summary>
	public void pauseFunction()
	{
		audioListener.enabled = false;
		Time.timeScale = 0;
		isPause = true;
		hudObj.SetActive (false);
		pauseMenu.SetActive (true);
		if (checkListDialogeShown) {
						hideCheckListDialog ();
				}
	}
	
	/// <summary>
	/// Reverses pauseFunction and also re-arms consumeLife.
	/// </summary>
	public void resumeFunction()
	{
		Time.timeScale = 1;
		audioListener.enabled = true;
		isPause = false;
		hudObj.SetActive (true);
		pauseMenu.SetActive (false);
		setConsumeLifeFlag ();
	}
	/// <summary>
	/// Every show*Dialog method follows one pattern. It sets the dialog sprite and raises
	/// objectiveDialog 5 units from its current position over 1 s. On completion, hideObjectiveBar
	/// waits 1 s and lowers it 5 units again.
	/// </summary>
	public void showLoadingDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Loading", typeof (Sprite));
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		                          (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
	}

	public void showStartDialog1()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Loading", typeof (Sprite));
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		                          (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
	}
	/// <summary>
	/// Besides the dialog, it shows the checklist and calls animateTruckForEnd.
	/// </summary>
	public void showUnloadingDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading", typeof (Sprite));
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		                          (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
		showCheckListDialog ();
		Debug.Log ("animating truck and then loading next scene in 15 seconds");
		animateTruckForEnd ();
		
	}

	/// <summary>
	/// Like showUnloadingDialog, but it ends the level through animateTruck. show2UnloadingDialog
	/// uses animate2Truck instead.
	/// </summary>
	public void show1UnloadingDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading", typeof (Sprite));
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		                          (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
		Debug.Log ("animating truck and then loading next scene in 15 seconds");
		animateTruck ();
		
	}


	public void show2UnloadingDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/Unloading", typeof (Sprite));
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		                          (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
		Debug.Log ("animating truck and then loading next scene in 15 seconds");
		animate2Truck ();
		
	}

	/// <summary>
	/// The gas station, sleeping and repair dialogs each also show the checklist.
	/// </summary>
	public void showGasStationDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/GasStation", typeof (Sprite));
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		            (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
		showCheckListDialog();
	}
	
	public void showSleepingDialog()
	{
		
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/SleepingPoint", typeof (Sprite));
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		                          (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
		showCheckListDialog();
		
	}
	
	public void showRepairDialog()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/Dialogs/RepairShop", typeof (Sprite));
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		                          (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
		showCheckListDialog();
	}
	/// <summary>
	/// Hides the check mark before the dialog slides back down.
	/// </summary>
	public void hideObjectiveBar()
	{
		objectiveCheck.SetActive (false);
		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		                          (objectiveDialog.transform.position.y - 5.0f),
		                          "easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",1.0f,"delay",1.0f,"oncomplete",
		                          "showNextObjective",
		                          "oncompletetarget",
		                          gameObject));
	}


	
	/// <summary>
	/// The checklist moves relative to the saved base. If the base y is 2, it waits 3.5 s and rises
	/// to 7 over 1 s. hideCheckListDialog then waits 1 s, moves it to -3 over 1 s, and finally
	/// calls hideDetectedObject.
	/// </summary>
	public void showCheckListDialog()
	{
		iTween.MoveTo(checkListDialog, 
		              iTween.Hash("y", 
		                          (checkListDialogOldPosition.y + 5.0f),
		                          "easeType", iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,
		            "delay", 3.5f,
		                          "time",1.0f, "oncomplete", 
		                          "hideCheckListDialog",
		                          "oncompletetarget",
		                          gameObject));
		// Set at once, not when the 3.5 s delay ends, so a pause during that delay still triggers
		// hideCheckListDialog.
		checkListDialogeShown = true;
	}
	
	public void hideCheckListDialog()
	{
		checkListDialogeShown = false;
		iTween.MoveTo(checkListDialog, 
		              iTween.Hash("y", 
		            (checkListDialogOldPosition.y - 5.0f),
		                          "easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,
		                          "time",1.0f,"delay",1.0f,"oncomplete", "hideDetectedObject",
		                          "oncompletetarget",
		                          gameObject));

	}

	/// <summary>
	/// Deactivates the stored objective object only if one is still held.
	/// </summary>
	public void hideDetectedObject()
	{
		if (hitObject != null) {
						hitObject.SetActive (false);
				}
	}

	private GameObject hitObject;
	
	/// <summary>
	/// Accepts a new object only while none is stored. Overlapping triggers are ignored until
	/// hideProgressBar clears hitObject.
	/// </summary>
	public void showProgressBar(GameObject hit)
	{
		Debug.Log ("showProgressBar");
		if( hitObject == null)
		{
		progressBar.SetActive (true);
		progressBar.GetComponent<Animation> ().Play ("ShowProgress");
		hitObject = hit;
		Debug.Log("fab.... ");
		}
	}

	public void showObjectiveComplete()
	{
		objectiveCheck.SetActive (true);

		iTween.MoveTo(objectiveDialog, 
		              iTween.Hash("y", 
		            (objectiveDialog.transform.position.y + 5.0f),
		                          "easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f, "oncomplete",
		                          "hideObjectiveBar",
		                          "oncompletetarget",
		                          gameObject));
	}
	/// <summary>
	/// Slides the dialog down, then resetObjective restores the default sprite and sets the text of
	/// its first child's TextMesh.
	/// </summary>
	public void hideNextObjective()
	{
		iTween.MoveTo(objectiveDialog,iTween.Hash("y",objectiveDialog.transform.position.y - 5.0f,
		                                          "easeType",iTween.EaseType.easeInBack,
		                                          "loopType",iTween.LoopType.none,
		                                          "time",1.0f,
		                                          "oncomplete","resetObjective",
		                                          "oncompletetarget",gameObject));
	}
	
	public void resetObjective()
	{
		objectiveDialog.GetComponent<SpriteRenderer>().sprite	= (Sprite)Resources.Load("2D/Dialogs/objective", typeof (Sprite));
		objectiveDialog.transform.GetChild(0).GetComponent<TextMesh>().text = "Current Objective Achieved";
	}
	
	/// <summary>
	/// Expects showProgressBar to have stored an object. Each tag is tested on its own, and each
	/// match deactivates the object. An unmatched tag only hides the bar, and hideProgressBar at
	/// the end always clears hitObject.
	/// </summary>
	public void progressbarFinished(GameObject sender)
	{
		if (hitObject.tag == "startPosition")
		{
			startPosition = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		if(hitObject.tag == "startPosition1")
		{
			Debug.Log("Start Position 1 hit");
			startPosition = true;
			hitObject.SetActive(false);
			truckStartAnimation();
		}
		if(hitObject.tag == "endPosition")
		{
			Debug.Log("Ending tag hit");
			endPosition =true;
			hitObject.SetActive(false);
			// Results are saved before animateTruckForEnd runs.
			setPrefrences();
			animateTruckForEnd();
		}

		if(hitObject.tag == "endPosition1")
		{
			Debug.Log("Ending tag 1 hit");
			endPosition =true;
			hitObject.SetActive(false);
			show1UnloadingDialog();
		}
		if(hitObject.tag == "endPosition2")
		{
			Debug.Log("Ending tag 2 hit");
			endPosition =true;
			hitObject.SetActive(false);
			show2UnloadingDialog();
		}
		if(hitObject.tag == "gasStation")
		{
			gasStation = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		if(hitObject.tag == "repairShop")
		{
			repairShop = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		if(hitObject.tag == "sleepingPosition")
		{
			sleepStation = true;
			hitObject.SetActive(false);
			showObjectiveComplete();
		}
		
		hideProgressBar ();
	}
	public void hideProgressBar()
	{
		progressBar.SetActive (false);
		progressBar.GetComponent<Animation> ().Stop ();
		hitObject = null;
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when "Level" is missing, so a fresh install gets level 0
	/// values: 400 s and 1000 lives. Start must call this before copying totalTime.
	/// </summary>
	void setLevelValues()
	{
		// For a level outside 0–15, mytime is 1000 and lifes keeps its inspector value.
		switch(PlayerPrefs.GetInt("Level"))
		{
		case 0:
			mytime=400;
			lifes =1000;
			break;
		case 1:
			mytime=50;
			lifes =5;
			break;
		case 2:
			mytime=60;
			lifes=5;
			break;
		case 3:
			mytime=80;
			lifes =5;
			break;
		case 4:
			mytime=80;
			lifes=5;
			break;
		case 5:
			mytime=70;
			lifes=4;
			break;
		case 6:
			mytime=90;
			lifes=4;
			break;
		case 7:
			mytime=100;
			lifes=4;
			break;
		case 8:
			mytime=110;
			lifes=4;
			break;
		case 9:
			mytime=120;
			lifes=3;
			break;
		case 10:
			mytime=120;
			lifes=3;
			break;
		case 11:
			mytime=130;
			lifes=3;
			break;
		case 12:
			mytime=150;
			lifes=3;
			break;
		case 13:
			mytime=180;
			lifes=2;
			break;
		case 14:
			mytime=200;
			lifes=2;
			break;
		case 15:
			mytime=200;
			lifes=2;
			break;
		default:
			mytime = 1000.0f;
			break;
		}
	}
}
