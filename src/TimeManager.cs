/// <summary>
/// The game's time scale: 0 stops game time, 1 runs it. TimeManagerCtrl applies it.
/// </summary>
public static class TimeManager
{
	public static float scale = 1;
}
