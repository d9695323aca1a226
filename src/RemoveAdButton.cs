/*
 * 解除广参素添加了条件，只有在SDK 里面设置了可关闭广告的情况下，才可干行点击打开对应的窗口。
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using eeGames.Widget;
/// <summary>
/// Greys itself in Start if SDKManager reports interstitials off. That check runs only once.
/// </summary>
public class RemoveAdButton : MonoBehaviour,IPointerUpHandler
{
		public bool showShop2 = false;
		void Start ()
		{
				if (!SDKManager.Instance ().isAdmobInterstitialOpen) {
						GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
				}
		}

		public void OnPointerUp (PointerEventData eventData)
		{
				// A release does nothing unless interstitials are open; then showShop2 chooses
				// which shop panel is pushed.
				if (SDKManager.Instance ().isAdmobInterstitialOpen) {
						if (!showShop2) {
								WidgetManager.Instance.Push (WidgetName.ShopPanle, true, false, false, false);
						} else {
								WidgetManager.Instance.Push (WidgetName.ShopPanle2, true, false, false, false);
						}
				}
		}
}
