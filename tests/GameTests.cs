/*
 * End-to-end checks through GameHost: each Play starts a fresh game on its own save folder, and
 * the tests match fragments of the printed scene dumps, mostly in order. In world 1 level 1 the
 * Hero starts at 0,3, below the star item at 0,2 and the Treasure at 0,0, with the Trap at 1,1 and
 * a Rock at 1,2.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GameHost;

public class GameTests
{
	static readonly string[] None = { };

	[Fact]
	public void HomeStartOpensLevelSelectAndEscapeQuits()
	{
		string output = Play(NewSave(), None, "look", "click btnStart", "key Escape", "key Escape", "look");
		// Exact equality, so any extra or missing printed line fails.
		Assert.Equal("scene Home\nbtnStart (button)\nscene LevelLoadingScene\nquit game\nscene Home\nquit game\n", output);
	}

	[Fact]
	public void LevelSelectShowsWorldsLocksAndPages()
	{
		string output = Play(NewSave(), None, "click btnStart", "look", "click LevelItem(Clone) 2", "click WorldItem(Clone) 2", "look", "click btnHome");
		InOrder(output, "WorldItem(Clone) (button)\n    Sprite [world1]", "Sprite [world2]",
			"lbLevel \"1\"\n", "lbLevel \"2\"\n          spLock [lock]", "lbWorldName \"Skull Forest\"",
			"lbLevel \"1\"\n          spLock [lock]", "lbWorldName \"Bear Valley\"", "scene Home");
		// The locked level 2 must not load a game; a deeper-indented spLock line under a level
		// label marks that level locked.
		Assert.DoesNotContain("GameLoadingScene", output);
	}

	[Fact]
	public void OpenLevelBuildsItsBoard()
	{
		string output = Play(NewSave(), None, "click btnStart", "click LevelItem(Clone) 1", "wait 0.1", "look");
		InOrder(output, "scene GameLoadingScene", "Treasure(Clone) #Treasure 0,0", "Trap(Clone) #Trap 1,1", "StarItem(Clone) #Arrow 0,2",
			"Rock(Clone) #Obstacle 1,2", "Hero(Clone) #Character 0,3", "MainCamera size 2.8", "lbStatus \"World 1 - Level 1\"");
	}

	[Fact]
	public void IntroFadesShowsHintsCountsDownThenControls()
	{
		string output = Play(NewSave(), new[] { "click btnStart", "click LevelItem(Clone) 1" },
			"wait 1", "look", "wait 2", "look", "click btnOk", "look", "click btnOk", "look", "wait 2", "look", "wait 4", "look");
		InOrder(output, "CameraCover [cover] alpha", "lbHint \"Go and get the Treasure\"", "lbHint \"Do not step on the cell has skull symbol\"",
			"Symbol [skull]\n", "lbCountDown \"Ready\"", "lbCountDown \"2\"", "Symbol [skull] alpha 0.00", "btnPause (button)", "btnCameraReset (button)");
		// Only one of the six looks may list btnPause, so the controls appear only after the
		// countdown.
		Assert.Single(Regex.Matches(output, "btnPause"));
		Assert.DoesNotContain("lbArrow", output);
	}

	[Fact]
	public void HeroMovesOneCellAndWallsAndObstaclesBlock()
	{
		// Left from 0,3 hits the board edge, so the Hero stays with arrows up and right; up
		// reaches 0,2, where the Rock at 1,2 blocks right and leaves arrows up and down.
		string output = Play(NewSave(), World1Level1, "key LeftArrow", "wait 2", "look", "key UpArrow", "wait 2", "click btnDpadRight", "wait 2", "look");
		InOrder(output, "Hero(Clone) #Character 0,3\n    AlignArrowUp [arrow]\n    AlignArrowRight [arrow]\n",
			"Hero(Clone) #Character 0,2\n    AlignArrowUp [arrow]\n    AlignArrowDown [arrow]\n  MainCamera");
	}

	[Fact]
	public void TreasureWinsWithTheStarItemAndSavesProgress()
	{
		string save = NewSave();
		// Three ups pass the star item at 0,2 and then 0,1 to reach the Treasure at 0,0, earning
		// two stars but no third.
		string output = Play(save, World1Level1, "key UpArrow", "wait 2", "key UpArrow", "wait 2", "key UpArrow", "wait 5", "look");
		InOrder(output, "lbResult \"Congratulations! You passed Level 1 in World 1\"", "spStar1 [star]", "spStar2 [star]");
		Assert.DoesNotContain("spStar3", output);
		// Same save again: level 1 keeps its two stars and level 2 is unlocked, so no lock is
		// printed.
		output = Play(save, None, "click btnStart", "look");
		InOrder(output, "lbLevel \"1\"\n          spStar1 [star]\n          spStar2 [star]\n", "lbLevel \"2\"\n", "lbWorldName");
		Assert.DoesNotContain("lock", output);
	}

	[Fact]
	public void TrapKillsAndTheLosePopupReplaysGoesToLevelsAndHome()
	{
		// Up, up, right ends on the Trap at 1,1.
		string[] dieOnTrap = { "key UpArrow", "wait 2", "key UpArrow", "wait 2", "key RightArrow", "wait 5" };
		string output = Play(NewSave(), World1Level1, dieOnTrap.Concat(new[] { "look", "click btnReplay" })
			.Concat(World1Level1.Skip(1)).Concat(dieOnTrap).Concat(new[] { "click btnLevel", "click LevelItem(Clone) 1", "wait 3", "click btnOk", "click btnOk", "wait 6" })
			.Concat(dieOnTrap).Concat(new[] { "click btnHome" }).ToArray());
		InOrder(output, "lbResult \"You are dead. Remember, avoid from the cell has skull symbol\"", "scene GameLoadingScene",
			"scene LevelLoadingScene", "scene GameLoadingScene", "scene Home");
	}

	[Fact]
	public void BearFrontCellKills()
	{
		// An all-open save is needed, as world 2 starts locked in a new save.
		string output = Play(NewSave(true), World2Level1, "key UpArrow", "wait 2", "key RightArrow", "wait 2", "key RightArrow", "wait 5", "look");
		Assert.Contains("lbResult \"You are dead. Do not step on front of the bear\"", output);
	}

	[Fact]
	public void ArrowItemAddsAnArrowThatKillsATappedBear()
	{
		string output = Play(NewSave(true), World2Level1, "tap Bear(Clone)", "wait 3", "look", "key UpArrow", "wait 2", "look", "tap Bear(Clone)", "wait 3", "look");
		InOrder(output, "Bear(Clone) #Enemy 2,1", "lbArrow \"Arrow = 0\"", "Bear(Clone)", "lbArrow \"Arrow = 1\"", "lbArrow \"Arrow = 0\"");
		// Bear is printed only in the first two looks: a tap without arrows leaves it, and a tap
		// after picking up the arrow removes it.
		Assert.Equal(2, Regex.Matches(output, "Bear").Count);
	}

	[Fact]
	public void CameraTurnsWhileHeldAndResetsTo315()
	{
		string output = Play(NewSave(), World1Level1, "press btnCameraRotateLeft", "wait 1", "release btnCameraRotateLeft", "look", "click btnCameraReset", "wait 2", "look");
		// A one-second hold turns the camera yaw from 315 to 346 and the dpad about z by the same
		// angle; reset restores 315.
		InOrder(output, "turned 30,346,0", "spDpadPad [dpad] turned 0,0,346", "turned 30,315,0", "spDpadPad [dpad] turned 0,0,315");
	}

	[Fact]
	public void PauseStopsTimeAndResumeOrHomeRestoreIt()
	{
		string output = Play(NewSave(), World1Level1, "key UpArrow", "wait 0.5", "click btnPause", "wait 3", "look",
			"click btnResume", "wait 2", "look", "click btnPause", "wait 1", "click btnHome", "wait 1");
		// Paused for three seconds mid-move, the Hero is still at 0,3 and reaches 0,2 only after
		// resume; pausing shows ads, resume hides them and Home disables them.
		InOrder(output, "ads shown", "Hero(Clone) #Character 0,3", "btnResume (button)", "ads hidden", "Hero(Clone) #Character 0,2", "btnPause (button)",
			"ads shown", "ads disabled", "scene LevelLoadingScene");
		Assert.DoesNotContain("btnPause", output.Substring(0, output.IndexOf("btnResume")));
	}

	[Fact]
	public void NextGoesToTheNextLevelThenToTheNextWorld()
	{
		// The same three ups also win level 2, so Next is pressed twice: first from level 1 to
		// level 2, then on to World 2 Level 1.
		string[] upToTreasure = { "key UpArrow", "wait 2", "key UpArrow", "wait 2", "key UpArrow", "wait 5", "click btnNext", "wait 0.1", "look" };
		string output = Play(NewSave(), World1Level1, upToTreasure.Concat(new[] { "wait 8" }).Concat(upToTreasure).ToArray());
		InOrder(output, "lbStatus \"World 1 - Level 2\"", "lbStatus \"World 2 - Level 1\"");
	}

	[Fact]
	public void LastLevelShowsTheFinalMessageWithoutNext()
	{
		string output = Play(NewSave(true), new[] { "click btnStart", "click WorldItem(Clone) 2", "click LevelItem(Clone) 2", "wait 9" },
			"key UpArrow", "wait 2", "key UpArrow", "wait 2", "key UpArrow", "wait 5", "look", "click btnHome");
		InOrder(output, "lbResult \"Congratulations! You passed final level of game. Thank for playing!!!\"", "scene Home");
		Assert.DoesNotContain("btnNext", output);
	}
}
