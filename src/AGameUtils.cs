using UnityEngine;

/// <summary>
/// Links out of the game: the developer's store page, this game's store page and a feedback mail.
/// </summary>
public class AGameUtils {

	public static string moreAppsUrl = "market://search?q=pub:Developer";
	public static string rateUsUrl = "market://details?id=com.example.game";
	public static string feedbackMail = "mailto:feedback@example.com?subject=Feedback";

	public static void moreAppsLink () {
		Application.OpenURL (moreAppsUrl);
	}

	public static void rateUsLink () {
		Application.OpenURL (rateUsUrl);
	}

	public static void SendFeedbackMail () {
		Application.OpenURL (feedbackMail);
	}
}
