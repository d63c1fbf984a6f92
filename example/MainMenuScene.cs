/*
 * Builds the main menu scene: an orthographic main camera, then a menu root carrying
 * MainMenuScript. The script's fields get the buttons, exit dialog, click clip and audio source
 * created here. Each menu and exit-dialog button gets a DialogButton to report touch-downs. The
 * purchase handler receives the remove-ads button, and the consent component gets its own privacy
 * button, whose onClick calls PrivacyStatusChange.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The "Main Menu" scene: the menu buttons seen by an orthographic camera, the exit dialog below
/// the screen, the purchase handler, the privacy button and the pause label.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		Camera camera = Camera("Menu Camera", null, new Vector3(0, 0, -10), true, 0);
		camera.tag = "MainCamera";
		GameObject menu = Make("Main Menu", null, Vector3.zero);
		MainMenuScript script = menu.AddComponent<MainMenuScript>();
		script.HudCamera = camera;
		script.clip = Clip("click");
		script.audioSource = Audio(menu);
		var buttonSize = new Vector3(3, 1, 1);
		script.playButton = Box("Play", menu.transform, new Vector3(0, 2, 0), buttonSize);
		script.moreappsButton = Box("More apps", menu.transform, new Vector3(0, 0.5f, 0), buttonSize);
		script.feedbackButton = Box("Feedback", menu.transform, new Vector3(0, -1, 0), buttonSize);
		script.removeAds = Box("Remove ads", menu.transform, new Vector3(-5, -3, 0), buttonSize);
		script.restore = Box("Restore", menu.transform, new Vector3(5, -3, 0), buttonSize);
		// The exit dialog starts active, five units down and one unit toward the camera; its
		// buttons sit half a unit nearer still.
		script.exitDialog = Make("Exit dialog", menu.transform, new Vector3(0, -5, -1));
		script.exitDialogYesButton = Box("Yes", script.exitDialog.transform, new Vector3(-2, -1, -0.5f), buttonSize);
		script.exitDialogNoButton = Box("No", script.exitDialog.transform, new Vector3(2, -1, -0.5f), buttonSize);
		// Listing the seven buttons once gives each exactly one DialogButton.
		foreach (GameObject button in new[] { script.playButton, script.moreappsButton, script.feedbackButton, script.removeAds,
			script.restore, script.exitDialogYesButton, script.exitDialogNoButton })
			button.AddComponent<DialogButton>();

		menu.AddComponent<PurchaseHandler>().removeadsButton = script.removeAds;

		ConsentAvailability consent = menu.AddComponent<ConsentAvailability>();
		consent.PrivacyPolicyURL = "https://example.com/privacy";
		// Unlike the menu buttons, the privacy button starts inactive.
		consent.PrivacyStatusBtn = Box("Privacy", menu.transform, new Vector3(7, 4, 0), new Vector3(1, 1, 1), false);
		consent.PrivacyStatusBtn.AddComponent<Button>().onClick = consent.PrivacyStatusChange;

		menu.AddComponent<AppPaused>();
	}
}
