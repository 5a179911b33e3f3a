/*
 * Turns on a level's objects and, for levels 1, 4 and 8, switches the main camera's SmoothFollow
 * target to LvlSecondTarget. Start activates every element of lvlObjs at once. The two coroutines
 * instead activate the first three or four elements in turn, so lvlObjs needs at least that many
 * entries when they run.
 */
using UnityEngine;
using System.Collections;

public class TurnOnLevelsObjs : MonoBehaviour {
	public GameObject[] lvlObjs;
	public GameObject CameraForEnemyLvl1;
	public GameObject mainCam;
	public Transform LvlSecondTarget;
	int lvlNo;
	private bool EnemyOne = true;

	// Use this for initialization
	void Start () {
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		for (int i=0; i<lvlObjs.Length; i++) {
			lvlObjs[i].gameObject.SetActive(true);
		}
		if (((lvlNo == 4) || (lvlNo == 1)) || (lvlNo == 8)) {
			GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>().SetTarget(LvlSecondTarget);
		} 

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator SwitchOnFourInTurn() {
		// Objects appear at 4, 10, 16 and 22 seconds after the coroutine starts.
		yield return new WaitForSeconds (4f);
		lvlObjs [0].gameObject.SetActive (true);
		yield return new WaitForSeconds (6f);
		lvlObjs [1].gameObject.SetActive (true);
		yield return new WaitForSeconds (6f);
		lvlObjs [2].gameObject.SetActive (true);
		yield return new WaitForSeconds (6f);
		lvlObjs [3].gameObject.SetActive (true);


	}
	IEnumerator SwitchOnThreeInTurn() {
		yield return new WaitForSeconds (4f);
		lvlObjs [0].gameObject.SetActive (true);
		yield return new WaitForSeconds (6f);
		lvlObjs [1].gameObject.SetActive (true);
		yield return new WaitForSeconds (6f);
		lvlObjs [2].gameObject.SetActive (true);


	}


}
