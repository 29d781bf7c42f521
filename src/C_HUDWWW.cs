/*
 * Opens fixed web pages in the browser from UI button handlers; each handler passes one constant
 * address to Application.OpenURL.
 */
using UnityEngine;

public class C_HUDWWW : MonoBehaviour
{
	/// <summary>
	/// Reassigned on each OnEnable, so it refers to the most recently enabled instance.
	/// </summary>
	public static C_HUDWWW I = null;

	[HideInInspector]
	void OnEnable() {I = this;}
	
	public void OnClickedLogo()
	{
		// The query string differs per handler, marking which button opened the page;
		// OnClickedWebSite uses the bare address.
		Application.OpenURL("http://www.samplestudio.example/?utm_source=Publisher&utm_medium=BlastRunner&utm_content=Logo&utm_campaign=Web");
	}
	
	public void OnClickedMoreGames()
	{
		Application.OpenURL("http://www.samplestudio.example/?utm_source=Publisher&utm_medium=BlastRunner&utm_content=MoreGames&utm_campaign=Web");
	}
	
	public void OnClickedPreLoader()
	{
		Application.OpenURL("http://www.samplestudio.example/?utm_source=Publisher&utm_medium=BlastRunner&utm_content=Preloader&utm_campaign=Web");
	}
	
	public void OnClickedWebSite()
	{
		Application.OpenURL("http://www.samplestudio.example");
	}
}
