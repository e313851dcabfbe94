/*
 * Drives the game by scripted taps, drags and waits into the bedroom design screen, then checks
 * what the grid items do. The tests cover placing and swapping items, locked items and rewarded
 * videos, unlocks kept across starts, dragging and removing, and the Done flow with fireworks,
 * capture, replay and home. Each test begins with Bedroom(), which reads Printed once, as several
 * tests do again just before the action whose printed sound or log line they then check.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BedroomTests : GameTest
{
	void Bedroom()
	{
		Start();
		Run("tap Play", "wait 2", "tap RoomDesign", "wait 3");
		Printed();
	}

	static Transform T(string name) { return Find(name).transform; }

	/// <summary>
	/// The lock is read as the grid item's first child being active; items 6 to 11 start with it
	/// shown.
	/// </summary>
	static bool Locked(int i) { return T("GridItem" + i).GetChild(0).gameObject.activeSelf; }

	static Sprite Shown(string name) { return Find<Image>(name).sprite; }

	[Fact]
	public void TappingAFreeItemPlacesItWithEffectSpriteCrossAndTutorial()
	{
		Bedroom();
		// A second tap on the same grid item swaps the placed sprite from Bed/1 to Bed/2 instead
		// of adding a second item.
		Run("tap GridItem1", "wait 2.6");
		Assert.Same(Resources.Load<Sprite>("HouseItems/Bed/1"), Shown("RoomItem1"));
		Near(T("RoomItem1").position, T("Hearts(Clone)").position);
		Assert.Contains("[sound] ParticleSounds", Printed());
		Near(Vector3.one, T("Cross1").localScale);
		Near(Vector3.one, T("TutorialDialogue4").localScale);
		Run("tap GridItem1");
		Assert.Same(Resources.Load<Sprite>("HouseItems/Bed/2"), Shown("RoomItem1"));
	}

	[Fact]
	public void FixedPartsOnlyChangeTheirSpriteAndTheTutorialShowsOnce()
	{
		Bedroom();
		Run("tap GridItem0", "wait 1.5");
		Assert.Same(Resources.Load<Sprite>("HouseItems/Wall/1"), Shown("RoomItem0"));
		// Item 0 is a fixed wall part, so its cross stays at scale zero while free items get a
		// full-size cross.
		Near(Vector3.zero, T("Cross0").localScale);
		Run("tap GridItem2", "tap GridItem3", "wait 3");
		// Item 0 is fixed, so the tutorial is attached to item 2, the first free item placed, and
		// tapping item 3 does not move it.
		Assert.Same(T("RoomItem2"), T("TutorialDialogue4").parent);
	}

	[Fact]
	public void ItemsSixToElevenAreLockedAndZeroToFiveFree()
	{
		Bedroom();
		for (int i = 6; i < 12; i++)
		{
			Assert.True(Locked(i));
			Run("tap GridItem" + i);
			Assert.NotNull(Find("VideoDialogue"));
			// Closing each dialogue before the next tap keeps a leftover one from satisfying the
			// next NotNull check.
			Run("tap Close");
		}
		for (int i = 5; i >= 0; i--)
		{
			Assert.False(Locked(i), "lock shown on free item " + i);
			Run("tap GridItem" + i);
			Assert.Null(Find("VideoDialogue"));
			Assert.NotNull(Find("RoomItem" + i));
		}
	}

	[Fact]
	public void LockedItemAsksForAVideoAndACompletedOnePlacesIt()
	{
		Bedroom();
		Run("tap GridItem6");
		Assert.NotNull(Find("VideoDialogue"));
		Run("tap Close");
		Assert.Null(Find("VideoDialogue"));
		// With no ad available, Watch closes the dialogue and shows the message tooltip at the
		// grid item, without placing it; only CompleteRewardedVideo places it, with applause.
		Run("tap GridItem6", "tap Watch", "wait 1");
		Assert.Null(Find("VideoDialogue"));
		Assert.Equal("No Video Ad is available.", Find<Text>("Text").text);
		Near(T("GridItem6").position, T("Tooltip(Clone)").position);
		Assert.Null(Find("RoomItem6"));
		Printed();
		CompleteRewardedVideo();
		Assert.NotNull(Find("RoomItem6"));
		Assert.Contains("[sound] ApplauseSounds", Printed());
	}

	[Fact]
	public void AnUnlockIsSavedForTheNextStart()
	{
		Bedroom();
		Unlock(6);
		Assert.False(Locked(6));
		Bedroom();
		Assert.False(Locked(6));
		Assert.True(Locked(7));
		Run("tap GridItem6");
		Assert.Null(Find("VideoDialogue"));
		Assert.NotNull(Find("RoomItem6"));
	}

	[Fact]
	public void DoneNeedsEightDifferentItems()
	{
		Bedroom();
		for (int i = 0; i < 8; i++)
			Run("tap GridItem1");
		for (int i = 0; i < 6; i++)
			Run("tap GridItem" + i);
		Unlock(6);
		Run("wait 2");
		Assert.Null(Find("Done"));
		Unlock(7);
		Run("wait 2");
		Assert.True(T("Done").localScale.x >= 1);
	}

	[Fact]
	public void DraggingMovesAnItemAndItsCrossRemovesItInSmoke()
	{
		Bedroom();
		Run("tap GridItem2", "wait 2");
		Transform item = T("RoomItem2");
		Vector3 from = item.position;
		// The stub camera maps a pixel to one layout unit, so a drag of 300, -150 moves the item
		// by exactly that.
		Run("drag RoomItem2 300 -150");
		Near(from + new Vector3(300, -150), item.position);
		Printed();
		Run("tap Cross2");
		Assert.Null(Find("RoomItem2"));
		Assert.Contains("[sound] SmokeEffectSound on Sound", Printed());
		Near(item.position, T("Smoke").position);
	}

	[Fact]
	public void DoneHidesTheGridFiresFireworksAndShowsTheMenu()
	{
		Bedroom();
		EightItems();
		float y = Find<RectTransform>("Grid").anchoredPosition.y;
		Printed();
		Run("tap Done", "wait 2");
		Assert.NotNull(Find("Fireworks(Clone)"));
		Run("wait 10");
		// The grid ends 200 units lower, compared to two decimal places.
		Assert.Equal(y - 200, Find<RectTransform>("Grid").anchoredPosition.y, 2);
		Assert.Contains("[sound] FireworkSound on Sound", Printed());
		foreach (string name in new[] { "Home", "Replay", "Capture" })
			Near(Vector3.one, T(name).localScale);
		Run("tap Hint");
		Assert.Contains("[sound] ButtonSound on Sound", Printed());
		Run("tap Capture");
		string printed = Printed();
		Assert.Contains("[sound] CameraShutterSound on Sound", printed);
		// Exactly one capture must land in the album folder, and its file name starts with the
		// room name.
		string file = Assert.Single(Directory.GetFiles(Path.Combine(folder, "album")));
		Assert.StartsWith("bedroom", Path.GetFileName(file));
		Assert.Contains("[log] Screen Captured Successfully : " + file, printed);
	}

	[Fact]
	public void ReplayGivesAFreshBedroomAndHomeTheRoomChooserEachThenAnAd()
	{
		Bedroom();
		EightItems();
		Run("tap Done", "wait 12");
		Printed();
		Run("tap Replay", "wait 4");
		Assert.Contains("CB didFailToLoadInterstitial", Printed());
		Assert.Null(Find("RoomItem1"));
		Assert.Null(Find("Done"));
		for (int i = 0; i < 8; i++)
			Run("tap GridItem" + i);
		Run("wait 2", "tap Done", "wait 12");
		Printed();
		Run("tap Home", "wait 2");
		Assert.NotNull(Find("RoomSelectionScene(Clone)"));
		Assert.Null(Find("BedroomScene(Clone)"));
		Assert.Contains("CB didFailToLoadInterstitial", Printed());
	}
}
