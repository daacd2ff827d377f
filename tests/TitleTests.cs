/*
 * Checks the title level through the example host: the pulsing start button, the two mode buttons,
 * feedback and the quit keys, each from a fresh Host.Start. Printed captures the console output of
 * the engine, SDK and sound classes, so that sounds, logs and share calls can be asserted.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleTests {

	/// <summary>
	/// What the stand-ins print while the action runs.
	/// </summary>
	public static string Printed(Action action) {
		// The old writer is put back in finally, so even an action that throws leaves the console
		// as it was.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	[Fact]
	public void StartButtonPulsesThenOpensTheModeButtonsOnce() {
		Host.Start(0);
		Host.Run(0.4f);
		GameObject start = Host.Find("Bt_start");
		// A scale above 1 after 0.4 s shows the pulse running before any tap.
		Assert.True(start.transform.localScale.x > 1);
		Host.Tap(start);
		Host.Run(1);
		Assert.Equal(0, start.transform.localScale.x);
		GameObject type1 = Host.Find("Bt_type1");
		Assert.Equal(150, type1.transform.position.y);
		Assert.NotNull(Host.Find("Bt_type2"));
		// A second tap after the buttons are open must leave Bt_type1 at y 150.
		Host.Tap(start);
		Host.Run(0.2f);
		Assert.Equal(150, type1.transform.position.y);
	}

	[Fact]
	public void ModeChoiceStoresTheModeFadesAndLoadsTheGameOnce() {
		Host.Start(0);
		Host.Tap(Host.Find("Bt_start"));
		Host.Run(1);
		GameObject type2 = Host.Find("Bt_type2");
		Host.Tap(type2);
		// Tapping type 1 right after type 2 must not change the choice: the highlight stays on
		// type 2 and mode 2 is stored.
		Host.Tap(Host.Find("Bt_type1"));
		Assert.Equal(type2.transform.position.y, Host.Find("button1").transform.position.y);
		Host.Run(1);
		Assert.True(Host.Find("View").GetComponent<tk2dSprite>().color.a > 0.5f);
		Host.Run(1);
		Assert.Equal(1, Engine.level);
		Assert.Equal(2, GameControl.Instance.gameType);
		SSWPrefs.Init("qinglv");
		Assert.Equal(2, SSWPrefs.GetInt("gametype", 0));
	}

	[Fact]
	public void FeedbackButtonCallsTheShareSdk() {
		Host.Start(0);
		Assert.Contains("feedback", Printed(() => Host.Tap(Host.Find("Feedback"))));
	}

	[Fact]
	public void EscapeOnTheTitleAndMenuInTheGameQuit() {
		Host.Start(0);
		Host.Press(KeyCode.Escape);
		Assert.True(Engine.quit);
		// Start resets the quit flag, and 0.2 s of game frames with no key pressed must not quit.
		Host.Start(1);
		Host.Run(0.2f);
		Assert.False(Engine.quit);
		Host.Press(KeyCode.Menu);
		Assert.True(Engine.quit);
	}
}
