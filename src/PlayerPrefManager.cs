using UnityEngine;

public class PlayerPrefManager : MonoBehaviour {

	
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {

	}

//------------------------------------

	[ContextMenu("ClearPlayerPref")]
	public void ClearPlayerPref()
	{
		ClearAllPlayerPref();
	}

	public static void ClearAllPlayerPref()
	{
		// Deletes every saved key, including progress, purchases and settings.
		PlayerPrefs.DeleteAll();
	}


}
