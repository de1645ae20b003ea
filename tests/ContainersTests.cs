using System;
using UnityEngine;
using Xunit;
using static Play;

public class ContainersTests
{
	/// <summary>
	/// Spawn point under the moving crane. The container waiting to drop is its child.
	/// </summary>
	static Transform Spawn => GameObject.Find("Main Camera/crane/C_Spawn").transform;

	/// <summary>Waits until the crane is over the ground (or, for a miss, far beside it), then taps.</summary>
	static void DropWhen(Func<float, bool> over)
	{
		while (!over(Spawn.position.x)) Do("wait 0");
		// Any tap drops the waiting container.
		Do("tap 540 960");
	}

	[Fact]
	public void DropsThatLandAreCountedStackUpAndRaiseTheCamera()
	{
		Start("Containers_Main", ("UnlockedFloors", 3));
		Do("wait 2.8");
		Assert.Equal("go", Text("Canvas/Counter"));
		Assert.Equal("Container", Spawn.GetChild(0).name);
		// |x| < 0.3 counts as over the stack, while |x| > 2.5 is used for a miss.
		DropWhen(x => Math.Abs(x) < 0.3f);
		Assert.True(GameObject.Find("Music").transform.Find("SFX/Good").GetComponent<AudioSource>().playing);
		// Half a second after the first drop the counter reads 1. After another 1.1 seconds a new
		// container hangs on the spawn point.
		Do("wait 0.5", "tap 540 960");
		Assert.Equal("1", Text("Canvas/Counter"));
		Do("wait 1.1");
		Assert.Equal(1, Spawn.childCount);
		DropWhen(x => Math.Abs(x) < 0.3f);
		Do("wait 2");
		Assert.Equal("2", Text("Canvas/Counter"));
		// Two landed containers lift the camera to 1.84.
		Assert.Equal(1.84f, Camera.main.transform.position.y, 2);
		var landed = GameObject.FindGameObjectsWithTag("Untagged");
		// Landed containers are the only unparented ones, which separates them from the one still
		// hanging on the spawn point.
		var tops = Array.FindAll(landed, g => g.name == "Container" && g.transform.parent == null);
		Assert.Equal(2, tops.Length);
		Assert.Equal(-3.29f, tops[0].transform.position.y, 1);
		Assert.Equal(-2.37f, tops[1].transform.position.y, 1);
		Assert.Equal("Containers_Main", Scene);
	}

	[Fact]
	public void ADropThatMissesEndsTheGameWithTheMarkAndGoesBackToTheTower()
	{
		Start("Containers_Main", ("UnlockedFloors", 3));
		Do("wait 2.8");
		// A drop far beside the stack ends the run with the mark, and later taps leave that text
		// unchanged.
		DropWhen(x => Math.Abs(x) > 2.5f);
		Do("wait 1.5");
		Assert.Equal("You got F", Text("Canvas/Counter"));
		Do("tap 540 960", "wait 0.1");
		Assert.Equal("You got F", Text("Canvas/Counter"));
		Do("wait 2");
		Assert.Equal("Tower", Scene);
		Assert.Equal(3, Pref("UnlockedFloors"));
	}
}
