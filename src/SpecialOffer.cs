/*
 * One-off coin pack. ClickBuy bills key through SDKManager. BuySucceeded adds AddCoin straight to
 * Main's coins, may close ads, and destroys its own GameObject.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

/*
 * 金币超市里面的　SpecialOffer
 */

public class SpecialOffer :SDKComponent
{
		public string key;
		public int AddCoin;
		public bool removeAd=false;
		
		public void ClickBuy ()
		{
		SDKManager.Instance().BillItem(this,key);
		}
		
		public  override void BuySucceeded ()
		{
				Main.Sington ().coins += AddCoin;
				Debug.Log("BuyOK");
				
				if (removeAd) {
						SDKManager.Instance ().CloseAdMobeInterstitialAllTheTime ();
						SDKManager.Instance ().CloseAdMobeBannerAllTheTime ();
						
				}
				Destroy (this.gameObject);


		
		}


}
