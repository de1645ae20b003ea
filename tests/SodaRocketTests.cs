/*
 * Plays the soda rocket game with W shakes and a tilt launch, then reads the height from the timer
 * text. Forty shakes reach at least 20 and unlock floor three, with no restart button. Doing
 * nothing gives a height below 20, the restart button and no unlock.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SodaRocketTests
{
	/// <summary>
	/// The height is the fourth space-separated word of the timer text.
	/// </summary>
	static float Height(string text) => float.Parse(text.Split(' ')[3]);

	[Fact]
	public void ManyShakesLaunchTheCanHighAndUnlockFloorThree()
	{
		Start("SodaRocket_Main", ("UnlockedFloors", 1));
		Do("wait 2.7");
		Do(Enumerable.Repeat("key W", 40).ToArray());
		// A brief upward tilt comes before the wait through to Launch!.
		Do("tilt 0 1 0", "wait 0.3", "tilt 0 0 0", "wait 9.3");
		Assert.Equal("Launch!", Text("Canvas/Timer"));
		Assert.NotNull(GameObject.Find("Can/Particle"));
		Do("wait 4.5");
		Assert.True(Height(Text("Canvas/Timer")) >= 20);
		Assert.Null(GameObject.Find("Canvas/btn.restart"));
		Do("wait 2");
		Assert.Equal(2, Pref("UnlockedFloors"));
		Do("press btn.restart", "wait 0.1");
		Assert.Equal("Tower", Scene);
	}

	[Fact]
	public void NoShakesGiveALowHeightAnFAndNoUnlock()
	{
		Start("SodaRocket_Main", ("UnlockedFloors", 1));
		Do("wait 13.5");
		Assert.True(Height(Text("Canvas/Timer")) < 20);
		Do("wait 2");
		Assert.NotNull(GameObject.Find("Canvas/btn.restart"));
		Assert.Equal(1, Pref("UnlockedFloors"));
	}
}
