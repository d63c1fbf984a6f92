/*
 * Listens for purchase and restore events while enabled. When either reports the remove-ads
 * product, it hides the remove-ads button, stores a PlayerPrefs flag and destroys the banner ad.
 */
using UnityEngine;

public class PurchaseHandler : MonoBehaviour 
{
	public GameObject removeadsButton;

	void OnEnable () 
	{
		// Subscribing here and unsubscribing in OnDisable means a disabled handler gets no
		// callbacks.
		IAPPlugin.onPurchaseSuccessfullEvent += onSuccess;
		IAPPlugin.onRestorePurchasesEvent += onRestored;
	}
	
	void OnDisable()
	{
		IAPPlugin.onPurchaseSuccessfullEvent -= onSuccess;
		IAPPlugin.onRestorePurchasesEvent -= onRestored;
	}
	
	public void onSuccess( string categoryName, string skuId, float value )
	{
		if (skuId == "gbbt_remove_ads") 
		{
			removeadsButton.SetActive(false);
			PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs , 1);	
			// Saving at once writes the flag to disk, so it survives even if the app quits soon
			// after.
			PlayerPrefs.Save();
			
			// Destroy Banner Ad
			MoPubAds.destroyBanner();
		}
	}	
	
	/// <summary>
	/// A restored purchase takes the same steps, so any other SKU is ignored.
	/// </summary>
	public void onRestored( string categoryName, string skuId, float value )
	{
		if (skuId == "gbbt_remove_ads")
		{
			// Disable Store Button
			removeadsButton.SetActive(false);
			PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs , 1);	
			PlayerPrefs.Save();
			
			// Destroy Banner Ad
			MoPubAds.destroyBanner();
		}
	}
}
