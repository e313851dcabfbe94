/*
 * Checks boot: the splash scene loads first, then the game scene and its menu music within 2.5
 * seconds, and three seconds later every menu button sits at full scale.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void StartShowsTheMainMenuWithItsMusic()
	{
		Player.Boot();
		Assert.Contains("Scene loaded: Splash", Printed());
		Player.Wait(2.5f);
		string printed = Printed();
		Assert.Contains("Scene loaded: GameScene", printed);
		Assert.Contains("[sound] MainMenuBgMusic on Music", printed);
		Player.Wait(3);
		Assert.Null(Find("Panel"));
		foreach (string name in new[] { "RateUs", "MoreFun", "Quit", "Music", "Sound" })
			Assert.Equal(Vector3.one, Find(name).transform.localScale);
		Assert.True(Find<AudioSource>("Music").isPlaying);
	}
}
