/*
 * Drives the old level-select screen. Tapping an unlocked LevelButton other than the current one
 * makes it nowLevel and opens it, which refreshes TargetPaper. Tapping a locked button shows a
 * message instead.
 */
using UnityEngine;

public class LevelSelectCtrl : MonoBehaviour
{
	public LevelButton[] levelButtonList;
	public int nowLevel;

	public TargetPaper targetpaper;

    public Transform content;
    public tk2dUIScrollableArea area;
    public tk2dUIScrollbar bar;

	public int lockLevelCount=30;

    void Start ()
	{

	}
	
	void Init ()
	{
	
	
	}
	void OnPlay()
	{
		// The opened level becomes the current one; with none opened yet, the current level plays.
		if(nowLevel!=0)
		{
			Main.Sington().GetUserData().nowlevel=nowLevel;
		}
		Loading.LoadScene("InGame","Loading");

			
	}


void OnShop ()
	{
		ChangeScene.StartChange("Shop",1f);
	}
	
	void OnBack()
	{
	ChangeScene.StartChange("CarSelect",1f);
	}

	void OnLevel(tk2dUIItem evt)
	{
		
	
		LevelButton lb=evt.GetComponent<LevelButton>();

			// Tapping the level that is already current does nothing here.
			if(lb.level!=nowLevel)
			{
			if(!lb.islock)
			{
				nowLevel=lb.level;
				OpenByIndex(nowLevel);

			}

			}


			if(lb.islock)
			{
				Dialog.AddInfo(this.gameObject,"LOCKED!\nPlease complete the previous mission first.","",0.2f,true);
			}

			
	}
	

	void OpenByIndex(int index)
	{

		// Every unlocked button is closed first, and only the matching level is opened. Locked
		// buttons keep their locked look.
		for(int i=0;i<levelButtonList.Length;i++)
		{
			if(!levelButtonList[i].islock)
			{
			levelButtonList[i].SetNoOpen();
			}

			if(levelButtonList[i].level==index)
			{
				levelButtonList[i].SetOpen();
				targetpaper.ResetPhoto(levelButtonList[i].target,levelButtonList[i].money);
			}
		}
	}
	
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
		
		}
		
	}
}
