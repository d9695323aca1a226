using UnityEngine;

/// <summary>
/// The scene object that applies TimeManager.scale to the engine's time each frame.
/// </summary>
public class TimeManagerCtrl : MonoBehaviour {

	public static TimeManagerCtrl Init()
	{
		TimeManagerCtrl ctrl = FindObjectOfType<TimeManagerCtrl> ();
		if (ctrl == null)
			ctrl = new GameObject ("TimeManager").AddComponent<TimeManagerCtrl> ();
		return ctrl;
	}

	void Update () {
		Time.timeScale = TimeManager.scale;
	}
}
