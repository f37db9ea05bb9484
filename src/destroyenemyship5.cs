using UnityEngine;

public class destroyenemyship5 : MonoBehaviour {
	public bool shipdestroy ;
	// Use this for initialization
	void Start () {
		shipdestroy = false;
	}
	
	// Update is called once per frame
	void Update () {
		shipdestroy = true;
		// The ship is removed 43 seconds after its first Update. Later calls change nothing.
		Destroy(gameObject,43);
	}
}
