using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	[Fact]
	public void MoreAppsOpensTheDevelopersStorePage()
	{
		Play("send GameManager OnLoadMenu", "wait 1.1");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", Play("send MenuManager OnClickedMoreApps"));
	}

	[Fact]
	public void AdsShowABannerAndAnInterstitialOnlyAfterItsRequest()
	{
		Assert.Contains("Ad: banner shown", Play("send AdManager DisplayAMBanner"));
		Assert.Contains("Ad: no interstitial to show", Play("send AdManager DisplayCBInterstitial"));
		string shown = Play("send AdManager RequestDisplayInterstitial", "wait 0.6");
		Assert.Contains("Ad: interstitial requested", shown);
		Assert.Contains("Ad: interstitial shown", shown);
	}
}
