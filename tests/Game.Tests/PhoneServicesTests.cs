/*
 * Checks reminders, ads, the rewarded video hook and screen capture as the game reports them,
 * through printed "[notification]", "[ad]" and "[log]" lines and the table of scheduled
 * notifications. No ad network can load in the tests, so a tried full-screen ad shows up as a
 * logged load failure, and FullScreenTry marks each attempt. Waits fall on either side of each
 * delay.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using CaptureAndSaveLib;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PhoneServicesTests : GameTest
{
	const string FullScreenTry = "[log] AppLovin interstitial ad failed to load.";

	[Fact]
	public void EveryStartCancelsAndSchedulesTheSixReminders()
	{
		// Delay in seconds for reminders 1 to 6: one day, three minutes, then five, seven, fifteen
		// and thirty days; each fire time must lie within the minute before its delay.
		int[] delays = { 86400, 180, 432000, 604800, 1296000, 2592000 };
		for (int start = 0; start < 2; start++)
		{
			Start();
			object controller = Find<NotificationsController>("NotificationsController");
			string printed = Printed();
			for (int id = 1; id <= 6; id++)
			{
				// Cancellation is printed only on the second start, when the reminders from the
				// first are already scheduled.
				Assert.Equal(start == 1, printed.Contains("[notification] cancelled " + id + "\n"));
				Assert.Contains("[notification] scheduled " + id + " at ", printed);
				AndroidNotification reminder = AndroidNotificationCenter.Scheduled[id];
				// Each reminder's text must equal the controller's private field named msg plus
				// its id, read by reflection.
				Assert.Equal(typeof(NotificationsController).GetField("msg" + id, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller), reminder.Text);
				Assert.InRange((reminder.FireTime - DateTime.Now).TotalSeconds, delays[id - 1] - 60, delays[id - 1]);
			}
		}
	}

	[Fact]
	public void BannerShowsOnTheDressingRoomAfterFiveSecondsAndHidesOnTheMenu()
	{
		Start();
		// At 4.5 seconds in the dressing room no banner is tried, and by 5.5 the failed load is
		// logged; on the second visit an empty banner is shown instead.
		Run("tap Play", "wait 2", "tap Dressing", "wait 4.5");
		Assert.DoesNotContain("Banner", Printed());
		Run("wait 1");
		Assert.Contains("[log] Admob Banner Failed to load", Printed());
		Run("tap Home");
		Assert.Contains("[ad] banner hidden", Printed());
		Run("wait 2", "tap Play", "wait 2", "tap Dressing", "wait 5.5");
		Assert.Contains("[ad] banner shown (empty)", Printed());
	}

	[Fact]
	public void BannerShowsInTheBedroomAfterDone()
	{
		Start();
		Run("tap Play", "wait 2", "tap RoomDesign", "wait 2");
		EightItems();
		Assert.DoesNotContain("Banner", Printed());
		Run("tap Done", "wait 1.5");
		Assert.Contains("[log] Admob Banner Failed to load", Printed());
	}

	[Fact]
	public void FullScreenAdIsTriedEvery150Seconds()
	{
		Start();
		Printed();
		// At 140 seconds after the menu there is no attempt, and at 150 one is logged.
		Run("wait 140");
		Assert.DoesNotContain(FullScreenTry, Printed());
		Run("wait 10");
		Assert.Contains(FullScreenTry, Printed());
	}

	[Fact]
	public void NoFullScreenAdOrBannerWhenAdsAreDisabled()
	{
		Start();
		// With ads off on the shared controller, neither the timed full-screen try nor the
		// dressing room banner happens over 150 seconds.
		AdController.SharedInstance().isAdsEnabled = false;
		Printed();
		Run("tap Play", "wait 2", "tap Dressing", "wait 150");
		string printed = Printed();
		Assert.DoesNotContain(FullScreenTry, printed);
		Assert.DoesNotContain("Banner", printed);
	}

	[Fact]
	public void LoadingTheGameSceneAgainKeepsOneAdController()
	{
		Start();
		SceneManager.LoadSceneAsync("GameScene");
		Run("wait 1");
		// Reloading the scene must leave exactly one AdController among the scene objects.
		Assert.Single(Engine.SceneObjects().Where(go => go.GetComponent<AdController>() != null));
	}

	[Fact]
	public void FullScreenAdIsTriedFourSecondsAfterStartFromTheFourthLaunch()
	{
		for (int launch = 1; launch <= 5; launch++)
		{
			// Each pass boots again on the same saved settings, and the attempt appears in the
			// checked second only from the fourth launch on.
			Start(5.5f);
			Printed();
			Run("wait 1");
			Assert.Equal(launch >= 4, Printed().Contains(FullScreenTry));
		}
	}

	[Fact]
	public void RewardedVideoResultReachesTheScreensAndIsLogged()
	{
		Start();
		bool completed = false;
		Action<AdStatus, string> screen = (status, message) => completed = status == AdStatus.Completed;
		// The handler is attached only around the simulated completion, so it does not stay on the
		// static event after the test.
		AdController.onRewardedVideoAd += screen;
		CompleteRewardedVideo();
		AdController.onRewardedVideoAd -= screen;
		Assert.True(completed);
		Assert.Contains("[log] CB didCompleteRewardedVideo", Printed());
	}

	[Fact]
	public void CaptureSuccessAndErrorAreLogged()
	{
		Start();
		Printed();
		CaptureAndSave capture = GameController.SharedInstance().snapShot;
		capture.CaptureAndSaveToAlbum();
		string printed = Printed();
		// The first capture writes one file into the album folder, and that file's path is logged.
		string path = Directory.GetFiles(Path.Combine(folder, "album"))[0];
		Assert.Contains("[log] Screen Captured Successfully : " + path, printed);
		// A plain file sits where the album's parent folder would be, so the next save fails and
		// the error is logged.
		File.WriteAllText(Path.Combine(folder, "file"), "");
		Environment.SetEnvironmentVariable("CAPTURE_ALBUM", Path.Combine(folder, "file", "album"));
		capture.CaptureAndSaveToAlbum();
		Assert.Contains("[log] Error Capturing Screen: ", Printed());
	}
}
