// Stand-in for the iTween add-on: Hash and ShakePosition, the two members the game calls.
using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes an object's local position by up to the given amount on each axis for the given time,
/// then puts it back.
/// </summary>
public class iTween : MonoBehaviour
{
	Vector3 amount;
	Vector3 origin;
	float time;
	float elapsed;

	/// <summary>
	/// Pairs of name and value.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Reads "x", "y", "z" (amounts) and "time" (seconds, 1 when missing).
	/// </summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween shake = target.AddComponent<iTween>();
		shake.amount = new Vector3(Read(args, "x", 0f), Read(args, "y", 0f), Read(args, "z", 0f));
		shake.time = Read(args, "time", 1f);
		shake.origin = target.transform.localPosition;
	}

	static float Read(Hashtable args, string key, float missing)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : missing;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time)
		{
			transform.localPosition = origin;
			Destroy(this);
			return;
		}
		transform.localPosition = origin + new Vector3(Random.Range(-amount.x, amount.x),
			Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
	}
}
