using UnityEngine;

/// <summary>
/// The car the player chases: it drives on ahead, shows on the minimap, and an EMP hit stops it
/// for stopTime seconds.
/// </summary>
public class CriminalCar : MonoBehaviour {
	public float speed = 10;
	public float stopTime = 3;
	private float stopLeft;

	void Start () {
		GameRunCtrl.GetSingle ().ui.minimap.AddOtherPlayer (transform);
	}

	void FixedUpdate () {
		stopLeft -= Time.deltaTime;
		GetComponent<Rigidbody> ().velocity = stopLeft > 0 ? Vector3.zero : transform.forward * speed;
	}

	public void EMP()
	{
		stopLeft = stopTime;
	}
}
