/*
 * Widget subclass whose OnDestroy calls DestroyWidget; Awake does nothing.
 */
using eeGames.Widget;

public class DailyW :Widget
{


	public DailyW()
	{
	}

	protected override void Awake()
	{
		

	}


	void OnDestroy()
	{
	DestroyWidget();
	}
}
