/*
 * Tests of the shop list, purchases, the video reward roulette, and the menu's BGM and sound
 * buttons. Each test starts from a chosen eel with no coins and adds coins through GameMoney.
 * Items reads the shop's scroll rows in list order, and Buy taps an item, confirms it, and leaves
 * the follow-up dialog for the caller to close. Advertisement.TestResult is static, so the
 * failed-video test restores it before any other test runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopTests
{
	static ScrollItemContainer[] Items()
	{
		// Rows come back in the panel's order, which the listing test checks from the video row
		// down.
		return TestGame.Find<ShopManager>().shopMenuPanel.GetMenuItemObjList().Select(o => o.GetComponent<ScrollItemContainer>()).ToArray();
	}

	/// <summary>
	/// The caller must already have enough coins, because Buy asserts that the purchase went
	/// through.
	/// </summary>
	internal static void Buy(string item)
	{
		TestGame.Tap(item);
		Assert.True(TestGame.Shows("Buy this?"));
		TestGame.Tap("OK");
		Assert.True(TestGame.Shows("Purchased!"));
	}

	[Fact]
	public void ShopListsTheVideoFirstThenEveryItemWithItsPriceAndTheBadge()
	{
		TestGame.StartWithEel();
		var badge = TestGame.Find<ShopManager>().attentionImageObj;
		// 49 coins leave the badge off and 50 turn it on, matching the two cheapest items at 50.
		GameMoney.Add(49);
		// The badge changes only on a frame, so each check needs one.
		Engine.Frame();
		Assert.False(badge.activeSelf);
		GameMoney.Add(1);
		Engine.Frame();
		Assert.True(badge.activeSelf);

		TestGame.Tap("shop");
		// Each entry is the name, the price text and whether the row's badge is on. With 50 coins,
		// only the two rows costing 50 are flagged, and the video row shows "Play".
		Assert.Equal(new[] { "Watch a video for coins Play False", "Garden eel No. 2 50 True", "Southern Island 100 False",
			"Little fish 150 False", "Crab 200 False", "Jellyfish 300 False", "Watch mode 50 True" },
			Items().Select(i => i.mainText.text + " " + i.priceText.text + " " + i.attentionImage.gameObject.activeSelf));
		TestGame.Tap("Close");
		Assert.False(TestGame.Find<ShopManager>().shopMenuPanel.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingEachTypeDoesItsWorkAndBoughtCreaturesComeBack()
	{
		TestGame.StartWithEel();
		GameMoney.Add(100);
		TestGame.Tap("shop");
		TestGame.Tap("Crab");
		// Crab costs 200 against 100 coins, so the purchase is refused and nothing is taken.
		Assert.True(TestGame.Shows("Not enough coins."));
		TestGame.Tap("OK");
		Assert.Equal(100, GameMoney.Get());

		GameMoney.Add(1000);
		Buy("Southern Island");
		Assert.True(TestGame.Shows("Change the music with the BGM button in the menu."));
		TestGame.Tap("OK");
		// Southern Island opens BGM id 3.
		Assert.Contains(3, SaveWrapper.GetIntList("OPENED_BGM_ID_LIST_SAVE_KEY"));
		Buy("Little fish");
		TestGame.Tap("OK");
		Assert.NotNull(TestGame.Find<EnvironmentRandomObj>());
		Buy("Watch mode");
		Assert.True(TestGame.Shows("Tap the screen to hide the buttons and just watch."));
		TestGame.Tap("OK");
		Buy("Garden eel No. 2");
		TestGame.Tap("OK");
		Assert.False(TestGame.Find<ShopManager>().shopMenuPanel.gameObject.activeSelf);
		// The eel purchase closes the shop and asks for the new eel's kind.
		TestGame.Tap("anago_blac");
		Assert.Equal(2, PlayerManager.Instance.GetPlayerCount());
		// 1100 coins minus 100, 150, 50 and 50 leaves 750.
		Assert.Equal(750, GameMoney.Get());

		TestGame.Tap("shop");
		// Bought rows read "Owned". Index 3, Little fish, also can no longer be tapped.
		Assert.Equal(new[] { "Play", "100", "Owned", "Owned", "200", "300", "Owned" }, Items().Select(i => i.priceText.text));
		Assert.False(Items()[3].button.interactable);

		TestGame.Start(fresh: false);
		// After a restart on the same save, the bought fish appears again, and only once.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(EnvironmentRandomObj)));
	}

	[Fact]
	public void VideoPlaysTheRouletteStopsOnTheDrawnRowAndTheRewardAddsItsCoins()
	{
		TestGame.StartWithEel();
		TestGame.Tap("shop");
		TestGame.Tap("Watch a video for coins");
		Assert.Contains("device: video ad Finished", Engine.DeviceLines);
		var roulette = TestGame.Find<VideoRewardRouletteCanvas>();
		// Up to 120 seconds of game time in one-second steps, stopping as soon as the roulette's
		// close button shows.
		for (int i = 0; i < 120 && !roulette.closeButton.activeSelf; i++) {
			Engine.Run(1f);
		}
		Assert.True(roulette.closeButton.activeSelf);
		// The value is the coin text of the single row whose highlight is on.
		string stopped = roulette.coinNumTextList[roulette.selectImageObjList.FindIndex(o => o.activeSelf)].text;
		TestGame.Tap("roulette_close");
		var dialog = TestGame.Find<RewardDialog>();
		Assert.Equal(new[] { "You got coins!", stopped }, new[] { dialog.titleText.text, dialog.resultText.text });
		// The coins arrive only on reward_ok, not when the roulette closes.
		Assert.Equal(0, GameMoney.Get());
		TestGame.Tap("reward_ok");
		Assert.Equal(int.Parse(stopped), GameMoney.Get());
		Assert.Null(TestGame.Find<RewardDialog>());
	}

	[Fact]
	public void BgmStepsToTheNextMusicAndNamesIt()
	{
		TestGame.StartWithEel();
		Assert.Contains("device: play bgm bgm_1", Engine.DeviceLines);
		TestGame.Tap("menu");
		Assert.True(TestGame.Shows("BGM: Everyday Sea"));
		TestGame.Tap("BGM: Everyday Sea");
		Assert.True(TestGame.Shows("BGM: Night Tank"));
		Assert.Equal("device: play bgm bgm_2", Engine.DeviceLines.Last(l => l.StartsWith("device: play bgm")));
	}

	[Fact]
	public void SoundMutesAndUnmutesAndItsLabelSaysSo()
	{
		TestGame.StartWithEel();
		TestGame.Tap("menu");
		Assert.True(TestGame.Shows("Sound: On"));
		int lines = Engine.DeviceLines.Count;
		TestGame.Tap("sound");
		Assert.True(AudioManager.Instance.MuteMode);
		// Only the lines written after the tap count.
		Assert.Contains("device: stop bgm", Engine.DeviceLines.Skip(lines));
		Assert.True(TestGame.Shows("Sound: Off"));
		TestGame.Tap("lang");
		// The label follows a language switch, and the second tap switches back.
		Assert.True(TestGame.Shows("サウンド：オフ"));
		TestGame.Tap("lang");
		// Mute survives a restart on the same save.
		TestGame.Start(fresh: false);
		TestGame.Tap("menu");
		Assert.True(TestGame.Shows("Sound: Off"));
		TestGame.Tap("sound");
		Assert.False(AudioManager.Instance.MuteMode);
		Assert.True(TestGame.Shows("Sound: On"));
	}

	[Fact]
	public void RewardDrawFollowsTheWeights()
	{
		TestGame.Fresh();
		var manager = VideoRewardPointMasterManager.Instance;
		// Every master's share of 50000 draws must lie within 0.01 of weight/total. For example, a
		// weight of 30 out of 100 must be drawn 29% to 31% of the time.
		int total = manager.GetAll().Sum(m => m.weight);
		const int draws = 50000;
		var counts = Enumerable.Range(0, draws).Select(i => manager.GetRandomResult(1).id).GroupBy(id => id).ToDictionary(g => g.Key, g => g.Count());
		foreach (var master in manager.GetAll()) {
			// A master that is never drawn has no count, so the lookup throws.
			Assert.InRange((double)counts[master.id] / draws, (double)master.weight / total - 0.01, (double)master.weight / total + 0.01);
		}
	}

	[Fact]
	public void BgmWrapsOverTheOpenedMusicAndFallsBackFromAnUnknownSavedId()
	{
		TestGame.Fresh();
		var bgm = new GameObject("BgmManager").AddComponent<BgmManager>();
		// Saved id 99 is unknown, so the name falls back to Everyday Sea.
		SaveWrapper.SetInt("CURRENT_BGM_ID_SAVE_KEY", 99);
		Assert.Equal("Everyday Sea", bgm.GetCurrentBgmName());
		bgm.SetBgmIdAvailable(3);
		// The second call adds nothing, so the list still holds a single id.
		bgm.SetBgmIdAvailable(3);
		Assert.Single(SaveWrapper.GetIntList("OPENED_BGM_ID_LIST_SAVE_KEY"));
		SaveWrapper.SetInt("CURRENT_BGM_ID_SAVE_KEY", 2);
		// From id 2 the next opened id is 3, and from 3 it wraps back to Everyday Sea.
		bgm.ProgressCurrentBgmId();
		Assert.Equal("Southern Island", bgm.GetCurrentBgmName());
		bgm.ProgressCurrentBgmId();
		Assert.Equal("Everyday Sea", bgm.GetCurrentBgmName());
	}

	[Fact]
	public void FailedVideoWarnsAndGivesNoCoins()
	{
		TestGame.StartWithEel();
		Advertisement.TestResult = ShowResult.Failed;
		try {
			TestGame.Tap("shop");
			TestGame.Tap("Watch a video for coins");
			Assert.Contains("device: video ad Failed", Engine.DeviceLines);
			Assert.True(TestGame.Shows("The video could not be played."));
			// Thirty seconds more shows that no roulette comes up later.
			Engine.Run(30f);
			Assert.Null(TestGame.Find<VideoRewardRouletteCanvas>());
			Assert.Equal(0, GameMoney.Get());
		} finally {
			// Later tests expect videos to finish.
			Advertisement.TestResult = ShowResult.Finished;
		}
	}
}
