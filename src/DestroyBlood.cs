using UnityEngine;

/// <summary>
/// Removes its object once tm reaches timeDest seconds.
/// </summary>
public class DestroyBlood : MonoBehaviour {
    public float timeDest;
    public float tm;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        tm += Time.deltaTime;

        if (tm >= timeDest)
        {
            Destroy(gameObject);
        }
    }
}
