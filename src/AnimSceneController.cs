/*
 * Shows a level's mission briefing and then loads the play scene. About a second after Start,
 * Starter picks the briefing by the saved LevelNo. StartMissionMessage then types it one character
 * at a time through a coroutine that restarts itself, playing a sound for each character.
 * OnButtonOK stops the typing, hides the panel, runs the fade and loads Game_Play. Update moves
 * the fade panel's alpha every frame according to the isFade flag, which StartFade raises and then
 * lowers on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimSceneController : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject missionPanel,fadePanel,loadingPanel;
	public Text missionText;
	public string mission1;
	public AudioClip clip;
	public AudioClip btnPress;
	public bool isMissionTyping;
	public bool isFade;
	int lvlNo;
	int letterIndex;

	/// <summary>
	/// Holds day and night colour components as separate floats so they can be edited in the
	/// Inspector.
	/// </summary>
	[System.Serializable]
	public class AmbientColors {

		[System.Serializable]
		public class ColorDay {
			
			public float r1;

			public float b1;
	
			public float g1;
	
			public float a1;

		}

		public ColorDay colorDay;

		[System.Serializable]
		public class ColorNight {
			
			public float r2;

			public float b2;
	
			public float g2;
	
			public float a2;
			
		}
		
		public ColorNight colorNight;
		
	}

	/// <summary>
	/// Mode is written as 0 just before it is read, so only the Mode 0 branch runs. That branch
	/// only logs Day1 for levels 3, 4, 7 or 8 and Day2 for any other level.
	/// </summary>
	void Awake () {
		PlayerPrefs.SetInt ("Mode", 0);
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		if(PlayerPrefs.GetInt("Mode") == 1){
				
		}
		else if(PlayerPrefs.GetInt("Mode") == 0){
			if(lvlNo == 3 || lvlNo == 4  || lvlNo == 7 || lvlNo == 8){
				Debug.Log("Day1 :" +lvlNo);
			}
			else{
				Debug.Log("Day2 :" +lvlNo);
			}	
		}
		
	}

	void Start () {
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		// Resets the time scale to normal so the scaled WaitForSeconds and Invoke delays below
		// actually elapse.
		Time.timeScale = 1;
		StartCoroutine (CamSwitch());
	}
	
	IEnumerator CamSwitch () {
		yield return new WaitForSeconds (0.75f);
		// Starter runs about 1.05 s after Start: the 0.75 s wait plus the 0.3 s invoke delay.
		Invoke("Starter", 0.3f);
	}

	public void Starter () {
		missionPanel.SetActive (true);
		missionText.gameObject.SetActive(true);

		lvlNo = PlayerPrefs.GetInt ("LevelNo");

		// Only LevelNo values 1 to 10 have a briefing; any other value shows the panel with
		// nothing typed.
		if(lvlNo == 1){
			mission1 = "Level 1 :\r\nKill a Monster and a Robot to  complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}

		if(lvlNo == 2){
			mission1 = "Level 2 :\r\nKill a  Monster  and 2 Robots to complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}

		if(lvlNo == 3){
			mission1 = "Level 3 :\r\nKill a  Monster  and 3 Robots to complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}

		if(lvlNo == 4){
			mission1 = "Level 4 :\r\nKill a  Monster  and 4 Robots to complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}

		if(lvlNo == 5){
			mission1 = "Level 5 :\r\nKill 2 Monsters  and their Big Boss to complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}

		if(lvlNo == 6){
			mission1 = "Level 6 :\r\nKill 4 Guards to  Rob the Showroom and to complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}

		if(lvlNo == 7){
			mission1 = "Level 7 :\r\nChase the Car stop it and Get the Key of the Car to Complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}

		if(lvlNo == 8){
			mission1 = "Level 8 :\r\nKill 7 security Guards of the super market to Rob the Market and to complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}
		
		if(lvlNo == 9){
			mission1 = "Level 9 :\r\nDestroy 3 Police Vehicles  to complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f,mission1);
		}

		if(lvlNo == 10){
			mission1 = "Level 10 :\r\nKill 6 Police Officers and Destroy 2 Vehicles to Escape yourself and to complete this level.\r\nReward 200 Points.";
			StartMissionMessage(0.1f, mission1);
		}
	}

	
	/*
    . -----
    2.  Missions
    .------
    */

	public void StartMissionMessage(float showtime, string str){
		// Stops every coroutine on this component, including any earlier typing chain, before a
		// new one begins.
		StopAllCoroutines();
		isMissionTyping = false;
		StartCoroutine (MissionCoroutine(showtime, str));
	}
	/// <summary>
	/// Adds one character per pass and then starts a fresh copy of itself, until missionOne sets
	/// isMissionTyping. With t = 0.1, a 90-character briefing takes about 9 s.
	/// </summary>
	IEnumerator MissionCoroutine(float t, string str){
		if(!isMissionTyping){
			yield return new WaitForSeconds (t);
			GetComponent<AudioSource>().PlayOneShot(clip);
			missionOne(str);
			StartCoroutine (MissionCoroutine(t, str));
		}
	  }
	  public void missionOne(string st){
	  	if(letterIndex < st.Length){
	  		missionText.text = missionText.text + mission1[letterIndex];
	  		letterIndex++;
	  	}
	  	else{
	  		isMissionTyping = true;
	  	}
	  }


	 public void OnButtonOK () {
		GetComponent<AudioSource>().PlayOneShot(btnPress);
		Time.timeScale = 1;
		// Coroutines are stopped before OnFade, so the fade coroutine started next is not
		// cancelled along with the typing.
		StopAllCoroutines ();
		missionText.text = string.Empty;
		missionPanel.SetActive (false);
		missionText.gameObject.SetActive(false);
		OnFade ();
		loadingPanel.SetActive(true);
		Application.LoadLevel ("Game_Play");
	}

	void Update () {
		// Alpha rises by 0.075 per frame while isFade is set and falls by 0.05 per frame
		// otherwise, so the fade speed depends on the frame rate.
		if(isFade){
			if(fadePanel.transform.GetComponent<Image>().color.a<255){
				fadePanel.transform.GetComponent<Image>().color += new Color(0, 0, 0, 0.075f);
			}
		}
		else{
			if(fadePanel.transform.GetComponent<Image>().color.a > 0){
				fadePanel.transform.GetComponent<Image>().color -= new Color(0, 0, 0, 0.05f);
			}
		}
	}

	public void OnFade (){
		StartCoroutine (StartFade ());
	}

	/// <summary>
	/// Keeps the panel active for 0.55 s of fading in and 0.9 s of fading out, 1.45 s in all, then
	/// hides it.
	/// </summary>
	IEnumerator StartFade () {
		fadePanel.gameObject.SetActive(true);
		isFade = true;
		yield return new WaitForSeconds (0.55f);
		isFade = false;
		yield return new WaitForSeconds (0.9f);
		fadePanel.gameObject.SetActive (false);
	}
}
