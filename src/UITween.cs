using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A member of a tween group by name: showing scales it up to one, hiding scales it down to zero.
/// The tweens run on real time, so they play while the game is paused.
/// </summary>
public class UITween : MonoBehaviour {
	public string tweenName;
	public float duration = 0.3f;
	public bool isShow;

	public static List<UITween> AllThisName(string name)
	{
		List<UITween> list = new List<UITween> ();
		foreach (UITween t in FindObjectsOfType<UITween>()) {
			if (t.tweenName == name)
				list.Add (t);
		}
		return list;
	}

	public static void ShowTween(string name)
	{
		foreach (UITween t in AllThisName(name))
			t.Play (true);
	}

	public static void HideTween(string name)
	{
		foreach (UITween t in AllThisName(name))
			t.Play (false);
	}

	public void ShowAllThisName()
	{
		ShowTween (tweenName);
	}

	public void HideAllThisName()
	{
		HideTween (tweenName);
	}

	public void SetHide()
	{
		isShow = false;
		transform.localScale = Vector3.zero;
	}

	void Play(bool show)
	{
		isShow = show;
		transform.DOScale (show ? Vector3.one : Vector3.zero, duration).SetUpdate (true);
	}
}
