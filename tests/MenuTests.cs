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
}
