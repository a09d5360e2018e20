/*
 * Projectile with the same lifetime and damage values as Shiriken. It destroys itself once tm
 * passes five seconds, or when its trigger touches a collider whose tag matches one of four
 * inspector-set tags. Hips, foot and spine hits subtract 40, 40 and 45 HP. Each of these also
 * points the struck enemy at the Player-tagged object and its child camera, with GoNavMesh set to
 * 1. A head hit subtracts 100 and shows player UI feedback instead.
 */
using UnityEngine;

public class Strela : MonoBehaviour {
	public string TagHips; 
	public string TagFoot; 
	public string TagSpine; 
	public string TagHead; 
	public float tm;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		tm += Time.deltaTime; 
		if (tm > 5 )
		{
			Destroy(gameObject); 
		}
	}
	/// <summary>
	/// The tag checks are separate ifs, and Destroy takes effect only after the current frame's
	/// update. So if two tag fields hold the same value, every matching branch applies its damage
	/// to the same enemy.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{


		if (other.gameObject.tag == TagHips) 
		{
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 40; 
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectPlayer = GameObject.FindGameObjectWithTag ("Player");
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectCamera = GameObject.FindGameObjectWithTag ("Player").GetComponentInChildren<Camera>().gameObject;
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.GoNavMesh = 1; 
			Destroy(gameObject);  
		}

		if (other.gameObject.tag == TagFoot) 
		{
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 40; 
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectPlayer = GameObject.FindGameObjectWithTag ("Player");
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectCamera = GameObject.FindGameObjectWithTag ("Player").GetComponentInChildren<Camera>().gameObject;
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.GoNavMesh = 1; 
			Destroy(gameObject);
		}

		if (other.gameObject.tag == TagSpine) 
		{
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 45; 
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectPlayer = GameObject.FindGameObjectWithTag ("Player");
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.ObjectCamera = GameObject.FindGameObjectWithTag ("Player").GetComponentInChildren<Camera>().gameObject;
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.GoNavMesh = 1; 
			Destroy(gameObject);
		}

		// Head hits do not retarget the enemy; only HP changes before the feedback animation.
		if (other.gameObject.tag == TagHead) 
		{
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100; 

			// Stels 0 plays clipHeadShot on TextHeadShot, Stels 1 plays the same clip on
			// TextStels, and any other value shows nothing.
			if (GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().Stels == 0) 
			{
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().TextHeadShot.gameObject.GetComponent<Animation>().clip = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().clipHeadShot; 
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().TextHeadShot.gameObject.GetComponent<Animation>().Play() ; 
			}
			if (GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().Stels == 1) 
			{
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().TextStels.gameObject.GetComponent<Animation>().clip = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().clipHeadShot;
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().TextStels.gameObject.GetComponent<Animation>().Play() ; 
			}				

					
					
					
			Destroy(gameObject);			



		}

	}
}
