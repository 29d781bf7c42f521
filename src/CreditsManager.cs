/*
 * Loads the scene named Menu when its button handler is invoked.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour 
{
	public void OnClickMenu()
	{
		Application.LoadLevel("Menu");
	}
}
