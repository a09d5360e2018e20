/*
 * Spawns one enemy every four seconds at one of three spawn points chosen at random. Each new
 * EnemyController gets the Player object, the camera found among Player's children, and GoNavMesh
 * set to 1.
 */
using UnityEngine;

public class Spawns : MonoBehaviour {

	public float tm ; 

	public GameObject EnemyPrefab; 
	public GameObject Player; 

	public GameObject objectSpawn1;
	public GameObject objectSpawn2;
	public GameObject objectSpawn3;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		tm += Time.deltaTime; 

		if (tm >= 4) 
		{
			// Random.Range with ints excludes the upper bound, so random is 0, 1 or 2, and exactly
			// one branch below runs.
			int random = Random.Range (0, 3); 
			if (random == 0) { 
				GameObject Enemy = Instantiate (EnemyPrefab,
					                 objectSpawn1.transform.position,
					                 Quaternion.identity
				                 ); 
				Enemy.GetComponent<EnemyController> ().ObjectPlayer = Player; 
				Enemy.GetComponent<EnemyController> ().ObjectCamera = Player.GetComponentInChildren<Camera>().gameObject; 
				Enemy.GetComponent<EnemyController> ().GoNavMesh = 1; 
			}
			if (random == 1) { 
				GameObject Enemy = Instantiate (EnemyPrefab,
					objectSpawn2.transform.position,
					Quaternion.identity
				); 
				Enemy.GetComponent<EnemyController> ().ObjectPlayer = Player; 
				Enemy.GetComponent<EnemyController> ().ObjectCamera = Player.GetComponentInChildren<Camera>().gameObject; 
				Enemy.GetComponent<EnemyController> ().GoNavMesh = 1; 
			}
			if (random == 2) { 
				GameObject Enemy = Instantiate (EnemyPrefab,
					objectSpawn3.transform.position,
					Quaternion.identity
				); 
				Enemy.GetComponent<EnemyController> ().ObjectPlayer = Player; 
				Enemy.GetComponent<EnemyController> ().ObjectCamera = Player.GetComponentInChildren<Camera>().gameObject; 
				Enemy.GetComponent<EnemyController> ().GoNavMesh = 1; 
			}
			
				// Resetting to 0 drops any overshoot: with tm at 4.03, the next spawn still waits
				// a full 4 seconds, so intervals run slightly past 4.
				tm = 0; 
		}


	}
}
