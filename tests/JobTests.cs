// One test a job of shared/jobs.md, through the example's scenes and command runner. The scripts
// keep their state in statics, so the tests share one class and run one after another.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test: it clears the
	/// statics that a finished test left behind and reloads scene 0.
	/// </summary>
	public JobTests()
	{
		// As in a fresh process, where the scripts' statics start at 0.
		floorPos.fail = 0;
		click.lastX = 0;
		Host.Start();
	}

	/// <summary>
	/// Single throws unless exactly one click component exists, so this only works once a level has
	/// loaded.
	/// </summary>
	static click Game => GameObject.all.SelectMany(o => o.components).OfType<click>().Single();
	static Transform Hook => Game.drakobject.transform;
	static float CameraY => Camera.main.transform.position.y;
	static GameObject[] Clones => GameObject.all.Where(o => o.name.EndsWith("(Clone)")).ToArray();

	static bool Shown(string name)
	{
		return GameObject.all.Any(o => o.name == name && o.activeInHierarchy);
	}

	/// <summary>
	/// Each Run is one frame; "up" has no coordinates, so the release keeps the pressed position.
	/// </summary>
	static void Tap(float x, float y)
	{
		Host.Run($"down {x} {y}");
		Host.Run("up");
	}

	/// <summary>
	/// Pixel x 400 is world x 2 ((400 - 240) / 80), past the 1-unit half-width of the level
	/// buttons.
	/// </summary>
	static void Drag(float from, float to)
	{
		Host.Run($"down 400 {from}");
		Host.Run($"move 400 {to}");
		Host.Run("up");
	}

	// Taps a level button, scrolling the list first for levels 4 to 6. Drags press beside the buttons.
	static void Select(int level)
	{
		float camera = 0;
		if (level > 3)
		{
			Drag(790, 10);
			camera = 5.07f;
		}
		// A pixel is 1/80 of a unit (10 / 800), and button n sits at world y 3n - 6. For level 5
		// that gives 400 + (9 - 5.07) * 80 = 714.4.
		Tap(240, 400 + (3 * level - 6 - camera) * 80);
	}

	// Waits for the last piece to land, and for the hook to come within 0.05 of x, then drops.
	static float Drop(float x)
	{
		// After 500 frames it drops anyway, so a hook that never comes near x cannot hang the
		// test.
		for (int i = 0; i < 500 && (Game.fall == 0 || Math.Abs(Game.drak + Game.plus - x) > 0.05f); i++)
		{
			Host.Run("1");
		}
		Tap(240, 100);
		// Instantiate appends to GameObject.all, so the last clone is the piece just dropped.
		return Clones.Last().transform.position.x;
	}

	static void Fail()
	{
		Select(2);
		Drop(0);
		Drop(2);
		Host.Run("200");
	}

	[Fact]
	public void LevelSelectLoadsTheTappedLevel()
	{
		// World y -1.5 falls in the gap between level1 (-3.5 to -2.5) and level2 (-0.5 to 0.5), so
		// nothing loads.
		Tap(240, 280);
		Assert.Equal(0, Application.loadedLevel);
		Host.Run("down 240 400");
		// The load requested during this frame runs at the end of that same frame.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2, clickmenu.activeScene);
	}

	[Fact]
	public void DragScrollsTheListWithinItsBounds()
	{
		Drag(10, 790);
		Assert.Equal(0, CameraY);
		Drag(700, 100);
		Assert.Equal(3.9f, CameraY, 3);
		Drag(790, 10);
		Drag(790, 10);
		Drag(790, 10);
		Assert.Equal(1960f / 800 * 5.2f, CameraY, 3);
		// World y 12.74 + (340 - 400) / 80 = 11.99 lies inside level6's box (11.5 to 12.5).
		Host.Run("down 240 340");
		Assert.Equal(6, clickmenu.activeScene);
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(4, 2)]
	public void LevelPicksHeightAndObjectSet(int level, int set)
	{
		Select(level);
		Assert.Equal(level + 1, Game.height);
		Assert.True(Shown("patro" + set) && Shown("bg" + set));
		// 3 - set gives the other set: 1 becomes 2 and 2 becomes 1.
		Assert.False(Shown("patro" + (3 - set)) || Shown("bg" + (3 - set)));
		Tap(240, 100);
		Assert.Equal("pts" + set + "(Clone)", Clones.Single().name);
	}

	[Fact]
	public void HookSwingsTurnsAndRises()
	{
		Select(2);
		float x = Hook.position.x;
		Host.Run("1");
		Assert.Equal(x + 0.1f, Hook.position.x, 3);
		Host.Run("20");
		Assert.Equal(180, Hook.rotation.eulerAngles.y);
		Drop(0);
		Host.Run("110");
		Assert.Equal(1.1f, Hook.position.y, 3);
		Assert.Equal(1.1f, CameraY, 3);
		Drop(0);
		Host.Run("110");
		Assert.Equal(2.2f, Hook.position.y, 3);
		Assert.Equal(1.1f, CameraY, 3);
	}

	[Fact]
	public void TapDropsTheHangingPieceOnceItHasLanded()
	{
		Select(1);
		Tap(240, 100);
		Assert.False(Shown("patro1"));
		Tap(240, 100);
		Assert.Equal("pts1(Clone)", Clones.Single().name);
		Host.Run("110");
		Assert.Equal(-3.35f, Clones[0].transform.position.y, 3);
		Assert.True(Shown("strecha1"));
		Tap(240, 100);
		Assert.Equal("sts1(Clone)", Clones[1].name);
	}

	[Fact]
	public void PieceScoresByItsOffsetFromThePieceBelow()
	{
		Select(2);
		float below = Drop(0);
		float x = Drop(0.3f);
		Host.Run("110");
		Assert.Equal((int) (1100f - Math.Abs(x - below) * 1000), Game.pointsPlus);
	}

	[Fact]
	public void PieceBelowItsSlotFailsTheTower()
	{
		Fail();
		Assert.True(Shown("failed"));
		Assert.False(Shown("pauseButton"));
		// The count stays at 2, so a tap after failing drops no further piece.
		Tap(240, 100);
		Assert.Equal(2, Clones.Length);
	}

	[Fact]
	public void WinShowsStarsPrintsSavesAndPansDown()
	{
		// Deleting the file ensures the saved key can only come from this run.
		File.Delete(PlayerPrefs.file);
		StringWriter output = new StringWriter();
		// print writes to Console, so redirecting it captures the final score line.
		Console.SetOut(output);
		Select(2);
		Drop(0);
		Drop(0);
		Drop(0);
		Assert.Equal(1.1f, CameraY, 3);
		Host.Run("400");
		Assert.True(Shown("win") && Shown("L") && Shown("C") && Shown("R"));
		Assert.Contains("final score: " + Game.points, output.ToString());
		Assert.Contains("level2=1", File.ReadAllText(PlayerPrefs.file));
		Assert.True(CameraY < 0.05f);
	}

	[Theory]
	[InlineData(0.5f, true, true, false)]
	[InlineData(0.9f, true, false, false)]
	[InlineData(1.3f, false, false, false)]
	public void StarsShowAboveTheirThresholds(float offset, bool l, bool c, bool r)
	{
		Select(1);
		// The inner Drop returns the first piece's x, so the second piece lands that offset away
		// from it.
		Drop(Drop(0) + offset);
		Host.Run("300");
		Assert.Equal(new[] { l, c, r }, new[] { Shown("L"), Shown("C"), Shown("R") });
	}

	[Fact]
	public void PauseBlocksDropsAndItsClosingTapDropsNothing()
	{
		Select(1);
		// Pixel (432, 752) is offset (2.4, 4.4) from the camera, where pauseButton sits as its
		// child.
		Tap(432, 752);
		Assert.True(Shown("pause") && Shown("restart") && Shown("menu"));
		Tap(240, 100);
		Tap(432, 752);
		Assert.False(Shown("pause") || Shown("restart") || Shown("menu"));
		Assert.Empty(Clones);
		Tap(240, 100);
		Assert.Single(Clones);
	}

	[Fact]
	public void RestartReloadsTheLevelCleared()
	{
		Fail();
		// Offset (0, -1) from the camera hits the restart button under failed. Both move with the
		// camera, so the camera's height does not matter.
		Tap(240, 320);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(3, Game.height);
		Assert.Equal(0, click.score);
		Assert.Equal(0, floorPos.fail);
		Assert.Empty(Clones);
	}

	[Fact]
	public void MenuGoesBackToTheLevelSelect()
	{
		Select(2);
		Tap(432, 752);
		Tap(320, 480);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, clickmenu.activeScene);
	}
}
