using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The player's car: its drive input, the items it uses and its engine sound.
/// </summary>
public class PoliceCar : MonoBehaviour {
	public CarUserControl car;
	public AudioSource engineSound;
	public float boostSpeed = 20;
	public float oilDistance = 4;
	public bool canDamage = true;

	void Start () {
		engineSound.Play ();
		// The camera has no target until the car it follows is made.
		GameRunCtrl.GetSingle ().ChangeToPoliceCar_High ();
	}

	public void Boost()
	{
		GetComponent<Rigidbody> ().velocity += transform.forward * boostSpeed;
	}

	/// <summary>
	/// Drops the oil slick prefab behind the car.
	/// </summary>
	public void PutOil()
	{
		GameObject oil = (GameObject)Instantiate (Resources.Load ("Items/Oil"));
		oil.transform.position = transform.position - transform.forward * oilDistance;
	}

	/// <summary>
	/// Places the EMP device at the car; EMP does the rest.
	/// </summary>
	public void PutEMP()
	{
		GameObject emp = (GameObject)Instantiate (Resources.Load ("Items/EMP"));
		emp.transform.position = transform.position;
	}

	public void StopSound()
	{
		engineSound.Stop ();
	}

	public void SetDamageFlag(bool flag)
	{
		canDamage = flag;
	}
}
