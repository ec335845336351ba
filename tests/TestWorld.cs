/*
 * Gives each test a clean start: it points saved preferences at a per-process temp file and wipes
 * it, resets the frame loop and store, signs out of both services, and captures console output.
 * Tests then load a scene, step frames and count printed text. Dispose restores real stdout.
 */
using System.IO;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, fresh saved data and signed-out services, and reads what the stand-ins print.
/// </summary>
public abstract class TestWorld : System.IDisposable
{
	protected readonly StringWriter output = new StringWriter();
	protected GameScene scene;

	protected TestWorld()
	{
		// The process id keeps separate test processes from sharing one preferences file.
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "TOnFireTests" + System.Environment.ProcessId, "PlayerPrefs.json");
		PlayerPrefs.DeleteAll();
		FrameLoop.Reset();
		Store.Reset();
		FB.LogOut();
		PlayGamesPlatform.Instance.SignOut();
		System.Console.SetOut(output);
	}

	protected OnFirePrototype Game
	{
		get { return scene.game; }
	}

	protected GameScene LoadScene()
	{
		return scene = GameScene.Load();
	}

	protected void Run(float seconds, float step = 0.02f)
	{
		// Rounding turns 1 second at 0.02 into 50 steps even if the quotient comes out just under
		// 50.
		for (int i = (int)System.Math.Round(seconds / step); i > 0; i--)
		{
			FrameLoop.Step(step);
		}
	}

	protected bool RunUntil(System.Func<bool> condition, float maxSeconds = 30, float step = 0.02f)
	{
		for (float t = 0; t < maxSeconds && !condition(); t += step)
		{
			FrameLoop.Step(step);
		}
		// Checking again means a condition met on the last step still returns true, so false means
		// the time ran out.
		return condition();
	}

	protected int Count(string printed)
	{
		// Splitting "xAyA" on "A" gives three pieces, so two matches are counted. Overlapping
		// matches are not counted.
		return output.ToString().Split(printed).Length - 1;
	}

	public void Dispose()
	{
		FrameLoop.Reset();
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
	}
}
