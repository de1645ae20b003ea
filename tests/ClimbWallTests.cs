/*
 * Plays the climbing minigame through tilt and left/right presses. Distances to a fixed hold
 * measure each press, and a passed hold shows up again higher. The camera must keep the climber in
 * view. The score equals the camera height plus 86, floored. A run past 100 earns E and one
 * unlock, while an idle run ends with F and no unlock.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ClimbWallTests
{
	static Transform Guy => GameObject.Find("guy").transform;

	[Fact]
	public void TapsWithTiltMoveTheClimberUpTowardAHoldAndPassedHoldsMoveUp()
	{
		Start("ClimbWall_Main", ("UnlockedFloors", 5));
		// With a tilt of 0.5, presses carry the climber right and up, toward the hold at (30,
		// -55).
		Do("wait 4.1", "tilt 0.5 0 0");
		var hold = new Vector3(30, -55, 0);
		float before = Vector3.Distance(Guy.position, hold);
		Do("press Right", "press Right");
		// The repeated Right gains nothing: the two presses gain 2 in total, and the next three
		// alternating presses gain 2 each, for 8 in all.
		Assert.Equal(before - 2, Vector3.Distance(Guy.position, hold), 2);
		Do("press Left", "press Right", "press Left");
		Assert.Equal(before - 8, Vector3.Distance(Guy.position, hold), 2);
		Assert.True(Guy.position.x > 0 && Guy.position.y > -80);
		Do(Enumerable.Range(0, 10).Select(i => i % 2 == 0 ? "press Right" : "press Left").ToArray());
		var heights = GameObject.FindGameObjectsWithTag("climbPoint").Select(h => h.transform.position.y).ToArray();
		// A passed hold reappears 64.4 above -70, at -5.6.
		Assert.Contains(-70 + 64.4f, heights);
		// Reversing the tilt makes the next pair of presses carry the climber left.
		Do("tilt -0.5 0 0");
		float x = Guy.position.x;
		Do("press Right", "press Left");
		Assert.True(Guy.position.x < x);
	}

	[Fact]
	public void TheCameraFollowsAClimbAndAScoreOver100OpensFloor7()
	{
		Start("ClimbWall_Main", ("UnlockedFloors", 5));
		Do("wait 4.1", "tilt 0.5 0 0");
		var camera = Camera.main.transform;
		// Keeps climbing until camera height plus 86 passes 100, with at most 60 pairs of presses.
		for (int i = 0; i < 60 && camera.position.y + 86 <= 100; i++)
		{
			Do("press Right", "press Left");
			Assert.True(Guy.position.y <= camera.position.y + Camera.main.orthographicSize);
		}
		Do("wait 15");
		// 101 is the lowest climbWall score that earns E in the score table.
		Assert.InRange(int.Parse(Text("Canvas/Score")), 101, 186);
		Assert.Equal("Rank: E", Text("Canvas/Rank"));
		Assert.Equal(6, Pref("UnlockedFloors"));
	}

	[Fact]
	public void ARunLeftAloneEndsWithAScoreAndARank()
	{
		Start("ClimbWall_Main", ("UnlockedFloors", 5));
		Do("wait 4.1", "wait 10");
		// The rank stays empty until the run's time is up, somewhere in the next 1.5 seconds.
		Assert.Equal("", Text("Canvas/Rank"));
		Do("wait 1.5");
		Assert.Equal("Rank: F", Text("Canvas/Rank"));
		Assert.Equal(Mathf.FloorToInt(Camera.main.transform.position.y + 86).ToString(), Text("Canvas/Score"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(5, Pref("UnlockedFloors"));
		Do("key Escape", "wait 0.1");
		Assert.Equal("Tower", Scene);
	}
}
