/*
 * Builds the game-over scene in code with SceneKit's helpers. It makes one orthographic main
 * camera, then a root object carrying GameOverScript, and fills the script's fields with the
 * objects it creates under that root. The three result banners and the loading object start
 * inactive, and the text objects, buttons and rating dialog start active. Two objects get no
 * script field: a "LevelComplete" child of the root, and a separate "Canvas" root holding an
 * inactive "Banner frame".
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The "Game Over" scene: the result banners, the typed message, the buttons, the rating dialog
/// below the screen, and the "LevelComplete" and "Canvas" objects that GameOverScript finds.
/// </summary>
public static class GameOverScene
{
	public static void Build()
	{
		Camera camera = Camera("Game Over Camera", null, new Vector3(0, 0, -10), true, 0);
		// The MainCamera tag is what Camera.main looks up.
		camera.tag = "MainCamera";
		GameObject root = Make("Game Over", null, Vector3.zero);
		GameOverScript script = root.AddComponent<GameOverScript>();
		script.camera = camera.gameObject;
		// The three banners share local position (0, 3, 0) and all start hidden, so whichever one
		// is later shown takes the same spot.
		script.crash = Make("Crash", root.transform, new Vector3(0, 3, 0), false);
		script.timeUp = Make("Time up", root.transform, new Vector3(0, 3, 0), false);
		script.levelComplete = Make("Level complete", root.transform, new Vector3(0, 3, 0), false);
		script.earningTxt = Text("Message", root.transform, new Vector3(0, 1, 0)).gameObject;
		script.totalEarningTxt = Text("Total earning", root.transform, new Vector3(0, 0, 0)).gameObject;
		script.timeTxt = Text("Time", root.transform, new Vector3(0, -0.5f, 0)).gameObject;
		script.levelTxt = Text("Level text", root.transform, new Vector3(0, 2, 0)).gameObject;
		script.buttons = Make("Buttons", root.transform, new Vector3(0, -3, 0));
		// Shared by the three main buttons and the three dialog buttons; the remove-ads button
		// gets a 1x1x1 box instead.
		var buttonSize = new Vector3(2.5f, 1, 1);
		script.restartButton = Box("Restart", script.buttons.transform, new Vector3(-4, 0, 0), buttonSize);
		script.mainMenuButton = Box("Main menu", script.buttons.transform, new Vector3(0, 0, 0), buttonSize);
		script.nextButton = Box("Next", script.buttons.transform, new Vector3(4, 0, 0), buttonSize);
		script.removeAds = Box("Remove ads", root.transform, new Vector3(7, 4, 0), new Vector3(1, 1, 1));
		script.loading = Make("Loading", root.transform, Vector3.zero, false);
		// The rating dialog sits five units below centre and one unit nearer the camera (z -1).
		// Its buttons sit half a unit nearer still, so they lie in front of the other objects
		// along the camera's view.
		script.dialog = Make("Rate dialog", root.transform, new Vector3(0, -5, -1));
		script.dialogYesButton = Box("Rate yes", script.dialog.transform, new Vector3(-3, -1, -0.5f), buttonSize);
		script.dialogNoButton = Box("Rate no", script.dialog.transform, new Vector3(0, -1, -0.5f), buttonSize);
		script.dialogFeedBackButton = Box("Rate feedback", script.dialog.transform, new Vector3(3, -1, -0.5f), buttonSize);
		script.levelCompleteClip = Clip("level complete");
		script.gameOverClip = Clip("game over");
		script.click = Clip("click");
		script.typingSound = Clip("typing");
		script.effectAudioSource = Audio(root);
		Make("LevelComplete", root.transform, new Vector3(0, 4, 0));
		GameObject canvas = Make("Canvas", null, Vector3.zero);
		Make("Banner frame", canvas.transform, Vector3.zero, false);
	}
}
