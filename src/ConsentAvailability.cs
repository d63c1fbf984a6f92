using UnityEngine;

public class ConsentAvailability : MonoBehaviour {

	private MoPubBase.Consent.Status consentStatus;
	public string PrivacyPolicyURL;
	public GameObject PrivacyStatusBtn;

	/// <summary>
	/// Nullable because the MoPub applicability value may be unknown; only an explicit true opens
	/// the consent dialog.
	/// </summary>
	private bool? _isGdprApplicable = false;

	// Use this for initialization
	void Start () {
		_isGdprApplicable = MoPubAndroid.IsGdprApplicable;

		// consentStatus is never assigned, so it keeps its default status, and the button is shown whenever
		// that default is neither Consented nor Denied.
		if (consentStatus != MoPubBase.Consent.Status.Consented && consentStatus != MoPubBase.Consent.Status.Denied) {
			Debug.Log ("Not Consented"); PrivacyStatusBtn.SetActive (true);
		}
	}

	/// <summary>
	/// Where GDPR applies, the consent dialog is loaded and then shown 2 s later. In every other
	/// case the privacy policy URL opens instead.
	/// </summary>
	public void PrivacyStatusChange() {
		Debug.Log ("To Load");
		if (_isGdprApplicable == true) {
			MoPubAndroid.LoadConsentDialog ();
			Invoke ("ToShow", 2);
		}
		else{
			Application.OpenURL(PrivacyPolicyURL);
		}
	}

	public void ToShow(){
		Debug.Log ("To Show");
		MoPubAndroid.ShowConsentDialog ();
	}
}
