/*
 * Builds each scene in memory, as Unity would load it. Every builder but Choose first calls
 * Engine.NewScene, which drops the last scene's objects. It then creates objects with Make, adds
 * script components, fills their fields by hand and returns the scene's main script. Choose only
 * writes PlayerPrefs, which NewScene leaves alone, so its values reach later scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The host's part: builds each scene's objects and wires them, as Unity's scenes would.
public static class Scenes {

	/// <summary>
	/// Parents the object before setting its state, because activeInHierarchy reads the parent. A
	/// new object starts active, so passing true changes nothing. Passing false only hides it, and
	/// since it has not woken yet, no OnDisable runs.
	/// </summary>
	public static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Gives an active holder count children named by index. For example, Group ("Panel", ui, 6,
	/// false) makes Panel0 to Panel5, and GetChild (1) is Panel1.
	/// </summary>
	static GameObject Group (string name, GameObject parent, int count, bool active) {
		var g = Make (name, parent);
		for (int i = 0; i < count; i++)
			Make (name + i, g, active);
		return g;
	}

	/// <summary>
	/// Names and tags the object alike, so both Find and FindGameObjectWithTag reach it.
	/// </summary>
	public static Collider Body (string tag) {
		var g = Make (tag);
		g.tag = tag;
		return g.AddComponent<Collider> ();
	}

	public static UnityEvent Event (System.Action call) {
		var e = new UnityEvent ();
		e.AddListener (call);
		return e;
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	// The menu's choice of level and vehicle
	public static void Choose (int level) {
		// Both level keys get the same number, so for level 3 LevelNo and LevelOpen both read 3.
		PlayerPrefs.SetInt ("LevelNo", level);
		PlayerPrefs.SetInt ("LevelOpen", level);
		PlayerPrefs.SetString ("PlayerVehicle", "Car");
	}

	// The mission briefing scene
	public static AnimSceneController Mission () {
		Engine.NewScene ();
		var g = Make ("AnimScene");
		g.AddComponent<AudioSource> ();
		var a = g.AddComponent<AnimSceneController> ();
		a.mainCamera = Make ("Main Camera");
		a.missionPanel = Make ("MissionPanel", null, false);
		a.missionText = Make ("MissionText", a.missionPanel, false).AddComponent<Text> ();
		a.fadePanel = Make ("FadePanel", null, false);
		a.fadePanel.AddComponent<Image> ();
		a.loadingPanel = Make ("LoadingPanel", null, false);
		a.clip = Clip ("click");
		a.btnPress = Clip ("button");
		return a;
	}

	// The Game_Play scene, build index 2
	public static GamePlayController GamePlay () {
		Engine.NewScene ();
		// Set by hand, since loading a scene never updates this field. It must be 2 before the
		// frame in which scripts first wake.
		Application.loadedLevel = 2;
		var ui = Make ("Canvas");
		var player = Body ("Player").gameObject;
		Make ("camref", player).transform.localPosition = new Vector3 (0, 1, 0);
		var cam = Make ("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<SmoothFollow> ();
		Make ("Ads").AddComponent<adsController> ();

		var g = Make ("GameManager");
		g.AddComponent<AudioSource> ();
		var gpc = g.AddComponent<GamePlayController> ();
		var ctl = g.AddComponent<GamePlayUIController> ();
		gpc.gpuiScript = ctl;
		ctl.gpc = gpc;
		// Both controllers share one holder of six hidden panels; panel 0 carries the points text
		// and panel 1 the fail text.
		gpc.allPanels = ctl.allPanels = Group ("Panel", ui, 6, false);
		gpc.failText = Make ("FailText", gpc.allPanels.transform.GetChild (1).gameObject).AddComponent<Text> ();
		gpc.pointsText = Make ("PointsText", gpc.allPanels.transform.GetChild (0).gameObject).AddComponent<Text> ();
		ctl.cashText = Make ("CashText", ui).AddComponent<Text> ();
		ctl.gameControls = Make ("GameControls", ui, false);
		ctl.PlayerControls = Make ("PlayerControls", ui, false);
		ctl.lvlsImages = Group ("LevelImage", ui, 10, false);
		// Start i sits at (100 i, 0, 10 i), turned 36 i degrees about y; Start3, say, is at (300,
		// 0, 30), turned 108 degrees.
		gpc.levelObjects = Group ("Level", null, 10, true);
		gpc.positions = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			gpc.positions [i] = Make ("Start" + i);
			gpc.positions [i].transform.position = new Vector3 (100 * i, 0, 10 * i);
			gpc.positions [i].transform.rotation = Quaternion.Euler (0, 36 * i, 0);
		}
		// Both vehicles are hidden children of the player, in the order Car, then Bike.
		gpc.Vehicles = new List<GameObject> { Make ("Car", player, false), Make ("Bike", player, false) };
		gpc.failSound = Clip ("fail");
		gpc.winSound = Clip ("win");
		ctl.btnPress = Clip ("button");

		var coin = Make ("Coin").AddComponent<CoinCollector> ();
		coin.Text = Make ("CoinText", ui, false);
		coin.Text.AddComponent<Deactivator> ();
		var finish = Make ("Finish").AddComponent<completionPoint> ();
		finish.tags.Add ("Player");
		finish.Enterevents.Add (Event (gpc.LevWin));
		return gpc;
	}

	// The store of the menu scene, shown
	public static InAppHandler Store () {
		Engine.NewScene ();
		// The menu stays inactive while it is wired, so InAppHandler's Awake and OnEnable run only
		// at SetActive (true) below, once every field is set.
		var menu = Make ("Menu", null, false);
		var h = menu.AddComponent<InAppHandler> ();
		h.Otherpanel = Make ("Otherpanel", menu);
		h.PurchaseType = Make ("PurchaseType", menu, false);
		h.CoinPanel = Make ("CoinPanel", menu, false);
		h.CostumePanel = Make ("CostumePanel", menu, false);
		h.NotEnoughCash = Make ("NotEnoughCash", menu, false);
		h.bnanabuybtn = Make ("BananaVehicleBuy", menu);
		h.bnanaselectbtn = Make ("BananaVehicleSelect", menu, false);
		foreach (var c in new[] { "MizzileCostume", "TrashCostume", "BananaCostume" }) {
			h.Costumes.Add (c);
			h.SelectButtons.Add (Make (c + "Select", h.CostumePanel));
			h.BuyButtons.Add (Make (c + "Buy", h.CostumePanel));
		}
		menu.SetActive (true);
		return h;
	}
}
