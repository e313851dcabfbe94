/*
 * Exercises the main menu and the room chooser through tapped commands. It checks that actions
 * wait for their shake animations, that sound toggles are saved across restarts, and that bedroom
 * tutorials appear on the first visit only. Sounds and Menu look the objects up again on every
 * access, so they find those of whichever boot is current. Wait times are chosen to land just
 * before and just after each animation ends.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static SoundController Sounds { get { return SoundController.SharedController(); } }

	static MainMenuScene Menu { get { return Find<MainMenuScene>("MainMenuScene(Clone)"); } }

	[Fact]
	public void PlayShowsTheRoomChooserAfterTheShake()
	{
		Start();
		GameObject menu = Find("MainMenuScene(Clone)");
		// At 0.4 seconds the chooser is not yet shown, by 0.6 it is, and one second later the old
		// menu object is destroyed, which the Unity boolean check reports as false.
		Run("tap Play", "wait 0.4");
		Assert.Contains("[sound] ButtonSound on Sound", Printed());
		Assert.Null(Find("RoomSelectionScene(Clone)"));
		Run("wait 0.2");
		Assert.NotNull(Find("RoomSelectionScene(Clone)"));
		Run("wait 1");
		Assert.False(menu);
	}

	[Fact]
	public void TitleTapPulsesAndATapMidPulseRestartsIt()
	{
		Start();
		Transform logo = Find("Logo").transform;
		Run("tap Logo");
		Assert.Contains("[sound] ButtonSound on Sound", Printed());
		// A second tap 0.6 seconds into the first pulse restarts it, so 0.9 seconds later the
		// title is still above 1.1, and after 0.5 more it is back at 1.
		Run("wait 0.6", "tap Logo", "wait 0.9");
		Assert.True(logo.localScale.x > 1.1f);
		Run("wait 0.5");
		Assert.Equal(1, logo.localScale.x, 3);
	}

	[Fact]
	public void MusicAndSoundTogglesMuteTheirSources()
	{
		Start();
		Printed();
		Run("tap Music");
		Assert.True(Sounds.musicAudioSource.mute);
		// Music mutes only the music source, while Sound mutes both the one-shot and the loop
		// source, so the following tap prints no sound line.
		Assert.False(Sounds.soundAudioSource.mute || Sounds.soundAudioSourceLoop.mute);
		Run("tap Sound", "tap Logo");
		Assert.True(Sounds.soundAudioSource.mute && Sounds.soundAudioSourceLoop.mute);
		Assert.DoesNotContain("[sound]", Printed());
	}

	[Fact]
	public void SavedTogglesAreShownAndAppliedAtTheNextStart()
	{
		Start();
		Assert.False(Menu.musicButton.isOn || Menu.soundButton.isOn || Sounds.musicAudioSource.mute);
		// Tapping Sound twice leaves it unmuted, so after the restart only music shows as off,
		// read back from the test's own prefs file.
		Run("tap Music", "tap Sound", "tap Sound");
		Start();
		Assert.True(Menu.musicButton.isOn && Sounds.musicAudioSource.mute);
		Assert.False(Menu.soundButton.isOn || Sounds.soundAudioSource.mute || Sounds.soundAudioSourceLoop.mute);
	}

	[Fact]
	public void RateUsShakesAndOpensTheStorePage()
	{
		Start();
		Run("tap RateUs");
		string printed = Printed();
		Assert.Contains("[sound] ButtonSound on Sound", printed);
		Assert.Contains("[open] https://play.google.com/store/apps/details?id=", printed);
		// Right after the tap the button is mid-shake, so its scale is not yet one.
		Assert.NotEqual(Vector3.one, Find("RateUs").transform.localScale);
	}

	[Fact]
	public void MoreFunTriesMoreAppsThenAFullScreenAdAfterTheShake()
	{
		Start();
		Printed();
		// Nothing is requested until the shake ends; after 0.6 seconds each of the four listed
		// load failures is logged.
		Run("tap MoreFun");
		Assert.DoesNotContain("MoreApps", Printed());
		Run("wait 0.6");
		string printed = Printed();
		foreach (string log in new[] { "CB didFailToLoadMoreApps", "CB didFailToLoadInterstitial", "AppLovin interstitial ad failed to load.", "Admob Interstitial Failed to load" })
			Assert.Contains("[log] " + log, printed);
	}

	[Fact]
	public void QuitQuitsAfterTheShake()
	{
		Start();
		Run("tap Quit");
		Assert.DoesNotContain("[quit]", Printed());
		Run("wait 0.6");
		Assert.Contains("[quit]", Printed());
	}

	[Fact]
	public void RoomChooserAnimatesInAndEachButtonOpensItsScreen()
	{
		// Each row pairs a chooser button with the clone it should open; a null target means the
		// button loads the Painting scene instead, checked through the printed log.
		string[,] cases = { { "RoomDesign", "BedroomScene(Clone)" }, { "Dressing", "DressingScene(Clone)" }, { "Back", "MainMenuScene(Clone)" }, { "Painting", null } };
		for (int i = 0; i < 4; i++)
		{
			Start();
			Run("tap Play", "wait 0.6");
			// At 0.6 seconds after Play the buttons are still at zero scale; 1.6 seconds later the
			// panel is gone, the title rests at y 500 and the buttons are at full size.
			Assert.Equal(Vector3.zero, Find("Painting").transform.localScale);
			Run("wait 1.6");
			Assert.Null(Find("Panel"));
			Assert.Equal(500, ((RectTransform)Find("Title").transform).anchoredPosition.y, 3);
			Assert.Equal(1, Find("Painting").transform.localScale.x, 3);
			Printed();
			Run("tap " + cases[i, 0]);
			Assert.Null(Find("RoomSelectionScene(Clone)"));
			if (cases[i, 1] == null)
				Assert.Contains("Scene loaded: Painting", Printed());
			else
				Assert.NotNull(Find(cases[i, 1]));
		}
	}

	[Fact]
	public void BedroomEntersWithTutorialsOnTheFirstVisitOnly()
	{
		Start();
		Run("tap Play", "wait 2", "tap RoomDesign");
		Assert.Contains("[sound] GameBGSound on Music", Printed());
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		RectTransform grid = (RectTransform)Find("Grid").transform;
		// The grid starts at y -500 and reaches -300 within a second; tutorial one shows three
		// seconds later, gives way to tutorial two after 4.5, and that is gone 6 seconds later,
		// with GridItem3 no longer at scale 1.
		Assert.Equal(-500, grid.anchoredPosition.y, 3);
		Run("wait 1");
		Assert.Equal(-300, grid.anchoredPosition.y, 3);
		Run("wait 3");
		Assert.Equal(1, Find("Home").transform.localScale.x, 3);
		Assert.Equal(1, Find("TutorialDialogue1").transform.localScale.x, 3);
		Run("wait 4.5");
		Assert.Null(Find("TutorialDialogue1"));
		Assert.Equal(1, Find("TutorialDialogue2").transform.localScale.x, 3);
		Run("wait 6");
		Assert.Null(Find("TutorialDialogue2"));
		Assert.NotEqual(1, Find("GridItem3").transform.localScale.x, 2);
		// A second boot on the same saved settings shows neither tutorial.
		Start();
		Run("tap Play", "wait 2", "tap RoomDesign");
		Assert.Null(Find("TutorialDialogue1"));
		Assert.Null(Find("TutorialDialogue2"));
	}
}
