using eeGames.Widget;

public class TopBarW : Widget
{
	public TopBarW()
	{
	}

	void OnDestroy()
	{
		DestroyWidget ();
	}

	/// <summary>
	/// Opens the shop on its cash page.
	/// </summary>
	public void OnCashClick()
	{
		WidgetManager.Instance.Push (WidgetName.ShopPanle, true);
		ShopPanel shop = WidgetManager.Instance.GetWidget (WidgetName.ShopPanle) as ShopPanel;
		shop.OnCashButtonClick ();
	}
}
