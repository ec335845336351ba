// Stand-in for Google Play Games (GooglePlayGames): starts signed out; signing in always succeeds.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		bool _authenticated;

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public bool IsAuthenticated()
		{
			return _authenticated;
		}

		public void Authenticate(System.Action<bool> callback)
		{
			_authenticated = true;
			UnityEngine.Debug.Log("PlayGames: signed in");
			callback?.Invoke(true);
		}

		public void SignOut()
		{
			_authenticated = false;
			UnityEngine.Debug.Log("PlayGames: signed out");
		}
	}
}
