/*
 * A button that plays the rewarded placement once. A click raises OnAdStarted, marks the benefit
 * used and shows the ad, and only a Finished result raises OnAdBenefitCompleted. IsReady stays
 * false after use until Reset clears the flag.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GetAdBenefitButton : BaseButton
{
	const string PLACEMENT = "rewardedVideo";

	public event System.Action OnAdStarted;
	public event System.Action OnAdBenefitCompleted;

	bool _benefitUsed;

	public bool interactable
	{
		get { return _button.interactable; }
		set { _button.interactable = value; }
	}

	protected override void Awake()
	{
		base.Awake();
		_button.onClick.AddListener(ShowAd);
	}

	public bool IsReady()
	{
		return Advertisement.IsReady(PLACEMENT) && !_benefitUsed;
	}

	public void Reset()
	{
		_benefitUsed = false;
	}

	void ShowAd()
	{
		if (OnAdStarted != null)
			OnAdStarted();
		_benefitUsed = true;
		Advertisement.Show(PLACEMENT, new ShowOptions { resultCallback = OnAdResult });
	}

	void OnAdResult(ShowResult result)
	{
		if (result == ShowResult.Finished && OnAdBenefitCompleted != null)
			OnAdBenefitCompleted();
	}
}
