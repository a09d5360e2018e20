/*
 * Projectile that removes itself after about five seconds or when its trigger touches a tagged
 * enemy body part. On contact it compares the collider's tag with four inspector-set tags, reaches
 * the enemy's EnemyController through the PosredEnemyContrl on that collider, subtracts damage
 * from HP and destroys itself. A hips hit also points the enemy at the Player-tagged object and
 * its child camera and sets GoNavMesh to 1, while a head hit plays feedback on the player's UI.
 */
using UnityEngine;
public class Shiriken : MonoBehaviour {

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
		// tm counts seconds alive; it is public, so a preset inspector value shortens the
		// lifetime, and the strict check removes the object only once tm exceeds 5.
		tm += Time.deltaTime; 
		if (tm > 5 )
		{
			Destroy(gameObject); 
		}
	}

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
			Destroy(gameObject);
		}

		if (other.gameObject.tag == TagSpine) 
		{
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 45; 
			Destroy(gameObject);
		}

		if (other.gameObject.tag == TagHead) 
		{
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100; 
			// Stels 0 plays clipHeadShot on TextHeadShot, Stels 1 plays it on TextStels, and any
			// other value shows nothing.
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
