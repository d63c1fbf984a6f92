using UnityEngine;

/// <summary>
/// This game's scenes in build order. "Level Selection" and "GunSelection" have no builder here
/// and load empty. Level_1 is every level: PlayerPrefs "Level" picks it, and levelNo is set from
/// it as the Level Selection scene would.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("Main Menu", () => { SceneKit.Clear(); MainMenuScene.Build(); });
		Engine.AddScene("Level Selection", null);
		Engine.AddScene("GunSelection", null);
		Engine.AddScene("Level_1", () => { SceneKit.Clear(); GameConstants.levelNo = PlayerPrefs.GetInt("Level") - 1; LevelScene.Build(); });
		Engine.AddScene("Game Over", () => { SceneKit.Clear(); GameOverScene.Build(); });
	}
}
