/*
 * Drives the game level through the example host and checks its rules from outside: each test
 * starts a fresh level with Play or EndEndless, taps figures or runs frames, then reads back
 * figures by the Enemy tag, texts by object name, and the static score, speed and state.
 * Host.Start reloads the one shared engine world, so every test builds its own board and relies on
 * the one-at-a-time run set in TitleTests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {

	/// <summary>
	/// Stores the mode under the prefix the game reads, loads level 1 and runs 0.2 s (10 frames) so
	/// the board is spawned before any assertion.
	/// </summary>
	static void Play(int mode) {
		SSWPrefs.Init("qinglv");
		SSWPrefs.SetInt("gametype", mode);
		Host.Start(1);
		Host.Run(0.2f);
	}

	static List<Lovers> Figures() {
		return GameObject.FindGameObjectsWithTag("Enemy").Select(g => g.GetComponent<Lovers>()).ToList();
	}

	/// <summary>
	/// kind: "lovers_" for a couple, "single_" for a single.
	/// </summary>
	static Lovers Figure(int row, string kind) {
		// Picks by sprite-name prefix because couples and singles both carry Lovers; null if that
		// row has none of the kind.
		return Figures().FirstOrDefault(l => l.row == row && l.GetComponent<tk2dSprite>().spriteName.StartsWith(kind));
	}

	static string Text(string name) {
		return Host.Find(name).GetComponent<tk2dTextMesh>().text;
	}

	/// <summary>
	/// Taps the row-1 couple; like every Tap this also runs 0.2 s of frames.
	/// </summary>
	static void Hit() {
		Host.Tap(Figure(1, "lovers_").gameObject);
	}

	[Fact]
	public void BoardHoldsFiveRowsScoreAndTimer() {
		Play(1);
		// One couple each in rows 1 and 2, plus a couple and a single in rows 3 to 5, gives
		// 1+1+2+2+2 = 8. Row y is -400 + row × 200, so row 1 stands at -200 and row 5 at 600.
		Assert.Equal(8, Figures().Count);
		for (int row = 1; row < 6; row++) {
			Assert.Equal(row > 2 ? 2 : 1, Figures().Count(l => l.row == row && l.transform.position.y == -400 + row * 200));
			Assert.NotNull(Figure(row, "lovers_"));
		}
		Assert.Equal("0", Text("Score"));
		// The timer is still full after Play's 0.2 s, so it does not run before the first hit;
		// mode 2 builds no Time text.
		Assert.Equal("20'00\"", Text("Time"));
		Play(2);
		Assert.Null(Host.Find("Time"));
	}

	[Fact]
	public void TimedHitScoresShiftsRowsAndSpawnsAPair() {
		Play(1);
		Lovers couple = Figure(1, "lovers_");
		Lovers second = Figure(2, "lovers_");
		// A couple outside row 1 scores nothing.
		Host.Tap(Figure(3, "lovers_").gameObject);
		Assert.Equal(0, Player.nowScore);
		Assert.Contains("sound: hit", TitleTests.Printed(Hit));
		Assert.Equal("1", Text("Score"));
		Assert.Equal("1", couple.GetComponent<tk2dSprite>().spriteName);
		// The hit couple shifts down to -400 with the whole board, so the old row-2 couple becomes
		// row 1 at -200 and a new pair stands in row 5 at y 600.
		Assert.Equal(-400, couple.transform.position.y);
		Assert.Equal(1, second.row);
		Assert.Equal(-200, second.transform.position.y);
		Assert.Equal(2, Figures().Count(l => l.row == 5 && l.transform.position.y == 600));
		// One hit plus the tap's 0.2 s leaves 19.8 s.
		Assert.Equal("19'80\"", Text("Time"));
		Hit();
		Assert.False(couple.gameObject.activeSelf);
		Play(1);
		// Starts a shift by hand and hits after only two frames (0.04 s); a hit during a shift
		// must still leave every figure exactly on its row's y.
		Figure(1, "lovers_").gameObject.SendMessage("OnMouseDown");
		Host.Run(0.04f);
		Hit();
		Assert.All(Figures(), l => Assert.Equal(-400 + l.row * 200, l.transform.position.y, 3));
	}

	[Fact]
	public void TimedGameEndsOnARowOneSingleOrWhenTheTimeIsUp() {
		Play(1);
		// Rows 1 and 2 hold only a couple, so two hits bring the old row 3, single included, down
		// to row 1; tapping that single ends the game without the time-over sprite.
		Hit();
		Hit();
		Host.Tap(Figure(1, "single_").gameObject);
		Assert.Equal(GameState.Ending, GameControl.Instance.gameState);
		Assert.Null(Host.Find("TimeOver"));
		Play(1);
		Hit();
		// The timer starts on the first hit: 0.2 + 19.7 = 19.9 s is still running, and 0.2 s more
		// passes 20 s.
		Host.Run(19.7f);
		Assert.Equal(GameState.Runing, GameControl.Instance.gameState);
		Host.Run(0.2f);
		Assert.Equal(GameState.Ending, GameControl.Instance.gameState);
		Assert.NotNull(Host.Find("TimeOver"));
	}

	[Fact]
	public void EndlessFiguresFallAndSpawnUntilAnUnhitCouplePassesTheLine() {
		Play(2);
		Hit();
		Lovers next = Figure(1, "lovers_");
		float y = next.transform.position.y;
		// After 0.6 s the couple has fallen more than a row and a new pair stands as row 6; by 1.4
		// s in all it has passed y -510 unhit and the game is over.
		Host.Run(0.6f);
		Assert.True(next.transform.position.y < y - 200);
		Assert.Equal(2, Figures().Count(l => l.row == 6));
		Host.Run(0.5f);
		Assert.Equal(GameState.Runing, GameControl.Instance.gameState);
		Host.Run(0.3f);
		Assert.True(next.transform.position.y < -510);
		Assert.Equal(GameState.Ending, GameControl.Instance.gameState);
	}

	[Fact]
	public void GameOverKeepsTheBestScoreAndShowsTheEnding() {
		SSWPrefs.Init("qinglv");
		// Resets the stored best, so a score of 2 must become the new best.
		SSWPrefs.SetInt("first", 0);
		Play(1);
		Hit();
		Hit();
		string printed = TitleTests.Printed(() => Host.Tap(Figure(1, "single_").gameObject));
		Assert.Equal(2, SSWPrefs.GetInt("first", 0));
		Assert.Equal(0, GameControl.AllSpeed);
		Assert.Contains(Player.Instance.type, new[] { 1, 2 });
		Assert.Equal(Player.Instance.type + "", Host.Find("Title").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(0, Host.Find("BG").GetComponent<tk2dSprite>().color.r);
		// One more second lets the ending play out: the laugh sound, an empty board, and both
		// views moved from x 2000 to 0.
		printed += TitleTests.Printed(() => Host.Run(1));
		Assert.Contains("sound: laugh", printed);
		Assert.Empty(Figures());
		Assert.Equal(0, Host.Find("Ending_View").transform.position.x);
		Assert.Equal(0, Host.Find("Title_View").transform.position.x);
		Assert.Equal("2", Text("Ending_score"));
	}

	/// <summary>
	/// Ends an endless game at a chosen score: the hit starts it, the score is overwritten, and 3 s
	/// of falling lets an unhit couple pass the line.
	/// </summary>
	static void EndEndless(int score) {
		Play(2);
		Hit();
		Player.nowScore = score;
		Host.Run(3);
	}

	[Fact]
	public void ShareHandsTheModeTextScoreAndRankLine() {
		EndEndless(60);
		string printed = TitleTests.Printed(() => Host.Tap(Host.Find("Share")));
		Assert.Contains("share: ", printed);
		Assert.Contains("无尽模式中摁死了60对", printed);
		Assert.Contains("蓝翔开挖掘机", printed);
	}

	[Fact]
	public void BackZoomsFadesAndLoadsTheTitleOnce() {
		EndEndless(1);
		GameObject back = Host.Find("Back");
		// A double tap must still load the title once; 0.4 s after the taps the button's zoom is
		// still below 5.
		Host.Tap(back);
		Host.Tap(back);
		Assert.True(Host.Find("button").transform.localScale.x < 5);
		Host.Run(1.5f);
		Assert.Equal(0, Engine.level);
		Host.Tap(Host.Find("Bt_start"));
		Host.Run(1);
		Assert.NotNull(Host.Find("Bt_type1"));
	}

	[Fact]
	public void RankButtonLogs() {
		EndEndless(1);
		Assert.Contains("log: Rank", TitleTests.Printed(() => Host.Tap(Host.Find("Rank"))));
	}

	[Fact]
	public void PairsNeverShareOrTouchAColumn() {
		for (int i = 0; i < 30; i++) {
			Play(1);
			// Columns stand 180 apart (x -270, -90, 90, 270), so a gap above 200 means a row's
			// couple and single are neither in one column nor side by side; 30 rounds cover the
			// random placement.
			for (int row = 3; row < 6; row++) {
				Vector3 single = Figure(row, "single_").transform.position;
				Assert.True(System.Math.Abs(single.x - Figure(row, "lovers_").transform.position.x) > 200);
			}
		}
	}

	/// <summary>
	/// Each row is mode, score and expected rank; type 0 marks a score below the mode's lowest
	/// threshold, where the rank must be 1 or 2.
	/// </summary>
	[Theory]
	[InlineData(1, 36, 5), InlineData(1, 66, 3), InlineData(1, 86, 4), InlineData(1, 124, 6), InlineData(1, 143, 7)]
	[InlineData(2, 56, 5), InlineData(2, 87, 3), InlineData(2, 124, 4), InlineData(2, 174, 6), InlineData(2, 213, 7)]
	[InlineData(1, 35, 0), InlineData(2, 55, 0)]
	public void RankFollowsTheModesThresholds(int mode, int score, int type) {
		Play(mode);
		Player.nowScore = score;
		GameEventManager.TriggerGameOver();
		if (type == 0) {
			Assert.Contains(Player.Instance.type, new[] { 1, 2 });
		} else {
			Assert.Equal(type, Player.Instance.type);
		}
	}

	[Fact]
	public void EndlessSpeedGrowsWithTheScoreUpTo730() {
		Play(2);
		Hit();
		// The score is set after the game has started and one frame (0.02 s) applies it; 200
		// expects the 730 cap, while the timed mode stays at 0.
		Player.nowScore = 10;
		Host.Run(0.02f);
		Assert.Equal(385, GameControl.AllSpeed);
		Player.nowScore = 200;
		Host.Run(0.02f);
		Assert.Equal(730, GameControl.AllSpeed);
		Play(1);
		Hit();
		Assert.Equal(0, GameControl.AllSpeed);
	}

	[Fact]
	public void MoveByClickShiftsEveryFigureDownARow() {
		Play(1);
		Lovers couple = Figure(2, "lovers_");
		// Called directly rather than by a hit: after 0.2 s the row-2 couple is in row 1 and row 5
		// is empty, because no new pair is spawned.
		EnemyFactory.Instance.MoveByClick();
		Host.Run(0.2f);
		Assert.Equal(1, couple.row);
		Assert.Equal(-200, couple.transform.position.y);
		Assert.Equal(0, Figures().Count(l => l.row == 5));
	}

	[Fact]
	public void SingleEndsTheGameWhenTappedInRowOne() {
		Play(1);
		// Made after the level's build, so AddComponent wakes the Single at once; with its row
		// left at the default a tap changes nothing, while in row 1 it ends the game.
		GameObject single = new GameObject("Single");
		single.AddComponent<tk2dSprite>();
		single.AddComponent<Single>().hit = new AudioClip { name = "hit" };
		Host.Tap(single);
		Assert.Equal("title_0", Host.Find("Title").GetComponent<tk2dSprite>().spriteName);
		single.GetComponent<Single>().singleRow = 1;
		Host.Tap(single);
		Assert.Equal("2", single.GetComponent<tk2dSprite>().spriteName);
		Assert.NotEqual("title_0", Host.Find("Title").GetComponent<tk2dSprite>().spriteName);
	}
}
