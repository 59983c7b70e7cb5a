/*
 * Plays the Mission scene with LevelNo set and checks the typed briefing, its log lines and
 * clicks, and what OK and the fade do over time.
 */
using UnityEngine;
using Xunit;

public class MissionTests : Fresh {

	[Fact]
	public void Briefing_types_the_mission_a_letter_each_tenth_of_a_second_with_a_click () {
		PlayerPrefs.SetInt ("LevelNo", 3);
		var a = Scenes.Mission ();
		Engine.Play (1);
		// After 1 s the log holds "Day1 :3", Mode is 0 and the panel is still off; it turns on by
		// 1.1 s.
		Assert.Contains ("Day1 :3", Debug.logged);
		Assert.Equal (0, PlayerPrefs.GetInt ("Mode"));
		Assert.False (a.missionPanel.activeSelf);
		Engine.Play (0.1);
		Assert.True (a.missionPanel.activeSelf && a.missionText.gameObject.activeSelf);
		Engine.Play (0.5);
		Assert.Equal ("Level", a.missionText.text);
		// Half a second types five letters, "Level", with one click each.
		Assert.Equal (5, Logged ("AnimScene plays click"));
		Engine.Play (10);
		Assert.StartsWith ("Level 3 :\r\nKill a  Monster  and 3 Robots", a.missionText.text);
		Assert.Equal (a.mission1, a.missionText.text);
	}

	[Fact]
	public void Briefing_for_a_level_outside_1_to_10_types_nothing () {
		PlayerPrefs.SetInt ("LevelNo", 11);
		var a = Scenes.Mission ();
		Engine.Play (3);
		// LevelNo 11 logs "Day2 :11" and types no letter in 3 s.
		Assert.Contains ("Day2 :11", Debug.logged);
		Assert.Equal ("", a.missionText.text);
		Assert.Equal (0, Logged ("AnimScene plays click"));
	}

	[Fact]
	public void OK_clears_the_briefing_fades_and_asks_for_Game_Play () {
		PlayerPrefs.SetInt ("LevelNo", 1);
		var a = Scenes.Mission ();
		Engine.Play (1.5);
		a.OnButtonOK ();
		Assert.Equal (1, Logged ("AnimScene plays button"));
		Assert.Equal ("", a.missionText.text);
		Assert.False (a.missionPanel.activeSelf || a.missionText.gameObject.activeSelf);
		Assert.True (a.fadePanel.activeSelf && a.isFade && a.loadingPanel.activeSelf);
		Assert.Equal ("Game_Play", Engine.sceneAsked);

		a = Scenes.Mission ();
		Engine.Play (1.5);
		a.OnFade ();
		Engine.Play (0.5);
		// Half a second into the fade the alpha is above 1; the panel turns off between 1.4 and
		// 1.5 s, with alpha at or below 0.
		Assert.True (a.fadePanel.GetComponent<UnityEngine.UI.Image> ().color.a > 1);
		Engine.Play (0.9);
		Assert.True (a.fadePanel.activeSelf);
		Engine.Play (0.1);
		Assert.False (a.fadePanel.activeSelf);
		Assert.True (a.fadePanel.GetComponent<UnityEngine.UI.Image> ().color.a <= 0);
	}
}
