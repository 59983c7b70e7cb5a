using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles the in-level UI: controls, pause, resume, restart, next level and the cash display.
/// </summary>
public class GamePlayUIController : MonoBehaviour {
	private int lvlNo;
	private int unLockedLvl;
	private int carNo;
	private int controlNo; // 0 means Web and 1 means UI Buttons
	public GameObject gameControls;	// Reference to Game Controls
	public GameObject PlayerControls; // refference to player vehicle controls
	public GameObject allPanels;	// Reference to All Panels
	public GameObject lvlsImages;	// Reference to All Props, It is needed for refresher
	public GamePlayController gpc; //Reference to Main Gameplay controller script, needed to check whether the selected car is switched on or off
  	public TimeController tc;
	public Text cashText;
	int l;
	public static bool isRewind, isStart, isTime = false;
	public AudioClip btnPress;

	public static GamePlayUIController Instance;
	void Awake () { 
		Instance = this;
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
	}

	void Start ()  {
		Debug.Log ("hiding banner");
		Starter ();
		try {
			adsController.instance.showHideBanner (false);
		} catch {
		}
	}

	/// <summary>
	/// All the parameters are initialized, assigned here
	/// </summary>
	public void Starter()
	{
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		unLockedLvl = PlayerPrefs.GetInt ("unLockedLevel");
		controlNo = PlayerPrefs.GetInt ("Controls");
		AllStaticZero ();
		ShowControls ();
		isTime = true;
	}

	/// <summary>
	/// Update function updates the cash every time the cash is changed.
	/// </summary>
	void Update()  {
		// Reads the saved values every frame, so rewards and purchases show in cashText without
		// any event.
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		carNo = PlayerPrefs.GetInt ("CarNo");
		unLockedLvl = PlayerPrefs.GetInt ("unLockedLevel");
		// Child lvlNo - 1 must exist, so lvlsImages needs at least as many children as there are
		// levels.
		lvlsImages.transform.GetChild (lvlNo - 1).gameObject.SetActive(true);

		cashText.text = PlayerPrefs.GetInt ("TotalCash").ToString ();
	}

	/// <summary>
	/// When to go main menu, this func is called in the UI Controller
	/// </summary>
	public void OnButtonMainMenu()					
	{
		GetComponent<AudioSource>().PlayOneShot (btnPress);
		// Without this reset the main menu would load with time still frozen from the pause
		// screen.
		Time.timeScale = 1;
		Application.LoadLevel("Main_Menu");
	}

	/// <summary>
	/// Called when the user confirms after the main mission is finished.
	/// </summary>
	public void OnBtnOk()
	{
		
	}

	/// <summary>
	/// wait for 3 seconds whenever an instruction text is requested
	/// </summary>
	public void ShowInsText(string ins)
	{
		StartCoroutine (InsWait ());
	}
	IEnumerator InsWait()
	{
		yield return new WaitForSeconds (3f);
	}

	/// <summary>
	/// Click of next Level button, It checks the lvl no and increment once if it is less than 5.
	/// </summary>
	public void OnButtonNextLevel() {
		// Level 5 is the last one. Winning it loads build index 1 instead of the next level.
		if (lvlNo != 5) {
			PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") + 1);
			GetComponent<AudioSource> ().PlayOneShot (btnPress);
            // LoadScene completes in the next frame, so the lines after it still act on the
            // current scene.
            SceneManager.LoadScene("GamePlay");
			for (int i = 0; i < allPanels.transform.childCount; i++) {
				allPanels.transform.GetChild (i).gameObject.SetActive (false);
			}
			Time.timeScale = 1;
			AllStaticZero ();
		} else {
            SceneManager.LoadScene(1);
		}
	}
		
	public void OnButtonPause()					
	{
		GetComponent<AudioSource>().PlayOneShot (btnPress);
		Time.timeScale = 0;
		allPanels.transform.GetChild (3).gameObject.SetActive (true);
		try {
			adsController.instance.showInterstitial ();
			adsController.instance.showHideBanner (true);
			print("pause panel Ad is called");
        }
		catch {}
		HideControls ();
	}

	public void OnButtonResumeLevel()				
	{
		GetComponent<AudioSource>().PlayOneShot (btnPress);
		// Time must run again before ShowControls, because its delay counts scaled time.
		Time.timeScale = 1;
		// Hides every panel, not only the pause panel.
		for (int i = 0; i < allPanels.transform.childCount; i++) {
			allPanels.transform.GetChild (i).gameObject.SetActive (false);
		}
		try {
			adsController.instance.showHideBanner (false);
		}
		catch {}
		ShowControls ();
	}

	public void OnButtonRestartLevel()				// Restart the scene
	{
		Application.LoadLevel (Application.loadedLevel);
		AllStaticZero ();
		try {
			adsController.instance.showInterstitial();
		}
		catch {}
		GetComponent<AudioSource> ().PlayOneShot (btnPress);
	}
	/// <summary>
	/// before going to next level , refresh the scene
	/// </summary>
	public void BtnRefresh() {
		// Loads the scene at build index 2.
		SceneManager.LoadScene (2);
	}

	/// <summary>
	/// Zero all static variables
	/// </summary>
	public void AllStaticZero() {
		l = 0;
	}

	/// <summary>
	/// This func is called to show the game controls .
	/// </summary>
	public void ShowControls() {
		StartCoroutine (ShowControl ());
	}

	/// <summary>
	/// The 0.1 s delay counts scaled time, so while timeScale is 0 the controls stay hidden until
	/// time resumes.
	/// </summary>
	IEnumerator ShowControl() {
		yield return new WaitForSeconds (0.1f);
		gameControls.gameObject.SetActive (true);
		PlayerControls.gameObject.SetActive (true);
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// This func is called to hide the game controls .
	/// </summary>
	public void HideControls() {
		// Hides at once, with no delay, so the controls are gone before timeScale is set to 0.
		gameControls.gameObject.SetActive(false);
		PlayerControls.gameObject.SetActive(false);
	}
}
