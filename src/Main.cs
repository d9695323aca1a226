using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The persistent object that every scene asks for: the player's data, the game data and 2D
/// sounds. Created, and kept across scenes, when none is there.
/// </summary>
public class Main : MonoBehaviour {
	private static Main _sington;

	public bool isSoundOn = true;
	public bool DebugVersion;
	public GDEData gameData;
	private UserData userData;

	public static Main Sington()
	{
		if (_sington == null) {
			GameObject g = new GameObject ("Main");
			DontDestroyOnLoad (g);
			_sington = g.AddComponent<Main> ();
		}
		return _sington;
	}

	void Awake()
	{
		gameData = JsonUtility.FromJson<GDEData> (((TextAsset)Resources.Load ("GameData")).text);
		userData = new UserData ();
		userData.startMoney = gameData.startMoney;
		// The items' maxima ship with the game data; ShopItemButton reads them as "<item>Max".
		foreach (GDEItemMaxData item in gameData.ItemMax) {
			if (!PlayerPrefs.HasKey (item.itemname + "Max"))
				PlayerPrefs.SetInt (item.itemname + "Max", item.max);
		}
	}

	public UserData GetUserData()
	{
		return userData;
	}

	public int coins
	{
		get { return userData.money; }
		set { userData.money = value; }
	}

	public void ChangeCoin(int delta)
	{
		coins += delta;
	}

	public void SpendCash(int amount)
	{
		coins -= amount;
	}

	/// <summary>
	/// Level number n's data, or null past the last level.
	/// </summary>
	public GDELevelDataData GetNowLevelData(int n)
	{
		foreach (GDELevelDataData level in gameData.LevelData) {
			if (level.levelNumber == n)
				return level;
		}
		return null;
	}

	public List<string> GetKeysBySchema(string schema)
	{
		List<string> keys = new List<string> ();
		if (schema == "LevelData") {
			foreach (GDELevelDataData level in gameData.LevelData)
				keys.Add (level.Key);
		}
		return keys;
	}

	/// <summary>
	/// Silent while isSoundOn is off. There is no 2D panning: pan is taken and not used.
	/// </summary>
	public void Play2DSound(string name, float volume = 1, float pitch = 1, float delay = 0, float pan = 0)
	{
		if (isSoundOn)
			DarkTonic.MasterAudio.MasterAudio.PlaySound (name, volume, pitch, delay);
	}
}

/// <summary>
/// The player's data. Money and the item counts are kept in PlayerPrefs under the keys that the
/// older UI reads, so both UIs see one count.
/// </summary>
public class UserData {
	public int nowlevel = 1;
	public string nowcar = "PoliceCar";
	public int startMoney;

	public int money { get { return PlayerPrefs.GetInt ("Money", startMoney); } set { PlayerPrefs.SetInt ("Money", value); } }
	public int oil { get { return PlayerPrefs.GetInt ("Oil"); } set { PlayerPrefs.SetInt ("Oil", value); } }
	public int boost { get { return PlayerPrefs.GetInt ("Boost"); } set { PlayerPrefs.SetInt ("Boost", value); } }
	public int EMP { get { return PlayerPrefs.GetInt ("Emp"); } set { PlayerPrefs.SetInt ("Emp", value); } }
}
