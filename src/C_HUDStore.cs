/*
 * Opens fixed external store pages in the device browser when its public handlers are called from
 * UI buttons.
 */
using UnityEngine;

public class C_HUDStore : MonoBehaviour
{
	/// <summary>
	/// Static handle to this component, reassigned on every OnEnable, so it holds the most recently
	/// enabled instance.
	/// </summary>
	public static C_HUDStore I = null;

	[HideInInspector]
	void OnEnable() {I = this;}
	
	public void OnClickedAndroidStore()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	
	public void OnClickedIOSGames()
	{
		Application.OpenURL("https://itunes.apple.com/us/artist/samplestudio/id000000000");
	}
	
	public void OnClickedAmazonGames()
	{
		Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Sample%20Studio&node=2350149011");
	}
}
