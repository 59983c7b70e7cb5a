/*
 * Base for the test classes: its constructor wipes the saved prefs, the time scale and the log
 * before each test, and its helpers read that shared state and set up levels; tests run one at a
 * time because all of them share it.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts as the game does on a new device.
public abstract class Fresh {

	protected Fresh () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Debug.logged.Clear ();
	}

	protected static int Logged (string line) {
		return Debug.logged.FindAll (l => l == line).Count;
	}

	protected static bool On (string name) {
		return GameObject.Find (name) != null;
	}

	protected static int Cash {
		get { return PlayerPrefs.GetInt ("TotalCash"); }
	}

	protected static Collider Player {
		get { return GameObject.FindGameObjectWithTag ("Player").GetComponent<Collider> (); }
	}

	protected static GamePlayController Level (int no, int open = 1) {
		Scenes.Choose (no);
		PlayerPrefs.SetInt ("LevelOpen", open);
		var gpc = Scenes.GamePlay ();
		// Plays 0.2 s so the level's start-up work has run before the test looks.
		Engine.Play (0.2);
		return gpc;
	}
}
