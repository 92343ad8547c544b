/*
 * Drives the eel-keeping game from outside: each test begins with TestGame.Start or
 * TestGame.StartWithEel, sets saved dates back through SaveWrapper so that days seem to have
 * passed, and starts again with fresh: false so the saved values carry over. It then checks the
 * texts on screen, the Player objects in the scene and the managers' numbers. Game time moves only
 * through Engine.Run and Engine.Frame, so waits such as a falling food or an animation's end take
 * no real time. The saved keys in the constants are the state the steps share.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The care loop: each job once from the start, then the rules the jobs rest on.
public class CareLoopTests
{
	/// <summary>
	/// Save keys of the dates the game reads: the last water change, the last meal, the last login
	/// bonus and the first save, from which the day number counts (a first save ten days ago shows
	/// Day 11).
	/// </summary>
	const string Water = "WATER_CHANGE_DATE_SAVE_KEY", Eat = "LAST_EAT_DATE_SAVE_KEY", Bonus = "LOGIN_BONUS_LAST_GET_DATE_SAVE_KEY", First = "firstSaveDate";
	/// <summary>
	/// Seconds in a day, for the bounds on the managers' seconds-left answers.
	/// </summary>
	const double Day = 86400;

	/// <summary>
	/// Backdates a saved date to the given days before now; Age(Eat, 1) makes the last meal a day
	/// old, which the next start shows as Food 50%, and Age(Eat, 2.01) brings it to 0%.
	/// </summary>
	static void Age(string key, double days)
	{
		SaveWrapper.SetDate(key, DateTime.Now.AddDays(-days));
	}

	/// <summary>
	/// The eels are the Player components the engine finds in the scene; the tests count them and
	/// read their kind.
	/// </summary>
	static Player[] Eels()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Player)).Cast<Player>().ToArray();
	}

	/// <summary>
	/// A fresh start shows the eel choice; tapping anago_chin brings that eel, and two OK taps pass
	/// the arrival message and the feeding tutorial, leaving one eel of that kind with full food on
	/// day 1.
	/// </summary>
	[Fact]
	public void FirstBootOffersTheEelsThenBothTutorials()
	{
		TestGame.Start();
		TestGame.Tap("anago_chin");
		Assert.False(TestGame.Shows("Choose a garden eel to welcome"));
		Assert.True(TestGame.Shows("Garden Eel has arrived!"));
		TestGame.Tap("OK");
		Assert.True(TestGame.Shows("Feed Garden Eel with the food button."));
		TestGame.Tap("OK");
		Assert.False(TestGame.Shows("Feed Garden Eel with the food button."));
		Assert.Equal("anago_chin", Assert.Single(Eels()).kind);
		Assert.True(TestGame.Shows("Food 100%") && TestGame.Shows("Day 1"));
	}

	/// <summary>
	/// A meal a day old and a first save ten days old show Day 11 and Food 50%; the food dropped by
	/// the button lands and is eaten within 3 seconds of game time, raising the food from 50% to
	/// 70%.
	/// </summary>
	[Fact]
	public void DaysCountFromTheFirstSaveAndFoodFallsAndTheEelEatsIt()
	{
		TestGame.StartWithEel();
		Age(Eat, 1);
		Age(First, 10);
		TestGame.Start(fresh: false);
		Assert.True(TestGame.Shows("Day 11"));
		Assert.True(TestGame.Shows("Food 50%"));
		TestGame.Tap("food");
		Assert.True(TestGame.Find<Food>() != null);
		Engine.Run(3f);
		Assert.True(TestGame.Find<Food>() == null);
		Assert.True(TestGame.Shows("Food 70%"));
	}

	/// <summary>
	/// Water changed a day and a half ago gives the dirty-water warning and a water overlay at
	/// about 40% opacity; the water button brings the quality back to 100 and the overlay to clear.
	/// </summary>
	[Fact]
	public void WaterCleansTheDirtyTank()
	{
		TestGame.StartWithEel();
		Age(Water, 1.5);
		TestGame.Start(fresh: false);
		Assert.True(TestGame.Shows("The water is getting dirty. Clean it with the water button."));
		TestGame.Tap("OK");
		WaterManager water = WaterManager.Instance;
		Assert.InRange(water.waterImage.color.a, 0.39f, 0.41f);
		TestGame.Tap("water");
		Assert.Equal(100, water.GetWaterQuality());
		Assert.InRange(water.waterImage.color.a, 0f, 0.01f);
	}

	/// <summary>
	/// Water four days old kills the eel at start, so the scene holds no Player; two OKs lead back
	/// to the eel choice, and the new eel counts from Day 1 again although the first save was five
	/// days back.
	/// </summary>
	[Fact]
	public void ANeglectedTankLosesItsEelAndStartsAfresh()
	{
		TestGame.StartWithEel();
		Age(Water, 4);
		Age(First, 5);
		TestGame.Start(fresh: false);
		Assert.True(TestGame.Shows("Garden Eel has died..."));
		Assert.Empty(Eels());
		TestGame.Tap("OK");
		TestGame.Tap("OK");
		Assert.True(TestGame.Shows("Choose a garden eel to welcome"));
		TestGame.Tap("anago_blac");
		TestGame.Start(fresh: false);
		Assert.False(TestGame.Shows("Garden Eel has died..."));
		Assert.Equal("anago_blac", Assert.Single(Eels()).kind);
		Assert.True(TestGame.Shows("Day 1"));
	}

	/// <summary>
	/// A bonus last taken a day ago pays 10 coins at the next start, and its dialog is followed by
	/// a pointer to the shop.
	/// </summary>
	[Fact]
	public void TheLoginBonusComesOnceADay()
	{
		TestGame.StartWithEel();
		int money = GameMoney.Get();
		Age(Bonus, 1);
		TestGame.Start(fresh: false);
		Assert.True(TestGame.Shows("You got 10 coins!"));
		TestGame.Tap("OK");
		Assert.True(TestGame.Shows("Spend coins on music and new friends."));
		Assert.Equal(money + 10, GameMoney.Get());
	}

	/// <summary>
	/// Each scheduled notification is compared as its message and its delay rounded to hours. With
	/// a fresh meal, the hunger notices at 24 and 36 hours match food falling 50% a day; the water
	/// notices at 36 and 65 hours match half quality at 1.5 days and near death 1.2 days after; the
	/// first save five days back puts day 10 at 96 hours. Resuming with a day-old meal must refresh
	/// the texts within a second.
	/// </summary>
	[Fact]
	public void PauseSchedulesTheNotificationsAndResumeRefreshesTheTexts()
	{
		TestGame.StartWithEel();
		StringMasterManager.Instance.SetCurrentLangName("ja");
		Age(First, 5);
		Engine.Pause(true);
		var scheduled = AndroidNotificationManager.instance.ScheduledNotifications.Select(n => n.message + " " + Math.Round(n.delaySeconds / 3600.0)).ToList();
		Assert.Equal(new[] {
			"チンアナゴがお腹をすかせています。 24", "チンアナゴがお腹ぺこぺこです。 36", "チンアナゴがとてもお腹をすかせています！ 43",
			"チンアナゴがごはんを待っています！ 46", "チンアナゴの水が汚れてきました。 36", "チンアナゴの水がとても汚れています！ 65",
			"もうすぐチンアナゴを育てて10日目です！ 96", "チンアナゴが待っています。 336" }, scheduled.Take(8));
		Assert.Equal(56, scheduled.Count);
		Assert.Equal("チンアナゴが待っています。 8400", scheduled.Last());
		Age(Eat, 1);
		Engine.Pause(false);
		Engine.Run(1f);
		Assert.True(TestGame.Shows("ごはん 50%") && TestGame.Shows("6日目"));
	}

	/// <summary>
	/// Before Watch mode the screen tap leaves the buttons shown; buying it leaves 30 of the coins
	/// after 80 are added, and from then on each tap toggles the buttons, a setting that holds
	/// across a restart.
	/// </summary>
	[Fact]
	public void OnceWatchModeIsBoughtTheScreenTapHidesAndShowsTheButtons()
	{
		TestGame.StartWithEel();
		TestGame.Tap("screen_tap");
		Assert.True(TestGame.Shows("Feeding") && TestGame.Shows("Day 1"));
		GameMoney.Add(80);
		TestGame.Tap("shop");
		ShopTests.Buy("Watch mode");
		TestGame.Tap("OK");
		TestGame.Tap("shop_close");
		TestGame.Tap("screen_tap");
		Assert.False(TestGame.Shows("Feeding") || TestGame.Shows("Day 1"));
		Assert.Equal(30, GameMoney.Get());
		TestGame.Tap("screen_tap");
		Assert.True(TestGame.Shows("Feeding") && TestGame.Shows("Day 1"));
		TestGame.Start(fresh: false);
		TestGame.Tap("screen_tap");
		Assert.False(TestGame.Shows("Feeding"));
	}

	/// <summary>
	/// Traces the decay with the seconds-left getters: with water 1.5 days old the half-quality
	/// point is now and near death comes 1.2 days later, and with a day-old meal the 25% hunger
	/// notice is half a day away. Past 3 days of water and 2 of food both reach 0 and die, and the
	/// times left turn negative. The -5 in each range allows for the clock running between Age and
	/// the getter.
	/// </summary>
	[Fact]
	public void WaterAndFullnessFallWithTimeAndTellTheSecondsLeft()
	{
		TestGame.StartWithEel();
		WaterManager water = WaterManager.Instance;
		FoodManager food = FoodManager.Instance;
		Age(Water, 1.5);
		Age(Eat, 1);
		Assert.InRange(water.getHalfWaterQualitySeconds(), -5, 0);
		Assert.InRange(water.getNearDeathWaterQualitySeconds(), 1.2 * Day - 5, 1.2 * Day);
		Assert.InRange(food.getHungryNoticeSeconds(25), Day / 2 - 5, Day / 2);
		Assert.True(water.isAlive() && food.isAlive());
		Age(Water, 3.01);
		Age(Eat, 2.01);
		food.updateFoodText();
		Assert.Equal(0, water.GetWaterQuality());
		Assert.Equal("Food 0%", food.foodText.text);
		Assert.False(water.isAlive() || food.isAlive());
		Assert.True(water.getNearDeathWaterQualitySeconds() < 0 && food.getHungryNoticeSeconds(5) < 0);
		// Nothing saved: full.
		SaveWrapper.DeleteKey(Eat);
		Assert.True(food.isAlive());
		// From full at 50% a day, the 50% notice is a whole day away.
		Assert.InRange(food.getHungryNoticeSeconds(50), Day - 5, Day);
	}

	/// <summary>
	/// A meal 0.1 day old leaves 95%, so the 20% of a meal is capped at 100 and the 50% notice is a
	/// full day off again.
	/// </summary>
	[Fact]
	public void EatingFillsUpToFullAndAtMostFiveFoodsFallAtOnce()
	{
		TestGame.StartWithEel();
		FoodManager food = FoodManager.Instance;
		Age(Eat, 0.1);
		food.EatFood();
		Assert.Equal("Food 100%", food.foodText.text);
		Assert.InRange(food.getHungryNoticeSeconds(50), Day - 5, Day);
		for (int i = 0; i < 7; i++) {
			food.PostFood();
		}
		// Seven PostFood calls leave five foods in the scene.
		Assert.Equal(5, UnityEngine.Object.FindObjectsOfType(typeof(Food)).Length);
		// Eaten foods are forgotten: more may fall.
		Engine.Run(4f);
		food.PostFood();
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Food)));
	}

	/// <summary>
	/// A second eel keeps the day count from the ten-day-old first save; MinusPlayer drops the
	/// newest eel, which leaves the scene after a frame, and a call with no eel left keeps the
	/// count at 0.
	/// </summary>
	[Fact]
	public void AnotherEelKeepsTheDaysAndMinusPlayerDropsTheLast()
	{
		TestGame.StartWithEel();
		Age(First, 10);
		PlayerManager players = PlayerManager.Instance;
		players.ShowPlayerSelectPanel();
		TestGame.Tap("anago_zebu");
		Assert.Equal(11, TestGame.Find<GrowManager>().getDay());
		Assert.Equal(2, players.GetPlayerCount());
		players.MinusPlayer();
		Engine.Frame();
		Assert.Equal("anago_chin", Assert.Single(Eels()).kind);
		players.MinusPlayer();
		players.MinusPlayer();
		Engine.Frame();
		Assert.Equal(0, players.GetPlayerCount());
		Assert.Empty(Eels());
	}

	/// <summary>
	/// Three eels get a draw order, an x position and a skin named by their kind, each different;
	/// ExecFoodEat plays eat once on track 1, and within 1.1 seconds the track is back to the
	/// looping normal face.
	/// </summary>
	[Fact]
	public void EachEelDrawsAtItsOwnOrderAndPlaysTheEatMotion()
	{
		TestGame.StartWithEel();
		PlayerManager.Instance.ShowPlayerSelectPanel();
		TestGame.Tap("anago_nish");
		PlayerManager.Instance.ShowPlayerSelectPanel();
		TestGame.Tap("anago_whit");
		TestGame.Start(fresh: false);
		Player[] eels = Eels();
		Assert.Equal(3, eels.Select(e => e.GetOrderInLayer()).Distinct().Count());
		Assert.Equal(3, eels.Select(e => e.transform.position.x).Distinct().Count());
		Assert.Equal(new[] { "anago_chin", "anago_nish", "anago_whit" }, eels.Select(e => e.skeletonAnimation.Skeleton.Skin.Name).OrderBy(s => s));
		Spine.AnimationState state = eels[0].skeletonAnimation.AnimationState;
		eels[0].ExecFoodEat();
		Assert.True(state.Tracks[1].Animation.Name == "eat" && !state.Tracks[1].Loop);
		Engine.Run(1.1f);
		Assert.True(state.Tracks[1].Animation.Name == "face_normal" && state.Tracks[1].Loop);
	}

	/// <summary>
	/// The bonus is due by calendar date, not after 24 hours: a saved date of today pays nothing
	/// and calls back at once, while one minute before midnight counts as yesterday.
	/// </summary>
	[Fact]
	public void TheLoginBonusFollowsTheCalendarDay()
	{
		TestGame.StartWithEel();
		LoginBonusManager bonus = LoginBonusManager.Instance;
		int money = GameMoney.Get(), called = 0;
		SaveWrapper.SetDate(Bonus, DateTime.Today);
		bonus.CheckLoginBonus(() => called++);
		Assert.Equal(1, called);
		Assert.Equal(money, GameMoney.Get());
		// Yesterday, though under a day ago: the callback waits for the dialog.
		SaveWrapper.SetDate(Bonus, DateTime.Today.AddMinutes(-1));
		bonus.CheckLoginBonus(() => called++);
		Assert.Equal(money + 10, GameMoney.Get());
		Assert.Equal(1, called);
		TestGame.Tap("OK");
		Assert.Equal(2, called);
		// The saved date moves to today, so another check the same day pays nothing.
		Assert.Equal(DateTime.Today, SaveWrapper.GetDate(Bonus).Date);
	}
}
