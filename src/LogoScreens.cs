using UnityEngine;

/// <summary>
/// Logo screens.
/// </summary>
public class LogoScreens : MonoBehaviour 
{
	/// <summary>
	/// Raises the logos complete event.
	/// </summary>
	void OnLogosComplete()
	{
		// Loads the "Intro" scene by name, so it must be in the build settings.
		Application.LoadLevel("Intro");
	}
}
