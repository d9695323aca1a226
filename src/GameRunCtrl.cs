/*
 * Drives one play session from a static instance. Start loads the level prefab and the chosen car
 * from Resources; after that the class counts play time, spends or buys the three items, pauses
 * through TimeManager.scale, and opens the win or lose panel after a delay. Shared state lives in
 * Main's user data (level, car, item counts, money) and in the VIP2 PlayerPrefs flag, which makes
 * items usable without being counted. Other scripts reach it through GetSingle once this object's
 * Awake has run.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.Vehicles.Car;
using eeGames.Widget;

public class GameRunCtrl : MonoBehaviour {
	public static GameRunCtrl _single;

	public SmoothFollow mainCamera;
	public TimeManagerCtrl timeManager;
	public PoliceCar policeCar;
	public MissionCtrl mission;
	public InGameUI ui;
	public Transform buttonTransfrom;
	public int contrlType;
	public float gametime;
	public int hircarTims;
	public bool iswin;
	public bool editLevel;

	public string[] cameraList;
	/// <summary>
	/// Index into cameraList, used by CameraNextChange and when a temporary camera switch ends.
	/// </summary>
	private int nowCameraIndex;
	public ItemButtonInGame oilItemButton;
	public ItemButtonInGame boostItemButton;
	public ItemButtonInGame EMPItemButton;
	public GameDataEditor.GDELevelDataData levelData;

	public bool hasWin;

	void Awake()
	{
		_single = this;
	}
	public static GameRunCtrl GetSingle()
	{
		return _single;
	}
	
	void Start () {
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);

		FreshWeaponNumber ();
		levelData = Main.Sington ().GetNowLevelData(Main.Sington().GetUserData().nowlevel);
		if(mission == null)
		{
			// In edit mode the level is expected to be in the scene already; otherwise
			// Level/Level<n> is loaded, e.g. Level/Level3 for nowlevel 3.
			if(!editLevel)
			{
				mission = ((GameObject)Instantiate(Resources.Load("Level/Level"+Main.Sington().GetUserData().nowlevel))).GetComponent<MissionCtrl>();
			}else
			{
				mission = FindObjectOfType<MissionCtrl>();
			}
		}
		if(policeCar == null)
		{
			policeCar = ((GameObject)Instantiate(Resources.Load("Bus/"+Main.Sington().GetUserData().nowcar))).GetComponent<PoliceCar>();
		}
		timeManager = TimeManagerCtrl.Init();
		ui.minimap.policeCar = policeCar.transform;


		// Setting.Init is used when a Setting instance exists; only without one is the control
		// type read here directly.
		if (Setting.GetInstance () != null) {
			Setting.GetInstance().Init();		
		}else
		{
			FreshControlType ();
		}
		NotificationCenter.DefaultCenter.PostNotification(this,"HideControl");
		Invoke ("PlayMusic", 0.2f);
	}
	
	public void PlayMusic()
	{
		DarkTonic.MasterAudio.MasterAudio.StartPlaylist ("InGame");
		DarkTonic.MasterAudio.MasterAudio.StartPlaylist ("InGame");
	}

	void Update () {
		// Uses Time.deltaTime, so the counter follows Unity's time scale; the display truncates,
		// e.g. 12.9 s shows as 12.
		gametime += Time.deltaTime;
		ui.SetTime ((int)gametime);
	}

	/// <summary>
	/// A press does one of four things. With VIP2 it uses the boost without counting. With stock it
	/// uses one, showing the buy state at zero. With no stock but enough money it buys one without
	/// using it. Otherwise it shows the tip. E.g. boost 0, money 100, price 30 gives money 70 and
	/// boost 1.
	/// </summary>
	public void OnBoost()
	{
		if (PlayerPrefs.GetInt ("VIP2", 0) == 1) {
			boostItemButton.UseItem();
			policeCar.Boost ();
			
			boostItemButton.numbertext.text = " ";
			boostItemButton.intObj.SetActive(true);
		}else
		{
			if (Main.Sington ().GetUserData ().boost > 0) {
				boostItemButton.UseItem();
				Main.Sington ().GetUserData ().boost--;
				policeCar.Boost ();
				boostItemButton.SetNumber (Main.Sington ().GetUserData ().boost);

				if (Main.Sington ().GetUserData ().boost <= 0)
					boostItemButton.SetTobuyState (true);
			}else if (Main.Sington().GetUserData().money >= boostItemButton.price) {
				Main.Sington().GetUserData().money -= boostItemButton.price;
				Main.Sington().GetUserData().boost ++;
				boostItemButton.SetTobuyState(false);
				boostItemButton.SetNumber (Main.Sington().GetUserData().boost);
				
				boostItemButton.buyeffects.SetHide();
				boostItemButton.buyeffects.ShowAllThisName();
			}else
			{
				boostItemButton.SetTobuyState(true);
				ShowLevelTip(4);
			}
		}
	}

	/// <summary>
	/// Same four-way rule as OnBoost, applied to the oil item and PutOil.
	/// </summary>
	public void OnOil()
	{
		if (PlayerPrefs.GetInt ("VIP2", 0) == 1) {
			oilItemButton.UseItem();
			policeCar.PutOil ();
			oilItemButton.numbertext.text = " ";
			oilItemButton.intObj.SetActive(true);
		}else
		{
			if (Main.Sington ().GetUserData ().oil > 0) 
			{
				oilItemButton.UseItem();
				Main.Sington ().GetUserData ().oil--;
				policeCar.PutOil ();
				oilItemButton.SetNumber (Main.Sington ().GetUserData ().oil);

				if(Main.Sington ().GetUserData ().oil <= 0)
					oilItemButton.SetTobuyState(true);
			}else if (Main.Sington().GetUserData().money >= oilItemButton.price) {
				Main.Sington().GetUserData().money -= oilItemButton.price;
				Main.Sington().GetUserData().oil ++;
				oilItemButton.SetTobuyState(false);
				oilItemButton.SetNumber (Main.Sington().GetUserData().oil);
				
				oilItemButton.buyeffects.SetHide();
				oilItemButton.buyeffects.ShowAllThisName();
			}else
			{
				Debug.Log ("Don't have enough money!");
				ShowLevelTip(4);
			}
		}
	}
	/// <summary>
	/// Same four-way rule as OnBoost, applied to the EMP item and PutEMP.
	/// </summary>
	public void OnEmp()
	{	if (PlayerPrefs.GetInt ("VIP2", 0) == 1) {
			EMPItemButton.UseItem();
			policeCar.PutEMP ();
			EMPItemButton.numbertext.text = " ";
			EMPItemButton.intObj.SetActive(true);
		}else
		{
			if (Main.Sington ().GetUserData ().EMP > 0) {
				EMPItemButton.UseItem();
				Main.Sington ().GetUserData ().EMP--;
				policeCar.PutEMP ();
				EMPItemButton.SetNumber (Main.Sington ().GetUserData ().EMP);

				if(Main.Sington ().GetUserData ().EMP <= 0)
					EMPItemButton.SetTobuyState(true);
			}else if (Main.Sington().GetUserData().money >= EMPItemButton.price) {
				Main.Sington().GetUserData().money -= EMPItemButton.price;
				Main.Sington().GetUserData().EMP ++;
				EMPItemButton.SetTobuyState(false);
				EMPItemButton.SetNumber (Main.Sington().GetUserData().EMP);
				
				EMPItemButton.buyeffects.SetHide();
				EMPItemButton.buyeffects.ShowAllThisName();
			}else
			{
				Debug.Log ("Don't have enough money!");
				ShowLevelTip(4);
			}
		}
	}
	/// <summary>
	/// Hides the in-game UI by scaling it to zero rather than deactivating it, and freezes game
	/// time through TimeManager.scale; Continue reverses each step.
	/// </summary>
	public void Pause()
	{
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		
		ui.pausePanel.SetActive (true);
		ui.pausePanel.GetComponent <UITween>().ShowAllThisName ();

		ui.InGamePanel.transform.localScale = Vector3.zero;
		NotificationCenter.DefaultCenter.PostNotification(this,"HideControl");
		ui.inUI.transform.localScale = Vector3.zero;

		TimeManager.scale = 0;
	}
	public void Continue()
	{
		NotificationCenter.DefaultCenter.PostNotification(this,"FreashCtrl");
		ui.pausePanel.GetComponent <UITween>().HideAllThisName();
		// Deactivation waits 0.5 s so the pause panel's hide tween can play first.
		DOVirtual.DelayedCall (0.5f, delegate {
			ui.pausePanel.SetActive(false);
		});
		ui.inUI.transform.localScale = Vector3.one;
		ui.InGamePanel.transform.localScale = Vector3.one;
		NotificationCenter.DefaultCenter.PostNotification(this,"FreashCtrl");
		TimeManager.scale = 1;
		FreshWeaponNumber ();
	}

	public void PlayAgain()
	{
		TimeManager.scale = 1;
		// Reloading the scene replays levelData's level, so nowlevel is set back to it first in
		// case it was advanced, e.g. by SetNextLevelUnlock after a win.
		Main.Sington ().GetUserData ().nowlevel = levelData.levelNumber;
		Loading.LoadScene(Application.loadedLevelName ,"Loading");
	}

	public void OnGarage()
	{
		TimeManager.scale = 1;
		Loading.LoadScene("Garage","Loading");
	}

	public void OnMenu()
	{
		TimeManager.scale = 1;
		Loading.LoadScene("Cover","Loading");
	}

	public void NextLevel()
	{
		TimeManager.scale = 1;
		Loading.LoadScene("Garage","Loading");
	}
	public void SkipLevel()
	{
		// If level n+1 exists it is unlocked and becomes current; otherwise play wraps to level 1.
		// E.g. nowlevel 5 with no level 6 data gives nowlevel 1.
		if (Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel + 1) != null) {
			Main.Sington().GetNowLevelData(Main.Sington().GetUserData ().nowlevel+1).isunlcok = true;
			Main.Sington().GetUserData ().nowlevel++;
		} else {
			Main.Sington().GetUserData ().nowlevel = 1;
		}
		TimeManager.scale = 1;
		Loading.LoadScene(Application.loadedLevelName ,"Loading");
	}

	public void SelectLevel()
	{
		TimeManager.scale = 1;
		Loading.LoadScene("Garage","Loading");
	}

	/// <summary>
	/// Only zeroes the car's linear and angular velocity; the body is left non-kinematic, so later
	/// forces can still move it.
	/// </summary>
	public void DisablePoliceCar()
	{
		if (policeCar) {
			Rigidbody rig = policeCar.GetComponent<Rigidbody>();
			rig.velocity = Vector3.zero;
			rig.angularVelocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Hides all in-game UI, shows the lose info, and opens the game-over panel 3 s later through
	/// ShowGameOver.
	/// </summary>
	public void GameOver()
	{
		NotificationCenter.DefaultCenter.PostNotification(this,"HideControl");
		ui.inUI.transform.localScale = Vector3.zero;
		ui.InGamePanel.transform.localScale = Vector3.zero;
		ui.pausePanel.transform.localScale = Vector3.zero;
		ui.loseinfo.Show ();
		Invoke ("ShowGameOver", 3);
		policeCar.StopSound ();
		DisablePoliceCar ();
	}
	
	void ShowGameOver()
	{
		ui.loseinfo.transform.localScale = new Vector3 (1, 0, 1);

		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		
		ui.gameOverPanel.SetActive (true);
		ui.gameOverPanel.GetComponent <UITween>().ShowAllThisName ();
	}
	
	public void GameWin()
	{
		// Win can be reported more than once; only the first call takes effect.
		if (hasWin)
			return;
		policeCar.StopSound ();
		hasWin = true;
		policeCar.SetDamageFlag (false);
		ui.inUI.transform.localScale = Vector3.zero;
		ui.InGamePanel.transform.localScale = Vector3.zero;
		ui.pausePanel.transform.localScale = Vector3.zero;
		
		NotificationCenter.DefaultCenter.PostNotification(this,"HideControl");
		Main.Sington ().Play2DSound ("Win");

		Invoke ("ShowGameWin",3f);
		DisablePoliceCar ();
	}
	
	void ShowGameWin()
	{
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		
		ui.winPanel.SetActive (true);
		ui.winPanel.GetComponent <UITween>().ShowAllThisName ();
		// The rate-us/menu buttons stay hidden until RatemeLevelHandler calls ShowWinMenuButtons
		// back through CheckRateUs.
		UITween.HideTween("RateUsOver");
		ui.winmenu.ShowInfo ();
	}
	
	public void CheckRateUs(float Delaytime)
	{
		Debug.Log ("-------------CheckRateUs : "+Delaytime);
		// Waits Delaytime plus 0.5 s before reporting the level, e.g. 1 becomes 1.5 s.
		DOVirtual.DelayedCall (Delaytime + 0.5f, delegate {
			CheckRateUs();
		});
	}
	
	public void CheckRateUs()
	{
		Debug.Log ("-------------CheckRateUs : ");
		// Completion is keyed by the level's Key, with ShowWinMenuButtons as the callback.
		RatemeLevelHandler.GetInstance().CompleteLevel( levelData.Key ,ShowWinMenuButtons);
	}
	
	void ShowWinMenuButtons()
	{
		UITween.ShowTween("RateUsOver");
	}
	
	public void AddLevelId()
	{
		RatemeLevelHandler.GetInstance().CompleteLevel(UnityEngine.Random.Range(int.MinValue,int.MaxValue).ToString(),delegate {
			MessageBox.ShowTip("Show Button","OK");
		});
	}
	
	
	public void SetNextLevelUnlock()
	{
		if (Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel + 1) != null) {

			Main.Sington().GetNowLevelData(Main.Sington().GetUserData ().nowlevel+1).isunlcok = true;
			Main.Sington().GetUserData ().nowlevel++;
		} else {
			Main.Sington().GetUserData ().nowlevel = 1;
		}
	}

	public void ChangeCameraToCriminal_High(Transform target)
	{
		mainCamera.ChangeTargetNow (target);
		mainCamera.ChangeCameraByName ("Camera_Criminal_High");
	}

	public void ChangeToPoliceCar_High()
	{
		mainCamera.ChangeTargetNow (policeCar.transform);
		mainCamera.ChangeCameraByName ("Camera_High");
	}

	/// <summary>
	/// Acts only when the camera has a target. It shows other from the low criminal camera for
	/// usetime seconds, then points back at the police car unless the old target was destroyed, and
	/// restores the preset selected by nowCameraIndex.
	/// </summary>
	public void ChangeCameraToOtherForSeconds(Transform other,float usetime = 2)
	{
		if (mainCamera.target) {
			Transform oldTarget = mainCamera.target;
			mainCamera.ChangeTargetNow (other);
			mainCamera.ChangeCameraByName ("Camera_Criminal_Low");
			DOVirtual.DelayedCall (usetime, delegate {
				if(oldTarget)
					mainCamera.ChangeTargetNow (policeCar.transform);
				mainCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
				oldTarget = null;
			});
		}
	}

	public void CameraNextChange()
	{
		nowCameraIndex ++;
		// Wraps to the first preset, e.g. with 3 presets index 2 goes to 0; the choice is stored
		// under NowCamera.
		if (nowCameraIndex == cameraList.Length)
			nowCameraIndex = 0;
		PlayerPrefs.SetInt ("NowCamera", nowCameraIndex);
		mainCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
	}

	public void ChangeCameraRota(Transform target)
	{
		mainCamera.ChangeTargetNow (target);
		mainCamera.ChangeCameraByName("Camera_High_Rota");
	}

	/// <summary>
	/// With VIP2 the counts become blank text and each intObj is shown; otherwise each button shows
	/// the user's stock.
	/// </summary>
	public void FreshWeaponNumber()
	{
		if (PlayerPrefs.GetInt ("VIP2", 0) == 1) {
			oilItemButton.numbertext.text = " ";
			boostItemButton.numbertext.text = " ";
			EMPItemButton.numbertext.text = "  ";

			oilItemButton.intObj.SetActive(true);
			boostItemButton.intObj.SetActive(true);
			EMPItemButton.intObj.SetActive(true);
		}else
		{
			oilItemButton.SetNumber (Main.Sington ().GetUserData ().oil);
			boostItemButton.SetNumber (Main.Sington ().GetUserData ().boost);
			EMPItemButton.SetNumber (Main.Sington ().GetUserData ().EMP);
		}
	}
	
	public void FreshControlType()
	{
		// Defaults to 1 when no Ctrl preference was saved; the car is then set to mobile control
		// with accelerometer steering.
		contrlType = PlayerPrefs.GetInt ("Ctrl", 1);
		NotificationCenter.DefaultCenter.PostNotification (this,"FreashCtrl");

		policeCar.car.mobileController = true;
		policeCar.car.useAccelerometerForSteer = true;
	}
	
	public void SkipMissionInfo()
	{
		mission.Skip ();
	}
	
	public void StartAnimOver()
	{
		NotificationCenter.DefaultCenter.PostNotification(this,"FreashCtrl");
	}

	/// <summary>
	/// Restarts the tip from hidden, and CancelInvoke makes repeated calls extend the tip rather
	/// than stack timers: calls at 0 s and 3 s with the default 4 hide it at 7 s.
	/// </summary>
	public void ShowLevelTip(float hideDelaytime = 4)
	{
		ui.tipText.GetComponent<UITween>().SetHide ();
		ui.tipText.GetComponent<UITween>().ShowAllThisName ();

		CancelInvoke ("DelayHideTip");
		Invoke ("DelayHideTip", hideDelaytime);
	}
	
	public void DelayHideTip()
	{

		ui.tipText.GetComponent<UITween>().HideAllThisName ();
	}
}
