/// <summary>
/// The older UI's tween groups by name; it does UITween's job through UITween's calls.
/// </summary>
public class UITweenCtrl
{
	private static UITweenCtrl _single;

	public static UITweenCtrl SingTon()
	{
		if (_single == null)
			_single = new UITweenCtrl ();
		return _single;
	}

	public void Show(string name)
	{
		UITween.ShowTween (name);
	}

	public void Hide(string name)
	{
		UITween.HideTween (name);
	}

	public void SetHide(string name)
	{
		foreach (UITween t in UITween.AllThisName(name))
			t.SetHide ();
	}
}
