/*
 * Picks the control scheme. The choice is stored under PlayerPrefs "Ctrl" as 1, 0 or 2 (default 2)
 * and matched to ctrl1, ctrl2 and ctrl3. The chosen sprite becomes "settingbg2", and GameRunCtrl
 * refreshes if it exists. GetInstance returns the most recently awakened instance, or null before
 * any Awake.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
	public tk2dSprite ctrl1;
	public tk2dSprite ctrl2;
	public tk2dSprite ctrl3;

	private static Setting _instance;
	
	public static Setting GetInstance()
	{

		return _instance;
	}

	public void Awake()
	{
		_instance=this;

	}
	// Use this for initialization
	void Start ()
	{
		Init();

	}

	public void Init()
	{
		// Each SetCtrl writes the value it matched, so at most one branch runs. Any other stored
		// value highlights nothing.
		if(PlayerPrefs.GetInt("Ctrl",2)==1)
		{
		SetCtrl1();
		}
		if(PlayerPrefs.GetInt("Ctrl",2)==0)
		{
		SetCtrl2();
		}
		if(PlayerPrefs.GetInt("Ctrl",2)==2)
		{
		SetCtrl3();
		}
	}
	void OnCover()
	{

	ChangeScene.StartChange("Cover",1f);
	}

	void SetCtrl1()
	{
	PlayerPrefs.SetInt("Ctrl",1);
	ctrl1.SetSprite("settingbg2");
	ctrl2.SetSprite("settingbg1");
	ctrl3.SetSprite("settingbg1");
	FreshControlType();

	}

	void SetCtrl2()
	{
	PlayerPrefs.SetInt("Ctrl",0);
		ctrl1.SetSprite("settingbg1");
		ctrl2.SetSprite("settingbg2");
		ctrl3.SetSprite("settingbg1");
		FreshControlType();
	}


	void SetCtrl3()
	{
		PlayerPrefs.SetInt("Ctrl",2);
		ctrl1.SetSprite("settingbg1");
		ctrl2.SetSprite("settingbg1");
		ctrl3.SetSprite("settingbg2");
		FreshControlType();
	}

	public void FreshControlType()
	{
		if (GameRunCtrl.GetSingle() != null) {
			GameRunCtrl.GetSingle ().FreshControlType ();
		}	
	}
	
}
