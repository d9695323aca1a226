/*
 * Show sets the lose info's local scale back to one.
 */
using UnityEngine;

public class LoseInfo : MonoBehaviour {

	public void Show()
	{
		transform.localScale = Vector3.one;
	}
}
