using UnityEngine;

/// <summary>
/// Bool values kept in PlayerPrefs as the ints 1 and 0, and the first-run state GameManager reads
/// at start-up.
/// </summary>
public static class PlayerPrefsX
{
	// True once the game has run before on this install.
	public static bool setInitialState;

	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}
}
