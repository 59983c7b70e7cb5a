/*
 * Drives the GamePlay scene through the engine and checks what each outcome leaves behind: which
 * objects are on, which sounds and ads were logged, the time scale, the saved prefs and the scene
 * asked for. Most tests build a level with Level, then act by calling a controller or UI method or
 * by sending a trigger message. They then play some seconds so timed work runs. The shared Ended
 * check covers win, fail, crash and pause alike.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : Fresh {

	// The end of a level: its sound, its panel, controls hidden, an interstitial, time stopped
	static void Ended (string sound, int panel) {
		// Each count must be exactly one, so a second sound or interstitial from the same ending
		// fails the test.
		Assert.Equal (1, Logged ("GameManager plays " + sound));
		Assert.True (On ("Panel" + panel));
		Assert.False (On ("GameControls") || On ("PlayerControls"));
		Assert.Equal (1, Logged ("Ad: interstitial"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void Level_setup_switches_on_the_vehicle_and_the_level_and_places_the_player () {
		// Level 2 maps to index 1: the Level1 object and positions[1], with the other levels off.
		var gpc = Level (2);
		Assert.True (On ("Car"));
		Assert.False (On ("Bike"));
		for (int i = 0; i < 10; i++)
			Assert.Equal (i == 1, On ("Level" + i));
		Assert.Equal (gpc.positions [1].transform.position, gpc.Player.transform.position);
		Assert.Equal (gpc.positions [1].transform.rotation, gpc.Player.transform.rotation);
		var cam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow> ();
		Assert.Same (GameObject.Find ("camref").transform, cam.target);
	}

	[Fact]
	public void LevelNo_0_becomes_1_and_the_level_reloads () {
		// Level 0 is stored back as 1 and scene "2" is asked for, and no Player is spawned.
		Level (0);
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelNo"));
		Assert.Equal ("2", Engine.sceneAsked);
		Assert.Null (GameObject.Find ("Player"));
	}

	[Theory]
	[InlineData (3, 3, 4)]
	[InlineData (2, 3, 3)]
	public void Win_rewards_6000_and_unlocks_a_level_only_from_the_highest_open (int no, int open, int opened) {
		// Case (3,3,4): winning the highest open level raises LevelOpen to 4; case (2,3,3): an
		// earlier level leaves it at 3. Either way 100 plus 6000 gives 6100.
		var gpc = Level (no, open);
		PlayerPrefs.SetInt ("TotalCash", 100);
		GameObject.Find ("Finish").SendMessage ("OnTriggerEnter", Player);
		Ended ("win", 0);
		Assert.Equal (6100, Cash);
		Assert.Equal ("Cash Reward: $6000", gpc.pointsText.text);
		Assert.Equal (opened, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void Fail_shows_its_message_on_panel_1 () {
		var gpc = Level (1);
		gpc.Failed ("Busted");
		Ended ("fail", 1);
		Assert.Equal ("Busted", gpc.failText.text);
	}

	[Fact]
	public void Crash_shows_panel_5 () {
		Level (1).Crashed ();
		Ended ("fail", 5);
	}

	[Fact]
	public void Camera_button_turns_through_four_views_and_the_camera_moves_to_each () {
		var gpc = Level (1);
		var cam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow> ();
		// Each tuple is distance, height, yRotation and the place the camera settles. View one
		// turns the offset (0,5,-12) by 90 degrees to (-12,5,0), so the places imply an unturned
		// target one unit up. The fifth entry checks that the fourth press wraps back to the first
		// view.
		var views = new[] {
			(12f, 5f, 90f, new Vector3 (-12, 6, 0)), (18f, 2f, 180f, new Vector3 (0, 3, 18)),
			(15f, 2f, -90f, new Vector3 (15, 3, 0)), (15.9f, 8.02f, 0f, new Vector3 (0, 9.02f, -15.9f)),
			(12f, 5f, 90f, new Vector3 (-12, 6, 0))
		};
		foreach (var (distance, height, yRotation, place) in views) {
			gpc.OnCamera ();
			Assert.Equal ((distance, height, yRotation), (cam.distance, cam.height, cam.yRotation));
			// Five seconds of damped Lerp at 3 per second brings the camera within 0.01 of the
			// place.
			Engine.Play (5);
			Assert.True ((cam.transform.position - place).magnitude < 0.01f);
		}
	}

	[Fact]
	public void HUD_shows_the_controls_the_cash_and_the_level_image () {
		Scenes.Choose (4);
		var ui = Scenes.GamePlay ().gpuiScript;
		// The controls are still off at 0.04 s and on by 0.14 s; level 4 shows LevelImage3.
		Engine.Play (0.04);
		Assert.False (On ("GameControls"));
		Engine.Play (0.1);
		Assert.True (On ("GameControls") && On ("PlayerControls"));
		Assert.Equal (1, Logged ("Ad: banner hidden"));
		Assert.True (On ("LevelImage3"));
		PlayerPrefs.SetInt ("TotalCash", 99);
		// The cash text follows TotalCash within 0.02 s of it changing.
		Engine.Play (0.02);
		Assert.Equal ("99", ui.cashText.text);
	}

	[Fact]
	public void Pause_stops_the_game_and_resume_brings_it_back () {
		var ui = Level (1).gpuiScript;
		ui.OnButtonPause ();
		Ended ("button", 3);
		Assert.Equal (1, Logged ("Ad: banner shown"));
		ui.OnButtonResumeLevel ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (On ("Panel3"));
		// Two hides: one from the level start, one from the resume.
		Assert.Equal (2, Logged ("Ad: banner hidden"));
		Engine.Play (0.2);
		Assert.True (On ("GameControls") && On ("PlayerControls"));
	}

	[Fact]
	public void Restart_reloads_the_level_with_an_interstitial () {
		Level (1).gpuiScript.OnButtonRestartLevel ();
		Assert.Equal ("2", Engine.sceneAsked);
		Assert.Equal (1, Logged ("Ad: interstitial"));
	}

	[Fact]
	public void Next_level_goes_on_to_GamePlay_but_after_level_5_to_scene_1 () {
		var gpc = Level (3);
		gpc.LevWin ();
		gpc.gpuiScript.OnButtonNextLevel ();
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelNo"));
		Assert.Equal ("GamePlay", Engine.sceneAsked);
		Assert.False (On ("Panel0"));
		Assert.Equal (1, Time.timeScale);

		Level (5).gpuiScript.OnButtonNextLevel ();
		// After level 5, scene "1" is asked for and LevelNo stays 5.
		Assert.Equal ("1", Engine.sceneAsked);
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelNo"));
	}

	[Fact]
	public void Main_menu_and_refresh_ask_for_their_scenes () {
		var ui = Level (1).gpuiScript;
		Time.timeScale = 0;
		ui.OnButtonMainMenu ();
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Main_Menu", Engine.sceneAsked);
		ui.BtnRefresh ();
		Assert.Equal ("2", Engine.sceneAsked);
	}

	[Fact]
	public void Coin_pays_20_to_the_player_only () {
		Level (1);
		var coin = GameObject.Find ("Coin");
		// A non-player collider neither pays nor hides the coin.
		coin.SendMessage ("OnTriggerEnter", Scenes.Body ("Rock"));
		Assert.Equal (0, Cash);
		Assert.True (On ("Coin"));
		Assert.False (On ("CoinText"));
		coin.SendMessage ("OnTriggerEnter", Player);
		Assert.Equal (20, Cash);
		Assert.False (On ("Coin"));
		Assert.True (On ("CoinText"));
	}

	[Fact]
	public void Popup_hides_itself_2_s_after_each_showing () {
		Level (1);
		var popup = GameObject.Find ("Coin").GetComponent<CoinCollector> ().Text;
		for (int i = 0; i < 2; i++) {
			popup.SetActive (true);
			// The popup is still on at 1.96 s and off by 2.02 s, on both showings.
			Engine.Play (1.96);
			Assert.True (popup.activeSelf);
			Engine.Play (0.06);
			Assert.False (popup.activeSelf);
		}
	}
}
