/*
 * Shows an item's count and cooldown. UseItem covers the icon with a 57×57 mask that tweens to
 * zero height over cdTime, and CDOver then re-applies the stored count.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class ItemButton : MonoBehaviour {
    public tk2dTiledSprite mask;
    public EasyFontTextMesh numbertext;

    private int numberCount;
	public float cdTime = 5;

	public bool isCanUse = true;
	// Use this for initialization
	void Start () {
		mask.dimensions = new Vector2 (57, 0);
		isCanUse = true;
    }

    public void UseItem()
    {
        mask.dimensions = new Vector2(57, 57);
		Invoke ("CDOver", cdTime);
		isCanUse = false;
        HOTween.To(mask, cdTime, new TweenParms().Prop("dimensions", new Vector2(57, 0)).Ease(EaseType.Linear));
	}

	void CDOver()
	{
		isCanUse = true;
		SetNumber (numberCount);
	}

	public void SetNumber(int number)
	{
		numbertext.Text = "x" + number;
		// A count of 0 or less keeps the mask full and the button unusable; going from 0 to a
		// positive count clears it.
		if (number <= 0) {
			isCanUse = false;
			HOTween.Kill(mask);
			mask.dimensions = new Vector2(57, 57);
						
		}
		if (number > 0 && numberCount == 0) {
			isCanUse = true;
			mask.dimensions = new Vector2(57, 0);		
		}
		numberCount = number;
	}
}
