using System.Collections.Generic;
using eeGames.Widget;
using UnityEngine;

/// <summary>
/// The shop widget: its coin packs, filled from the shop data, and its cash page.
/// </summary>
public class ShopPanel : Widget
{
	public List<BuyCashButton> cashButtons;
	public GameObject cashPage;

	public ShopPanel()
	{
	}

	protected override void Awake()
	{
		base.Awake ();
		// Filled before the buttons' Start, which reads isHot.
		for (int i = 0; i < cashButtons.Count; i++)
			cashButtons [i].SetDate (Main.Sington ().gameData.Shop [i]);
	}

	void OnDestroy()
	{
		DestroyWidget ();
	}

	public void OnCashButtonClick()
	{
		cashPage.SetActive (true);
	}
}
