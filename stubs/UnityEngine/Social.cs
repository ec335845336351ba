// Stand-in for Unity's Social API (UnityEngine.Social): reports are printed and succeed.
namespace UnityEngine
{
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
		{
			Debug.Log("Social: ReportProgress " + achievementID + " " + progress);
			callback(true);
		}

		public static void ReportScore(long score, string board, System.Action<bool> callback)
		{
			Debug.Log("Social: ReportScore " + board + " " + score);
			callback(true);
		}
	}
}
