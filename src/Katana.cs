/*
 * Takes 100 HP from an enemy when this object's trigger touches a collider whose tag matches one
 * of four configured body-part tags. The enemy is reached through the PosredEnemyContrl component
 * on the hit object. A head hit also plays the player's headshot clip on one of two text objects,
 * picked by the player's Stels value. When kat is 0, the object destroys itself after any matching
 * hit.
 */
using UnityEngine;

public class Katana : MonoBehaviour {

	public string TagHips;
	public string TagFoot;
	public string TagSpine;
	public string TagHead;
	public Animation _AnimationCat;
	public int kat;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The four tag checks are separate ifs, so if two configured tags are equal, one contact deals
	/// damage once per matching check. Destroy takes effect at the end of the frame, so later
	/// checks in the same call still run.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
		if(other.gameObject.tag == TagHips){
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
			if(kat == 0){
				Destroy(gameObject);
			}
		}
		if(other.gameObject.tag == TagFoot){
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
			if(kat == 0){
				Destroy(gameObject);
			}
		}
		if(other.gameObject.tag == TagSpine){
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
			if(kat == 0){
				Destroy(gameObject);
			}
		}
		if(other.gameObject.tag == TagHead){
			other.gameObject.GetComponent<PosredEnemyContrl>()._EnemyController.HP -= 100;
			
			// Stels values other than 0 or 1 still deal head damage but play no animation. Both
			// branches play clipHeadShot and differ only in which text object plays it.
			if(GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().Stels == 0){
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().TextHeadShot.gameObject.GetComponent<Animation>().clip  = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().clipHeadShot;
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().TextHeadShot.gameObject.GetComponent<Animation>().Play();
			}
			if(GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().Stels == 1){
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().TextStels.gameObject.GetComponent<Animation>().clip  = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().clipHeadShot;
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().TextStels.gameObject.GetComponent<Animation>().Play();
			}
			if(kat == 0){
				Destroy(gameObject);
			}
		}
	}
}
