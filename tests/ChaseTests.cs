/*
 * Exercises the in-game chase scene end to end through xUnit: each fact builds a level through
 * Play, advances simulated time with Program.Run, then checks scene objects, saved user data,
 * PlayerPrefs and the Host log. Most facts start from Play.Chase(), which the assertions show
 * lands on level 1 with 1000 money and the Camera_High view. Timings are checked by running just
 * short of and just past an expected moment, so the exact waits matter when behaviour changes.
 */
using UnityEngine;
using Xunit;

public class ChaseTests
{
    /// <summary>
    /// Reads the police car's Rigidbody, whose velocity the boost and game-over facts check.
    /// </summary>
    static Rigidbody Body(GameRunCtrl run) { return run.policeCar.GetComponent<Rigidbody>(); }
    /// <summary>
    /// Wins by completing the mission's first child node directly, so the win flow runs without
    /// driving the route.
    /// </summary>
    static void Win(GameRunCtrl run) { run.mission.transform.GetChild(0).GetComponent<MissionNode>().MissionComplete(); }

    [Fact]
    public void StartLoadsLevelCarAndControls()
    {
        Play.Fresh();
        // Level 2 is chosen before the scene loads; its levelNumber of 2 and mission money of 700
        // are what the later assertions check.
        Play.User.nowlevel = 2;
        Application.LoadLevel("InGame");
        Host.Frame();
        Listener listener = Listener.On("HideControl");
        Program.Run(0.3f);
        GameRunCtrl run = GameRunCtrl.GetSingle();
        Assert.Equal(2, run.levelData.levelNumber);
        Assert.Equal(700, run.mission.money);
        Assert.Same(run.policeCar.transform, run.ui.minimap.policeCar);
        Assert.NotNull(run.timeManager);
        // Control type 2 is expected to switch on the mobileController flag that CarUserControl
        // reads before applying the on-screen axes.
        Assert.Equal(2, run.contrlType);
        Assert.True(run.policeCar.car.mobileController);
        Assert.Contains("HideControl", listener.heard);
        Assert.Contains("MasterAudio: playlist InGame", Host.log);
        Assert.Contains("SDKManager: show InterstitialHouseAd", Host.log);
    }

    [Fact]
    public void ClockStandsStillWhilePaused()
    {
        GameRunCtrl run = Play.Chase();
        Program.Run(2);
        Assert.Equal("2s", run.ui.gameTime.text);
        // After two seconds of play the clock reads "2s"; a further second while paused must leave
        // it unchanged.
        run.Pause();
        Program.Run(1);
        Assert.Equal("2s", run.ui.gameTime.text);
    }

    [Fact]
    public void HeldItemIsUsedAndTheLastTurnsToBuy()
    {
        GameRunCtrl run = Play.Chase();
        Play.User.boost = 1;
        // With one boost held, the tap spends it: the count drops to 0, the button shows "x0" and
        // its buy state, and the car is set to 20 along z. The cooldown mask must clear within 5.1
        // s.
        Program.Tap("BoostButtonTap");
        Assert.Equal(0, Play.User.boost);
        Assert.Equal("x0", run.boostItemButton.numbertext.text);
        Assert.True(run.boostItemButton.buyState.activeSelf);
        Assert.True(run.boostItemButton.mask.enabled);
        Assert.Equal(new Vector3(0, 0, 20), Body(run).velocity);
        Program.Run(5.1f);
        Assert.False(run.boostItemButton.mask.enabled);
    }

    [Fact]
    public void WithNoneHeldAnItemIsBoughtNotUsed()
    {
        GameRunCtrl run = Play.Chase();
        // With nothing held, OnOil buys one oil instead of dropping it: 1000 − 300 leaves 700
        // money, and no Oil(Clone) appears.
        run.OnOil();
        Assert.Equal(1, Play.User.oil);
        Assert.Equal(700, Play.User.money);
        Assert.Null(GameObject.Find("Oil(Clone)"));
    }

    [Fact]
    public void ShortOfMoneyTheTipShows()
    {
        GameRunCtrl run = Play.Chase();
        Play.User.money = 100;
        // 100 money is too little for an EMP, so nothing is bought or spawned and the tip tween
        // shows instead.
        run.OnEmp();
        Program.Run(0.1f);
        Assert.Equal(0, Play.User.EMP);
        Assert.True(run.ui.tipText.GetComponent<UITween>().isShow);
        Assert.Null(Object.FindObjectOfType<EMP>());
    }

    [Fact]
    public void Vip2ItemsAreFreeAndUnlimited()
    {
        GameRunCtrl run = Play.Chase();
        PlayerPrefs.SetInt("VIP2", 1);
        // With VIP2 set, oil costs neither stock nor money: oil stays 0, money stays 1000, the
        // count text is a single space, and the clone lands at z −4.
        run.OnOil();
        Assert.Equal(0, Play.User.oil);
        Assert.Equal(1000, Play.User.money);
        Assert.Equal(" ", run.oilItemButton.numbertext.text);
        Assert.Equal(new Vector3(0, 0, -4), GameObject.Find("Oil(Clone)").transform.position);
    }

    [Fact]
    public void EmpLocksTheCriminalAndHitsIt()
    {
        GameRunCtrl run = Play.Chase();
        Play.User.EMP = 1;
        // The held EMP is used; after 2.5 s it has locked the criminal with playtime between 0.3
        // and 0.4.
        run.OnEmp();
        EMP emp = Object.FindObjectOfType<EMP>();
        Program.Run(2.5f);
        CriminalCar criminal = Object.FindObjectOfType<CriminalCar>();
        Assert.Same(criminal.transform, emp.target);
        Assert.InRange(emp.playtime, 0.3f, 0.4f);
        // By 5.1 s the EMP is gone, the hit sound played, the criminal stopped and the camera on
        // its low view; 2.1 s later the camera is back on Camera_High following the police car.
        Program.Run(2.6f);
        Assert.True(emp == null);
        Assert.Contains("MasterAudio: play EmpHit", Host.log);
        Assert.Equal(Vector3.zero, criminal.GetComponent<Rigidbody>().velocity);
        Assert.Equal("Camera_Criminal_Low", run.mainCamera.nowView);
        Program.Run(2.1f);
        Assert.Equal("Camera_High", run.mainCamera.nowView);
        Assert.Same(run.policeCar.transform, run.mainCamera.target);
    }

    [Fact]
    public void EmpKeepsItsFirstLockAndFailsWhenItLeaves()
    {
        GameRunCtrl run = Play.Chase();
        PlayerPrefs.SetInt("VIP2", 1);
        run.OnEmp();
        Program.Run(0.1f);
        EMP emp = Object.FindObjectOfType<EMP>();
        GameObject other = new GameObject("Other", typeof(Collider));
        other.layer = Scenes.CriminalLayer;
        other.transform.position = new Vector3(0, 0, -100);
        // A second criminal-layer collider entering after the first lock must not replace the
        // target.
        emp.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        Transform criminal = Object.FindObjectOfType<CriminalCar>().transform;
        Assert.Same(criminal, emp.target);
        // Moving the criminal 100 units away makes the lock fail: after 5 s only EmpFail is
        // logged, never EmpHit.
        criminal.position = new Vector3(0, 0, 100);
        Program.Run(5);
        Assert.Contains("MasterAudio: play EmpFail", Host.log);
        Assert.DoesNotContain("MasterAudio: play EmpHit", Host.log);
    }

    [Fact]
    public void PauseAndContinue()
    {
        GameRunCtrl run = Play.Chase();
        // Pausing shows the pause panel, stops time and shrinks the in-game panel to zero;
        // Continue reverses all three within 0.6 s.
        run.Pause();
        Program.Run(0.1f);
        Assert.True(run.ui.pausePanel.GetComponent<UITween>().isShow);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, run.ui.InGamePanel.transform.localScale);
        run.Continue();
        Program.Run(0.6f);
        Assert.False(run.ui.pausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Vector3.one, run.ui.InGamePanel.transform.localScale);
    }

    [Fact]
    public void WinShowsAndCreditsTheRewardOnce()
    {
        GameRunCtrl run = Play.Chase();
        Win(run);
        // The win panel must still be hidden at 2.9 s and shown by 3.1 s; the 600 reward lifts
        // 1000 money to 1600, level 2 becomes current and unlocked, and the win buttons appear 1.6
        // s later.
        Program.Run(2.9f);
        Assert.False(run.ui.winPanel.activeSelf);
        Program.Run(0.2f);
        Assert.True(run.ui.winPanel.activeSelf);
        Assert.Equal("3s", run.ui.winmenu.timeText.text);
        Assert.Equal("600", run.ui.winmenu.rewardText.text);
        Assert.Equal(1600, Play.User.money);
        Assert.Equal(2, Play.User.nowlevel);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        UITween buttons = Play.Find<UITween>("WinButtons");
        Assert.False(buttons.isShow);
        Program.Run(1.6f);
        Assert.True(buttons.isShow);
        Assert.Contains("Level1", RatemeLevelHandler.GetInstance().completedLevels);
        // A second GameWin must not credit the 600 again, so money stays 1600.
        run.GameWin();
        Program.Run(3.1f);
        Assert.Equal(1600, Play.User.money);
    }

    [Fact]
    public void LoseStopsTheCarThenShowsGameOver()
    {
        GameRunCtrl run = Play.Chase();
        // Boosting first makes the zero velocity after GameOver a real stop rather than a car that
        // never moved.
        run.policeCar.Boost();
        run.GameOver();
        Assert.Equal(Vector3.one, run.ui.loseinfo.transform.localScale);
        Assert.Equal(Vector3.zero, Body(run).velocity);
        Assert.False(run.policeCar.engineSound.isPlaying);
        Program.Run(3.1f);
        Assert.True(run.ui.gameOverPanel.GetComponent<UITween>().isShow);
    }

    [Fact]
    public void LeavingFromPauseGoesThroughLoadingWithTimeBack()
    {
        GameRunCtrl run = Play.Chase();
        run.Pause();
        Program.Run(0.1f);
        // Leaving a paused game passes through the Loading scene with timeScale back at 1, and
        // reaches Garage 1.1 s later.
        run.OnGarage();
        Program.Run(0.1f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Program.Run(1.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void PlayAgainAfterAWinReplaysTheSameLevel()
    {
        GameRunCtrl run = Play.Chase();
        Win(run);
        Program.Run(3.1f);
        // Although the win made level 2 current, PlayAgain is expected to reload level 1, the
        // level just won.
        run.PlayAgain();
        Program.Run(1.2f);
        Assert.Equal(1, GameRunCtrl.GetSingle().levelData.levelNumber);
    }

    [Fact]
    public void SkipLevelUnlocksTheNextAndWrapsPastTheLast()
    {
        // From level 29, skipping unlocks and loads 30; skipping from 30, the last of the 30
        // levels, sets the current level back to 1.
        GameRunCtrl run = Play.Chase(29);
        run.SkipLevel();
        Assert.True(Main.Sington().GetNowLevelData(30).isunlcok);
        Program.Run(1.2f);
        Assert.Equal(30, GameRunCtrl.GetSingle().levelData.levelNumber);
        GameRunCtrl.GetSingle().SkipLevel();
        Assert.Equal(1, Play.User.nowlevel);
    }

    [Fact]
    public void CamerasChangeWrapAndRotate()
    {
        GameRunCtrl run = Play.Chase();
        Assert.Equal("Camera_High", run.mainCamera.nowView);
        // Views cycle High, Low, a third view and back to High, which is saved as NowCamera 0.
        run.CameraNextChange();
        Assert.Equal("Camera_Low", run.mainCamera.nowView);
        run.CameraNextChange();
        run.CameraNextChange();
        Assert.Equal("Camera_High", run.mainCamera.nowView);
        Assert.Equal(0, PlayerPrefs.GetInt("NowCamera", -1));
        Transform criminal = Object.FindObjectOfType<CriminalCar>().transform;
        run.ChangeCameraToCriminal_High(criminal);
        Assert.Same(criminal, run.mainCamera.target);
        Assert.Equal("Camera_Criminal_High", run.mainCamera.nowView);
        // While rotating, the camera moves but keeps its distance to the origin, to three
        // decimals.
        run.ChangeCameraRota(run.policeCar.transform);
        Program.Run(0.1f);
        Vector3 before = run.mainCamera.transform.position;
        Program.Run(1);
        Assert.NotEqual(before, run.mainCamera.transform.position);
        Assert.Equal(Vector3.Distance(before, Vector3.zero), Vector3.Distance(run.mainCamera.transform.position, Vector3.zero), 3);
    }

    [Fact]
    public void SettingSavesTheControlTypeAndTellsTheChase()
    {
        GameRunCtrl run = Play.Chase();
        Listener listener = Listener.On("FreashCtrl");
        Setting setting = Setting.GetInstance();
        // The second control button is expected to store Ctrl 0, light only ctrl2's sprite, set
        // contrlType 0 and send FreashCtrl.
        setting.SendMessage("SetCtrl2");
        Assert.Equal(0, PlayerPrefs.GetInt("Ctrl"));
        Assert.Equal("settingbg1", setting.ctrl1.spriteName);
        Assert.Equal("settingbg2", setting.ctrl2.spriteName);
        Assert.Equal("settingbg1", setting.ctrl3.spriteName);
        Assert.Equal(0, run.contrlType);
        Assert.Contains("FreashCtrl", listener.heard);
    }

    [Fact]
    public void NewTipRestartsTheHideDelay()
    {
        GameRunCtrl run = Play.Chase();
        UITween tip = run.ui.tipText.GetComponent<UITween>();
        // The second tip at 0.6 s restarts the hide delay: the tip is still shown 0.6 s after it
        // and hidden 1.1 s after it.
        run.ShowLevelTip(1);
        Program.Run(0.6f);
        run.ShowLevelTip(1);
        Program.Run(0.6f);
        Assert.True(tip.isShow);
        Program.Run(0.5f);
        Assert.False(tip.isShow);
    }

    [Fact]
    public void SkippingTheMissionInfoStartsTheMission()
    {
        GameRunCtrl run = Play.Chase();
        run.SkipMissionInfo();
        Assert.True(run.mission.isActive);
        Assert.True(run.mission.transform.GetChild(0).GetComponent<MissionNode>().isActive);
        Assert.False(run.ui.skipButton.gameObject.activeSelf);
    }

    [Fact]
    public void AddLevelIdRunsTheRateCheck()
    {
        GameRunCtrl run = Play.Chase();
        // Recording the level id adds exactly one completed level and brings up the dialog reading
        // "Show Button".
        run.AddLevelId();
        Program.Run(0.1f);
        Assert.Single(RatemeLevelHandler.GetInstance().completedLevels);
        Assert.Equal("Show Button", Program.Shown().info);
    }
}
