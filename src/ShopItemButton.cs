/*
 * Shop item sold either for real money through SDKManager.BillItem in ClickBuy or for coins. Coin
 * buys go OnBuy, then a confirm dialog, then its named callback BuyItem. The owned count lives in
 * PlayerPrefs under itemname and counts as full when it equals itemname+"Max".
 */
using UnityEngine;

public class ShopItemButton : SDKComponent
{
	public tk2dTextMesh text;
	public int cost=1000;
	public string itemname;
	public tk2dTextMesh priceText;
	
	public float realMoneyPrice;



	public string purchaseKey;
	public bool removeAd=false;

	public void ClickBuy()
	{


		// Both reads default to 0, so an item with nothing stored for either key reads as full.
		if(PlayerPrefs.GetInt(itemname)==PlayerPrefs.GetInt(itemname+"Max"))
		{
					Dialog.AddInfo(this.gameObject,"Item Max!","BuyItem",0.3f,true);
		}
		else
		{
		SDKManager.Instance().BillItem(this,purchaseKey);
		}
		
	}
	

	public override  void BuySucceeded()
	{
	Debug.Log("BuyOK");
	if(removeAd)
	{
	SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
	SDKManager.Instance().CloseAdMobeBannerAllTheTime();
	
	}
	// The count goes up by one after the ad flags are handled, and the cap is not checked again
	// here.
	PlayerPrefs.SetInt(itemname, PlayerPrefs.GetInt(itemname) + 1);
					
	}



	// Use this for initialization
	void Start ()
	{




	// tk2d text meshes need Commit after the text changes.
	text.text=" "+cost;
	text.Commit();
	priceText.text="$"+realMoneyPrice;
	priceText.Commit();

	}
	
	void OnBuy()
	{
	Dialog.AddInfo(this.gameObject,"Do you wanna buy\n this item?","BuyItem",0.3f,false);
	}
	void BuyItem()
	{
	
		if(PlayerPrefs.GetInt(itemname)==PlayerPrefs.GetInt(itemname+"Max"))
		{
		Dialog.AddInfo(this.gameObject,"Item Max!","BuyItem",0.3f,true);
		}
		else
		{
			// With 1500 coins and a cost of 1000, the item is added and ChangeCoin gets -1000.
			// Coins equal to the cost are enough.
			if(Main.Sington().coins>=cost)
			{
			PlayerPrefs.SetInt(itemname,PlayerPrefs.GetInt(itemname)+1);
			    Main.Sington().Play2DSound("Buy",1f,1f,0f,0f);
			    Main.Sington().ChangeCoin(-cost);
			}
			else
			{
			Dialog.AddInfo(this.gameObject,"Not enough coins.","OnShop",0.3f,true);
			}
		}

	}
	

}
