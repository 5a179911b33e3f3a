using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the briefing and Game_Play scenes in code from the real classes,
/// as their scene files would, and runs their frames on the stand-in's loop.
/// Start: dotnet run --project example -- LEVEL MODE
/// </summary>
public class Example {
	public SmoothFollow cam;
	public GamePlayUIController ui;
	public TurnOnLevelsObjs levelObjs;
	public EnemyCarHealth car;
	public MoveTowards criminal;
	public GameObject truck;

	static void Main (string[] args) {
		// Reset clears PlayerPrefs too, so it must come before the two SetInt calls; int.Parse
		// throws on an argument that isn't a number.
		Host.Reset ();
		PlayerPrefs.SetInt ("LevelNo", int.Parse (args [0]));
		PlayerPrefs.SetInt ("Mode", int.Parse (args [1]));
		AnimSceneController briefing = Briefing ();
		// Each pass is ten 0.01 s frames, so the briefing gets at most 20 seconds to set
		// isMissionTyping before printing goes ahead anyway.
		for (int i = 0; i < 200 && !briefing.isMissionTyping; i++)
			Host.Run (0.1f);
		Console.WriteLine ("Sky: " + RenderSettings.skybox.name + ", light " + (briefing.directionalLight.activeSelf ? "on" : "off"));
		Console.WriteLine ("VehicleNo: " + PlayerPrefs.GetInt ("VehicleNo"));
		Console.WriteLine ("Briefing: " + briefing.missionText.text);
		briefing.OnButtonOK ();
		Console.WriteLine ("OK pressed, loading " + Host.level);
		// Host.level is set only by Application.LoadLevel, which also empties the object list, so
		// without Game_Play nothing is left to run.
		if (Host.level != "Game_Play")
			return;

		Example play = GamePlay ();
		Host.Run (0.1f);
		Console.WriteLine ("Camera follows " + play.cam.target.name);
		hoMove mover = play.car.GetComponent<hoMove> ();
		// Waits in 0.1 s slices until the car's hoMove is enabled, which the tests expect once the
		// criminal touches his seat.
		while (!mover.enabled)
			Host.Run (0.1f);
		Host.Run (1);
		Console.WriteLine ("Criminal in the car; camera follows " + play.cam.target.name + ", car at " + play.car.transform.position);
		for (int i = 1; i <= 3; i++) {
			play.Ram ();
			Console.WriteLine ("Ram " + i + ": health " + play.car.health + ", bar " + play.car.healthBar.fillAmount + ", smoke " + play.car.smoke.activeSelf
				+ ", fire " + play.car.fire.activeSelf + ", speed " + mover.speed + ", car at " + play.car.transform.position);
		}
		// TotalCash starts at 0 here, since Main never sets it; the tests expect the payout 2.5 s
		// after the car's third ram.
		Host.Run (6);
		Console.WriteLine ("Car at " + play.car.transform.position + ", TotalCash " + PlayerPrefs.GetInt ("TotalCash") + ", LevelCash " + PlayerPrefs.GetInt ("LevelCash"));
		Console.WriteLine (play.car.EnemyInCarHumanide.activeSelf ? "Humanoid shown" : "Hint: " + play.ui.insText.text);
	}

	// The briefing scene.
	public static AnimSceneController Briefing () {
		// A mode other than 0 or 1 keeps this sky and grey; LightingFollowsMode expects ambient
		// blue 0.7 (b1 below) for mode 0 and 0.3 (b2) for mode 1.
		RenderSettings.skybox = new Material ("DefaultSky");
		RenderSettings.ambientLight = new Color (0.5f, 0.5f, 0.5f, 1);
		GameObject o = new GameObject ("AnimSceneController");
		o.AddComponent<AudioSource> ();
		AnimSceneController c = o.AddComponent<AnimSceneController> ();
		c.ambientColors = new AnimSceneController.AmbientColors {
			colorDay = new AnimSceneController.AmbientColors.ColorDay { r1 = 0.8f, g1 = 0.8f, b1 = 0.7f, a1 = 1 },
			colorNight = new AnimSceneController.AmbientColors.ColorNight { r2 = 0.1f, g2 = 0.1f, b2 = 0.3f, a2 = 1 }
		};
		c.directionalLight = new GameObject ("Directional Light");
		c.daySky = new Material ("DaySky");
		c.nightSky = new Material ("NightSky");
		// Off objects are left out of Host.Active, so they get no frames, contacts or tag matches
		// until switched on.
		c.missionPanel = Off ("MissionPanel");
		c.missionText = Off ("MissionText").AddComponent<Text> ();
		c.fadePanel = Off ("FadePanel");
		c.fadePanel.AddComponent<Image> ();
		c.loadingPanel = Off ("LoadingPanel");
		c.clip = new AudioClip ("Typing");
		c.btnPress = new AudioClip ("ButtonPress");
		return c;
	}

	// Game_Play: camera, GameController, one enemy car with its seat, the running criminal and
	// the player's truck.
	public static Example GamePlay () {
		Example s = new Example ();
		s.cam = new GameObject ("Main Camera").AddComponent<SmoothFollow> ();
		s.cam.gameObject.tag = "MainCamera";
		GameObject controller = new GameObject ("GameController");
		controller.tag = "GameController";
		s.ui = controller.AddComponent<GamePlayUIController> ();
		s.ui.insPanel = Off ("InsPanel");
		s.ui.insText = s.ui.insPanel.AddComponent<Text> ();
		controller.AddComponent<SetAllForLevels> ();
		s.levelObjs = controller.AddComponent<TurnOnLevelsObjs> ();
		s.levelObjs.lvlObjs = new GameObject[] { Off ("Traffic"), Off ("Roadblocks"), Off ("Backup") };

		GameObject car = new GameObject ("EnemyCar");
		car.AddComponent<Collider> ().radius = 2;
		Rigidbody rb = car.AddComponent<Rigidbody> ();
		// Kinematic, so the host's Physics doesn't move it; once enabled, hoMove alone drives it
		// towards the waypoint far along +X.
		rb.isKinematic = true;
		rb.mass = 1000;
		hoMove mover = car.AddComponent<hoMove> ();
		mover.enabled = false;
		mover.speed = 20;
		mover.waypoints = new Transform[] { new GameObject ("Waypoint").transform };
		mover.waypoints [0].position = new Vector3 (1000, 0, 0);
		s.car = car.AddComponent<EnemyCarHealth> ();
		s.car.healthBar = new GameObject ("HealthBar").AddComponent<Image> ();
		s.car.fire = Off ("Fire");
		s.car.smoke = Off ("Smoke");
		s.car.EnemyInCarHumanide = Off ("EnemyInCarHumanide");
		// As the car's child the seat shares its Rigidbody, so the host skips that pair; on a
		// straight path from z 20 the man meets the seat at z 3.5 (1.5 apart), before reaching the
		// car's sphere at z 2.5.
		GameObject seat = new GameObject ("EnemyTarget");
		seat.AddComponent<Collider> ().radius = 1;
		seat.transform.parent = car.transform;
		seat.transform.position = new Vector3 (0, 0, 2);

		GameObject man = new GameObject ("RunningEnemy");
		man.tag = "RunningEnemy";
		man.transform.position = new Vector3 (0, 0, 20);
		man.AddComponent<Collider> ();
		s.criminal = man.AddComponent<MoveTowards> ();
		s.criminal.target = seat.transform;
		s.criminal.Speed = 6;
		s.criminal.bikePlayer = Off ("BikePlayer");
		GameObject body = new GameObject ("Body");
		body.AddComponent<SkinnedMeshRenderer> ();
		body.transform.parent = man.transform;
		s.levelObjs.LvlSecondTarget = man.transform;

		s.truck = new GameObject ("PlayerTruck");
		s.truck.tag = "PlayerTruck";
		s.truck.AddComponent<Collider> ().radius = 2;
		s.truck.transform.position = new Vector3 (0, 100, 0);
		return s;
	}

	// The player's truck is put against the car, then away.
	public void Ram () {
		// Centres 1 apart, within the radius sum of 4, start a contact on the first of the ten
		// frames.
		truck.transform.position = car.transform.position + Vector3.up;
		Host.Run (0.1f);
		// Ending the contact matters: the host sends OnCollisionEnter only when a pair starts
		// touching, so without this the next Ram would not count.
		truck.transform.position = car.transform.position + Vector3.up * 100;
		Host.Run (0.1f);
	}

	static GameObject Off (string name) {
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}
}
