using System;
using UnityEngine;

// The start: does what Unity and the game's scenes would, from the menu's choice of level to the level's end.
public static class Program {

	public static void Main (string[] args) {
		int level = args.Length > 0 ? int.Parse (args [0]) : 1;
		Scenes.Choose (level);

		var mission = Scenes.Mission ();
		for (int i = 0; i < 300 && !mission.isMissionTyping; i++)
			Engine.Play (0.1);
		Console.WriteLine ("Briefing:\n" + mission.missionText.text);
		mission.OnButtonOK ();
		Engine.Play (0.1);
		Console.WriteLine ("Scene asked for: " + Engine.sceneAsked);

		var game = Scenes.GamePlay ();
		Engine.Play (1);
		var player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Collider> ();
		GameObject.Find ("Coin").SendMessage ("OnTriggerEnter", player);
		Engine.Play (1);
		GameObject.Find ("Finish").SendMessage ("OnTriggerEnter", player);
		Engine.Play (1);
		Console.WriteLine ("TotalCash: " + PlayerPrefs.GetInt ("TotalCash"));
		Console.WriteLine ("LevelOpen: " + PlayerPrefs.GetInt ("LevelOpen"));
		Console.WriteLine (game.pointsText.text);
	}
}
