using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads Logo and reads commands from standard input until "quit"
/// or its end. Scene loads, opened addresses and logs print as they happen.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line);
		}
	}

	/// <summary>
	/// Registers the scenes and loads Logo, the first one.
	/// </summary>
	public static void Start()
	{
		Scenes.Register();
		Application.LoadLevel("Logo");
		Host.Frames(1);
	}

	/// <summary>
	/// wait SECONDS | left | right | send OBJECT METHOD | type OBJECT TEXT | show
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		if ((command == "send" || command == "type") && target == null)
		{
			Console.WriteLine("No active object " + (words.Length > 1 ? words[1] : "named"));
			return;
		}
		switch (command)
		{
			case "wait":
				Host.Seconds(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "left":
			case "right":
				// the Horizontal axis for one frame
				Host.SetAxis("Horizontal", command == "left" ? -1 : 1);
				Host.Frames(1);
				Host.SetAxis("Horizontal", 0);
				break;
			case "send":
				target.SendMessage(words[2]);
				break;
			case "type":
				target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Commands: wait SECONDS, left, right, send OBJECT METHOD, type OBJECT TEXT, show, quit");
				break;
		}
	}

	/// <summary>
	/// The scene, each active label's object and text, and in Game the ship and the whole blocks and
	/// pickups ahead with their lane and distance.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("Showing " + Application.loadedLevelName);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
		{
			Console.WriteLine("  " + label.name + ": " + label.text);
		}
		GameObject ship = GameObject.FindGameObjectWithTag("Player");
		if (ship == null) return;
		Vector3 at = ship.transform.position;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  Ship: lane {0:0} at {1:0.0}, lives {2}",
			at.x, at.z, GameManager.Instance.PlayerLives));
		foreach (Block block in UnityEngine.Object.FindObjectsOfType<Block>()
			.Where(b => b.transform.position.z > at.z - 1 && b.GetComponent<MeshRenderer>().enabled)
			.OrderBy(b => b.transform.position.z))
		{
			Vector3 p = block.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0}: lane {1:0}, {2:0.0} ahead",
				block.name, p.x, p.z - at.z));
		}
	}
}
