using UnityEngine;

public class MuzzleFlash : MonoBehaviour {
	public float timeDisable; 
	public float tm;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time counts only while shown. It resets on hiding, so each re-show lasts timeDisable.
		if(GetComponent<MeshRenderer>().enabled)
		{
			tm += Time.deltaTime;
			if (tm > timeDisable) {
				GetComponent<MeshRenderer> ().enabled = false;
				tm = 0;
			}
		}
	}

}
