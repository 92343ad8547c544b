/*
 * Tests of the scene order at start, the screenshot share, the menu links, quitting with its
 * scheduled notifications, the debug menu and the animation test scene. The checks read what
 * Engine records: the current scene, the device lines written for platform calls, and the OnGUI
 * lines.
 */
using System;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstRunGoesThroughPushThenStraightToDefault()
	{
		TestGame.Fresh();
		// A first run moves from first to push to default, one frame per step.
		GameStart.Run();
		Assert.Equal("first", Engine.CurrentScene);
		Engine.Frame();
		Assert.Equal("push", Engine.CurrentScene);
		Engine.Frame();
		Assert.Equal("default", Engine.CurrentScene);

		// A second run on the same save skips push and reaches default after a single frame.
		Engine.Reset();
		GameStart.Run();
		Engine.Frame();
		Assert.Equal("default", Engine.CurrentScene);
	}

	[Fact]
	public void PictureHidesTheButtonsAndSharesTheScreenshot()
	{
		TestGame.StartWithEel();
		// Invoked directly because Tap runs a full second, which is longer than the buttons stay
		// hidden.
		GameObject.Find("picture").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Engine.RunFrames(2);
		// Two frames in, the buttons are hidden while the screenshot is taken, and they return
		// within the next second.
		Assert.False(AppManager.Instance.buttons.activeSelf);
		Engine.Run(1f);
		Assert.True(AppManager.Instance.buttons.activeSelf);
		Assert.False(AppManager.Instance.nativeAd.activeSelf);
		Assert.Equal(AppManager.STATE.NORMAL, AppManager.Instance.state);
		string path = Application.persistentDataPath + "/screenShotNormal.png";
		Assert.True(File.Exists(path));
		// The line breaks in the share text appear as literal \n escapes in the device line.
		Assert.Contains("device: share text=I'm raising Garden Eel!\\n[iPhone] " + Define.IOS_STORE_URL
			+ "\\n[Android] " + Define.AN_STORE_URL + " url= image=" + path, Engine.DeviceLines);
	}

	[Fact]
	public void MenuOpensTheLinksAndCloses()
	{
		TestGame.StartWithEel();
		var menuPanel = TestGame.Find<ButtonManager>().menuPanel;
		Assert.False(menuPanel.activeSelf);
		TestGame.Tap("menu");
		Assert.True(menuPanel.activeSelf);
		TestGame.Tap("other_apps");
		TestGame.Tap("review");
		// Only the open-url lines, in tap order: other apps, then the Android store page.
		Assert.Equal(new[] { "device: open url " + Define.OTHER_APPS_URL, "device: open url " + Define.AN_STORE_URL },
			Engine.DeviceLines.Where(l => l.StartsWith("device: open url")));
		TestGame.Tap("menu_close");
		Assert.False(menuPanel.activeSelf);
	}

	[Fact]
	public void QuitAsksThenSchedulesTheNotificationsAndEnds()
	{
		TestGame.StartWithEel();
		TestGame.Tap("menu");
		TestGame.Tap("quit");
		// The question stands in the body alone: the title and its base are hidden.
		var dialog = TestGame.Find<DefaultDialog>();
		Assert.Equal("Quit the app?", dialog.bodyText.text);
		Assert.False(dialog.titleText.gameObject.activeSelf);
		Assert.False(dialog.titleBaseImageObj.activeSelf);
		TestGame.Tap("Cancel");
		Assert.False(Engine.QuitRequested);
		// Cancel neither quits nor schedules any notification.
		Assert.DoesNotContain(Engine.DeviceLines, l => l.StartsWith("device: notification in"));

		TestGame.Tap("quit");
		TestGame.Tap("OK");
		Assert.True(Engine.QuitRequested);
		// 14 days is 14 × 86400 = 1209600 seconds.
		Assert.Contains("device: notification in " + 14 * 86400 + "s: Garden Eels: Garden Eel is waiting for you.", Engine.DeviceLines);
		// A second notification about hunger is scheduled, and its delay is not checked.
		Assert.Contains(Engine.DeviceLines, l => l.StartsWith("device: notification in") && l.EndsWith("Garden Eel is hungry."));
	}

	[Fact]
	public void DebugMenuButtonsDoTheirWork()
	{
		TestGame.StartWithEel();
		Assert.Empty(Engine.GuiLines);
		// The flag is read at start, hence the restart. Fresh turns it off again for the next
		// test, but a start with fresh: false does not.
		Define.DEBUG_MODE = true;
		TestGame.Start(fresh: false);
		Assert.Contains("Label: [X] bgm_1", Engine.GuiLines); // AudioManager's debug panel
		int money = GameMoney.Get();
		TestGame.Tap("Add Point");
		// Add Point gives exactly 100000 coins.
		Assert.Equal(money + 100000, GameMoney.Get());
		TestGame.Tap("Add Player");
		TestGame.Tap("anago_blac");
		Assert.Equal(2, PlayerManager.Instance.GetPlayerCount());
		TestGame.Tap("Reset Login Bonus");
		// Reset Login Bonus clears the date to DateTime.MinValue.
		Assert.Equal(DateTime.MinValue, SaveWrapper.GetDate("LOGIN_BONUS_LAST_GET_DATE_SAVE_KEY"));
		TestGame.Tap("All Reset");
		// All Reset removes every player and shows the first eel choice again.
		Assert.Equal(0, PlayerManager.Instance.GetPlayerCount());
		Assert.True(TestGame.Shows("Spotted garden eel"));
		TestGame.Tap("Hide Debug Menu");
		// Hiding the menu removes its OnGUI buttons.
		Assert.DoesNotContain("Button: All Reset", Engine.GuiLines);
	}

	[Fact]
	public void AnimationTestButtonsSetTheSkinAndPlayTheMotions()
	{
		// The AnimationTest scene is loaded on its own through the game's start.
		TestGame.Start("AnimationTest");
		var skeleton = TestGame.Find<SkeletonAnimation>();
		TestGame.Tap("anago_blac");
		Assert.Equal("anago_blac", skeleton.Skeleton.Skin.Name);
		TestGame.Tap("sway");
		TestGame.Tap("eat");
		// The two motions stand on separate tracks, in tap order.
		Assert.Equal(new[] { "sway", "eat" }, skeleton.AnimationState.Tracks.Select(t => t.Animation.Name));
	}
}
