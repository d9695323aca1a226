using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level's icon in LevelSelectPanelW: its stars, lock and chosen frame. A tap on an unlocked
/// icon makes its level the current one and tells the panel to show that level's info.
/// </summary>
public class LevelIcon : MonoBehaviour {
	public int level;
	public bool islock;
	public Image[] stars;
	public GameObject lockObj;
	public GameObject choosedObj;
	public Button button;

	void Start () {
		button.onClick.AddListener (OnClick);
	}

	public void SetStar(int count)
	{
		for (int i = 0; i < stars.Length; i++)
			stars [i].enabled = i < count;
	}

	public void SetLock()
	{
		lockObj.SetActive (true);
	}

	public void SetUnLock()
	{
		lockObj.SetActive (false);
	}

	public void SetChoosed()
	{
		foreach (LevelIcon icon in FindObjectsOfType<LevelIcon>())
			icon.choosedObj.SetActive (false);
		choosedObj.SetActive (true);
	}

	void OnClick()
	{
		if (islock)
			return;
		Main.Sington ().GetUserData ().nowlevel = level;
		SetChoosed ();
		NotificationCenter.DefaultCenter.PostNotification (this, "UpgardePeopleInfo");
	}
}
