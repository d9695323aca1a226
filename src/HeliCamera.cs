using UnityEngine;

public class HeliCamera : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns to face target every frame; target must be set or LookAt throws.
		transform.LookAt (target);
	}
}
