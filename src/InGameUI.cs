/*
 * Holds the in-game panel references and places world-tracking markers on the UI camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour {
    public WinPanel winmenu;
    public Camera uicamera;
	public Transform inUI;
	public Transform pause;

	public LoseInfo loseinfo;

	public MiniMap minimap;

	public GameObject InGamePanel;
	public GameObject pausePanel;
	public GameObject gameOverPanel;
	public GameObject winPanel;
	public Button pauseButton;
	public Button cameraButton;
	public Toggle policeLightToggle;
	public Button skipButton;
	public Text gameTime;
	public Card card;
	public Text tipText;

    void Start () {
	}

    public void ShowSceneUI(Transform target, Transform targetui, Vector3 offset)
    {
        // The main camera's screen position is mapped into UI-camera world space; z is set 100
        // units past the UI camera so the marker sits in its view, and rotation is cleared.
        Vector3 psear = uicamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(target.position + offset));
        psear.z = uicamera.transform.position.z + 100;
        targetui.rotation = Quaternion.Euler(0, 0, 0);
        targetui.position = psear;
    }

	
	public void SetTime(int stime)
	{
		gameTime.text = ""+stime+"s";
	}
}
