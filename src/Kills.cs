using UnityEngine;
using UnityEngine.UI;

public class Kills : MonoBehaviour {
	public int _Kills;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, so any change to _Kills shows on the next frame.
		gameObject.GetComponent<Text>().text = "KILL: " + _Kills;
	}
}
