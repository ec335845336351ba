/*
 * Registers with the global no-ads manager on Start and labels itself by whether the purchase is
 * bought.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class NoAdsIAPButton : BaseButton
{
	void Start()
	{
		GlobalGameManager.Instance.noAdsIAPManager.NoAdsIAPButton = this;
		UpdateInterface();
	}

	public void UpdateInterface()
	{
		label.text = GlobalGameManager.Instance.noAdsIAPManager.HasBought ? "No ads: OK" : "No ads";
	}
}
