using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the game scene and runs the engine stand-in's frame loop in real time, taking typed commands
/// (a/left, d/right, click NAME, quit) and printing what changes on screen, the brick stack included.
/// </summary>
public static class Program
{
	static Dictionary<Object, string> _shown = new Dictionary<Object, string>();
	static string _bricksShown = "Bricks:";

	public static void Main()
	{
		var commands = new ConcurrentQueue<string>();
		new Thread(() =>
		{
			string line;
			while ((line = System.Console.ReadLine()) != null)
			{
				commands.Enqueue(line.Trim());
			}
			commands.Enqueue("quit");
		}) { IsBackground = true }.Start();

		var scene = GameScene.Load();
		var clock = Stopwatch.StartNew();
		double last = 0;
		while (true)
		{
			while (commands.TryDequeue(out var command))
			{
				if (command == "quit")
				{
					return;
				}
				Run(scene, command);
			}
			Thread.Sleep(15);
			double now = clock.Elapsed.TotalSeconds;
			FrameLoop.Step((float)(now - last));
			last = now;
			PrintChanges(scene.root.transform);
			PrintBricks(scene.game.bricks);
		}
	}

	/// <summary>Bricks are images, so the stack is printed as one line when it changes: front brick first, the side of a
	/// NORMAL brick, TYPE:SIDE of any other.</summary>
	static void PrintBricks(List<Brick> bricks)
	{
		string line = "Bricks:";
		foreach (var brick in bricks)
		{
			line += " " + (brick.type == Brick.Type.NORMAL ? "" : brick.type + ":") + brick.side;
		}
		if (line != _bricksShown)
		{
			_bricksShown = line;
			System.Console.WriteLine(line);
		}
	}

	static void Run(GameScene scene, string command)
	{
		if (command == "a" || command == "left")
		{
			FrameLoop.PressKey(KeyCode.LeftArrow);
		}
		else if (command == "d" || command == "right")
		{
			FrameLoop.PressKey(KeyCode.RightArrow);
		}
		else if (command.StartsWith("click "))
		{
			var target = scene.Find(command.Substring(6).Trim());
			if (target == null)
			{
				System.Console.WriteLine("No object named " + command.Substring(6).Trim());
			}
			else if (target.GetComponent<Button>() != null)
			{
				target.GetComponent<Button>().Click();
			}
			else if (target.GetComponent<Toggle>() != null)
			{
				target.GetComponent<Toggle>().Click();
			}
		}
		else if (command.Length > 0)
		{
			System.Console.WriteLine("Commands: a | left, d | right, click NAME, quit");
		}
	}

	static void PrintChanges(Transform parent)
	{
		foreach (var text in Components<Text>(parent))
		{
			if (text.gameObject.activeInHierarchy)
			{
				Print(text, text.text);
			}
		}
		foreach (var toggle in Components<Toggle>(parent))
		{
			if (toggle.gameObject.activeInHierarchy)
			{
				Print(toggle, toggle.isOn.ToString());
			}
		}
		foreach (var button in Components<Button>(parent))
		{
			Print(button, button.gameObject.activeInHierarchy ? "shown" : "hidden");
		}
	}

	static void Print(Object item, string value)
	{
		if (!_shown.TryGetValue(item, out var before) || before != value)
		{
			_shown[item] = value;
			System.Console.WriteLine(item.name + ": " + value);
		}
	}

	static List<T> Components<T>(Transform parent)
	{
		var found = new List<T>();
		parent.GetComponents(found);
		for (int i = 0; i < parent.childCount; i++)
		{
			found.AddRange(Components<T>(parent.GetChild(i)));
		}
		return found;
	}
}
