using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// A small serializable class for the SetClass and GetClass round trip and the broken-class case.
/// </summary>
[Serializable]
public class SavedSample
{
	public int count;
	public List<string> names;
}

/// <summary>
/// Row type for the master-table test; its property names match the CSV header id,text,rate, and
/// the private setters leave the filling to the table's loader.
/// </summary>
public class SampleMaster : MasterBase
{
	public int id { get; private set; }
	public string text { get; private set; }
	public float rate { get; private set; }
}

/// <summary>Tests of the first commit's general parts: saving, masters, money, audio, timers, services.</summary>
public class GeneralTests
{
	/// <summary>
	/// Where the tests expect SaveWrapper's file for a key, used to break, copy or check files
	/// directly.
	/// </summary>
	static string SaveFile(string key)
	{
		return Application.persistentDataPath + "/es2/" + key;
	}

	// SaveWrapper.DeleteKey of any key empties every value cache, so the getters read the files again.
	static void DropCaches()
	{
		SaveWrapper.DeleteKey("general-tests-unrelated");
	}

	/// <summary>
	/// Every setter writes a file and every getter after DropCaches reads it back, including a
	/// string with a comma and quotes, a 31-digit BigInteger and lists; GetPassedSec of a date
	/// three days back gives about 3 × 86400 = 259200 seconds.
	/// </summary>
	[Fact]
	public void SaveWrapperKeepsEveryKindOfValueInItsFile()
	{
		TestGame.Fresh();
		var date = DateTime.Now.AddDays(-3);
		var big = BigInteger.Pow(10, 30) + 7;
		SaveWrapper.SetBool("bool", true);
		SaveWrapper.SetInt("int", -42);
		SaveWrapper.SetFloat("float", 1.25f);
		SaveWrapper.SetString("string", "a, \"b\"");
		SaveWrapper.SetBigInteger("big", big);
		SaveWrapper.SetDate("date", date);
		SaveWrapper.SetStringList("strings", new List<string> { "x", "y z" });
		SaveWrapper.SetIntList("ints", new List<int> { 3, -1, 0 });
		SaveWrapper.SetList(new List<float> { 0.5f, 2f }, "floats");
		DropCaches();
		Assert.True(SaveWrapper.GetBool("bool"));
		Assert.Equal(-42, SaveWrapper.GetInt("int"));
		Assert.Equal(1.25f, SaveWrapper.GetFloat("float"));
		Assert.Equal("a, \"b\"", SaveWrapper.GetString("string"));
		Assert.Equal(big, SaveWrapper.GetBigInteger("big"));
		Assert.Equal(date, SaveWrapper.GetDate("date"));
		Assert.InRange(SaveWrapper.GetPassedSec("date"), 3 * 86400 - 5, 3 * 86400 + 5);
		Assert.Equal(new[] { "x", "y z" }, SaveWrapper.GetStringList("strings"));
		Assert.Equal(new[] { 3, -1, 0 }, SaveWrapper.GetIntList("ints"));
		Assert.Equal(new[] { 0.5f, 2f }, SaveWrapper.GetList<float>("floats"));
		// Missing keys give the defaults; a missing date is made and kept.
		Assert.Equal(9, SaveWrapper.GetInt("none", 9));
		Assert.Equal(DateTime.MinValue, SaveWrapper.GetDate("no-date"));
		// With true, GetPassedSec saves the current time for a missing key, so about zero seconds
		// have passed; -1 to 5 allows for the clock between save and read.
		Assert.InRange(SaveWrapper.GetPassedSec("new-date", true), -1, 5);
		Assert.True(SaveWrapper.HasKey("new-date"));
	}

	/// <summary>
	/// For each kind a file no getter can parse must give the default, be deleted and be reported
	/// as a DataBroken app view with the key and user id; the GoogleAnalytics object is made first
	/// so the report appears among the device lines.
	/// </summary>
	[Fact]
	public void SaveWrapperDeletesAndReportsABrokenValue()
	{
		TestGame.Fresh();
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		int userId = GlobalSaveDataManager.GetUserId();
		void Check(string key, Func<string, object> read, object expected)
		{
			File.WriteAllText(SaveFile(key), "broken\u0001");
			Assert.Equal(expected, read(key));
			Assert.False(File.Exists(SaveFile(key)), key);
			Assert.Contains("device: analytics appview DataBroken/key/" + key + "/user_id/" + userId, Engine.DeviceLines);
		}
		Check("bool", key => SaveWrapper.GetBool(key), false);
		Check("int", key => SaveWrapper.GetInt(key, 5), 5);
		Check("float", key => SaveWrapper.GetFloat(key, 0.5f), 0.5f);
		Check("big", key => SaveWrapper.GetBigInteger(key), BigInteger.Zero);
		Check("ints", key => SaveWrapper.GetIntList(key).Count, 0);
		Check("floats", key => SaveWrapper.GetList<float>(key).Count, 0);
		Check("broken-class", key => SaveWrapper.GetClass<SavedSample>(key), null);
		// A broken date is replaced by the default date.
		File.WriteAllText(SaveFile("date"), "broken");
		Assert.Equal(DateTime.MinValue, SaveWrapper.GetDate("date"));
		Assert.Contains("device: analytics appview DataBroken/key/date/user_id/" + userId, Engine.DeviceLines);
	}

	/// <summary>
	/// A lazy SetInt is readable at once but reaches the file later: with writes at 0 s and 1 s,
	/// the file is missing at 2.9 s and holds 2 by 3.1 s, so the delay runs from the first lazy
	/// write and the second only changes the value.
	/// </summary>
	[Fact]
	public void SaveWrapperWritesALazyIntAfterThreeSeconds()
	{
		TestGame.Fresh();
		SaveWrapper.SetInt("lazy", 1, true);
		Engine.Run(1f);
		SaveWrapper.SetInt("lazy", 2, true);
		Assert.Equal(2, SaveWrapper.GetInt("lazy"));
		Engine.Run(1.9f);
		Assert.False(SaveWrapper.HasKey("lazy"));
		Engine.Run(0.2f);
		DropCaches();
		Assert.Equal(2, SaveWrapper.GetInt("lazy"));
	}

	[Fact]
	public void SaveWrapperRoundTripsAClassThroughItsFile()
	{
		TestGame.Fresh();
		SaveWrapper.SetClass("sample", new SavedSample { count = 3, names = new List<string> { "chin", "nishiki" } });
		// The class cache outlives DeleteKey of other keys: a copy of the file under a new key is read from the file.
		File.Copy(SaveFile("sample"), SaveFile("copy"));
		var copy = SaveWrapper.GetClass<SavedSample>("copy");
		Assert.Equal(3, copy.count);
		Assert.Equal(new[] { "chin", "nishiki" }, copy.names);
		// A key with no file gives null.
		Assert.Null(SaveWrapper.GetClass<SavedSample>("missing"));
	}

	/// <summary>
	/// DeleteAll removes every file in the es2 folder and the cached values, so each getter gives
	/// its default: 0, the empty string, an empty list and null.
	/// </summary>
	[Fact]
	public void SaveWrapperDeleteAllForgetsEveryValue()
	{
		TestGame.Fresh();
		SaveWrapper.SetInt("int", 4);
		SaveWrapper.SetString("string", "kept");
		SaveWrapper.SetIntList("ints", new List<int> { 1 });
		SaveWrapper.SetClass("class", new SavedSample { count = 1 });
		SaveWrapper.DeleteAll();
		Assert.Empty(Directory.GetFiles(Application.persistentDataPath + "/es2"));
		Assert.Equal(0, SaveWrapper.GetInt("int"));
		Assert.Equal("", SaveWrapper.GetString("string"));
		Assert.Empty(SaveWrapper.GetIntList("ints"));
		Assert.Null(SaveWrapper.GetClass<SavedSample>("class"));
	}

	/// <summary>
	/// The CSV holds a quoted comma, a quoted CRLF break, doubled quotes, a four-cell row and a
	/// quoted LF: row 4 is dropped, CRLF inside a cell becomes LF, an empty rate cell gives 0, and
	/// loading under the German culture checks that 1.5 and 0.25 are read with a dot.
	/// </summary>
	[Fact]
	public void MasterTableReadsQuotedCellsAndDropsRowsOfTheWrongWidth()
	{
		TestGame.Fresh();
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Test");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "GeneralMaster.csv"), "id,text,rate\r\n1,\"a, b\",1.5\r\n"
			+ "2,\"line1\r\nline2\",\r\n3,\"say \"\"hi\"\"\",2\r\n4,too,many,cells\r\n5,\"x,\"\"y\"\"\nz\",0.25\r\n");
		var table = new MasterTableBase<SampleMaster>();
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		table.Load("Test/GeneralMaster");
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal(new[] { 1, 2, 3, 5 }, table.All.Select(master => master.id));
		Assert.Equal(new[] { "a, b", "line1\nline2", "say \"hi\"", "x,\"y\"\nz" }, table.All.Select(master => master.text));
		Assert.Equal(new[] { 1.5f, 0f, 2f, 0.25f }, table.All.Select(master => master.rate));
	}

	/// <summary>
	/// Pow(3, 50) matches BigInteger.Pow exactly and Pow(7, 0) gives 1; GetSmallNumScale gives 2
	/// for 1.25 in any culture and 0 for 40. PowFloat(1.5, 20) drops the fraction of 3325.26,
	/// MultipleFloat keeps 10^20 × 1.5 exact, and PowFloatFloat(2, 2.5) drops the fraction of 5.66.
	/// </summary>
	[Fact]
	public void BigIntegerHelperRaisesWholeAndDecimalNumbers()
	{
		TestGame.Fresh();
		Assert.Equal(BigInteger.Pow(3, 50), BigIntegerHelper.Pow(3, 50));
		Assert.Equal(BigInteger.One, BigIntegerHelper.Pow(7, 0));
		Assert.Equal(2, BigIntegerHelper.GetSmallNumScale(1.25f));
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Assert.Equal(2, BigIntegerHelper.GetSmallNumScale(1.25f));
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal(0, BigIntegerHelper.GetSmallNumScale(40f));
		Assert.Equal(new BigInteger(3325), BigIntegerHelper.PowFloat(1.5f, 20));
		Assert.Equal(BigInteger.Pow(10, 20) * 3 / 2, BigIntegerHelper.MultipleFloat(BigInteger.Pow(10, 20), 1.5f));
		Assert.Equal(new BigInteger(5), BigIntegerHelper.PowFloatFloat(2f, 2.5f));
	}

	/// <summary>
	/// Set(-5) stores 0; Use refuses more than the balance and leaves it unchanged, so 100 - 40 =
	/// 60 survives the failed 61 and a reload from file, and using the whole balance is allowed.
	/// </summary>
	[Fact]
	public void GameMoneyHasNoOverdraftAndNoNegative()
	{
		TestGame.Fresh();
		GameMoney.Set(-5);
		Assert.Equal(0, GameMoney.Get());
		GameMoney.Add(100);
		Assert.True(GameMoney.Use(40));
		Assert.False(GameMoney.Use(61));
		Assert.Equal(60, GameMoney.Get());
		DropCaches();
		Assert.Equal(60, GameMoney.Get());
		Assert.True(GameMoney.Use(60));
		Assert.Equal(0, GameMoney.Get());
	}

	/// <summary>
	/// The id is drawn once between 100000000 and 999999999 and stays after the caches are dropped;
	/// with no saves and DEBUG_MODE on, it is 777777777.
	/// </summary>
	[Fact]
	public void UserIdIsMadeOnceWithNineDigitsOrTheDebugOne()
	{
		TestGame.Fresh();
		int id = GlobalSaveDataManager.GetUserId();
		Assert.InRange(id, 100000000, 999999999);
		DropCaches();
		Assert.Equal(id, GlobalSaveDataManager.GetUserId());
		SaveWrapper.DeleteAll();
		Define.DEBUG_MODE = true;
		Assert.Equal(777777777, GlobalSaveDataManager.GetUserId());
	}

	/// <summary>
	/// Asking again for the playing track or for a missing one adds no device line, so bgm_1 plays
	/// once. With CrossFadeRatio 0.5, at 0.25 s the new source is silent and the old one between
	/// 0.6 and 0.9, by 0.75 s both play, and at 1.75 s only the new one plays at full volume.
	/// </summary>
	[Fact]
	public void AudioManagerPlaysCrossfadesStopsAndMutes()
	{
		TestGame.Fresh();
		var audio = AudioManager.Instance;
		audio.PlayBgm("bgm_1");
		audio.PlayBgm("bgm_1");
		audio.PlayBgm("no_such_bgm");
		audio.PlaySe("no_such_se");
		var first = audio.CurrentAudioSource;
		Assert.True(first.isPlaying);
		Assert.Equal(1f, first.volume);
		// With half the fade overlapping, the new music starts half way through the old one's fade-out.
		audio.CrossFadeRatio = 0.5f;
		audio.PlayBgmCrossFade("bgm_2");
		var second = audio.CurrentAudioSource;
		Assert.NotSame(first, second);
		Engine.Run(0.25f);
		Assert.False(second.isPlaying);
		Assert.InRange(first.volume, 0.6f, 0.9f);
		Engine.Run(0.5f);
		Assert.True(first.isPlaying && second.isPlaying);
		Engine.Run(1f);
		Assert.False(first.isPlaying);
		Assert.Equal(1f, second.volume);
		// A cross-fade starts from silence, also on a source that an immediate stop left loud.
		audio.PlayBgm("bgm_3");
		audio.PlayBgmCrossFade("bgm_1");
		Engine.Run(0.6f);
		Assert.InRange(second.volume, 0.01f, 0.3f);
		Engine.Run(1f);
		audio.StopBgm();
		Engine.Run(1.1f);
		Assert.False(second.isPlaying);
		// A track asked for again while it fades out plays on.
		audio.PlayBgm("bgm_2");
		audio.StopBgm();
		Engine.Run(0.5f);
		audio.PlayBgm("bgm_2");
		Engine.Run(1.1f);
		Assert.True(audio.CurrentAudioSource.isPlaying);
		// A track in a folder under BGM is found by the name it was asked for.
		Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Resources", "Audio", "BGM", "test"));
		File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Audio", "BGM", "test", "bgm_sub.wav"), "");
		audio.PlayBgm("test/bgm_sub");
		audio.PlayBgm("test/bgm_sub");
		// While muted neither bgm_3 nor the first buy reaches the device; only the buy after
		// unmuting does.
		audio.MuteMode = true;
		audio.PlayBgm("bgm_3");
		audio.PlaySe("buy");
		audio.MuteMode = false;
		audio.PlaySe("buy");
		// bgm_sub appears once, under its file name, since the second request is for the playing
		// track.
		Assert.Equal(new[] { "device: play bgm bgm_1", "device: play bgm bgm_2", "device: stop bgm", "device: stop bgm",
			"device: play bgm bgm_3", "device: play bgm bgm_1", "device: stop bgm", "device: stop bgm", "device: play bgm bgm_2",
			"device: stop bgm", "device: play bgm bgm_2", "device: stop bgm", "device: play bgm bgm_sub", "device: play se buy" },
			Engine.DeviceLines);
	}

	/// <summary>
	/// The callback fires once, between 0.9 and 1.1 s, though a scene load comes in between, and
	/// not again later.
	/// </summary>
	[Fact]
	public void InstantTimerCallsBackOnceAfterItsSecondsAcrossAScene()
	{
		TestGame.Fresh();
		int calls = 0;
		InstantTimer.Instance.Wait(1f, () => calls++);
		Engine.RegisterScene("general-tests-empty", () => { });
		Application.LoadLevel("general-tests-empty");
		Engine.Run(0.9f);
		Assert.Equal(0, calls);
		Engine.Run(0.2f);
		Assert.Equal(1, calls);
		Engine.Run(2f);
		Assert.Equal(1, calls);
	}

	/// <summary>
	/// Without a SEND_TYPE an event goes to both services, Google as an app-view path of the name
	/// and key/value pairs and Unity as a custom event; UNITY or GOOGLE limits it to one. The
	/// transaction is reported with product, price and currency.
	/// </summary>
	[Fact]
	public void AnalyticsManagerSendsToTheChosenServices()
	{
		TestGame.Fresh();
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		var analytics = AnalyticsManager.Instance;
		analytics.SendEvent("Buy", "item", "sword", "count", 3);
		analytics.SendEvent("Open", AnalyticsManager.SEND_TYPE.UNITY);
		analytics.SendEvent("Share", "to", "line", AnalyticsManager.SEND_TYPE.GOOGLE);
		// A null value breaks only the Google title: Unity still gets the event.
		analytics.SendEvent("Name", "name", null);
		analytics.SendIAPTransaction("coin_100", 1.2m, "USD");
		Assert.Equal(new[] { "device: analytics appview Buy/item/sword/count/3", "device: analytics custom Buy item=sword count=3",
			"device: analytics custom Open", "device: analytics appview Share/to/line", "device: analytics custom Name name=",
			"device: analytics transaction coin_100 1.2 USD" }, Engine.DeviceLines);
	}

	/// <summary>
	/// Records each IUIAPCallback call by name and argument, so a test compares the whole sequence
	/// of callbacks.
	/// </summary>
	class PurchaseRecorder : IUIAPCallback
	{
		public readonly List<string> Calls = new List<string>();
		public void InitializeFailed() { Calls.Add("InitializeFailed"); }
		public void RestoreFailed() { Calls.Add("RestoreFailed"); }
		public void RestoreFinesh(bool result) { Calls.Add("RestoreFinesh " + result); }
		public void PurchaseFailed(UIAPManager.ERRORCODE errorCode) { Calls.Add("PurchaseFailed " + errorCode); }
		public void ConsumFailed() { Calls.Add("ConsumFailed"); }
		public void ProcessPurchase(PurchaseEventArgs args) { Calls.Add("ProcessPurchase " + args.purchasedProduct.definition.id); }
	}

	/// <summary>
	/// Sets up a new catalogue with coin_100 for Google Play and starts initialising; whether that
	/// succeeds follows UnityPurchasing.TestStoreAvailable in the tests below.
	/// </summary>
	static UIAPManager StartPurchasing(PurchaseRecorder recorder)
	{
		var manager = UIAPManager.Instance;
		manager.SetCallbackInterfaceClass(recorder);
		manager.Clear();
		manager.SetBuilder();
		Assert.True(manager.AddProduceID("coin_100", ProductType.Consumable, new IDs { { "coin_100", UIAPManager.GooglePlayName } }));
		manager.InitializePurchasing();
		return manager;
	}

	/// <summary>
	/// With no store, initialisation fails and each later call reports its own failure: Buy gives
	/// NO_PRODUCTS_AVAILABLE, restoring fails and confirming a pending purchase fails.
	/// </summary>
	[Fact]
	public void UIAPManagerReportsTheUnpaidStoreToTheCallback()
	{
		TestGame.Fresh();
		var recorder = new PurchaseRecorder();
		var manager = StartPurchasing(recorder);
		Assert.False(manager.IsInitialized());
		manager.Buy("coin_100", "");
		manager.RestorePurchases();
		manager.ConfirmPendingPurchase();
		Assert.Equal(new[] { "InitializeFailed", "PurchaseFailed NO_PRODUCTS_AVAILABLE", "RestoreFailed", "ConsumFailed" }, recorder.Calls);
	}

	/// <summary>
	/// With the test store up, an id without store ids is refused by AddProduceID and buying it
	/// gives INVALID_PRODUCT; after SetIsDuring(false) one coin_100 purchase is declined and the
	/// next refused as pending, a second InitializePurchasing fails and restore finishes with true.
	/// The finally resets the static store flag and the shared manager for other tests.
	/// </summary>
	[Fact]
	public void UIAPManagerRefusesUnknownDeclinedAndPendingPurchases()
	{
		TestGame.Fresh();
		var recorder = new PurchaseRecorder();
		UnityPurchasing.TestStoreAvailable = true;
		try {
			var manager = StartPurchasing(recorder);
			Assert.True(manager.IsInitialized());
			Assert.False(manager.AddProduceID("coin_500", ProductType.Consumable, new IDs()));
			manager.Buy("coin_500", "");
			manager.SetIsDuring(false);
			manager.Buy("coin_100", "");
			manager.Buy("coin_100", "");
			manager.InitializePurchasing();
			manager.RestorePurchases();
			Assert.Equal(new[] { "PurchaseFailed INVALID_PRODUCT", "PurchaseFailed PAYMENT_DECLINED", "PurchaseFailed EXISTING_PURCHASE_PENDING",
				"InitializeFailed", "RestoreFinesh True" }, recorder.Calls);
		} finally {
			UnityPurchasing.TestStoreAvailable = false;
			UIAPManager.Instance.Clear();
		}
	}

	/// <summary>
	/// A receipt whose payload is not a signed Google Play receipt is refused with
	/// SIGNATURE_INVALID, and ProcessPurchase never reaches the callback.
	/// </summary>
	[Fact]
	public void UIAPManagerRefusesAReceiptItCannotValidate()
	{
		TestGame.Fresh();
		var recorder = new PurchaseRecorder();
		UIAPManager.Instance.SetCallbackInterfaceClass(recorder);
		var product = new Product { definition = new ProductDefinition { id = "coin_100" }, hasReceipt = true, receipt = "{\"Store\":\"GooglePlay\",\"Payload\":\"made-up\"}" };
		UIAPManager.Instance.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		Assert.Equal(new[] { "PurchaseFailed SIGNATURE_INVALID" }, recorder.Calls);
	}

	/// <summary>
	/// TakeRect answers only after a frame; the old file is replaced by a PNG whose header holds
	/// the rect's 300 by 200, read as big-endian ints at bytes 16 and 20.
	/// </summary>
	[Fact]
	public void ScreenShotTakeRectReplacesTheFileWithThePngOfTheRect()
	{
		TestGame.Fresh();
		string path = Application.persistentDataPath + "/screenShotRect.png";
		File.WriteAllText(path, "old");
		string given = "not yet";
		ScreenShot.Instance.TakeRect(new Rect(10, 20, 300, 200), taken => given = taken);
		Assert.Equal("not yet", given);
		Engine.Frame();
		Assert.Equal(path, given);
		byte[] png = File.ReadAllBytes(path);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(300, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
		Assert.Equal(200, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
	}

	/// <summary>
	/// SelfDestroy, Animation at its clip's end and BgCamera, with no call at all, remove their
	/// objects at the next frame, not at once; a Particle's object goes after its ParticleSystem's
	/// duration, between 0.9 and 1.1 s.
	/// </summary>
	[Fact]
	public void SelfRemovingComponentsDestroyTheirObjects()
	{
		TestGame.Fresh();
		var selfDestroy = new GameObject("SelfDestroy").AddComponent<SelfDestroy>();
		var animation = new GameObject("Animation").AddComponent<Animation>().gameObject;
		var camera = new GameObject("BgCamera").AddComponent<BgCamera>().gameObject;
		var particle = new GameObject("Particle");
		particle.AddComponent<ParticleSystem>().duration = 1f;
		particle.AddComponent<Particle>();
		selfDestroy.ExecDestroy();
		// The animator calls OnAnimationFinish by name at the clip's end.
		typeof(Animation).GetMethod("OnAnimationFinish", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(animation.GetComponent<Animation>(), null);
		// A Unity object converts to false once destroyed, so this checks that all three still
		// stand before the frame.
		Assert.True(selfDestroy.gameObject && animation && camera);
		Engine.Frame();
		Assert.False(selfDestroy || animation || camera);
		Engine.Run(0.9f);
		Assert.True(particle);
		Engine.Run(0.2f);
		Assert.False(particle);
	}
}
