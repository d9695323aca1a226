using eeGames.Widget;

/*
 * 设置页的数据模型文件
 * 声明与控制
 */
public class SettingPanelW : Widget
{
	public SettingPanelW()
	{
	}

	/// <summary>
	/// Empty override without base.Awake, so the base Awake never runs here.
	/// </summary>
	protected override void Awake()
	{
	}


	void OnDestroy()
	{
	// Releases the widget when its object is destroyed.
	DestroyWidget();
	}

}
