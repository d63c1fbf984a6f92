/*
 * Drives the main menu: the button components' touch-down events are wired to handlers in Start,
 * and Update watches the ad-removal preference and the Escape key. Escape slides an exit dialog
 * into view and may show one interstitial. The dialog's No button slides it back out, and the
 * tween's completion callback dialogDown restores the slowed menu state. Ads are shown only while
 * the preference stored under MoPubAds._RemoveAdPrefs is exactly 0.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	public Camera HudCamera;
	public GameObject playButton,moreappsButton,feedbackButton;
	public GameObject removeAds,restore;
	public GameObject exitDialog,exitDialogYesButton,exitDialogNoButton;

	public AudioClip clip;
	public AudioSource audioSource;
	public bool isAdShownOnEscape = false;

	private RaycastHit hit;
	private Ray myRay; 

	void Awake () {
		// Banner setup and the interstitial load run only while this flag is true, and clearing it
		// first keeps later visits to the menu from repeating them.
		if (GameConstants.isFirstRun) {
			GameConstants.isFirstRun = false;
			Debug.Log("Banner Initialized");
			MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubBase.AdPosition.TopCenter);
			MoPubAds.loadAd (MoPubAds._interstitialOnStartId);
		}

		// The menu runs at a fifth of normal speed until Escape or Play sets it back to 1.
		Time.timeScale = 0.2f;
	}

	void Start () {
		playButton.GetComponent<DialogButton>().TouchDown_Click_Event+=PlayButton_OnClickListener;
		feedbackButton.GetComponent<DialogButton>().TouchDown_Click_Event+=FeedbackButton_OnClickListener;
		moreappsButton.GetComponent<DialogButton>().TouchDown_Click_Event+=MoreButton_OnClickListener;
		removeAds.GetComponent<DialogButton>().TouchDown_Click_Event+=removeAds_OnClickListener;
		restore.GetComponent<DialogButton>().TouchDown_Click_Event+=restore_OnClickListener;
		exitDialogYesButton.GetComponent<DialogButton>().TouchDown_Click_Event+=Exit_YesButton_OnClickListener;
		exitDialogNoButton.GetComponent<DialogButton>().TouchDown_Click_Event+=Exit_NoButton_OnClickListener;

		feedbackButton.SetActive (false);
	}
	
	void Update () {
		// Checked every frame, so the button hides on the first frame after the stored flag
		// becomes 1.
		if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs)==1 && removeAds.activeSelf)
		{
			removeAds.SetActive(false);
		}
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Time.timeScale = 1.0f;
			iTween.MoveTo(exitDialog,iTween.Hash("y",0.5f,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,
				"time", 1.0f));

			// isAdShownOnEscape limits this to one interstitial per dialog opening, because
			// repeated Escape presses would otherwise show an ad each time.
			if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0 && !isAdShownOnEscape)
			{
				MoPubAds.showAd (MoPubAds._interstitialOnStartId);
				isAdShownOnEscape = true;
			}
        }
	}

	public void PlayButton_OnClickListener(GameObject sender)
	{
		// A value of 1, or anything other than 0, skips the ad.
		if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs)==0)
		{
			MoPubAds.showAd(MoPubAds._interstitialOnStartId);
		}
		Time.timeScale = 1.0f;
		audioSource.PlayOneShot(clip);
		Application.LoadLevel("Level Selection");
	}

	public void MoreButton_OnClickListener(GameObject sender)
	{
		audioSource.PlayOneShot(clip);
		AGameUtils.moreAppsLink();
	}

	public void FeedbackButton_OnClickListener(GameObject sender)
	{
		audioSource.PlayOneShot(clip);
		SendFeedbackMail ();
	}

	public void removeAds_OnClickListener(GameObject sender)
	{
		IAPPlugin.BuyProduct("gbbt_remove_ads");
	}

	public void restore_OnClickListener(GameObject sender)
	{
		IAPPlugin.RestorePurchases();
	}



	public void SendFeedbackMail() {
		audioSource.PlayOneShot(clip);
		AGameUtils.SendFeedbackMail ();
	}

	public void Exit_YesButton_OnClickListener(GameObject sender)
	{
		Time.timeScale = 1.0f;
		Debug.Log ("h");
		Application.Quit();
	}

	public void Exit_NoButton_OnClickListener(GameObject sender)
	{
		// When the tween finishes, iTween calls dialogDown on this object, so the slowed speed and
		// the ad flag are restored only after the dialog has left the screen.
		iTween.MoveTo(exitDialog,iTween.Hash("y",-5.0f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,
			"time",1.0f,"oncomplete","dialogDown","oncompletetarget",this.gameObject));
	}

	public void dialogDown()
	{
		// Clearing the flag here allows the next Escape press to show an interstitial again.
		Time.timeScale = 0.2f;
		isAdShownOnEscape = false;
	}
}
