/*
 * Widget subclass whose OnDestroy calls DestroyWidget; Awake does nothing.
 */
using eeGames.Widget;
public class GarageW : Widget
{
	public GarageW()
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
