/*
 * Drives the game through the test player and checks sound, particle, dialogue and tooltip
 * effects, each test booting fresh to the main menu. Sound checks read the "[sound] clip on
 * source" lines captured since the previous Printed call, so calling Printed before a run discards
 * earlier output. Particle, dialogue and tooltip checks call the game's own factories directly,
 * then inspect scene objects, waiting so that animations and delayed destruction finish before
 * asserting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : GameTest
{
	[Fact]
	public void EachScreenPlaysItsMusicWithoutRestartingTheSameClip()
	{
		Start();
		// Discards the boot output so the next capture holds only what the menu round trip prints.
		Printed();
		Run("tap Play", "wait 2", "tap Back", "wait 1");
		string printed = Printed();
		Assert.Contains("[sound] ButtonSound on Sound", printed);
		// Coming back to the main menu must not log the menu music again, so the clip already
		// playing is not restarted.
		Assert.DoesNotContain("MainMenuBgMusic", printed);
		Run("tap Play", "wait 2", "tap RoomDesign", "wait 1");
		printed = Printed();
		Assert.Contains("[sound] GameBGSound on Music", printed);
		Assert.Contains("[sound] WhooshSound on Sound", printed);
	}

	[Fact]
	public void ASecondLoopRequestDoesNotReplaceThePlayingLoop()
	{
		Start();
		SoundController sound = SoundController.SharedController();
		sound.PlayFXLoop(sound.ShimmerSound);
		// The second request is ignored while the first loop holds the loop source, so only the
		// shimmer clip is logged and stays assigned.
		sound.PlayFXLoop(sound.RubRubSound);
		string printed = Printed();
		Assert.Contains("[sound] ShimmerSound on SoundLoop", printed);
		Assert.DoesNotContain("RubRubSound", printed);
		Assert.Same(sound.ShimmerSound, sound.soundAudioSourceLoop.clip);
	}

	[Fact]
	public void ParticleSystemsTakeSortingOrderAndStartDelay()
	{
		Start();
		// Without the optional arguments, both sorting order and start delay stay 0.
		GameObject plain = GameController.getParticleSystem("Fireworks");
		Assert.Equal(0, plain.GetComponent<ParticleSystemRenderer>().sortingOrder);
		Assert.Equal(0, plain.GetComponent<ParticleSystem>().startDelay);
		GameObject set = GameController.getParticleSystem("Fireworks", 5, 2);
		// Asks for three copies with sorting order 7; Distinct together with activeInHierarchy
		// checks that three separate, active objects come back.
		GameObject[] copies = GameController.SharedInstance().getParticleSystems("Sparkles", 3, 7);
		Assert.Equal(3, copies.Distinct().Count(go => go.activeInHierarchy));
		foreach (GameObject go in copies.Append(set))
		{
			// Both the root and its first child must carry the settings, so a value applied only
			// to the root fails here; start delay is checked only on the single system given delay
			// 2.
			foreach (Transform t in new[] { go.transform, go.transform.GetChild(0) })
			{
				Assert.Equal(go == set ? 5 : 7, t.GetComponent<ParticleSystemRenderer>().sortingOrder);
				if (go == set)
					Assert.Equal(2, t.GetComponent<ParticleSystem>().startDelay);
			}
		}
	}

	[Fact]
	public void InfoDialogueShowsWhatItIsSetToAndOkayClosesIt()
	{
		Start();
		int okay = 0;
		// Each setter returns the dialogue, so the calls chain; PauseScene stops time, seen below
		// as timeScale 0.
		RALSALIO.Dialogue.InstantiateInfoDialogue().SetDescription("Saved!").SetTitleActive(false).SetCloseButtonActive(false)
			.SetOnClickOkay(() => okay++).PauseScene();
		Assert.Equal("Saved!", Find<Text>("Description").text);
		// Title and close are switched off, so Find returns null for them.
		Assert.Null(Find("Title"));
		Assert.Null(Find("Close"));
		Assert.Equal(0, Time.timeScale);
		Run("tap Okay");
		Assert.Equal(1, okay);
		Assert.Equal(1, Time.timeScale);
		// Okay runs its callback exactly once, restores timeScale to 1 and removes the clone.
		Assert.Null(Find("InfoDialogue(Clone)"));
	}

	[Fact]
	public void InfoDialogueCloseResumesAndRunsOnlyItsOwnCallback()
	{
		Start();
		string ran = "";
		RALSALIO.Dialogue dialogue = RALSALIO.Dialogue.InstantiateInfoDialogue().SetOnClickOkay(() => ran += "okay")
			.SetOnClickClose(() => ran += "close").PauseScene();
		Run("tap Close");
		Assert.Equal("close", ran);
		Assert.Equal(1, Time.timeScale);
		// After a one second wait the Unity object compares false, meaning it has been destroyed.
		Run("wait 1");
		Assert.False(dialogue);
	}

	[Fact]
	public void TooltipGrowsAtItsPointAndHideDestroysIt()
	{
		Start();
		Tooltip tip = Tooltip.getInstance(Find("Logo").transform).Configure("Hi");
		// Configure leaves the tooltip at zero scale until Show grows it.
		Assert.Equal(0, tip.transform.localScale.x);
		tip.Show(new Vector3(2, 3));
		Run("wait 0.6");
		Assert.Equal(Vector3.one, tip.transform.localScale);
		Assert.Equal(new Vector3(2, 3), tip.transform.position);
		Assert.Equal("Hi", tip.transform.GetChild(0).GetComponent<Text>().text);
		tip.Hide();
		Run("wait 0.3");
		// Hide shrinks it gradually: 0.3 seconds in the scale is partway down, and by 0.5 seconds
		// the object is destroyed.
		Assert.InRange(tip.transform.localScale.x, 0.1f, 0.9f);
		Run("wait 0.2");
		Assert.False(tip);
	}

	[Fact]
	public void TooltipOrientationsFlipItsAxes()
	{
		Start();
		// Expected child scale for orientation values 0 to 3 in order; the root takes the same y
		// flip but starts with x at 0 until Show grows it to the full flip.
		Vector3[] flips = { new Vector3(-1, -1, 1), new Vector3(1, -1, 1), new Vector3(-1, 1, 1), Vector3.one };
		for (int i = 0; i < 4; i++)
		{
			Tooltip tip = Tooltip.getInstance(null).Configure("Hi", (Tooltip.Orientation)i);
			Assert.Equal(flips[i], tip.transform.GetChild(0).localScale);
			Assert.Equal(new Vector3(0, flips[i].y, 1), tip.transform.localScale);
			tip.Show(Vector3.zero);
			Run("wait 0.6");
			Assert.Equal(flips[i], tip.transform.localScale);
		}
	}
}
