using UnityEngine;

/// <summary>
/// A message window shown after a delay. With onlyOk its one button only closes it; otherwise Yes
/// sends the callback message to the target and No closes it.
/// </summary>
public class Dialog : MonoBehaviour {
	public GameObject target;
	public string info;
	public string callback;
	public bool onlyOk;
	public bool isShow;

	public static void AddInfo(GameObject target, string info, string callback, float delay, bool onlyOk)
	{
		Dialog dialog = new GameObject ("Dialog").AddComponent<Dialog> ();
		dialog.target = target;
		dialog.info = info;
		dialog.callback = callback;
		dialog.onlyOk = onlyOk;
		dialog.Invoke ("Show", delay);
	}

	void Show()
	{
		isShow = true;
		Debug.Log ("Dialog: " + info);
	}

	public void OnYes()
	{
		if (!onlyOk)
			target.SendMessage (callback);
		Destroy (gameObject);
	}

	public void OnNo()
	{
		Destroy (gameObject);
	}
}

/// <summary>
/// The newer UI's name for the same window.
/// </summary>
public class InfoWindowsCtrl
{
	public static void AddInfo(GameObject target, string info, string callback, bool onlyOk)
	{
		Dialog.AddInfo (target, info, callback, 0, onlyOk);
	}
}

/// <summary>
/// A tip in the same window, with one button that closes it.
/// </summary>
public class MessageBox
{
	public static void ShowTip(string info, string buttonText)
	{
		Dialog.AddInfo (null, info, "", 0, true);
	}
}
