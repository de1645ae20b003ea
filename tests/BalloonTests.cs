/*
 * Plays the balloon minigame through Play's typed commands. One run blows steadily into the
 * microphone, then checks the balloon count against the success sounds, the icon panel, the rank
 * and the saved floor count. The other run stops blowing halfway and checks that the same balloon
 * shrinks back and ends with an F that unlocks nothing.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class BalloonTests
{
	[Fact]
	public void SteadyBlowingCountsBalloonsAddsTheirIconsAndGivesTheRank()
	{
		Start("Balloon_Main", ("UnlockedFloors", 2));
		Do("wait 4.1");
		Assert.Equal("0:15", Text("Canvas/Time"));
		// Success sounds are counted from text written to the error stream. The stream is swapped
		// for a buffer only while blowing, and it is restored before any assertion can fail.
		TextWriter err = Console.Error, log = new StringWriter();
		Console.SetError(log);
		Do("mic 0.5", "wait 15");
		Console.SetError(err);
		var gui = GameObject.Find("GameObject").GetComponent<ballonFoo_GUI>();
		// One success sound a balloon that floats away; the last one may still be rising.
		Assert.InRange(log.ToString().Split("(plays Good)").Length - 1, gui.ballNum, gui.ballNum + 1);
		Assert.Equal("0:00", Text("Canvas/Time"));
		Assert.True(gui.ballNum >= 5);
		Assert.Equal(gui.ballNum, GameObject.Find("Canvas/panel").transform.childCount);
		Assert.Equal("Rank: " + ScoreTable.GetMark(ScoreTable.Minigame.balloonFoo, gui.ballNum.ToString()), Text("Canvas/Rank"));
		Assert.Equal(3, Pref("UnlockedFloors"));
		// After this wait the game is paused (timeScale 0), and Escape alone leads back to the
		// Tower.
		Do("wait 1.1");
		Assert.Equal(0, Time.timeScale);
		Do("key Escape", "wait 0.1");
		Assert.Equal("Tower", Scene);
	}

	[Fact]
	public void SilenceShrinksAHalfBlownBalloonBackAndGivesAnF()
	{
		Start("Balloon_Main", ("UnlockedFloors", 2));
		Do("wait 4.1", "mic 0.5", "wait 1.2");
		var balloon = GameObject.Find("ballonFoo_Ballon");
		Assert.True(balloon.transform.localScale.y > 2.5f);
		Do("mic 0", "wait 9");
		Assert.Same(balloon, GameObject.Find("ballonFoo_Ballon"));
		// 2.5 is the resting height the earlier check measured against. Nine silent seconds bring
		// the balloon back to exactly that height, to three decimals.
		Assert.Equal(2.5f, balloon.transform.localScale.y, 3);
		Do("wait 5");
		Assert.Equal("Rank: F", Text("Canvas/Rank"));
		Assert.Equal(2, Pref("UnlockedFloors"));
	}
}
