// Stand-in for the in-app billing plug-in: a billing service, not rebuilt. It answers unpaid:
// a purchase or a restore raises no success event.
using System;
using UnityEngine;

public class IAPPlugin
{
	public static event Action<string, string, float> onPurchaseSuccessfullEvent;
	public static event Action<string, string, float> onRestorePurchasesEvent;

	public static void BuyProduct(string sku) { Debug.Log("IAPPlugin: BuyProduct " + sku + ": not paid"); }

	public static void RestorePurchases() { Debug.Log("IAPPlugin: RestorePurchases: nothing paid to restore"); }
}
