using UnityEngine;

/// <summary>
/// Placed on an enemy body-part collider so raycast hits on that part can reach the enemy's
/// EnemyController.
/// </summary>
public class PosredEnemyContrl : MonoBehaviour {

	public EnemyController _EnemyController;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {


	}
}
