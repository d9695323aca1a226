using UnityEngine;

public class IsInCamera : MonoBehaviour {
	public bool isRendering;
	float lastTime;
	float curtTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// True only if OnWillRenderObject ran since the last Update, so it lags one frame.
		isRendering = curtTime !=lastTime?true:false;
		lastTime = curtTime;
	}
	void OnWillRenderObject()
	{
		curtTime = Time.time;
	}
}
