using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the start (example/) as a player would: its scenes and its commands, with the printed
/// output collected.
/// </summary>
public abstract class GameTest : EngineTest
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(output);
		Program.Start();
	}

	public override void Dispose()
	{
		Console.SetOut(console);
		base.Dispose();
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	protected string Play(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Program.Run(command);
		return output.ToString();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	/// <summary>
	/// From Logo, the game manager's play button: the Game scene with the count-down over.
	/// </summary>
	protected void ToGame()
	{
		Play("send GameManager OnLoadGame", "wait 6.2");
	}

	protected static Transform Ship { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

	/// <summary>
	/// Waits until a block stands in the lane beside the ship, about one unit ahead, then hops into it.
	/// </summary>
	protected void Crash()
	{
		for (int i = 0; i < 2000; i++)
		{
			Block block = UnityEngine.Object.FindObjectsOfType<Block>().FirstOrDefault(b =>
				Math.Abs(Math.Abs(b.transform.position.x - Ship.position.x) - 2) < 0.01f
				&& Math.Abs(b.transform.position.z - Ship.position.z - 1) < 0.1f && b.collider.enabled);
			if (block != null && Ship.GetComponent<Ship>().startMovement)
			{
				Play(block.transform.position.x < Ship.position.x ? "left" : "right", "wait 0.5");
				return;
			}
			Play("wait 0.02");
		}
		throw new InvalidOperationException("no block came up beside the ship");
	}
}
