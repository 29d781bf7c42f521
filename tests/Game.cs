using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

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

	/// <summary>
	/// Saves a full points table: P0 with 500 down to P4 with 100.
	/// </summary>
	protected static void SaveTopFive()
	{
		for (int i = 0; i < 5; i++)
		{
			PlayerPrefs.SetString("sName" + i, "P" + i);
			PlayerPrefs.SetInt("sScore" + i, 500 - 100 * i);
		}
	}

	protected static Transform Ship { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

	protected static T[] All<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }

	/// <summary>
	/// Runs frame by frame until done holds (at most 20 s).
	/// </summary>
	protected static void Until(Func<bool> done)
	{
		for (int i = 0; i < 1200 && !done(); i++) Host.Frames(1);
		Assert.True(done());
	}

	protected static bool Whole(Block b) { return b != null && b.GetComponent<MeshRenderer>().enabled; }

	/// <summary>
	/// Waits until the next shot leaves and returns it.
	/// </summary>
	protected static GameObject NextShot()
	{
		Until(() => Find("Bullet(Clone)") == null);
		Until(() => Find("Bullet(Clone)") != null);
		return Find("Bullet(Clone)");
	}

	/// <summary>
	/// The score just before Shoot put its block in the way.
	/// </summary>
	protected int scoreAtShot;

	/// <summary>
	/// When the next shot leaves, puts the prefab's copy 2 ahead of it in the ship's lane, as a floor
	/// does, and waits until the shot has hit it.
	/// </summary>
	protected Block Shoot(string prefab)
	{
		Vector3 at = new Vector3(Ship.position.x, 0.55f, NextShot().transform.position.z + 2);
		scoreAtShot = GameManager.Instance.GameScore;
		Block block = Place(prefab, at);
		Until(() => !Whole(block));
		return block;
	}

	/// <summary>
	/// A copy of a floor's block or pickup prefab, made as the floor makes them.
	/// </summary>
	protected static Block Place(string prefab, Vector3 at)
	{
		BlockManager floor = All<BlockManager>()[0];
		GameObject template = floor.blockPrefabs.Concat(floor.pickupPrefabs).First(p => p.name == prefab);
		return ((GameObject)UnityEngine.Object.Instantiate(template, at, Quaternion.identity)).GetComponent<Block>();
	}

	/// <summary>
	/// Waits until a block stands in the lane beside the ship, about 0.6 ahead, then hops into it (the
	/// ship holds its z while it hops).
	/// </summary>
	protected Block Crash()
	{
		Block block = null;
		Until(() => Ship.GetComponent<Ship>().startMovement && (block = All<Block>().FirstOrDefault(b => Whole(b)
			&& Math.Abs(Math.Abs(b.transform.position.x - Ship.position.x) - 2) < 0.01f
			&& Math.Abs(b.transform.position.z - Ship.position.z - 0.6f) < 0.1f)) != null);
		Play(block.transform.position.x < Ship.position.x ? "left" : "right", "wait 0.5");
		return block;
	}
}
