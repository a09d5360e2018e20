/*
 * Drives an enemy that starts chasing a player once that player is inside its trigger and is
 * either seen by a forward raycast from RayEnemy or has Stels equal to 0. Update moves the
 * NavMeshAgent toward the player until it is within DistanceStop. It then turns to face the player
 * and fires every TimeFire seconds. Update sets Walk and Fire, and FixedUpdate passes them to the
 * Animator. When HP drops to zero, the body switches to physics and the kill counter goes up.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour {

	public Animator _AnimatorEnemy;
	public Rigidbody[] RigidbodyParts;
	public GameObject TolkNap;
	public GameObject ObjectTolk;
	public GameObject ObjectPlayer;
	public GameObject ObjectCamera;
	public GameObject RayEnemy;
	public float SpeedForce;
	public int GoNavMesh;
	public int Walk;
	public int Fire;
	public string TagPlayer;
	public UnityEngine.AI.NavMeshAgent _NavMeshAgent;
	public float DistanceStop;
	public UnityEngine.RaycastHit hit;
	public float TimeFire;
	public float tm;
	public AudioSource AudioSourcePistol;
	public AudioClip clipShootPistol;
	public float DistMin;
	public float DistMax;
	public int HP=100;
	public GameObject textKils;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;

		// Each enemy gets its own stop range in [DistMin, DistMax], and DistanceStop keeps a copy
		// for the distance test in Update.
		_NavMeshAgent.stoppingDistance = Random.Range(DistMin, DistMax);

		for (int i = 0; i < RigidbodyParts.Length; i++) {
			// Gravity stays off on the ragdoll parts while alive; the death branch turns it back
			// on.
			RigidbodyParts [i].useGravity = false;
		}

		DistanceStop = _NavMeshAgent.stoppingDistance;

	}
	
	// Update is called once per frame
	void Update () {
		if (HP > 0) {
			if (GoNavMesh == 1) {
				_NavMeshAgent.SetDestination (ObjectPlayer.transform.position);
				
				if (Vector3.Distance (ObjectPlayer.transform.position, transform.position) >= DistanceStop) {
					
					Walk = 1;
					Fire = 0;
					// Resetting tm here means the fire delay starts over each time the player gets
					// out of range.
					tm = 0;
				} else {
					
					transform.rotation = Quaternion.LookRotation(ObjectPlayer.transform.position - transform.position);
					
					// zero out the x and z rotations so the object is only rotating about the y (up) axis
					transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);

					Walk = 0;
					Fire = 1;

					Vector3 forward = RayEnemy.transform.TransformDirection(Vector3.forward) * 10;

					Debug.DrawRay(RayEnemy.transform.position, forward,Color.green);
					
				// This ray has no length limit; when it hits something not tagged TagPlayer, the
				// enemy closes in by lowering the stop distance one unit per frame down to 3.
				if (Physics.Raycast(RayEnemy.transform.position, RayEnemy.transform.forward,out hit))
						{
							if( hit.collider) {
							print(hit.transform.gameObject.name);
							if(hit.transform.gameObject.tag != TagPlayer) {
								if(_NavMeshAgent.stoppingDistance > 3) {
									_NavMeshAgent.stoppingDistance--;
									DistanceStop = _NavMeshAgent.stoppingDistance;
								} else {
								// The int overload excludes its maximum, so the new distance is 3,
								// 4 or 5.
								_NavMeshAgent.stoppingDistance = Random.Range(3,6);
								DistanceStop = _NavMeshAgent.stoppingDistance;
								}
							}
							}
						}

					tm += Time.deltaTime;
					if(tm >= TimeFire) {
						AudioSourcePistol.clip = clipShootPistol;
						AudioSourcePistol.Play();
						// sh is 0, 1 or 2, so a shot costs the player 5 HP one time in three.
						int sh = Random.Range(0,3);
						if(sh == 2) {
							ObjectPlayer.GetComponent<PlayerController>().HP -= 5;
						}
						tm = 0;
						ObjectPlayer.GetComponent<SphereCollider>().enabled = true;
					}

				}
				// Aiming the ray at the player's camera makes these raycasts test line of sight to
				// the player's view.
				RayEnemy.transform.rotation = Quaternion.LookRotation(ObjectCamera.transform.position-RayEnemy.transform.position);

				}
		}

		if (HP <= 0) {
		// Disabling the animator marks death as handled, so this block and the kill count run only
		// once.
		if(_AnimatorEnemy.enabled == true) {
				_AnimatorEnemy.enabled = false;
				for (int i = 0; i < RigidbodyParts.Length; i++) {
					RigidbodyParts [i].useGravity = true;
				}
				if(ObjectTolk != null) {
				// Pushes ObjectTolk opposite TolkNap's forward direction with strength SpeedForce.
				ObjectTolk.GetComponent<Rigidbody>().AddForce(TolkNap.transform.forward *(-SpeedForce));
				}
				_NavMeshAgent.enabled = false;
				textKils.GetComponent<Kills>()._Kills += 1;
		}
		}
		
	}
	
	void FixedUpdate () {
		_AnimatorEnemy.SetInteger ("Walk", Walk);
		_AnimatorEnemy.SetInteger ("Fire", Fire);
	}

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == TagPlayer) {
			// This ray only reaches 20 units.
			if(Physics.Raycast(RayEnemy.transform.position, RayEnemy.transform.forward,out hit,20))
				{
				if( hit.collider) {
					print(hit.transform.gameObject.name);
					if(hit.transform.gameObject.tag == TagPlayer) {
						ObjectPlayer = other.gameObject;
						ObjectCamera = (other.gameObject.GetComponentInChildren<Camera>()).gameObject;
						GoNavMesh = 1;
					}
				}
			}
				// A player with Stels of 0 is chased whatever the raycast found.
				if(other.gameObject.GetComponentInChildren<PlayerController> ().Stels == 0) {
					ObjectPlayer = other.gameObject;
					ObjectCamera = (other.gameObject.GetComponentInChildren<Camera>()).gameObject;
					GoNavMesh = 1;
				}
			}
		}

	/// <summary>
	/// Repeats the OnTriggerEnter checks on each physics step while the player stays inside the
	/// trigger.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if(other.gameObject.tag == TagPlayer) {
			if(Physics.Raycast(RayEnemy.transform.position, RayEnemy.transform.forward,out hit,20))
				{
				if( hit.collider) {
					print(hit.transform.gameObject.name);
				
					if(hit.transform.gameObject.tag == TagPlayer) {
						print(hit.transform.gameObject.name);
						ObjectPlayer = other.gameObject;
						ObjectCamera = (other.gameObject.GetComponentInChildren<Camera>()).gameObject;
						GoNavMesh = 1;
					}

				}
			}
			if(other.gameObject.GetComponentInChildren<PlayerController> ().Stels == 0) {
				ObjectPlayer = other.gameObject;
				ObjectCamera = (other.gameObject.GetComponentInChildren<Camera>()).gameObject;
				GoNavMesh = 1;
			}
		}

		}
}
