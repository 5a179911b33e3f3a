/*
 * Sets up the intro scene before gameplay and then hands off to the "Game_Play" scene. Awake reads
 * the saved "Mode" preference to pick day or night lighting. Start reads "LevelNo", picks a saved
 * vehicle for some levels and schedules the mission panel. The mission text is typed one character
 * per tick by a coroutine that restarts itself until a shared flag is set. OnButtonOK stops
 * typing, starts the fade and loads gameplay, while Update moves the fade panel's alpha up or down
 * each frame, depending on isFade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimSceneController : MonoBehaviour {
	/// <summary>
	/// Holds the serialized RGBA parts of the ambient light for each mode; Awake builds a Color
	/// from them in r, g, b, a order.
	/// </summary>
	[System.Serializable]
	public class AmbientColors
	{
		[System.Serializable]
		public class ColorDay
		{
			public float r1;
			public float b1;
			public float g1;
			public float a1;
		}
		[System.Serializable]
		public class ColorNight
		{
			public float r2;
			public float b2;
			public float g2;
			public float a2;
		}
		public ColorDay colorDay;
		public ColorNight colorNight;
	}
	public AmbientColors ambientColors;
	public GameObject directionalLight;
	public Material daySky;
	public Material nightSky;
	public GameObject mainCamera;
	public GameObject missionPanel;
	public GameObject fadePanel;
	public GameObject loadingPanel;
	public Text missionText;
	public string mission1;
	public AudioClip clip;
	public AudioClip btnPress;
	/// <summary>
	/// Set by missionOne once every character has been shown; MissionCoroutine checks it to stop
	/// rescheduling itself.
	/// </summary>
	public bool isMissionTyping;
	private int lvlNo;

	public bool isFade = false;
	/// <summary>
	/// Position of the next character to append; nothing in this class resets it.
	/// </summary>
	private int charIndex=0;
	void Awake() {
		// Mode 1 means night and 0 means day; any other value leaves the scene's current light,
		// skybox and ambient colour unchanged.
		if(PlayerPrefs.GetInt("Mode") == 1)
		{	
			directionalLight.gameObject.SetActive(false);
			RenderSettings.skybox = nightSky;
			RenderSettings.ambientLight = new Color (ambientColors.colorNight.r2, ambientColors.colorNight.g2, ambientColors.colorNight.b2, ambientColors.colorNight.a2);
		}
		else if(PlayerPrefs.GetInt("Mode") == 0)
		{	directionalLight.gameObject.SetActive(true);
			RenderSettings.skybox = daySky;
			RenderSettings.ambientLight = new Color (ambientColors.colorDay.r1, ambientColors.colorDay.g1, ambientColors.colorDay.b1, ambientColors.colorDay.a1);
		}
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
	}
	// Use this for initialization
	void Start () {
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		// Resets the time scale so the WaitForSeconds delays below actually elapse.
		Time.timeScale = 1;
		StartCoroutine(CamSwitch());
		// Levels 2, 5, 7 and 10 save vehicle 0 and levels 3, 6 and 9 save vehicle 1; other levels
		// keep whatever "VehicleNo" was already saved.
		if ((lvlNo == 2) || (lvlNo == 5) || (lvlNo == 7) || (lvlNo == 10)) {
			PlayerPrefs.SetInt("VehicleNo", 0);
		} else if (lvlNo == 3 || lvlNo == 6 || lvlNo == 9) {
			PlayerPrefs.SetInt("VehicleNo", 1);
		}
	}
	IEnumerator CamSwitch() {
		yield return new  WaitForSeconds (0.75f);
		// The mission panel opens 0.75 s plus 2 s, so 2.75 s after Start.
		Invoke ("Starter", 2);
	}	
	public void Starter()
	{
		missionPanel.SetActive (true);
		missionText.gameObject.SetActive (true);
		// Each known level gets its own text, typed at 0.1 s per character; any other level number
		// opens an empty panel.
		if(lvlNo==1) {
			mission1 = "Police officer! You have to chase and take down a running criminal with your police bike.";
			StartMissionMessage (0.1f,mission1);
		}
		else if (lvlNo == 2) {
			mission1 = "Police officer! You have to chase and take down a criminal's car with your police car.";
			StartMissionMessage (0.1f, mission1);
		}
		else if (lvlNo == 3) {
			mission1 = "Police officer! You have to chase and take down a bandit's jeep with your police suv.";
			StartMissionMessage (0.1f, mission1);
		}
		else if (lvlNo == 4) {
			mission1 = "Police officer! You have to chase and take down 2 running robber's with your police bike.";
			StartMissionMessage (0.1f, mission1);
		} else if (lvlNo == 5) {
			mission1 = "Police officer! You have to chase and take down two criminal cars with your police car.";
			StartMissionMessage (0.1f, mission1);
		} else if (lvlNo == 6) {
			mission1 = "Police officer! You have to chase and take down three bandit trucks with your police suv.";
			StartMissionMessage (0.1f, mission1);
		} else if (lvlNo == 7) {
			mission1 = "Police officer! You have to chase and take down four criminal cars with your police car.";
			StartMissionMessage (0.1f, mission1);
		} else if (lvlNo == 8) {
			mission1 = "Police officer! You have to chase and take down four criminal bike's with your police bike.";
			StartMissionMessage (0.1f, mission1);
		} else if (lvlNo == 9) {
			mission1 = "Police officer! You have to chase and take down 3 assassin cars and 2 trucks with your police suv.";
			StartMissionMessage (0.1f, mission1);
		} else if (lvlNo == 10) {
			mission1 = "Police officer! You have to chase and take down 4 assassin cars and 2 bikes with your police car";
			StartMissionMessage (0.1f, mission1);
		}
	}

	public void StartMissionMessage(float showtime,string str)
	{
		// Stopping every coroutine ends any typing chain already running, and clearing the flag
		// lets the new chain run.
		StopAllCoroutines ();
		isMissionTyping = false;
		StartCoroutine(MissionCoroutine(showtime,str));

	}	

	IEnumerator MissionCoroutine(float t,string str)
	{
		// Each pass waits t seconds, plays the tick sound, appends one character, then starts a
		// fresh copy of itself. The pass after the last character finds the flag set and ends the
		// chain.
		if (isMissionTyping != true) {
			yield return new WaitForSeconds (t);
			GetComponent<AudioSource> ().PlayOneShot (clip);
			missionOne (str);

			StartCoroutine (MissionCoroutine (t, str));
		}
	}
		public void missionOne(string st)
		{
			
			if(charIndex < st.Length)
			{
			missionText.text = missionText.text + mission1[charIndex];
			charIndex++;
			
			}
		else{
			isMissionTyping = true;
		}
		}
	/// <summary>
	/// StopAllCoroutines runs before OnFade so that the fade coroutine started here is not stopped
	/// with the typing chain.
	/// </summary>
	public void OnButtonOK(){
		GetComponent<AudioSource> ().PlayOneShot (btnPress);
		Time.timeScale = 1;
		StopAllCoroutines ();
		missionText.text = string.Empty;
		missionPanel.SetActive (false);
		missionText.gameObject.SetActive (false);
		OnFade ();
		loadingPanel.SetActive (true);
		Application.LoadLevel ("Game_Play");

	}
	void Update () {
		// Alpha rises by 0.075 per frame while fading in, so from 0 it reaches at least 1 on the
		// 14th frame. It falls by 0.05 per frame otherwise.
		if (isFade) {
			if(fadePanel.transform.GetComponent<Image>().color.a < 1){
				fadePanel.transform.GetComponent<Image>().color += new Color (0, 0, 0, 0.075f);
			}
		} else {

			if(fadePanel.transform.GetComponent<Image>().color.a > 0){
				fadePanel.transform.GetComponent<Image>().color -= new Color (0, 0, 0, 0.05f);	
			}
		}
	}
	public void OnFade()
	{
		StartCoroutine (StartFade ());
	}

	/// <summary>
	/// The panel is shown, faded in for 0.55 s, faded out for 0.9 s, then hidden.
	/// </summary>
	IEnumerator StartFade ()
	{
		fadePanel.gameObject.SetActive (true);
		isFade = true;
		yield return new WaitForSeconds (0.55f);
		isFade = false;
		yield return new WaitForSeconds (0.9f);
		fadePanel.gameObject.SetActive (false);
	}

}
