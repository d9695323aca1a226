/*
 * Keeps a hydrant still until its first collision, then launches it upward spinning, starts its
 * water particles and destroys both after 10 s.
 */
using UnityEngine;

public class HydrantCtrl : MonoBehaviour {
	public ParticleSystem par;
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision collision) {
		if (GetComponent<Rigidbody>().isKinematic) {
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().velocity = new Vector3(0,15,0);
			GetComponent<Rigidbody>().angularVelocity = new Vector3(50,50,50);
			par.transform.parent = this.transform.parent;
			par.Play();
			Invoke("DestroyBody",10);
		}
	}
	void DestroyBody()
	{
		Destroy(par.gameObject);
		Destroy(this.gameObject);
	}
}
