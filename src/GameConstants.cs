/// <summary>
/// State shared across scenes: the level being played and the shots fired in it.
/// </summary>
public class GameConstants
{
	public static bool isFirstRun = true;
	// 0-based; PlayerPrefs "Level" holds levelNo + 1.
	public static int levelNo;
	public static int gunIndex;
	public static int bulletShot;
	// Shots allowed in a level before running out ends it.
	public static int bulletCountForLevel = 100;
}
