/*
 * Sleeps a prop's body at start, frees it on any collision, and destroys it 10 s after its first
 * hit by a rigidbody.
 */
using UnityEngine;

public class ItemBody : MonoBehaviour {
	public bool ishit;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody> ().Sleep ();
	}
	void OnCollisionEnter(Collision collision)
	{
		
		if(collision.gameObject.GetComponent<Rigidbody>()!=null&&!ishit)
		{
			ishit = true;
			Invoke("DestroyBody",10);
		}
		if(GetComponent<Rigidbody>().isKinematic)
			GetComponent<Rigidbody>().isKinematic = false;
	}
	void DestroyBody()
	{
		Destroy (gameObject);
	}
}
