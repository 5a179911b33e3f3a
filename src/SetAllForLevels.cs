using UnityEngine;
using System.Collections;

/// <summary>
/// The level's enemy counts, on the GameController object. EnemyCarHealth counts vehicles down.
/// </summary>
public class SetAllForLevels : MonoBehaviour {
	public static int totalEnemy;
	public static int enemydown;

	void Start () {
		enemydown = 0;
		totalEnemy = FindObjectsOfType<EnemyCarHealth> ().Length;
	}
}
