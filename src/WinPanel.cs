using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The win info: the chase's time and the level's reward, which it credits before the next level
/// is unlocked.
/// </summary>
public class WinPanel : MonoBehaviour {
	public Text timeText;
	public Text rewardText;
	public float rateUsDelay = 1;

	public void ShowInfo()
	{
		GameRunCtrl run = GameRunCtrl.GetSingle ();
		timeText.text = (int)run.gametime + "s";
		rewardText.text = "" + run.levelData.money;
		Main.Sington ().ChangeCoin (run.levelData.money);
		run.SetNextLevelUnlock ();
		// The rate check brings the win menu's buttons back ("RateUsOver").
		run.CheckRateUs (rateUsDelay);
	}
}
