/*
 * Builds the level list and scrolls to the player's level. Start records movePanel's starting
 * anchoredPosition and clones levelCopyObj once per "LevelData" key. Each icon gets its star count
 * and lock state from the level data. Start also subscribes to "UpgardePeopleInfo", which
 * refreshes the reward and photo for the user's nowlevel. About 0.1 s later, after CreateLevel has
 * filled levelIcons, MoveToLevel highlights the current icon and tweens movePanel to bring it into
 * view.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using eeGames.Widget;
using UnityEngine.UI;
using System;
using DG.Tweening;

/*
 * 关卡选择数据模型对象
 */

public class LevelSelectPanelW : Widget
{
	//playbutton
	public Button playButton;
	

	//level
	
	public GameObject levelCopyObj;

	
	public List<LevelIcon> levelIcons;

	/// <summary>
	/// Holds one entry per level, fetched by 1-based number; entry i pairs with icon i.
	/// </summary>
	private List<GDELevelDataData>	levelDatas=new List<GDELevelDataData>();
	
	//peopleInfo
	
	public UITween peopleInfoShow;
	
	//rewardMoney
	public Text rewardMoney;
	public Image peoplePhoto;
	
	//scroll
	//滚动对象
	public RectTransform movePanel;
	/// <summary>
	/// The panel's anchored position at Start, used as the base for every scroll target.
	/// </summary>
	Vector2 oldPosition;
	//滚动偏移量
	public float offset_YY;
	
	
	public LevelSelectPanelW()
	{

	}
	
	protected override void Awake()
	{
		
		
	}
	
	void OnDestroy()
	{
		DestroyWidget();
	}
	//Start
	public  void Start()
	{
	oldPosition=new Vector2(movePanel.anchoredPosition.x,movePanel.anchoredPosition.y);
				CreateLevel ();

				NotificationCenter.DefaultCenter.AddObserver (this, "UpgardePeopleInfo");

				Invoke ("MoveToLevel", 0.1f);




	}
	
	public void CreateLevel()
	{
	List<string> keyList=Main.Sington().GetKeysBySchema("LevelData");

			for (int i = 0; i < keyList.Count; i++) {

						// Levels are looked up as i + 1, so the keys are expected to cover levels
						// 1 through Count.
						GDELevelDataData level_gde_data = Main.Sington ().GetNowLevelData (i + 1);
						levelDatas.Add (level_gde_data);
				}

		
		for(int i=0;i<keyList.Count;i++)
		{
		GameObject g=Instantiate(levelCopyObj)as GameObject;
                // Clones sit beside the template under the same parent. The template is
                // deactivated once all clones exist.
                g.transform.parent = levelCopyObj.transform.parent;
		g.transform.localScale=Vector3.one;
		g.name="Level"+i;
					LevelIcon li = g.GetComponent<LevelIcon> ();
					levelIcons.Add (li);
					li.level = levelDatas [i].levelNumber;
					// Stars are counted as booleans. For example, star1 and star3 set gives 2.
					int count=0;
					if (levelDatas [i].star1) {
						count++;
					}
					if (levelDatas [i].star2) {
						count++;
					}
					if (levelDatas [i].star3) {
						count++;
					}
					li.SetStar (count);
					li.islock = !levelDatas [i].isunlcok;
					if (levelDatas [i].isunlcok) {
						li.SetUnLock ();
					} else {
						li.SetLock ();
					}

		}
		levelCopyObj.SetActive(false);

	}
	
	
	
	//数据净发生变化时，提示刷新款上面的数据
	public  void UpgardePeopleInfo()
	{

		// The level shown is the user's nowlevel, not a tapped icon.
		GDELevelDataData levelData=Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel);

		// Hiding and then showing replays the info tween each time the notification arrives.
		peopleInfoShow.SetHide();
		peopleInfoShow.ShowAllThisName();
		
		rewardMoney.text=levelData.money.ToString();

		peoplePhoto.sprite=Resources.Load<Sprite>("Photos/"+levelData.peoplePhotoPath);
		
		
		
	}

	//滚动到选择个关卡
	[ContextMenu ("MoveToLevel")]
	public void MoveToLevel()
	{

				int _nowLevel = Main.Sington ().GetUserData ().nowlevel;

				// nowlevel is 1-based, so the icon index is nowlevel - 1; it has to lie within
				// levelIcons.
				levelIcons [(_nowLevel-1)].SetChoosed ();


				//将首和末尾的几个特殊处理位置
				if (_nowLevel <= 4) {


			// With 30 icons, level 3 scrolls to index 2, level 27 to index 28, and level 10 to
			// index 9.
			_nowLevel = 2;
				} else if (_nowLevel >= levelIcons.Count - 5) {


						_nowLevel = levelIcons.Count - 2;
			Debug.Log ("-----------_nowLevel:"+_nowLevel);
			Debug.Log ("-----------levelIcons.Count:"+levelIcons.Count);
			Debug.Log ("-----------Main.Sington().GetUserData().nowlevel:"+Main.Sington().GetUserData().nowlevel);

				} else {
						_nowLevel--;
				}
			float Xofmove =oldPosition.x;

			// Moving the panel up by the icon's anchored y lines that icon up with the starting
			// view, shifted by offset_YY. The x position stays fixed.
			float Yofmove = oldPosition.y - levelIcons [(_nowLevel)].gameObject.GetComponent<RectTransform>().anchoredPosition.y + offset_YY;

			movePanel.DOAnchorPos(new Vector2(Xofmove,Yofmove),1f);
	}

	public void OnPlay()
	{
	Loading.LoadScene("InGame","Loading");
	}

}
