/*
 * Product button for buying in-game cash through the SDK. SetDate copies a shop entry's key, coin
 * amount, price, hot flag and ad-removal flag into the button. ClickBuy hands this component and
 * that key to SDKManager.BillItem. The BuySucceeded override then credits the coins and may switch
 * off ads.
 */
using DarkTonic.MasterAudio;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;
/*
 * 金币充值按扭对象
 */

public class BuyCashButton : SDKComponent
{
	public enum tokentype
	{
		cash
		
		
	}
		private string key;
		private int addCoin;
	private float realMoney;


		public bool isHot=false;

		public Text realMoneyText;
		public Text addCoinText;
		public Image hotImage;
		public Image iconImage;
		
		
		
		
		
		public tokentype type =tokentype.cash;
		
		public Button clickButton;
		
		
		
		public void OnReset()
		{
				clickButton = GetComponent<Button> ();
		}
		
		
		public bool removeAd=true;
	
	
		
		void Start ()
		{
	
				// isHot is read only here, so SetDate has to run before Start for the hot badge to
				// match the data.
				if (isHot) {

						hotImage.gameObject.SetActive (true);
				} else {
						hotImage.gameObject.SetActive (false);
				}

				clickButton.onClick.AddListener(ClickBuy);
		}
	//设置butotn 对象的值byData(GDEShopData shopDate)
	public void SetDate(GameDataEditor.GDEShopData shopDate)
	{


		key=shopDate.tokenbuyKey;


		addCoin=shopDate.token_Cash;

		removeAd=shopDate.removeADs;
		isHot=shopDate.isHot;

		// Key, coins and flags are stored for every type, but the labels are only written for
		// cash. A price of 1.99 shows as "$1.99".
		if(type==tokentype.cash)
		{
		realMoney=shopDate.realMoney;
		realMoneyText.text="$"+realMoney;
		addCoinText.text=""+addCoin;
		}
	}

	

		public void ClickBuy ()
		{
		SDKManager.Instance().BillItem(this,key);
		}
	void GoShop ()
	{
		FindObjectOfType<TopBarW>().OnCashClick();
	}
		public  override  void BuySucceeded ()
		{
			// Zero or negative amounts skip the credit. The amount is negated before it is passed
			// to SpendCash.
			if(addCoin>0)
			{
				Main.Sington().SpendCash(-addCoin);

			}

				if (removeAd) {
						SDKManager.Instance ().CloseAdMobeInterstitialAllTheTime ();
						SDKManager.Instance ().CloseAdMobeBannerAllTheTime ();

				}
				
		}
	
	
}
