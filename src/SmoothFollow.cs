using System;
using UnityEngine;

[Serializable]
public class CameraView
{
	public string name;
	public float distance = 10;
	public float height = 5;
	/// <summary>Degrees a second that the view circles its target; 0 stays behind it.</summary>
	public float rotateSpeed;
}

/// <summary>
/// The main camera: follows its target from the named view it is set to, behind the target's
/// heading.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public CameraView[] views;
	public string nowView;
	private float angle;

	public void ChangeTargetNow(Transform target)
	{
		this.target = target;
	}

	public void ChangeCameraByName(string name)
	{
		nowView = name;
		angle = 0;
	}

	void LateUpdate () {
		CameraView view = Array.Find (views, v => v.name == nowView);
		if (!target || view == null)
			return;
		angle += view.rotateSpeed * Time.deltaTime;
		Quaternion turn = Quaternion.Euler (0, target.eulerAngles.y + angle, 0);
		transform.position = target.position - turn * Vector3.forward * view.distance + Vector3.up * view.height;
		transform.LookAt (target);
	}
}
