// Stand-in for the MoPub ads SDK's shared types: ad positions and consent states.
public class MoPubBase
{
	public enum AdPosition { TopCenter }

	public static class Consent
	{
		public enum Status { Unknown, Denied, Consented }
	}
}
