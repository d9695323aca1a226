using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chase's uGUI item button, as ItemButton is for tk2d: the count, a cooldown mask after each
/// use, and the price shown while the item must be bought.
/// </summary>
public class ItemButtonInGame : MonoBehaviour {
	public Text numbertext;
	// The unlimited sign that VIP2 shows in place of the count.
	public GameObject intObj;
	public int price = 500;
	public UITween buyeffects;
	public Image mask;
	public GameObject buyState;
	public Text priceText;
	public float cdTime = 5;
	public bool isCanUse = true;

	void Start () {
		mask.enabled = false;
		priceText.text = "" + price;
	}

	public void UseItem()
	{
		mask.enabled = true;
		isCanUse = false;
		Invoke ("CDOver", cdTime);
	}

	void CDOver()
	{
		mask.enabled = false;
		isCanUse = true;
	}

	public void SetNumber(int number)
	{
		numbertext.text = "x" + number;
		intObj.SetActive (false);
	}

	public void SetTobuyState(bool tobuy)
	{
		buyState.SetActive (tobuy);
	}
}
