/*
 * Plays the catch minigame. A helper watches enermies frame by frame until one stands still, clear
 * of other figures below it in its column. It then performs the touch gesture under that enermy.
 * One test expects that throw to score and play the good sound. The other throws nothing and
 * expects all three hearts to be lost, then an F, a pause, no unlock and Escape back to the Tower.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class CatchGuyTests
{
	static catchGuys_GUI Gui => GameObject.Find("GameObject").GetComponent<catchGuys_GUI>();
	static GameObject[] Figures => GameObject.FindGameObjectsWithTag("enermy").Concat(GameObject.FindGameObjectsWithTag("deductPT")).ToArray();

	/// <summary>Waits for an enermy that has just risen to its floor with no other figure in its
	/// column at its height or below, then moves the thrower under it, readies and throws.</summary>
	static bool ThrowAtRisenEnermy()
	{
		// Last seen height of each enermy. A height that repeats on the next frame marks the
		// enermy as risen.
		var last = new Dictionary<GameObject, float>();
		for (int i = 0; i < 1200; i++)
		{
			foreach (var g in GameObject.FindGameObjectsWithTag("enermy"))
			{
				Vector3 p = g.transform.position;
				// A figure at a height of -30 or lower never counts as risen.
				bool risen = last.TryGetValue(g, out float y) && y == p.y && p.y > -30;
				// Both tags count as blockers: any other figure within 12 units sideways at or
				// below this height rules the column out.
				if (risen && !Figures.Any(f => f != g && Math.Abs(f.transform.position.x - p.x) < 12 && f.transform.position.y <= p.y))
				{
					// Maps world x to screen x so that 0 lands at 960. For example, x = -48 gives
					// (-0.5 + 1) * 960 = 480.
					string at = $"{(p.x / 96 + 1) * 960} 100";
					// Moved, stationary, ended is the ready-and-throw gesture. Two seconds pass
					// before the score is read.
					Do("touch moved " + at, "touch stationary " + at, "touch ended " + at, "wait 2");
					return true;
				}
				last[g] = p.y;
			}
			// "wait 0" advances one frame. The 1200 frames bound the search, and running out
			// returns false.
			Do("wait 0");
		}
		return false;
	}

	[Fact]
	public void AThrowUnderARisenEnermyScores()
	{
		Start("CatchGuy_Main", ("UnlockedFloors", 7));
		Do("wait 4.1");
		Assert.True(ThrowAtRisenEnermy());
		Assert.True(Gui.score >= 1);
		Assert.True(GameObject.Find("Music").transform.Find("SFX/Good").GetComponent<AudioSource>().playing);
	}

	[Fact]
	public void EnermiesThatDropAwayTakeTheHeartsAndTheGameEndsWithTheRank()
	{
		Start("CatchGuy_Main", ("UnlockedFloors", 7));
		Do("wait 4.1");
		Assert.Equal(3, Gui.heartNum);
		// Without throws, hearts fall as enermies drop away. The loop gives up after 60 seconds.
		for (int i = 0; i < 60 && Gui.heartNum > 0; i++) Do("wait 1");
		Assert.Equal(0, Gui.heartNum);
		Do("wait 1.1");
		Assert.Equal("Rank: F", Text("Canvas/Rank"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(7, Pref("UnlockedFloors"));
		Do("key Escape", "wait 0.1");
		Assert.Equal("Tower", Scene);
	}
}
