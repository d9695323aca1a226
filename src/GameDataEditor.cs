using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	/// <summary>
	/// The game's data file, Resources/GameData: the levels, the coin packs and the items' maxima.
	/// </summary>
	[Serializable]
	public class GDEData
	{
		public int startMoney;
		public List<GDELevelDataData> LevelData;
		public List<GDEShopData> Shop;
		public List<GDEItemMaxData> ItemMax;
	}

	/// <summary>
	/// One level. Its unlock and star flags are kept in PlayerPrefs under the keys that the older
	/// level select reads ("Level<n>", "Level<n>Star1" to "Star3"), so both level selects agree.
	/// </summary>
	[Serializable]
	public class GDELevelDataData
	{
		public string Key;
		public int levelNumber;
		public int money;
		public string peoplePhotoPath;
		public bool unlockAtStart;

		public bool isunlcok
		{
			get { return PlayerPrefs.GetInt ("Level" + levelNumber, unlockAtStart ? 1 : 0) != 0; }
			set { PlayerPrefs.SetInt ("Level" + levelNumber, value ? 1 : 0); }
		}
		public bool star1 { get { return PlayerPrefs.GetInt ("Level" + levelNumber + "Star1", 0) != 0; } }
		public bool star2 { get { return PlayerPrefs.GetInt ("Level" + levelNumber + "Star2", 0) != 0; } }
		public bool star3 { get { return PlayerPrefs.GetInt ("Level" + levelNumber + "Star3", 0) != 0; } }
	}

	/// <summary>
	/// One coin pack of the shop.
	/// </summary>
	[Serializable]
	public class GDEShopData
	{
		public string tokenbuyKey;
		public int token_Cash;
		public bool removeADs;
		public bool isHot;
		public float realMoney;
	}

	[Serializable]
	public class GDEItemMaxData
	{
		public string itemname;
		public int max;
	}
}
