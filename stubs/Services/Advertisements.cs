// Stand-in for Unity Ads (UnityEngine.Advertisements): every placement is ready and its ad plays to the end.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId = null)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ads: show " + placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
