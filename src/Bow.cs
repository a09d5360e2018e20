/*
 * Keeps one arrow loaded on a bow and fires it. An arrow prefab is spawned at the camera's
 * position and rotation and parented under the spawn point. FireBow launches the held arrow with
 * physics and plays a sound and the bow animation. Update spawns a new arrow only after that
 * animation stops, so a null FireStrelObject marks the bow as empty.
 */
using UnityEngine;

public class Bow : MonoBehaviour {

    public Animation AnimationBow;
    public AnimationClip animBow;

    public GameObject PrefabBow;
    public GameObject SpawnBow;
    public GameObject ArrowModel;
    public GameObject FireStrelObject;
    public float ForceAddStrel;
    public AudioSource _AudioSource;
    public AudioClip clip;
    public GameObject _Camera;

	// Use this for initialization
	void Start ()
    {       
        GameObject GO = Instantiate(PrefabBow, _Camera.transform.position, _Camera.transform.rotation);
        GO.transform.SetParent(SpawnBow.transform);
        FireStrelObject = GO;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Waiting for the animation to end keeps the next arrow from appearing mid-shot.
        if(AnimationBow.isPlaying == false)
        {
            if(FireStrelObject == null)
            {
                GameObject GO = Instantiate(PrefabBow, _Camera.transform.position, _Camera.transform.rotation);
                GO.transform.SetParent(SpawnBow.transform);
                FireStrelObject = GO;
            }

        }
            
    }

    public void FireBow()
    {
        if (AnimationBow.isPlaying == false)
        {
            if(FireStrelObject != null)
            {
                _AudioSource.clip = clip;
                _AudioSource.Play();
                // The prefab needs a Rigidbody. Turning kinematic off lets the force and gravity
                // move it.
                FireStrelObject.GetComponent<Rigidbody>().isKinematic = false;
                FireStrelObject.GetComponent<Rigidbody>().AddForce(FireStrelObject.transform.forward * ForceAddStrel);
                // Unparenting frees the arrow from the bow's transform. Clearing the field then
                // lets Update spawn the next one.
                FireStrelObject.transform.SetParent(null);
                FireStrelObject = null;
                AnimationBow.clip = animBow;
                AnimationBow.Play();
            }

        }
    }
}
