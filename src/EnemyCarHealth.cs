/*
 * Tracks one enemy vehicle's health and turns it into a wreck once the health runs out. Collisions
 * with an object tagged "PlayerTruck" call Hit, which updates the health bar, adds smoke and slows
 * the vehicle when health is low. When health reaches zero, Hit stops the vehicle's path movement,
 * pushes it forward with physics and counts it in the shared SetAllForLevels.enemydown. A
 * coroutine then awards cash and, depending on the level and that count, shows the occupant or a
 * message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyCarHealth : MonoBehaviour
{
	public Image healthBar;
	public GameObject fire;
	public GameObject smoke;

	public GameObject EnemyInCarHumanide;


	public int health = 100;
	private int maxHealth = 100;

	public Rigidbody rb;

	public bool isDestroyed;
	private Transform mainCamera;
	private Transform gameController;

	private int lvlNo;

	void Start ()
	{
		health = maxHealth;
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		isDestroyed = false;
		rb = GetComponent<Rigidbody>();
		mainCamera = GameObject.FindWithTag ("MainCamera").transform;
		gameController = GameObject.FindWithTag ("GameController").transform;
	}


	void Update ()
	{


	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "PlayerTruck"){
			// Each hit takes 34 off the health: 100, then 66, then 32 (smoke and a slower speed),
			// then -2, which destroys the vehicle on the third hit.
			Hit( 34 );
		}
	}

	public void Hit(int damage){
		Debug.Log (transform.name + " tE" + SetAllForLevels.totalEnemy + " H" + health);
			health = health - damage;
			healthBar.fillAmount = (float)health / maxHealth;

			// The isDestroyed check keeps later hits from counting the same vehicle in enemydown
			// twice.
			if (health <= 0 && isDestroyed == false) {
				fire.SetActive (true);
			healthBar.gameObject.SetActive (false);
			transform.GetComponent<hoMove>().Pause();
			transform.GetComponent<hoMove>().enabled = false;
				rb.isKinematic = false;
				rb.detectCollisions = true;
				rb.constraints = RigidbodyConstraints.None;
				rb.constraints = RigidbodyConstraints.FreezePositionZ;
				isDestroyed = true;
				SetAllForLevels.enemydown++;
				rb.AddRelativeForce (Vector3.forward * 40000f);
			StartCoroutine(AfterDestroyed());
			} 
		// This also holds after destruction, since any health at or below 0 is also at most 34.
		if (health <= 34) {
			smoke.SetActive (true);
			transform.GetComponent<hoMove> ().ChangeSpeed (16f);
		}
	}
	IEnumerator AfterDestroyed() {
		yield return new WaitForSeconds (2.5f);
		rb.isKinematic = true;
		// Both cash totals get 100 each, 2.5 s after destruction.
		PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 100);
		PlayerPrefs.SetInt ("LevelCash", PlayerPrefs.GetInt ("LevelCash") + 100);
		yield return new WaitForSeconds (3f);
		// Certain levels show the occupant only once a set number of vehicles are down; every
		// other case shows the chase-on message.
		if (lvlNo == 1 && SetAllForLevels.enemydown == 1) {
			EnemyInCarHumanide.SetActive(true);
		} else if (lvlNo == 3 && SetAllForLevels.enemydown == 2) {
			EnemyInCarHumanide.SetActive(true);
		} else if (lvlNo == 5 && SetAllForLevels.enemydown == 2) {
			EnemyInCarHumanide.SetActive(true);
		} else if (lvlNo == 7 && SetAllForLevels.enemydown == 3) {
			EnemyInCarHumanide.SetActive(true);
		} else if (lvlNo == 9 && SetAllForLevels.enemydown == 3) {
			EnemyInCarHumanide.SetActive(true);
		} else {
			GameObject.FindWithTag("GameController").transform.GetComponent<GamePlayUIController>().ShowInsText("Criminal's vehicle down, Now go and chase the other ones! Backup will take care of this vehicle!");
		}
	}
}
