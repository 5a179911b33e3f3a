/*
 * Moves this object toward target each frame while facing it. On hitting certain named colliders,
 * it hides its first child's skinned mesh, switches the main camera to follow the hit object, and
 * deactivates itself nine seconds later. Which names react depends on the stored LevelNo value.
 */
using UnityEngine;
using System.Collections;

public class MoveTowards : MonoBehaviour {
	public	Transform target;
	public	float	Speed;
	public	GameObject	EnemyPersonCam;
	public	GameObject	EnemyCarCam;
	public	GameObject	EnemyCar;
	public	GameObject	bikePlayer;
	void Awake()
	{
		// Only objects tagged RunningEnemy claim the main camera's follow target on wake.
		if(transform.tag=="RunningEnemy")
			{
				GameObject.FindWithTag ("MainCamera").transform.GetComponent<SmoothFollow>().SetTarget(this.gameObject.transform);
			}
	}
	void Start () {
		}
	void Update()
	{
		// MoveTowards caps each step at Speed times frame time, so the object never overshoots
		// target.
		transform.position = Vector3.MoveTowards(transform.position,target.position,Speed* Time.deltaTime);
		transform.LookAt(target);

	}
	void OnCollisionEnter(Collision col)
	{
		
		if(col.collider.name=="EnemyTarget")
		{
			transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().enabled=false;
			col.transform.GetComponentInParent<hoMove>().enabled=true;
			GameObject.FindWithTag ("MainCamera").transform.GetComponent<SmoothFollow>().SetTarget(col.transform);
			StartCoroutine(Wait());

		}
		// Level 5 only hides the mesh, with no camera or movement handover.
		if(PlayerPrefs.GetInt("LevelNo")==5 && col.collider.name=="EnemyTarget1")
		{
			transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().enabled=false;

		}
		if(PlayerPrefs.GetInt("LevelNo")==10 || PlayerPrefs.GetInt("LevelNo")==8)
		{
			// Levels 8 and 10 also react to EnemyBikeTarget, which additionally activates
			// bikePlayer.
			if(col.collider.name=="EnemyBikeTarget")
			{
				Debug.Log("Name:"+col.collider.name);
				transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().enabled=false;
				bikePlayer.SetActive(true);
				GameObject.FindWithTag ("MainCamera").transform.GetComponent<SmoothFollow>().SetTarget(col.transform);
				StartCoroutine(Wait());
				col.transform.GetComponentInParent<hoMove>().enabled=true;
			}
			else if(col.collider.name=="EnemyTarget"){
				transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().enabled=false;
				col.transform.GetComponentInParent<hoMove>().enabled=true;
				GameObject.FindWithTag ("MainCamera").transform.GetComponent<SmoothFollow>().SetTarget(col.transform);
				StartCoroutine(Wait());
			}
		}


	}
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (9);
		// Deactivating the object stops Update and any further collision handling.
		this.gameObject.SetActive(false);
	}




}
