/*
 * Checks the scenes around the stage: the game-over screen, the ending with its cast and staff
 * roll, the clear credits, and Main's command loop. Each scene is loaded directly and run with
 * waits, and the text of the last frame's GUI items is matched against the expected labels, rects
 * and texture coordinates. The Main test swaps the console's input and output, feeds scripted
 * commands, restores standard output, and then searches the printed text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class scene_tests : game
{
	[Fact]
	public void Game_over_animates_fades_and_goes_to_the_title ()
	{
		Load("GameOver");
		// Three frames show the first quarter of the sheet and three more the second, 0.25 lower.
		Do("wait 0.05");
		Assert.True(Drawn("gameOverTex (307.2, 460.8, 409.6, 204.8) coords (0, 0, 1, 0.25)"));
		Do("wait 0.05");
		Assert.True(Drawn("gameOverTex (307.2, 460.8, 409.6, 204.8) coords (0, 0.25, 1, 0.25)"));
		// At 4.9 s the music is still at full volume, it is lower by 5.9 s, and at 10.1 s the
		// title is loaded.
		Do("wait 4.8");
		Assert.Equal(1, Get<AudioSource>("gameOver").volume);
		Do("wait 1");
		Assert.True(Get<AudioSource>("gameOver").volume < 1);
		Do("wait 4.2");
		Assert.Equal("title", host.level);
	}

	[Fact]
	public void Ending_flies_the_camera_shows_the_cast_then_rolls_the_staff ()
	{
		Load("ending");
		var cam = Get<getPos>("Main Camera");
		Do("wait 2.5");
		Assert.NotEqual(new Vector3(-2.4f, -5.4f, 0.6f), cam.transform.position);
		Do("wait 2.6");
		Assert.True(Drawn("CAST"));
		// G pressed this early leaves the ending running.
		Do("press G");
		Assert.Equal("ending", host.level);
		// Each stop shows the next line of the cast, from its heading to the last name, once.
		var shown = new List<string>();
		string last = null;
		// Each frame the text in the cast rect is read, and a name is recorded only when it
		// differs from the previous frame's.
		while (cam.mode != 1)
		{
			Do("wait 0.017");
			var name = GUI.drawn.Find(d => d.Contains("(112, 384, 800, 80)"));
			if (name != null && name != last) shown.Add(name.Split(' ')[0]);
			last = name;
		}
		Assert.Equal(new[] { "CAST", "Stalker", "Stranger", "Yoshida", "UMA", "Cysarix" }, shown);
		var top = cam.Num;
		Do("wait 1");
		Assert.True(cam.Num < top);
		Assert.True(Drawn("Planning : Renvavo"));
		// The title is expected between 59 and 59.2 s after the cast ends.
		Do("wait 53.9");
		Assert.Equal("ending", host.level);
		Do("wait 0.2");
		Assert.Equal("title", host.level);
	}

	[Fact]
	public void Ending_skips_to_the_title_once_past_the_third_point ()
	{
		Load("ending");
		var cam = Get<getPos>("Main Camera");
		while (cam.Num <= 3) Do("wait 0.017");
		Do("press G");
		Assert.Equal("title", host.level);
		// Late in the staff roll too, once its lines have scrolled up past the top.
		Load("ending");
		cam = Get<getPos>("Main Camera");
		while (cam.mode != 1 || cam.Num > 3) Do("wait 0.017");
		Do("press G");
		Assert.Equal("title", host.level);
	}

	[Fact]
	public void Clear_shows_the_credits_then_quits ()
	{
		Load("clear");
		Do("wait 0.1");
		Assert.True(Drawn("企画　：　Renvavo"));
		Do("wait 4");
		Assert.True(Drawn("3DCG : Renvavo"));
		// THE END is expected at 32.2 s; the game is still running at 40.0 s and has quit by 40.3
		// s.
		Do("wait 28.1");
		Assert.True(Drawn("THE END"));
		Do("wait 7.8");
		Assert.False(host.ended);
		Do("wait 0.3");
		Assert.True(host.ended);
	}

	[Fact]
	public void The_program_starts_at_the_title_or_the_scene_named ()
	{
		// Main is private and static, so it is found by reflection with NonPublic.
		var main = typeof(host).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
		var output = new StringWriter();
		Console.SetOut(output);
		// 36 frames at the title, then a click at (200, 210) is expected to start the stage. The
		// indented where must still find the Player, and jump is rejected.
		Console.SetIn(new StringReader("wait 0.6\nmouse 200 210\nclick\nwhere Player\n  where Player\njump\n"));
		main.Invoke(null, new object[] { new string[0] });
		Console.SetIn(new StringReader("wait 10.1\n"));
		main.Invoke(null, new object[] { new[] { "GameOver" } });
		// Output goes back to the real console before the assertions, so a failure's message is
		// not lost in the writer.
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		var text = output.ToString();
		Assert.Contains("level: stage", text);
		Assert.Contains("Player position (0.00, -12.50, 0.00)", text);
		Assert.Contains("unknown command: jump", text);
		Assert.DoesNotContain("no object", text);
		Assert.Contains("level: title", text);
		Assert.Equal("title", host.level);
		Assert.DoesNotContain("error", text);
	}
}
