/*
 * Checks that clicking No ads alone leaves the label unchanged, and that it reads "No ads: OK"
 * only once the store approves the purchase.
 */
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class NoAdsTests : TestWorld
{
	[Fact]
	public void NoAdsButtonShowsOkOnlyAfterThePurchaseIsApproved()
	{
		LoadScene();
		Run(0.02f);
		Text label = scene.Get<Text>("NoAdsButton");
		Assert.Equal("No ads", label.text);

		scene.Get<Button>("NoAdsButton").Click();
		Assert.Equal("No ads", label.text);

		Store.ApprovePurchases();
		scene.Get<Button>("NoAdsButton").Click();
		Assert.Equal("No ads: OK", label.text);
	}
}
