/*
 * Drives the title scene through the game harness: Load opens a scene, Do runs scripted waits,
 * mouse moves and clicks, and the asserts check what Drawn, Played and host report afterwards.
 */
using UnityEngine;
using Xunit;

public class title_tests : game
{
	[Fact]
	public void Intro_slides_the_lines_in_then_starts_the_bgm ()
	{
		Load("title");
		Do("wait 0.25");
		Assert.True(Drawn("startTex (64"));
		// At 0.25 seconds the start line is still sliding in at x 64 and the bgm is silent; by
		// 0.55 it rests at 128 and the bgm has begun.
		Assert.False(Played("bgm"));
		Do("wait 0.3");
		Assert.True(Drawn("startTex (128, 537.6"));
		Assert.True(Drawn("omakeTex (128, 691.2"));
		Assert.True(Played("bgm"));
	}

	[Fact]
	public void Start_animates_under_the_mouse_and_a_click_loads_the_stage ()
	{
		Load("title");
		Do("wait 0.6", "look");
		Assert.True(Drawn("startTex (128, 537.6, 200, 40) coords (0, 0.8,"));
		Do("mouse 200 210", "wait 0.15");
		// Once the pointer rests on Start for 0.15 seconds, the frame leaves coords (0, 0.8).
		Assert.False(Drawn("startTex (128, 537.6, 200, 40) coords (0, 0.8,"));
		Do("click");
		Assert.Equal("stage", host.level);
	}

	[Fact]
	public void End_quits ()
	{
		Load("title");
		Do("wait 0.6", "mouse 200 130", "click");
		Assert.True(host.ended);
	}

	[Fact]
	public void Gallery_shows_the_saved_finds_and_goes_back_to_the_title ()
	{
		// Only the second flag is set, so the first slot draws non_picture and the next one draws
		// texture/picture/2.
		PlayerPrefs.SetString("OMAKE", "0100000000000");
		Load("title");
		Do("wait 0.6", "mouse 200 60", "click", "wait 1.2");
		Assert.True(Played("BGM_caffe"));
		Assert.True(Drawn("OPEN FILE"));
		Do("mouse 200 130", "click", "wait 0.1");
		Assert.True(Drawn("texture/non_picture (0, 0, 1024, 768)"));
		Do("mouse 1000 384", "click", "wait 0.1");
		Assert.True(Drawn("texture/picture/2 (0, 0, 1024, 768)"));
		Do("mouse 50 750", "click", "wait 0.1");
		Assert.True(Drawn("OPEN FILE"));
		// Clearing the started sounds makes the later bgm check prove a restart after leaving the
		// gallery.
		AudioSource.started.Clear();
		Do("click", "wait 1.1");
		Assert.True(Played("bgm"));
		Do("wait 0.6");
		Assert.True(Drawn("startTex (128, 537.6"));
	}

	[Fact]
	public void Gallery_arrows_wrap_between_twelve_and_zero ()
	{
		Load("title");
		Do("wait 0.6", "mouse 200 60", "click", "wait 1.2", "mouse 200 130", "click");
		// Left from slot 0 wraps to 12, and right from 12 wraps back to 0.
		Do("mouse 30 384", "click", "wait 0.1");
		Assert.True(Drawn("No,12"));
		Do("mouse 1000 384", "click", "wait 0.1");
		Assert.True(Drawn("No,0"));
	}
}
