/*
 * Tests of the start-up notices served by the game server and of moving a save with a data
 * transfer code. Restart rewrites the notices file that TestGame hands to the server, makes a
 * login bonus due, and starts again on the same save. Notice builds the JSON for one notice, and
 * two of them are joined by trimming the brackets. TypeCode drives the menu's code input, which
 * the two transfer tests share.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServerTests
{
	/// <summary>
	/// Every notice carries this link, so the first test can tell an OK, which opens it, from a
	/// close, which does not.
	/// </summary>
	const string Link = "http://notice.example/news";

	/// <summary>Starts again on the same save with these notices served and a login bonus due, which shows once the notices are done.</summary>
	static void Restart(string notices)
	{
		// Null removes the file altogether, which is how the second test gets a failing reply
		// rather than an empty list.
		if (notices == null) {
			File.Delete(TestGame.NoticesPath);
		} else {
			File.WriteAllText(TestGame.NoticesPath, notices);
		}
		// A last bonus date one day back makes a login bonus due, so each restart has something to
		// show after the notices.
		SaveWrapper.SetDate("LOGIN_BONUS_LAST_GET_DATE_SAVE_KEY", DateTime.Now.AddDays(-1));
		TestGame.Start(fresh: false);
	}

	static string Notice(string id, string text, string image)
	{
		// A one-element JSON array whose values go in unescaped, so id, text and image must not
		// contain quotes or backslashes.
		return "[{\"id\":\"" + id + "\",\"text\":\"" + text + "\",\"link_url\":\"" + Link + "\",\"image_url\":\"" + image + "\"}]";
	}

	[Fact]
	public void NoticeShowsOnceItsOkOpensItsLinkAndTheNextLoadsItsImage()
	{
		TestGame.StartWithEel();
		Restart(Notice("1", "Welcome", ""));
		Assert.True(TestGame.Shows("Welcome"));
		// The bonus waits behind the notice and appears only after OK.
		Assert.False(TestGame.Shows("Login bonus"));
		// An empty image_url means no RawImage is on screen at all.
		Assert.Null(TestGame.Find<UnityEngine.UI.RawImage>());
		TestGame.Tap("OK");
		Assert.Contains("device: open url " + Link, Engine.DeviceLines);
		Assert.True(TestGame.Shows("Login bonus"));

		// The seen one is passed over for the next, whose image is loaded.
		Restart(Notice("1", "Welcome", "").TrimEnd(']') + "," + Notice("2", "New creatures", "http://notice.example/image.png").TrimStart('['));
		Assert.False(TestGame.Shows("Welcome"));
		Assert.True(TestGame.Shows("New creatures"));
		// The second notice has an image URL, so a non-null texture shows the image was loaded.
		Assert.NotNull(TestGame.Find<ServerNoticeDialog>().rawImage.texture);
		// Its close button goes on without the link.
		TestGame.Tap("close");
		Assert.DoesNotContain(Engine.DeviceLines, l => l.StartsWith("device: open url"));
		Assert.True(TestGame.Shows("Login bonus"));
	}

	[Fact]
	public void StartGoesOnWithNoNoticesOrAFailingReply()
	{
		TestGame.StartWithEel();
		// An empty list shows no dialog and goes straight on to the bonus.
		Restart("[]");
		Assert.True(TestGame.Shows("Login bonus"));
		Restart(null);
		Assert.True(TestGame.Shows("Login bonus"));
		Assert.Null(TestGame.Find<ServerNoticeDialog>());
	}

	[Fact]
	public void TransferCodeBringsTheEelAndItsDaysBackOnAFreshSave()
	{
		TestGame.Start();
		TestGame.Tap("anago_blac");
		TestGame.Tap("OK");
		TestGame.Tap("OK");
		// A first save dated ten days back counts as Day 11, and the transfer must bring that
		// count back.
		SaveWrapper.SetDate("firstSaveDate", DateTime.Now.AddDays(-10));
		TestGame.Tap("menu");
		TestGame.Tap("data_transfer_add");
		Assert.True(TestGame.Shows("Issue a data transfer code?"));
		TestGame.Tap("OK");
		Assert.True(TestGame.Shows("Data transfer code"));
		// The code is the second line of the text after its prompt.
		string code = TestGame.Texts().Single(t => t.StartsWith("Enter this code on the new device:\n")).Split('\n')[1];
		// Eight characters drawn from A–Z and 2–9, so 0 and 1 never appear.
		Assert.Matches("^[A-Z2-9]{8}$", code);

		// A fresh save on a new device starts at Day 1 with anago_chin.
		TestGame.StartWithEel();
		Assert.Equal("Day 1", TestGame.Find<GrowManager>().dayText.text);
		TypeCode(code);
		Assert.Contains(TestGame.Texts(), t => t.StartsWith("The data of Black garden eel is back."));
		Assert.Equal("Day 11", TestGame.Find<GrowManager>().dayText.text);
		// The transferred eel replaces the one chosen on the new device, both in the save and in
		// the skin shown.
		Assert.Equal("anago_blac", PlayerManager.Instance.GetFirstPlayerType());
		Assert.Equal("anago_blac", TestGame.Find<Player>().skeletonAnimation.Skeleton.Skin.Name);
	}

	[Fact]
	public void WrongCodeShowsTheInputError()
	{
		TestGame.StartWithEel();
		TypeCode("NOSUCH99");
		// The error stands in the title alone: the body is hidden.
		var dialog = TestGame.Find<DefaultDialog>();
		Assert.Equal("The data could not be transferred.", dialog.titleText.text);
		Assert.False(dialog.bodyText.gameObject.activeSelf);
		TestGame.Tap("OK");
		Assert.Null(TestGame.Find<DefaultDialog>());
		// A failed transfer keeps the eel already chosen on this device.
		Assert.Equal("anago_chin", PlayerManager.Instance.GetFirstPlayerType());
	}

	/// <summary>Opens the code input from the menu, types the code and taps its OK.</summary>
	static void TypeCode(string code)
	{
		TestGame.Tap("menu");
		TestGame.Tap("data_transfer_get");
		// The text is set directly, and the panel's OK reads it.
		TestGame.Find<DataTransferCodeInputPanel>().inputField.text = code;
		TestGame.Tap("ok");
	}
}
