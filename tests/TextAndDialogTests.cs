/*
 * Tests of the language switch, the dialog callbacks and button tween, string lookup, and how the
 * language is picked. Answer opens a dialog through the lambda it is given, taps one label, checks
 * that the dialog closed, and returns what the callback received, or null if it was never called.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using uTools;
using Xunit;

public class TextAndDialogTests
{
	/// <summary>Opens a dialog through one of Dialog's forms, taps the label and gives what its callback got.</summary>
	static bool? Answer(Action<Action<bool>> show, string label)
	{
		// This stays null when the form has no callback.
		bool? answer = null;
		show(result => answer = result);
		TestGame.Tap(label);
		Assert.Null(TestGame.Find<DefaultDialog>());
		return answer;
	}

	[Fact]
	public void LangButtonSwitchesEveryTextAndTheChoiceIsKept()
	{
		TestGame.StartWithEel();
		// The shop's texts were shown once before the switch, then hidden.
		TestGame.Tap("shop");
		TestGame.Tap("shop_close");
		TestGame.Tap("menu");
		// The language button names the current language, so tapping "English" switches to
		// Japanese and relabels it "日本語".
		TestGame.Tap("English");
		foreach (string text in new[] { "チンアナゴ", "1日目", "ごはん 100%", "水かえ", "閉じる", "BGM：いつもの海", "日本語" }) {
			Assert.True(TestGame.Shows(text), text);
		}
		// Dialogs opened afterwards and the shop read the new words.
		TestGame.Tap("quit");
		Assert.True(TestGame.Shows("アプリを終了しますか？"));
		TestGame.Tap("キャンセル");
		TestGame.Tap("menu_close");
		TestGame.Tap("shop");
		Assert.True(TestGame.Shows("水槽の生き物"));
		Assert.True(TestGame.Shows("閉じる"));
		Assert.False(TestGame.Shows("Close"));

		// The chosen language is kept across a restart on the same save.
		TestGame.Start(fresh: false);
		Assert.True(TestGame.Shows("チンアナゴ"));
		TestGame.Tap("menu");
		TestGame.Tap("日本語");
		Assert.True(TestGame.Shows("Garden Eels"));
		Assert.True(TestGame.Shows("English"));
	}

	[Fact]
	public void TheFirstButtonGivesTrueAndTheOtherFalse()
	{
		TestGame.Start();
		Assert.True(Answer(done => Dialog.ShowSelectDialog("T", "B", done), "OK"));
		Assert.False(Answer(done => Dialog.ShowSelectDialog("T", "B", done), "Cancel"));
		// Without a callback the click only closes the dialog.
		Assert.Null(Answer(done => Dialog.ShowNormalDialog("T", "B"), "OK"));
	}

	[Fact]
	public void SetButtonTweenTweensTheButtonAtTheIndexAndSkipsAnIndexOutOfRange()
	{
		TestGame.Start();
		var dialog = DefaultDialog.CreateInstance();
		dialog.SetDataOkCancelDialog("T", "B");
		// Made from the end of the list: index 0 is OK ("2"), index 1 Cancel ("1").
		dialog.SetButtonTween(1);
		dialog.SetButtonTween(2);
		var buttons = dialog.buttonParentObj.transform;
		Assert.Equal("1", buttons.GetChild(1).name);
		Assert.NotNull(buttons.GetChild(1).gameObject.GetComponent<uTweenScale>());
		Assert.Null(buttons.GetChild(0).gameObject.GetComponent<uTweenScale>());
	}

	[Fact]
	public void GetFillsTheArgsInTheCurrentLanguageAndGivesAnUnknownKeyBack()
	{
		TestGame.Fresh();
		var strings = StringMasterManager.Instance;
		Assert.Equal("Day 7", strings.Get("UI_DAY", 7));
		// The null is cast to string[] to select that overload, and the text comes back with
		// nothing filled in.
		Assert.Equal("Garden Eels", strings.Get("APP_TITLE_SHORT", (string[])null));
		// An unknown key is returned as it stands.
		Assert.Equal("NO_SUCH_KEY", strings.Get("NO_SUCH_KEY", 1));
		strings.SetCurrentLangName("ja");
		Assert.Equal("7日目", strings.Get("UI_DAY", 7));
	}

	[Fact]
	public void LanguageIsTheChosenOneElseJapaneseOnAJapaneseDeviceElseEnglish()
	{
		TestGame.Fresh();
		var strings = StringMasterManager.Instance;
		// With nothing chosen and an en-US culture, the language is English.
		Assert.Equal("en", strings.GetCurrentLangName());
		var culture = CultureInfo.CurrentUICulture;
		// With nothing chosen, a ja-JP device gives Japanese, and a chosen language then overrides
		// the device.
		CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
		try {
			Assert.Equal("ja", strings.GetCurrentLangName());
			strings.SetCurrentLangName("en");
			Assert.Equal("en", strings.GetCurrentLangName());
		} finally {
			CultureInfo.CurrentUICulture = culture;
		}
	}
}
