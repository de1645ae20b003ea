/*
 * Times the Landing fly-down and the persistent music. The camera moves and zooms in two stages
 * before MainMenu loads. The same Music object survives scene loads: Landing music fades out over
 * Instructions and is back at full volume in the Tower.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TweenTests
{
	[Fact]
	public void LandingFlyDownMovesAndZoomsTheCameraInTwoStagesThenLoadsTheMainMenu()
	{
		Start("Landing");
		Do("wait 0.1", "tap 540 960", "wait 3");
		var camera = Camera.main;
		// Three seconds in, the first stage is still under way, between its start and end values.
		Assert.InRange(camera.transform.position.y, -6.4f, -0.1f);
		Assert.InRange(camera.orthographicSize, 5.6f, 9.9f);
		Do("wait 2");
		Assert.Equal(-6.5f, camera.transform.position.y, 2);
		Assert.Equal(5.5f, camera.orthographicSize, 2);
		// The second stage takes the camera to -8.5 and shrinks the view to about 0.6 before
		// MainMenu loads.
		Do("wait 1.95");
		Assert.Equal(-8.5f, camera.transform.position.y, 1);
		Assert.InRange(camera.orthographicSize, 0.5f, 0.7f);
		Do("wait 0.2");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void MusicSurvivesTheLoadsAndFadesOutOnInstructionsAndBackInAfter()
	{
		Start("Landing");
		Do("wait 0.1");
		var music = GameObject.Find("Music").transform;
		var landing = music.Find("BGM/Landing").GetComponent<AudioSource>();
		Assert.True(landing.playing);
		Application.LoadLevel("Instructions");
		Do("wait 0.5");
		// The fade is partway down after half a second and silent by 1.1 seconds.
		Assert.InRange(landing.volume, 0.1f, 0.9f);
		Do("wait 0.6");
		Assert.Equal(0f, landing.volume);
		Application.LoadLevel("Tower");
		Do("wait 1.1");
		// The Tower still has the same Music object, so it was kept across loads rather than
		// rebuilt.
		Assert.Same(music, GameObject.Find("Music").transform);
		Assert.True(landing.playing);
		Assert.Equal(1f, landing.volume);
	}
}
