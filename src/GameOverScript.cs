/*
 * Shows the end-of-level screen and handles its buttons. Start reads the "GameOver" PlayerPrefs
 * string to choose one of three outcomes (time up, crash or level complete). It plays that
 * outcome's sound, shows the matching panels and types a message letter by letter. Update raycasts
 * from the mouse each frame and sends releases over a collider to buttonFunctions. That method
 * loads scenes, advances the stored level or answers the rate-us dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour
{
    public GameObject crash, timeUp, levelComplete, buttons, restartButton, mainMenuButton, nextButton, loading, removeAds;
    public GameObject earningTxt, totalEarningTxt , timeTxt , levelTxt;
    public GameObject dialog , dialogYesButton , dialogNoButton , dialogFeedBackButton;
    public GameObject camera;

	public AudioClip levelCompleteClip,gameOverClip,click , typingSound;
	private AudioSource mAudioSource1;
	private AudioSource mAudioSource2;
    public AudioSource effectAudioSource;
	/// <summary>
	/// Required bullet limit per level, indexed by GameConstants.levelNo, so that index must stay
	/// within 0 to 9.
	/// </summary>
	private int[] levelObjectives;
	public int totalEarning;
	private RaycastHit hit;
	private Ray myRay;

	public GameObject LevelCompleteObject;
	private char[] textString;
	
	// Use this for initialization
	void Start ()
	{
		// Resets time scale to normal so the scaled-time WaitForSeconds in typeText and the iTween
		// dialog animation can advance.
		Time.timeScale = 1;
	    int earn = 0;
	    levelObjectives = new int[]{
            3,4,5,2,4,5,5,6,8,6
        };
	    string earningText = string.Empty;
        earningTxt.GetComponent<TextMesh>().text = string.Empty;
		LevelCompleteObject = GameObject.Find("LevelComplete");
        Debug.Log("Game Over Status " + PlayerPrefs.GetString("GameOver"));
		// The three outcome checks are separate ifs, so a GameOver value matching none of them
		// leaves earningText empty and no panel or clip chosen.
		if (PlayerPrefs.GetString("GameOver") == "TimeUp")
		{
		    mAudioSource1 = gameObject.AddComponent<AudioSource>();
			mAudioSource1.clip = gameOverClip;
			mAudioSource1.Play();
			timeUp.SetActive(true);
			LevelCompleteObject.SetActive(false);
            earningText = "You Have Failed To Kill All The Enemies";
			nextButton.SetActive(false);
		}
		if (PlayerPrefs.GetString("GameOver") == "Crash")
		{
            mAudioSource1 = gameObject.AddComponent<AudioSource>();
			mAudioSource1.clip = gameOverClip;
			mAudioSource1.Play();
			LevelCompleteObject.SetActive(false);
			crash.SetActive(true);
            earningText = "You Failed To Survive.\nBetter Luck Next Time";
			nextButton.SetActive(false);
		}
		if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
		{
		    // For example, with objective 3 for levelNo 0 and bulletShot 2, the check passes, and
		    // an "Earning" of 100 gives 50.
		    if (levelObjectives[GameConstants.levelNo] >= GameConstants.bulletShot)
		    {
		        earn = (int)(PlayerPrefs.GetInt("Earning")*0.5);
		    }
            // Unlocks the next level only when the finished level is the highest unlocked one:
            // UnlockedLevel 3 and Level 3 gives 4, while replaying Level 2 leaves it at 3.
            if (PlayerPrefs.GetInt("UnlockedLevel") < 10 && PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }
            mAudioSource2 = gameObject.AddComponent<AudioSource>();
			mAudioSource2.clip = levelCompleteClip;
			mAudioSource2.Play();

            int gamePlayCount = PlayerPrefs.GetInt("GamePlayCount");
            gamePlayCount = gamePlayCount +1;
            PlayerPrefs.SetInt("GamePlayCount", gamePlayCount);
            if (PlayerPrefs.GetInt("RateUs") == 0)
            {
                // While RateUs is 0, the dialog slides in on play counts 3, 5, 7 and every later
                // odd count.
                if (gamePlayCount >= 3 && gamePlayCount%2 == 1)
                {   
                    iTween.MoveTo(dialog, iTween.Hash("y", 0f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f));
                }
            }

		    if (PlayerPrefs.GetInt("Level") < 10)
		    {
		        levelComplete.SetActive(true);
		    }
            if (PlayerPrefs.GetInt("Level") == 10)
            {
                levelComplete.SetActive(true);
                nextButton.SetActive(true);
            }
			LevelCompleteObject.SetActive(true);
			earningText = "You Are Victorious.";
		}


        earn = 0;
        // The third argument is the starting character index, so typing begins at the first
        // character.
        StartCoroutine(typeText(earningTxt.GetComponent<TextMesh>(), earningText, earn));

		MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        // This first Canvas child is switched off again by the restart and next buttons before a
        // scene loads.
        GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1 && removeAds.activeSelf) {
			removeAds.SetActive (false);
		}
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Clicks only register when the pointer ray hits a 3D collider, because buttons are
		// matched by their collider's GameObject.
		if (Physics.Raycast(myRay, out hit))
		{
			if (Input.GetMouseButtonUp(0))
			{
				buttonFunctions(hit);
			}
		}
	}

	void buttonFunctions(RaycastHit mhit)
	{
		playSoundEffect(click);
		// Each button check is an independent if, and the click sound plays for any collider hit,
		// even one that is not a button.
		if (mhit.collider.gameObject == restartButton.gameObject) {
            GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(false);
			loading.SetActive(true);
		    if (PlayerPrefs.GetInt("Level") == 0)
		    {
		        Application.LoadLevel("Level_0");
		    }
		    else
		    {
                // Scenes after level 0 share "Level_1", so the shot counter must be cleared before
                // reloading it.
                GameConstants.bulletShot = 0;
		        Application.LoadLevel("Level_1");
		    }
		}
		if (mhit.collider.gameObject == nextButton.gameObject)
		{
            GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(false);
		    if (PlayerPrefs.GetInt("Level") < 10)
		    {
                loading.SetActive(true);
                // The stored Level and GameConstants.levelNo are advanced together so the next
                // load reads the same level number.
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                GameConstants.levelNo++;
                Application.LoadLevel("Level_1");
		    }
		    else if (PlayerPrefs.GetInt("Level") == 10)
		    {
		        Application.LoadLevel("Level Selection");
		    }
		}
		if (mhit.collider.gameObject == mainMenuButton.gameObject) {
			Application.LoadLevel("Level Selection");
		}
        if (mhit.collider.gameObject == dialogYesButton.gameObject)
        {
            dialog.SetActive(false);
            // Setting RateUs to 1 and saving stops Start from ever showing the dialog again; No
            // and Feedback only slide it down to y -5, so it can return.
            PlayerPrefs.SetInt("RateUs", 1);
            PlayerPrefs.Save();
            AGameUtils.rateUsLink();
        }
        if (mhit.collider.gameObject == dialogNoButton.gameObject)
        {
            iTween.MoveTo(dialog, iTween.Hash("y", -5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
        }
        if (mhit.collider.gameObject == dialogFeedBackButton.gameObject)
        {
            iTween.MoveTo(dialog, iTween.Hash("y", -5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
            AGameUtils.SendFeedbackMail();
        }
	}
    /// <summary>
    /// Each call waits 0.1 s, appends one character and starts a new coroutine for the next index.
    /// "You Are Victorious." (19 characters) therefore takes about 1.9 s, and spaces skip the
    /// typing sound.
    /// </summary>
    IEnumerator typeText(TextMesh textMesh,string text, int currentIndex)
    {
        yield return new WaitForSeconds(0.1f);
        if (currentIndex < text.Length)
        {
            char [] textString = text.ToCharArray();
            if (textString[currentIndex] != ' ')
            {
                playSoundEffect(typingSound);
            }
            textMesh.text += textString[currentIndex++];
            StartCoroutine(typeText(textMesh,text,currentIndex));
        }
        
        
    }
	
	void playSoundEffect(AudioClip audioClip){
		effectAudioSource.PlayOneShot(audioClip);
	}
	
	
}
