// Stand-in for the Facebook SDK (Facebook.Unity): starts logged out, a login grants what it asks, answers come next frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public interface IResult
	{
		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public interface ILoginResult : IResult
	{
	}

	class Result : IGraphResult, ILoginResult
	{
		public string RawResult { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public List<string> Permissions { get; } = new List<string>();
	}

	public static class FB
	{
		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		/// <summary>
		/// Unlike the SDK, which shows a dialog and can report a cancel or an error, every login
		/// here succeeds on the next frame with all the permissions asked.
		/// </summary>
		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			string asked = string.Join(", ", permissions);
			Debug.Log("Facebook: login " + asked);
			FrameLoop.Post(() =>
			{
				AccessToken token = AccessToken.CurrentAccessToken ?? new AccessToken();
				token.Permissions.AddRange(permissions.Except(token.Permissions).ToList());
				AccessToken.CurrentAccessToken = token;
				callback?.Invoke(new Result { RawResult = "granted " + asked });
			});
		}

		public static void LogOut()
		{
			Debug.Log("Facebook: logout");
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// A null formData or callback throws in this stub, though the SDK takes both as optional.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
		{
			string request = method + " " + query + " {" + string.Join(", ", formData.Select(p => p.Key + "=" + p.Value)) + "}";
			Debug.Log("Facebook: API " + request);
			FrameLoop.Post(() => callback(new Result { RawResult = request }));
		}
	}
}
