/*
 * Taps the main menu's buttons and the back key, and checks the loading object, the level select
 * load, the exit dialog and quit, the rate and store links, and the ad objects that go once
 * remove_ads is paid.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void PlayShowsLoadingAndOpensLevelSelect()
	{
		var loading = Script<MainMenu>().LoadingObj;
		Do("PlayBtn");
		Assert.True(loading.activeSelf);
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Shown("Stages"));
	}

	[Fact]
	public void BackShowsExitDialogAndExitQuits()
	{
		Do("back");
		Assert.True(Shown("ExitDialog"));
		Assert.False(Engine.quit);
		Do("Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RateUsAndMoreFunOpenTheStore()
	{
		Do("RateUsBtn");
		Assert.Contains("OpenURL market://details?id=", log.ToString());
		Assert.Equal(1, Preferences.Instance.isRate);
		Do("RateLater", "MoreFunBtn");
		Assert.Equal(0, Preferences.Instance.isRate);
		Assert.Contains("/store/search?q=", log.ToString());
	}

	[Fact]
	public void RemoveAdsAndRestoreDropTheAdsOnlyWhenPaid()
	{
		Do("RemoveAdsUp", "RestorePurchases");
		Assert.True(Shown("adMob"));
		// Marks the item paid in the stub store, so Buy and Restore answer true.
		Store.MarkPaid("remove_ads");
		Do("RemoveAdsUp");
		Assert.False(Shown("adMob"));
		Host.Start();
		Do("RestorePurchases");
		Assert.False(Shown("adMob"));
	}
}
