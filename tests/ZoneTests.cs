/*
 * Checks the two trigger zones, completionPoint and completionPointNeo, by building them in a new
 * scene from made objects, sending trigger messages with tagged colliders and playing time. Spot
 * gives a fixed place, (3,0,4) turned 90 degrees, and AssertAt checks that an object was moved
 * exactly there. Timings are checked by playing to just short of a delay and then just past it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ZoneTests : Fresh {

	static GameObject Spot () {
		var spot = Scenes.Make ("Spot");
		spot.transform.position = new Vector3 (3, 0, 4);
		spot.transform.rotation = Quaternion.Euler (0, 90, 0);
		return spot;
	}

	static void AssertAt (GameObject spot, GameObject moved) {
		Assert.Equal (spot.transform.position, moved.transform.position);
		Assert.Equal (spot.transform.rotation, moved.transform.rotation);
	}

	[Fact]
	public void Completion_point_fires_its_events_for_its_tags_only () {
		Level (1);
		var finish = GameObject.Find ("Finish");
		int exits = 0;
		finish.GetComponent<completionPoint> ().Exitevents.Add (Scenes.Event (() => exits++));
		var rock = Scenes.Body ("Rock");
		// A Rock collider neither ends the level nor fires the exit event.
		finish.SendMessage ("OnTriggerEnter", rock);
		finish.SendMessage ("OnTriggerExit", rock);
		Assert.False (On ("Panel0"));
		Assert.Equal (0, exits);
		finish.SendMessage ("OnTriggerEnter", Player);
		Assert.True (On ("Panel0"));
		finish.SendMessage ("OnTriggerExit", Player);
		Assert.Equal (1, exits);
	}

	[Fact]
	public void Completion_point_switches_CCTV_places_the_civilian_and_resets_the_mover () {
		Engine.NewScene ();
		var z = Scenes.Make ("Zone").AddComponent<completionPoint> ();
		z.Object = Scenes.Make ("Mover");
		var mover = z.Object.AddComponent<hoMove> ();
		z.Civilian = Scenes.Make ("Civilian");
		z.Civilian.AddComponent<Animator> ().enabled = false;
		z.CCtvCam_1 = Scenes.Make ("Cam1");
		z.CCtvCam_2 = Scenes.Make ("Cam2", null, false);
		z.MainCam = Scenes.Make ("MainCam", null, false);
		Engine.Play (1);
		// At speed 5 for one second, the mover has gone past z = 4 from the origin.
		Assert.True (z.Object.transform.position.z > 4);

		z.WaitSomeTime ();
		// Cam1 stays on for just under 2 s, then Cam2 takes over.
		Engine.Play (1.96);
		Assert.True (On ("Cam1"));
		Engine.Play (0.06);
		Assert.False (On ("Cam1"));
		Assert.True (On ("Cam2"));

		var spot = Spot ();
		z.SetPosition (spot);
		AssertAt (spot, z.Civilian);

		mover.enabled = false;
		z.ResetObject ();
		// The mover is re-enabled between 2.96 and 3.02 s, back at the origin where hoMove.Start
		// found it, with the Animator on and only MainCam left on.
		Engine.Play (2.96);
		Assert.False (mover.enabled);
		Engine.Play (0.06);
		Assert.True (mover.enabled);
		Assert.Equal (new Vector3 (0, 0, 0), z.Object.transform.position);
		Assert.True (z.Civilian.GetComponent<Animator> ().enabled);
		Assert.False (On ("Cam1") || On ("Cam2"));
		Assert.True (On ("MainCam"));
	}

	[Fact]
	public void Neo_zone_runs_its_events_after_their_delays_and_tracks_range () {
		Engine.NewScene ();
		var z = Scenes.Make ("Neo").AddComponent<completionPointNeo> ();
		var fired = new List<int> ();
		z.Sudden_tags.Add ("Player");
		z.Delay_tags.Add ("Car");
		z.Exit_tags.Add ("Car");
		z.suddenEvents.Add (new completionPointNeo.SuddenClass { suddendelay = 1, SuddenEvent = Scenes.Event (() => fired.Add (1)) });
		z.suddenEvents.Add (new completionPointNeo.SuddenClass { suddendelay = 0.5f, SuddenEvent = Scenes.Event (() => fired.Add (2)) });
		z.DelayeEvents.Add (new completionPointNeo.DelayClass { delay = 0.3f, DelayEvent = Scenes.Event (() => fired.Add (3)) });
		z.Exitevents.Add (Scenes.Event (() => fired.Add (4)));
		z.offObjOnTriggerExit.Add (Scenes.Make ("Light"));
		Collider player = Scenes.Body ("Player"), car = Scenes.Body ("Car"), rock = Scenes.Body ("Rock");
		Engine.Play (0.1);
		// A Rock matches none of the tag lists, so nothing fires and the Light stays on.
		foreach (var message in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" })
			z.gameObject.SendMessage (message, rock);
		Assert.True (On ("Light"));

		// Sudden events run in list order, each delay counted from the one before: 1 s for the
		// first, then 0.5 s more, so the second fires near 1.5 s. inRange turns true only once
		// both have fired.
		z.gameObject.SendMessage ("OnTriggerEnter", player);
		Engine.Play (0.96);
		Assert.Empty (fired);
		Engine.Play (0.06);
		Assert.Equal (new[] { 1 }, fired);
		Engine.Play (0.46);
		Assert.False (z.inRange);
		Engine.Play (0.06);
		Assert.Equal (new[] { 1, 2 }, fired);
		Assert.True (z.inRange);
		// A Player exit clears inRange and turns the Light off, but it fires no exit event, since
		// only the Car tag is in Exit_tags.
		z.gameObject.SendMessage ("OnTriggerExit", player);
		Assert.False (z.inRange);
		Assert.False (On ("Light"));
		// A stay alone sets inRange again.
		z.gameObject.SendMessage ("OnTriggerStay", player);
		Assert.True (z.inRange);

		z.inRange = false;
		z.gameObject.SendMessage ("OnTriggerEnter", car);
		// The Car's delay event fires by 0.32 s and sets inRange; the Car's exit then runs the
		// exit event last.
		Engine.Play (0.32);
		Assert.True (z.inRange);
		z.gameObject.SendMessage ("OnTriggerExit", car);
		Assert.Equal (new[] { 1, 2, 3, 4 }, fired);
	}

	[Fact]
	public void Neo_zone_moves_its_objects_frees_the_balls_and_runs_button_events_in_order () {
		Engine.NewScene ();
		var z = Scenes.Make ("Neo").AddComponent<completionPointNeo> ();
		z.Object = Scenes.Make ("A");
		z.DelayObject = Scenes.Make ("B");
		z.ExitObject = Scenes.Make ("C");
		var spot = Spot ();
		// Each of the three move calls puts its own object on the spot.
		z.Position (spot);
		z.DelayObjPos (spot);
		z.ExitObjPos (spot);
		AssertAt (spot, z.Object);
		AssertAt (spot, z.DelayObject);
		AssertAt (spot, z.ExitObject);

		var balls = Scenes.Make ("Balls");
		for (int i = 0; i < 2; i++)
			Scenes.Make ("Ball", balls).AddComponent<Rigidbody> ().isKinematic = true;
		// OnFootBalls makes each child Rigidbody non-kinematic.
		z.OnFootBalls (balls);
		for (int i = 0; i < 2; i++)
			Assert.False (balls.transform.GetChild (i).GetComponent<Rigidbody> ().isKinematic);

		var fired = new List<int> ();
		z.ButtonPressEvents.Add (new completionPointNeo.ButtonPressClass { delay = 0.5f, ButtonEvent = Scenes.Event (() => fired.Add (1)) });
		z.ButtonPressEvents.Add (new completionPointNeo.ButtonPressClass { delay = 0.2f, ButtonEvent = Scenes.Event (() => fired.Add (2)) });
		// Button events also run one after another: event 1 at 0.5 s and event 2 at 0.5 + 0.2 =
		// 0.7 s, as the checks at 0.46, 0.52, 0.68 and 0.74 s show.
		z.OnButtonPress ();
		Engine.Play (0.46);
		Assert.Empty (fired);
		Engine.Play (0.06);
		Assert.Equal (new[] { 1 }, fired);
		Engine.Play (0.16);
		Assert.Equal (new[] { 1 }, fired);
		Engine.Play (0.06);
		Assert.Equal (new[] { 1, 2 }, fired);
	}
}
