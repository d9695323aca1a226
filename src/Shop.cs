/*
 * Root of the shop scene. Start shows the Items panel when the static showItemFirst is set
 * (ItemsInfo.OnShop sets it), otherwise Coins.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
public static bool showItemFirst = false;
void OnHome()
	{
		ChangeScene.StartChange("Cover",1f);
	}
	
	void OnBack()
	{
			// Returns to whichever scene ChangeScene recorded last.
			ChangeScene.StartChange(ChangeScene.lastSceneName, 3f);
	}

    public void Start()
    {

        if (showItemFirst)
        {
            ShowItems();

        }
        else
        {
            ShowCoins();
        }
        // Clearing the flag makes it apply to one scene entry only.
        showItemFirst = false;
    }



	void OnMoreGame()
	{
	}
	public void ShowCoins()
	{
		UITweenCtrl.SingTon().Show("Coins");
		UITweenCtrl.SingTon().Hide("Items");
	}

	public void ShowItems()
	{
		UITweenCtrl.SingTon().Hide("Coins");
		UITweenCtrl.SingTon().Show("Items");

    }
}
