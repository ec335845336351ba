/*
 * Buys and checks the no_ads product: a successful purchase refreshes NoAdsIAPButton, and
 * HasBought asks the store for a receipt.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class NoAdsIAPManager : MonoBehaviour
{
	public const string PRODUCT_ID = "no_ads";

	public NoAdsIAPButton NoAdsIAPButton;

	public bool HasBought
	{
		get { return Store.HasReceipt(PRODUCT_ID); }
	}

	public void BuyNoAds()
	{
		Store.Purchase(PRODUCT_ID, ok =>
		{
			if (ok)
				NoAdsIAPButton.UpdateInterface();
		});
	}
}
