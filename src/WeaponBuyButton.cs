/*
 * Coin purchase of a bundle of one consumable. Start wires cashBuyButton to OnCashBuy. If money
 * covers the price, it is deducted and BuySucceed adds number to the stock picked by _weaponType.
 * Otherwise a dialog offers GoShop, which opens the shop on its cash tab.
 */
using DarkTonic.MasterAudio;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

/*
 * 武器购买的按扭对象
 */
public class WeaponBuyButton : MonoBehaviour {

	public enum weaponType
	{
		oil,
		boost,
		EMP

	}
	public int number =3;
	public int price=2000;


	public Image iconImage;

	public Text priceText;
	public Text numberText;

	public Button cashBuyButton;

	public WeaponBuyButton.weaponType _weaponType;


	// Use this for initialization
	void Start () {

	priceText.text=""+price;
	numberText.text=""+number;
		cashBuyButton.onClick.AddListener (OnCashBuy);


	}
	
	public void OnCashBuy()
	{
		// Money equal to the price is enough. With 2500 money, price 2000 and number 3, money
		// drops to 500 and the chosen stock gains 3.
		if (Main.Sington ().GetUserData ().money >= price) {
			Main.Sington ().GetUserData ().money -= price;
						BuySucceed ();
				} else {


						// "GoShop" names the method below for the dialog to call back.
						InfoWindowsCtrl.AddInfo (this.gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop", false);

		}
	}

	void GoShop()
	{
				WidgetManager.Instance.Push (WidgetName.ShopPanle, true);
				// The as-cast gives null if the widget under that name is not a ShopPanel.
				ShopPanel shop = WidgetManager.Instance.GetWidget (WidgetName.ShopPanle) as ShopPanel;
				shop.OnCashButtonClick ();


	}

	public void BuySucceed()
	{
			if (_weaponType == weaponType.oil) {
				Debug.Log(" if (_weaponType==weaponType .oil )");
		Debug.Log(" Main.Sington().GetUserData().oil :" +Main.Sington().GetUserData().oil);
				Debug.Log("number :"+number);
				Main.Sington ().GetUserData ().oil +=number;

		}
		else if (_weaponType==weaponType .boost) {

				Main.Sington ().GetUserData ().boost +=number;
		}
		else if (_weaponType==weaponType .EMP) {

				Main.Sington ().GetUserData ().EMP +=number;
		}

			MasterAudio.PlaySound("Buy");
	}



}
