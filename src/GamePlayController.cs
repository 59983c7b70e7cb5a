using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs one level: enables the saved vehicle, shows this level's props, places the player and
/// handles win, fail and crash.
/// </summary>
public class GamePlayController : MonoBehaviour {
	GameObject mc;					// Reference to Camera
	public static int lvlPoints = 6000;
	private int lvlNo;
	private int unLockedLvl;
	public GameObject allPanels;	// Reference to All Panels
	public GameObject levelObjects;	// Reference to All Props
	public GamePlayUIController gpuiScript; // Refference to main script of UI
	public AudioClip failSound, winSound;
	public Text failText, pointsText;
	int ntime;
	float myTime;
	public GameObject Player;	//REference to Player
	public GameObject[] positions;

	public List <GameObject> Vehicles; // Reference to Player Prefab

	int timesClick = 1;

	public static GamePlayController Instance;
	void Awake() {
		Instance = this;

		// Only the first vehicle whose name matches the saved "PlayerVehicle" is enabled. If none
		// matches, every vehicle keeps its scene state.
		for (int i = 0; i < Vehicles.Count; i++) {
			if (Vehicles [i].name == PlayerPrefs.GetString ("PlayerVehicle")) {
				Vehicles [i].SetActive (true);
				break;
			}
		}
	}

	public static float percentHealth, percentStars;

	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag ("Player");

		mc = GameObject.FindGameObjectWithTag ("MainCamera");
		mc.GetComponent<SmoothFollow> ().SetTarget(GameObject.Find("camref").transform);


		Starter ();
		playerPos ();
	}

	public void Starter()
	{
		lvlNo = PlayerPrefs.GetInt("LevelNo");
		unLockedLvl = PlayerPrefs.GetInt ("LevelOpen");

		// GetInt returns 0 when "LevelNo" was never saved. Storing 1 and reloading makes the next
		// load start at level 1.
		if (lvlNo == 0) {
			PlayerPrefs.SetInt ("LevelNo", 1);
			Application.LoadLevel (Application.loadedLevel);
		}

		// Deactivate all level objects and activate the obj which we want
		for (int i = 0; i < levelObjects.transform.childCount; i++) {
			levelObjects.transform.GetChild (i).gameObject.SetActive (false);
		}
		// Level numbers start at 1 and child indexes at 0, so level 3 shows child 2. lvlNo must be
		// between 1 and childCount.
		levelObjects.transform.GetChild (lvlNo - 1).gameObject.SetActive (true);

		// Win, fail and crash set timeScale to 0, and it stays 0 across scene loads until it is
		// reset.
		Time.timeScale = 1;
	}

	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// whenever the player wins, then call this method
	/// </summary>
	public void LevWin()
	{
		Debug.Log ("in win");
        //On win, show the result page and increase the total cash from the level complete page
        print ("before :" + percentStars);
		// Adds the reward to the saved cash, e.g. 1500 + 6000 = 7000.
		PlayerPrefs.SetInt("TotalCash" , PlayerPrefs.GetInt("TotalCash") + lvlPoints);


		GetComponent<AudioSource> ().PlayOneShot (winSound);

        //show the win panel and show the reward
		allPanels.transform.GetChild (0).gameObject.SetActive (true);
		pointsText.text = "Cash Reward: $" + lvlPoints;
	
		gpuiScript.HideControls ();
		Time.timeScale = 0;
		// Check, whether the curr. level is equal to unlocked Lvl. no. Unlock the next one.
		if (lvlNo == unLockedLvl) {
			PlayerPrefs.SetInt ("LevelOpen", PlayerPrefs.GetInt ("LevelOpen") + 1);
		}
        //call the ad
		try {
			adsController.instance.showInterstitial ();
			print("Win Ad is called");
		} catch {
		}
		Debug.Log ("showing end id in win");
	}

	/// <summary>
	/// When the player dies, fails etc
	/// </summary>
	public void Failed(string msg)
	{
		Debug.Log ("in Fail");

		GetComponent<AudioSource> ().PlayOneShot (failSound);
		failText.text = msg;

		allPanels.transform.GetChild (1).gameObject.SetActive (true);
		gpuiScript.HideControls ();

		Debug.Log ("showing end id in fail");
		try {
			adsController.instance.showInterstitial ();
            print("failed Ad is called");
        } catch {
		}

		Time.timeScale = 0;
	}

	public void Crashed()
	{
		Debug.Log ("in Crash");
		GetComponent<AudioSource> ().PlayOneShot (failSound);
		// Panels are found by child order under allPanels: 0 win, 1 fail, 3 pause, 5 crash.
		allPanels.transform.GetChild (5).gameObject.SetActive (true);
		gpuiScript.HideControls ();

		try {
			adsController.instance.showInterstitial ();
            print("crashed Ad is called");
        } catch {
		}
		Debug.Log ("showing end id in crash");
		Time.timeScale = 0;
	}

	
	/// <summary>
	/// Counts scaled time, so LevWin never runs while timeScale is 0.
	/// </summary>
	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (2f);
		LevWin ();
	}

	/// <summary>
	/// Each press moves to the next of four camera presets in the order 1, 2, 3, 0, then back to 1.
	/// </summary>
	public void OnCamera() {
		if (timesClick == 1) {
			mc.GetComponent<SmoothFollow> ().distance = 12;
			mc.GetComponent<SmoothFollow> ().height = 5;
			mc.GetComponent<SmoothFollow> ().yRotation = 90;
			timesClick = 2;
		} else if (timesClick == 2) {
			mc.GetComponent<SmoothFollow> ().distance = 18;
			mc.GetComponent<SmoothFollow> ().height = 2;
			mc.GetComponent<SmoothFollow> ().yRotation = 180;
			timesClick = 3;
		} else if (timesClick == 3) {
			mc.GetComponent<SmoothFollow> ().distance = 15;
			mc.GetComponent<SmoothFollow> ().height = 2;
			mc.GetComponent<SmoothFollow> ().yRotation = -90;
			timesClick = 0;
		} else if (timesClick == 0) {
			mc.GetComponent<SmoothFollow> ().distance = 15.9f;
			mc.GetComponent<SmoothFollow> ().height = 8.02f;
			mc.GetComponent<SmoothFollow> ().yRotation = 0;
			timesClick = 1;
		}
	}

	public void playerPos() {
		// The spawn point uses the same lvlNo - 1 index as the level props.
		Player.transform.position = positions [lvlNo - 1].transform.position;
		Player.transform.rotation = positions [lvlNo - 1].transform.rotation;
	}
}
