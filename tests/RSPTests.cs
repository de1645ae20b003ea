/*
 * Plays rock–scissors–paper against a stack of pieces, pressing the winning button for the front
 * piece. A clean run of 21 wins gets an S, returns to the Tower, unlocks floor two and switches
 * from stage back to landing music. A losing press plays the bad sound and blocks presses until
 * its wait ends.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RSPTests
{
	static Transform Front => GameObject.Find("Stack").transform.GetChild(0);
	/// <summary>
	/// Rock loses to Paper and Paper to Scissors. Any other name is answered with Rock.
	/// </summary>
	static string Beats(string piece) => piece.Contains("Rock") ? "Paper" : piece.Contains("Paper") ? "Scissors" : "Rock";
	static AudioSource Track(string path) => GameObject.Find("Music").transform.Find(path).GetComponent<AudioSource>();

	[Fact]
	public void AWinningRunGetsAMarkUnlocksFloorTwoAndSwitchesTheMusic()
	{
		Start("RSP_Main", ("Rice", 1), ("UnlockedFloors", 0));
		Do("wait 0.1");
		Assert.True(Track("BGM/Stage").playing);
		Assert.False(Track("BGM/Landing").playing);
		Assert.Equal("Ready", Text("Canvas/ReadyGo"));
		// The prompt changes from Ready to GO! within 2.1 seconds, and the stack is filled 0.6
		// seconds later.
		Do("wait 2.1");
		Assert.Equal("GO!", Text("Canvas/ReadyGo"));
		Do("wait 0.6");
		Assert.Equal(21, GameObject.Find("Stack").transform.childCount);
		Assert.Equal(1f, Track("BGM/Stage").volume);
		for (int i = 0; i < 21; i++) Do("press " + Beats(Front.name), "wait 0.25");
		Assert.True(Track("SFX/Good").playing);
		Do("wait 1");
		Assert.Equal("You got: S", Text("Canvas/Timer"));
		Do("wait 2");
		Assert.Equal("Tower", Scene);
		Assert.Equal(1, Pref("UnlockedFloors"));
		Do("wait 0.1");
		Assert.NotNull(GameObject.Find("Canvas/Floors/SodaRocket_Main"));
		Assert.True(Track("BGM/Landing").playing);
		Assert.False(Track("BGM/Stage").playing);
	}

	[Fact]
	public void ALossBlocksPressesUntilItsWaitEnds()
	{
		Start("RSP_Main");
		Do("wait 2.8");
		string front = Front.name;
		// Applying Beats twice gives the piece the front one beats. For example, Rock → Paper →
		// Scissors, and Scissors loses to Rock.
		string loses = Beats(Beats(front));
		Do("press " + loses, "wait 0.1");
		Assert.True(Track("SFX/Bad").playing);
		// A correct press 0.1 seconds after the loss is ignored, and the front piece is unchanged
		// 2.2 seconds later.
		Do("press " + Beats(front), "wait 2.2");
		Assert.Equal(front, Front.name);
		// By 2.6 seconds after the loss, presses work again.
		Do("wait 0.3", "press " + Beats(front), "wait 0.3");
		Assert.NotEqual(front, Front.name);
	}
}
