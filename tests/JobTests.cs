/*
 * Checks the game scripts by building the example's scenes on fresh engine state and stepping Host
 * frames, then asserting on PlayerPrefs, render settings and the built objects at chosen moments.
 * The two helpers call Host.Reset before setting PlayerPrefs, since Reset clears them along with
 * objects, time and contacts; that shared static state is also why parallel runs are turned off.
 * Times are picked to fall either side of an event, so a pair of checks brackets when it happens.
 */
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/JOBS.md, through the example's scenes and the stand-in's frame loop.
/// </summary>
public class JobTests {
	static AnimSceneController Briefing (int level, int mode) {
		Host.Reset ();
		PlayerPrefs.SetInt ("LevelNo", level);
		PlayerPrefs.SetInt ("Mode", mode);
		return Example.Briefing ();
	}
	/// <summary>
	/// Only LevelNo is set, so Mode reads 0.
	/// </summary>
	static Example GamePlay (int level) {
		Host.Reset ();
		PlayerPrefs.SetInt ("LevelNo", level);
		return Example.GamePlay ();
	}

	[Theory]
	[InlineData (1, "NightSky", false, 0.3f)]
	[InlineData (0, "DaySky", true, 0.7f)]
	[InlineData (2, "DefaultSky", true, 0.5f)]
	public void LightingFollowsMode (int mode, string sky, bool lightOn, float ambientBlue) {
		AnimSceneController c = Briefing (1, mode);
		// A single Step is enough for the expected lighting, as it runs every Awake and Start.
		Host.Step (0.01f);
		Assert.Equal (sky, RenderSettings.skybox.name);
		Assert.Equal (lightOn, c.directionalLight.activeSelf);
		Assert.Equal (ambientBlue, RenderSettings.ambientLight.b);
	}

	[Theory]
	[InlineData (2, 0)]
	[InlineData (3, 1)]
	[InlineData (1, 7)]
	public void VehicleForLevel (int level, int vehicle) {
		Briefing (level, 0);
		// This is set after the scene is built but before its first frame: level 1 expects this 7
		// left alone, while levels 2 and 3 expect it replaced.
		PlayerPrefs.SetInt ("VehicleNo", 7);
		Host.Step (0.01f);
		Assert.Equal (vehicle, PlayerPrefs.GetInt ("VehicleNo"));
	}

	[Fact]
	public void BriefingTypesOneCharacterEveryTenthOfASecond () {
		AnimSceneController c = Briefing (2, 0);
		AudioSource audio = c.GetComponent<AudioSource> ();
		// 2.7 s is 270 frames, just before the panel is expected; each later 0.1 s adds one
		// character and one typing clip. The 86-character text needs 8.6 s, which fits inside the
		// final 10.
		Host.Run (2.7f);
		Assert.False (c.missionPanel.activeSelf);
		Host.Run (0.1f);
		Assert.True (c.missionPanel.activeSelf);
		Assert.Equal ("", c.missionText.text);
		Host.Run (0.1f);
		Assert.Equal ("P", c.missionText.text);
		Host.Run (0.1f);
		Assert.Equal ("Po", c.missionText.text);
		Assert.Equal (new[] { c.clip, c.clip }, audio.played);
		Host.Run (10);
		Assert.Equal ("Police officer! You have to chase and take down a criminal's car with your police car.", c.missionText.text);
		Assert.True (c.isMissionTyping);
	}

	[Fact]
	public void LevelOutsideOneToTenOpensAnEmptyBriefing () {
		AnimSceneController c = Briefing (11, 0);
		Host.Run (5);
		Assert.True (c.missionPanel.activeSelf);
		Assert.Equal ("", c.missionText.text);
	}

	[Fact]
	public void OkButtonClearsTheBriefingAndLoadsGamePlay () {
		AnimSceneController c = Briefing (1, 0);
		Host.Run (4);
		c.OnButtonOK ();
		// [^1] is the last clip given to the source.
		Assert.Equal (c.btnPress, c.GetComponent<AudioSource> ().played [^1]);
		Assert.Equal ("", c.missionText.text);
		Assert.False (c.missionPanel.activeSelf);
		Assert.True (c.fadePanel.activeSelf);
		Assert.True (c.loadingPanel.activeSelf);
		Assert.Equal ("Game_Play", Host.level);
	}

	[Fact]
	public void FadeHidesItsPanelAfterOnePointFourFiveSeconds () {
		AnimSceneController c = Briefing (1, 0);
		c.OnFade ();
		Host.Run (0.5f);
		Assert.True (c.isFade);
		Assert.InRange (c.fadePanel.GetComponent<UnityEngine.UI.Image> ().color.a, 1f, 1.1f);
		// At 1.4 s isFade has ended but the panel stays on; by 1.5 s it is expected off.
		Host.Run (0.9f);
		Assert.False (c.isFade);
		Assert.True (c.fadePanel.activeSelf);
		Host.Run (0.1f);
		Assert.False (c.fadePanel.activeSelf);
	}

	[Theory]
	[InlineData (1, true)]
	[InlineData (2, false)]
	public void EnemyCarTakesThreeRamsThenBurnsAndPaysOnce (int level, bool humanoid) {
		Example s = GamePlay (level);
		PlayerPrefs.SetInt ("TotalCash", 500);
		hoMove mover = s.car.GetComponent<hoMove> ();
		Rigidbody rb = s.car.GetComponent<Rigidbody> ();
		// The first Ram also runs the scene's first frames. Health falls by 34 a ram, from 100 to
		// 66, 32 and then -2, with the bar at 0.66 after the first; the second ram drops speed
		// from 20 to 16.
		s.Ram ();
		Assert.Equal (66, s.car.health);
		Assert.Equal (0.66f, s.car.healthBar.fillAmount);
		Assert.False (s.car.smoke.activeSelf);
		s.Ram ();
		Assert.Equal (32, s.car.health);
		Assert.True (s.car.smoke.activeSelf);
		Assert.Equal (16f, mover.speed);
		Assert.False (s.car.fire.activeSelf);
		s.Ram ();
		Assert.Equal (-2, s.car.health);
		Assert.True (s.car.fire.activeSelf);
		Assert.False (s.car.healthBar.gameObject.activeSelf);
		Assert.False (mover.enabled);
		Assert.False (rb.isKinematic);
		Assert.Equal (RigidbodyConstraints.FreezePositionZ, rb.constraints);
		// Nothing is paid at the third ram itself; 2.5 s later, 500 + 100 gives 600.
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelCash"));
		Host.Run (2.5f);
		Assert.True (rb.isKinematic);
		Assert.Equal (600, PlayerPrefs.GetInt ("TotalCash"));
		Assert.Equal (100, PlayerPrefs.GetInt ("LevelCash"));
		// A further ram and 3 s leave TotalCash at 600, so the car pays only once.
		s.Ram ();
		Host.Run (3);
		Assert.Equal (600, PlayerPrefs.GetInt ("TotalCash"));
		Assert.Equal (humanoid, s.car.EnemyInCarHumanide.activeSelf);
		Assert.Equal (!humanoid, s.ui.insPanel.activeSelf);
	}

	[Fact]
	public void OnlyThePlayerTruckDamagesTheCar () {
		Example s = GamePlay (1);
		s.truck.tag = "Untagged";
		s.Ram ();
		Assert.Equal (100, s.car.health);
		Assert.Equal (1f, s.car.healthBar.fillAmount);
	}

	[Fact]
	public void CriminalGetsIntoTheCarAndTheCarDrivesOff () {
		Example s = GamePlay (2);
		hoMove mover = s.car.GetComponent<hoMove> ();
		Host.Step (0.01f);
		Assert.Equal (s.criminal.transform, s.cam.target);
		Host.Run (2.7f);
		Assert.False (mover.enabled);
		// The mover is expected on between 2.71 and 2.81 s: the man starts 18 units from the seat,
		// and their colliders touch once they are 1.5 apart.
		Host.Run (0.1f);
		Assert.True (mover.enabled);
		Assert.False (s.criminal.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().enabled);
		Assert.Equal (s.criminal.target, s.cam.target);
		float x = s.car.transform.position.x;
		Host.Run (8.9f);
		Assert.True (s.car.transform.position.x > x);
		Assert.True (s.criminal.gameObject.activeSelf);
		Host.Run (0.1f);
		Assert.False (s.criminal.gameObject.activeSelf);
	}

	[Theory]
	[InlineData (8, "EnemyBikeTarget", true)]
	[InlineData (5, "EnemyTarget1", false)]
	public void OtherSeatsOnLevelsEightAndFive (int level, string seat, bool drivesOff) {
		Example s = GamePlay (level);
		// Renamed before the first frame, so boarding sees the new seat name.
		s.criminal.target.name = seat;
		Host.Run (3);
		Assert.False (s.criminal.transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().enabled);
		Assert.Equal (drivesOff, s.criminal.bikePlayer.activeSelf);
		Assert.Equal (drivesOff, s.car.GetComponent<hoMove> ().enabled);
	}

	[Fact]
	public void LevelObjectsSwitchOnAndLevelFourFollowsTheSecondTarget () {
		Example s = GamePlay (4);
		// Replaced before the first Step, so the camera is expected to take the car.
		s.levelObjs.LvlSecondTarget = s.car.transform;
		Host.Step (0.01f);
		Assert.All (s.levelObjs.lvlObjs, o => Assert.True (o.activeSelf));
		Assert.Equal (s.car.transform, s.cam.target);
	}
}
