/*
 * Drives the game into the dressing screen and checks its two grids. The main grid picks a kind
 * and the sub grid picks an item of that kind, which then shows on the character. The tests cover
 * the background choices, the video locks from index three, unlocks kept across starts, the main
 * grid scrolling, and the Done flow with its end buttons, capture, replay and home. Choose taps a
 * kind and then one sub grid button; Complete picks a background and the first item of each of the
 * four kinds.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressingTests : GameTest
{
	void Dressing()
	{
		Start();
		Run("tap Play", "wait 2", "tap Dressing", "wait 3");
		Printed();
	}

	void Choose(string kind, int n)
	{
		// The one-second wait lets the sub grid be refilled for the new kind before its nth button
		// is tapped.
		Run("tap " + kind, "wait 1", "tap SubGridButton(Clone) " + n);
	}

	void Complete()
	{
		Dressing();
		// Backgrounds fill the sub grid first, so this first tap picks background 0 before any
		// kind is chosen.
		Run("tap SubGridButton(Clone) 0");
		foreach (string kind in new[] { "Hair", "Dress", "Shoes", "Necklace" })
			Choose(kind, 0);
		Run("wait 1");
	}

	static Sprite Sub(int n) { return Find("SubGridButton(Clone)", n).GetComponent<Image>().sprite; }

	/// <summary>
	/// The sub grid button's first child being active marks an item that needs a video.
	/// </summary>
	static bool Video(int n) { return Find("SubGridButton(Clone)", n).transform.GetChild(0).gameObject.activeSelf; }

	static Vector3 Scale(string name) { return Find(name).transform.localScale; }

	[Fact]
	public void DressingShowsBackgroundsFirstAndPutsAChoiceOnTheCharacter()
	{
		Dressing();
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Near(Vector2.zero, Find<RectTransform>("Character").anchoredPosition);
		Near(Vector2.zero, Find<RectTransform>("MainGrid").anchoredPosition);
		Assert.Same(Resources.Load<Sprite>("DressingScene/BACKGROUND/0"), Sub(0));
		Choose("Dress", 1);
		for (int i = 0; i < 6; i++)
			Assert.Same(Resources.Load<Sprite>("DressingScene/DRESS/" + i), Sub(i));
		Assert.Same(Sub(1), Find<Image>("CharacterDress").sprite);
		Assert.Contains("[sound] FeedbackSounds", Printed());
	}

	[Fact]
	public void ItemsFromIndexThreeAreLockedExceptBackgrounds()
	{
		Dressing();
		// Background 5 has no lock even though it is past index three.
		Assert.False(Video(5));
		Run("tap SubGridButton(Clone) 5");
		Assert.Same(Sub(5), Find<Image>("CharacterBackground").sprite);
		Choose("Hair", 3);
		Assert.True(Video(3));
		Assert.False(Video(2));
		// Locked Hair 3 puts nothing on the character and shows the no-video message, while Hair 2
		// is free.
		Assert.Null(Find("CharacterHair"));
		Assert.Equal("No Video Ad is available.", Find<Text>("Text").text);
		Run("tap SubGridButton(Clone) 2");
		Assert.Same(Sub(2), Find<Image>("CharacterHair").sprite);
	}

	[Fact]
	public void ACompletedVideoUnlocksTheItemForGood()
	{
		Dressing();
		Choose("Shoes", 4);
		Printed();
		CompleteRewardedVideo();
		Run("wait 1");
		Assert.Contains("[sound] ApplauseSounds", Printed());
		Assert.False(Video(4));
		// Only the watched item unlocks: Shoes 3 stays locked, and after a fresh Dressing Shoes 5
		// is still locked while Shoes 4 stays usable.
		Assert.True(Video(3));
		Dressing();
		Choose("Shoes", 4);
		Assert.Same(Sub(4), Find<Image>("CharacterShoes").sprite);
		Assert.True(Video(5));
	}

	[Fact]
	public void TheGridScrollsAfterFourKindsAndDoneReplacesHomeAtAllButOne()
	{
		Dressing();
		RectTransform content = Find<RectTransform>("MainGridContent");
		Vector2 start = content.anchoredPosition;
		Run("tap SubGridButton(Clone) 0");
		Choose("Hair", 0);
		Choose("Hair", 1);
		Choose("Dress", 0);
		Run("wait 1");
		// Choosing Hair twice counts once, so after background, hair and dress the grid has not
		// moved; Shoes scrolls it to y 250.
		Near(start, content.anchoredPosition);
		Choose("Shoes", 0);
		Run("wait 1");
		Near(new Vector2(0, 250), content.anchoredPosition);
		Near(Vector3.one, Scale("Home"));
		Near(Vector3.zero, Scale("Done"));
		Choose("Necklace", 0);
		Run("wait 1.5");
		// Once Necklace is chosen, Home shrinks to zero and Done grows to full size.
		Near(Vector3.zero, Scale("Home"));
		Near(Vector3.one, Scale("Done"));
	}

	[Fact]
	public void DoneShowsTheEndButtonsRockingSparklesFireworksThenAnAd()
	{
		Complete();
		Printed();
		Run("tap Done", "wait 1");
		Assert.NotNull(Find("Sparkles(Clone)"));
		Near(new Vector2(-300, 0), Find<RectTransform>("MainGrid").anchoredPosition);
		Near(new Vector2(0, 175), Find<RectTransform>("SubGrid").anchoredPosition);
		Run("wait 2");
		foreach (string name in new[] { "Home", "Capture", "Replay", "MoreFun" })
			Near(Vector3.one, Scale(name));
		Vector3 angles = Find("Home").transform.localRotation.eulerAngles;
		Run("wait 0.5");
		// Home's angles differ half a second later, which is how the rocking is checked.
		Assert.NotEqual(angles, Find("Home").transform.localRotation.eulerAngles);
		Run("wait 4");
		string printed = Printed();
		Assert.Contains("[sound] FireworkSound on Sound", printed);
		Assert.Contains("CB didFailToLoadInterstitial", printed);
	}

	[Fact]
	public void EndButtonsCaptureTryMoreAppsReplayAndGoHome()
	{
		Complete();
		Run("tap Done", "wait 8");
		Printed();
		Run("tap Capture");
		// The end buttons are hidden while the capture is taken and are back two seconds later.
		Assert.Null(Find("Buttons"));
		string printed = Printed();
		Assert.Contains("[sound] CameraShutterSound on Sound", printed);
		Assert.Contains("[log] Screen Captured Successfully : " + Assert.Single(Directory.GetFiles(Path.Combine(folder, "album"))), printed);
		Run("wait 2");
		Assert.NotNull(Find("Buttons"));
		Run("tap MoreFun", "wait 1");
		printed = Printed();
		Assert.Contains("CB didFailToLoadMoreApps", printed);
		Assert.Contains("CB didFailToLoadInterstitial", printed);
		GameObject old = Find("DressingScene(Clone)");
		Run("tap Replay", "wait 3");
		// Replay builds a new dressing scene object, so the earlier choices and the Done button
		// are gone.
		Assert.NotSame(old, Find("DressingScene(Clone)"));
		Assert.Null(Find("CharacterHair"));
		Near(Vector3.zero, Scale("Done"));
		Printed();
		Run("tap Home", "wait 2");
		Assert.NotNull(Find("MainMenuScene(Clone)"));
		Assert.Null(Find("DressingScene(Clone)"));
		Assert.Contains("CB didFailToLoadInterstitial", Printed());
	}
}
