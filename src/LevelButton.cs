/*
 * Tile for one level on the level-select screen. Start loads the level's prefab to read its reward
 * and target photo, greys each star not recorded in PlayerPrefs, shows the closed state, and locks
 * the tile if "Level{n}" is 0. SetLock, SetNoOpen and SetOpen switch between the three looks by
 * scaling the stars and lock and by showing either MailAnimator. LevelSelectCtrl reads level,
 * islock, target and money.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
	public int level=1;
	public MailAnimator noOpen;
	public MailAnimator open;
	public Transform lockObj;
	public tk2dSprite[] stars;

	public tk2dTextMesh leveltxt;

	public 	int money=1000;

	public string target="c0";
	public bool islock=false;
	
	void Start ()
	{
	

	// Needs the Resources prefab "Level/Level" plus the number, as the chase loads it, with a
	// MissionCtrl holding at least one mission.
	MissionCtrl mc=((GameObject)Resources.Load("Level/Level"+level)).GetComponent<MissionCtrl>();
	money=mc.money;
	target=mc.missionList[0].photoname ;

	// This writes "Level1" as 1 on every start, so level 1 always counts as unlocked.
	PlayerPrefs.SetInt("Level"+1,1);
	// The "00" format pads to two digits, so 7 shows as "07".
	leveltxt.text=level.ToString("00");
	leveltxt.Commit();
	if(PlayerPrefs.GetInt("Level"+this.level+"Star1",0)==0)
	{
		// Unearned stars are drawn at half brightness with full alpha.
		stars[0].color=new Color(0.5f,0.5f,0.5f,1f);
	}
	if(PlayerPrefs.GetInt("Level"+this.level+"Star2",0)==0)
	{
		stars[1].color=new Color(0.5f,0.5f,0.5f,1f);
	}
	if(PlayerPrefs.GetInt("Level"+this.level+"Star3",0)==0)
	{
		stars[2].color=new Color(0.5f,0.5f,0.5f,1f);
	}
	
	SetNoOpen();
		
		if(PlayerPrefs.GetInt("Level"+this.level,0)==0)
		{
		SetLock();
		}
	
	}
	

	void Update ()
	{
		
	}

	public void SetLock()
	{
		// A locked tile hides its stars with zero scale; the other states use 0.57.
		stars[0].scale=Vector3.zero;
		stars[1].scale=Vector3.zero;
		stars[2].scale=Vector3.zero;
		lockObj.localScale=Vector3.one;
		noOpen.Show();
		open.Hide();

		// In debug builds islock is never set, so a tile looks locked but still responds to taps.
		if(!Main.Sington().DebugVersion)
		{
		islock=true;
		}
	}

	public void SetNoOpen()
	{

		stars[0].scale=Vector3.one*0.57f;
		stars[1].scale=Vector3.one*0.57f;
		stars[2].scale=Vector3.one*0.57f;
		lockObj.localScale=Vector3.zero;
		noOpen.Show();
		open.Hide();
	}

	public void SetOpen()
	{

		
		stars[0].scale=Vector3.one*0.57f;
		stars[1].scale=Vector3.one*0.57f;
		stars[2].scale=Vector3.one*0.57f;
		lockObj.localScale=Vector3.zero;
		noOpen.Hide();
		open.Show();
	}



}
