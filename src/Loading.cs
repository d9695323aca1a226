using UnityEngine;

/// <summary>
/// The loading scene's script: LoadScene shows the loading scene, which then loads the scene
/// asked for.
/// </summary>
public class Loading : MonoBehaviour {
	public static string nextScene;
	public float loadTime = 1;

	public static void LoadScene(string scene, string loadingScene)
	{
		nextScene = scene;
		Application.LoadLevel (loadingScene);
	}

	void Start () {
		Invoke ("LoadNext", loadTime);
	}

	void LoadNext()
	{
		Application.LoadLevel (nextScene);
	}
}
