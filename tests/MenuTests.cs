/*
 * Covers the menu scenes and the score table. Login moves on to Landing even without a server.
 * Landing seeds Rice and flies down to MainMenu, and MainMenu shows the Rice and loads the Tower.
 * The Tower opens floors by the saved UnlockedFloors, charges one Rice per floor, warns when Rice
 * runs out and goes back on Escape. Instructions ignore early taps. ScoreTable tests check marks
 * at band edges, in both score directions.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void LoginGoesOnToLandingWhenTheServerCannotBeReached()
	{
		Start("Login");
		Do("press Login", "wait 0.1");
		Assert.Equal("Landing", Scene);
	}

	[Fact]
	public void LandingSeedsRiceOnceAndATapFliesDownToTheMainMenu()
	{
		Start("Landing");
		Do("wait 0.1");
		// With no saved Rice, Landing seeds 3. A saved 0 is kept, as checked below.
		Assert.Equal(3, Pref("Rice"));
		Do("tap 540 960", "wait 6.5");
		// The fly-down takes longer than 6.5 seconds but is done by 7.1.
		Assert.Equal("Landing", Scene);
		Do("wait 0.6");
		Assert.Equal("MainMenu", Scene);

		Start("Landing", ("Rice", 0));
		Do("wait 0.1");
		Assert.Equal(0, Pref("Rice"));
	}

	[Fact]
	public void MainMenuShowsTheRiceAndPlayLoadsTheTower()
	{
		Start("MainMenu", ("Rice", 3));
		Do("wait 0.1");
		Assert.Equal("x 3", Text("Canvas/Rice/Text"));
		Do("press Play", "wait 0.1");
		Assert.Equal("Tower", Scene);

		Start("MainMenu");
		Do("wait 0.1");
		// FastLoadLevel with index 3 also reaches the Tower.
		GameObject.Find("MainMenu").GetComponent<LoadingController>().FastLoadLevel(3);
		Do("wait 0.1");
		Assert.Equal("Tower", Scene);
	}

	[Fact]
	public void TowerOpensOneFloorPastTheClearedOnesAndAFloorCostsOneRice()
	{
		Start("Tower", ("Rice", 2), ("UnlockedFloors", 2));
		Do("wait 0.1");
		// Ten floor entries exist, but GameObject.Find skips inactive objects. With 2 floors
		// cleared, floor 3 (Balloon_Main) is found and floor 4 (Containers_Main) is not.
		Assert.Equal(10, GameObject.Find("Canvas/Floors").transform.childCount);
		Assert.NotNull(GameObject.Find("Canvas/Floors/Balloon_Main"));
		Assert.Null(GameObject.Find("Canvas/Floors/Containers_Main"));
		Do("press RSP_Main", "wait 0.1");
		Assert.Equal("Instructions", Scene);
		// Entering a floor takes Rice from 2 to 1.
		Assert.Equal(1, Pref("Rice"));
		// The instructions text is looked up by the scene name of the chosen floor.
		Assert.Equal(LoadingController.instructions["RSP_Main"], Text("Canvas/Instructions"));
	}

	[Fact]
	public void TowerWithoutFloorsSavedOpensFloorOneAndEscapeGoesBack()
	{
		// No UnlockedFloors is saved, so GetInt yields 0 and only floor one, RSP_Main, is found.
		Start("Tower", ("Rice", 1));
		Do("wait 0.1");
		Assert.NotNull(GameObject.Find("Canvas/Floors/RSP_Main"));
		Assert.Null(GameObject.Find("Canvas/Floors/SodaRocket_Main"));
		Do("key Escape", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void TowerWithoutRiceWarnsForASecondAndAHalfAndSpendsNothing()
	{
		Start("Tower", ("Rice", 0));
		// The warning is still there at 1.4 seconds and gone by 1.6.
		Do("press RSP_Main", "wait 1.4");
		Assert.NotNull(GameObject.Find("Canvas/Warning"));
		Do("wait 0.2");
		Assert.Null(GameObject.Find("Canvas/Warning"));
		Assert.Equal("Tower", Scene);
		Assert.Equal(0, Pref("Rice"));
	}

	[Fact]
	public void InstructionsIgnoreTapsForASecondAndAHalfThenLoadTheLevel()
	{
		Start("Tower", ("Rice", 1));
		// A tap a tenth of a second into Instructions is ignored. A tap after 1.5 seconds loads
		// the level.
		Do("press RSP_Main", "wait 0.1", "tap 540 960", "wait 0.1");
		Assert.Equal("Instructions", Scene);
		Do("wait 1.4", "tap 540 960", "wait 0.1");
		Assert.Equal("RSP_Main", Scene);
	}

	[Fact]
	public void ScoreTableGivesEachMinigamesBandsAtTheirBoundaries()
	{
		// marks[i] is expected for scores[i], and each score sits at a band's lower edge. For
		// example, sodaRocket gives 19.99 → F and 20 → E. Puzzle and rSP list S first, so lower
		// scores rank higher there.
		var cases = new (ScoreTable.Minigame game, string marks, float[] scores)[]
		{
			(ScoreTable.Minigame.sodaRocket, "FEDCBAS", new[] { 19.99f, 20, 35, 55, 70, 80, 95 }),
			(ScoreTable.Minigame.containers, "FEDCBAS", new[] { 7f, 8, 12, 18, 24, 30, 40 }),
			(ScoreTable.Minigame.puzzle, "SABCDEF", new[] { 19.9f, 20, 35, 55, 70, 80, 95 }),
			(ScoreTable.Minigame.rSP, "SABCDEF", new[] { 6.9f, 7, 10, 12, 14, 16, 19 }),
			(ScoreTable.Minigame.catchPen, "FEDCBAS", new[] { 7f, 8, 13, 16, 19, 21, 26 }),
			(ScoreTable.Minigame.catchHentai, "FEDCBAS", new[] { 15f, 16, 31, 41, 51, 56, 61 }),
			(ScoreTable.Minigame.climbWall, "FEDCBAS", new[] { 100f, 101, 251, 351, 501, 551, 601 }),
			(ScoreTable.Minigame.balloonFoo, "FEDCBAS", new[] { 2f, 3, 5, 8, 11, 13, 15 }),
		};
		foreach (var (game, marks, scores) in cases)
			for (int i = 0; i < scores.Length; i++)
				Assert.Equal(marks[i].ToString(), ScoreTable.GetMark(game, scores[i].ToString()));
		// 25 stays A for catchPen because S starts at 26.
		Assert.Equal("A", ScoreTable.GetMark(ScoreTable.Minigame.catchPen, "25"));
		// The none minigame yields an empty mark.
		Assert.Equal("", ScoreTable.GetMark(ScoreTable.Minigame.none, "10"));
		// A score that is not a number throws FormatException.
		Assert.Throws<System.FormatException>(() => ScoreTable.GetMark(ScoreTable.Minigame.rSP, "fast"));
	}
}
