/*
 * VIPData holds the oil, boost and EMP counts for one VIP tier. VIPbuyButton applies the two VIP
 * purchases. VIP1BuySucceed adds the first tier's counts to the user data. VIP2BuySucceed records
 * "VIP2"=1 in PlayerPrefs, shows weaponMask and posts "FreshNumberState". Start and FreshState
 * keep the mask in line with that stored flag.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;


/// <summary>
/// Vipbuy button.　vip1 vip2
/// </summary>
[Serializable]
public  class VIPData
{
    public int oilNumber = 10;
    public int boostNumber = 10;
    public int EMPNumber = 10;
}
public class VIPbuyButton : MonoBehaviour{
	
	

	//　vip数量数据
	public VIPData[] vips;
	public GameObject weaponMask;



	public  void Start ()
	{

	FreshState();
	}

	//刷新状态　SetActive(false )
	public void FreshState()
	{
		if(PlayerPrefs.GetInt("VIP2",0)==1)
		{

		weaponMask.SetActive(true);
		}
		else
		{
		weaponMask.SetActive(false);
		}
	}

	//vip1 成功后增加数量
	public void VIP1BuySucceed()
	{
		// vips must have at least one entry; only index 0 is read.
		Main.Sington ().GetUserData ().oil += vips[0].oilNumber;
		Main.Sington ().GetUserData ().boost += vips[0].boostNumber;
		Main.Sington ().GetUserData ().EMP += vips[0].EMPNumber;
	MasterAudio.PlaySound("Buy");
	}

   //vip2 成功购买后把人物变为暗色。
	public void VIP2BuySucceed()
	{
		MasterAudio.PlaySound("Buy");
	PlayerPrefs.SetInt("VIP2",1);
	FreshState();

		NotificationCenter.DefaultCenter.PostNotification(this,"FreshNumberState");
	}
}
