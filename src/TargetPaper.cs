/*
 * Shows a mission target. ResetPhoto replays the "TargetPaper" tween, then sets the photo sprite
 * by name and the reward text.
 */
using UnityEngine;

public class TargetPaper : MonoBehaviour
{
	public tk2dSprite photo;
	public tk2dTextMesh money;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	public void ResetPhoto(string photoname,int earnmoney)
	{
	UITweenCtrl.SingTon().SetHide("TargetPaper");
	UITweenCtrl.SingTon().Show("TargetPaper");
	photo.SetSprite(photoname);
		money.text = "" + earnmoney;
		money.Commit();
	}
	
}
