using UnityEngine;
using DG.Tweening;

/// <summary>
/// Changes the scene after a delay, and remembers the scene it leaves.
/// </summary>
public class ChangeScene
{
	public static string lastSceneName = "";

	public static void StartChange(string scene, float delay)
	{
		DOVirtual.DelayedCall (delay, delegate {
			lastSceneName = Application.loadedLevelName;
			Application.LoadLevel (scene);
		});
	}
}
