using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void IntroLoadsTheMenuThroughTheLoadingScene()
	{
		Start(false);
		Do("wait 0.1");
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.True(Active("fadeIn"));
		Do("wait 2.6");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("Menu", PlayerPrefs.GetString("levelName"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
		Assert.True(PlayerPrefs.HasKey("QualityLevel"));
		Assert.Empty(Host.Exceptions);
	}
}
