/*
 * Runs the pre-level objective screen. It slows time to a quarter, wires the back button to return
 * to gun selection, and on request shows the current level's objective text. Pressing play hides
 * this object and activates the guns, enemies and 2D environment that start the level.
 */
using UnityEngine;

public class ObjectiveScreenScript : MonoBehaviour {

    public GameObject enemy;
    public GameObject enviroment2d;
    public GameObject guns;
    public GameObject ObjectiveScreen;
    public GameObject backButton;
    public GameObject playButton;
    int[] recomendedGun;
    string[] levelObjectiveText;
    public TextMesh objectiveText;
    public TextMesh bulletCount;
    public SpriteRenderer gunImage;
    public AudioSource audioSource;
    public AudioClip clickSound;
    public AudioClip trainHorn;
    public SoundManager soundManager;
    
    // Use this for initialization

    void Awake()
    {
        MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId);
    }
	void Start () {
		Time.timeScale = 0.25f;
        backButton.GetComponent<DialogButton>().TouchDown_Click_Event += backButtonClicked;
        recomendedGun = new int[] {1, 1, 1, 2, 2, 2, 3, 3, 4, 4, 5, 6};
        // Indexed directly by GameConstants.levelNo, so levelNo must be 0 to 9.
        levelObjectiveText = new string[] {"Kill 6 Troops", "Kill 7 Troops & Destroy 2 Tanks", "Destroy 4 Cars & 2 Helicopters",
            "Kill 6 Troops & Destroy 3 Cars & 2 Planes", "Kill 3 Troops & Destroy 3 Cars, 2 Helicopters & 2 Planes", "Destroy 5 Cars",
            "Kill 6 Troops & Destroy 2 Cars", "Kill 6 Troops & Destroy 3 Cars", "Kill 8 Troops & Destroy 4 Cars", "Kill 10 Troops & Destroy 5 Cars"};
    }

    void enableScreen()
    {
        ObjectiveScreen.SetActive(true);
        objectiveText.text = levelObjectiveText[GameConstants.levelNo];
        // The play handler is attached only once the screen is shown, so play cannot be pressed
        // before the text appears.
        playButton.GetComponent<DialogButton>().TouchDown_Click_Event += beginButtonClicked;
    }

    public void enableObjectiveScreen()
    {
        Time.timeScale = 1;
        // The time scale is restored first, so the delay lasts half a real second.
        Invoke("enableScreen", .5f);
    }

    public void backButtonClicked(GameObject sender)
    {
        audioSource.PlayOneShot(clickSound);
        Application.LoadLevel("GunSelection");
    }

    public void beginButtonClicked(GameObject sender)
    {
        audioSource.PlayOneShot(clickSound);
        this.transform.gameObject.SetActive(false);
        guns.SetActive(true);
        enemy.SetActive(true);
        enviroment2d.SetActive(true);
       
    }
    
    public void playHornSound()
    {
        soundManager.playSoundEffect(trainHorn, 0);
    }
}
