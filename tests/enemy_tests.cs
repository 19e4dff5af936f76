/*
 * Checks each enemy of the stage scene. The player and enemies are placed on the ground with Put,
 * an enemy is woken with an On message, and time is moved on with host wait and hold commands.
 * Assertions then read positions, angles, flags, the playing animation, the clips started and
 * host.level, which becomes GameOver on a catch. Timers are often set just short of a limit, so
 * that a short wait at 60 frames a second carries them past it.
 */
using UnityEngine;
using Xunit;

public class enemy_tests : game
{
	[Fact]
	public void Tunnel_event_hands_the_view_to_the_event_camera_for_five_seconds ()
	{
		var pc = Stage(-12, 2.5f);
		// Thirty frames of walking from x -12, z 2.5 are expected to set off the tunnel event.
		Do("hold W 0.5");
		Assert.Equal(0, pc.mode);
		Assert.False(Get<Camera>("PlayerCam").enabled);
		Assert.True(Get<Camera>("event_cam_tonnel").enabled);
		Assert.True(Get<enemy_tonnel>("enemy_tonnel").t_flag);
		// 300 frames; the event camera is expected to hand back control within them and the event
		// object to be gone.
		Do("wait 5");
		Assert.Equal(1, pc.mode);
		Assert.True(Get<Camera>("PlayerCam").enabled);
		Assert.Null(Obj("event_tonnel"));
	}

	[Fact]
	public void Stalker_looks_walks_and_goes ()
	{
		var pc = Stage();
		var man = Obj("enemy_man");
		man.SendMessage("On", true);
		Do("wait 0.5");
		// Half a second after On, its forward vector is expected to point between +x and +z, both
		// parts above 0.6.
		Assert.True(man.transform.forward.x > 0.6f && man.transform.forward.z > 0.6f);
		var at = man.transform.position;
		Do("wait 1");
		Assert.True(Vector3.Distance(at, man.transform.position) > 4);
		Do("wait 5");
		Assert.Null(Obj("enemy_man"));
		Assert.False(pc.manFlag);
	}

	[Fact]
	public void Oni_comes_from_its_start_and_catches ()
	{
		Stage();
		var oni = Obj("enemy_oni");
		// One frame runs before On, so the oni's start position is checked after the scene has had
		// its Start and a frame.
		Do("wait 0.017");
		oni.SendMessage("On");
		Assert.Equal(-59.8f, oni.transform.position.x, 2);
		Assert.True(Played("voice"));
		Assert.Equal("default", Get<Animation>("enemy_oni").playing);
		var far = Vector3.Distance(oni.transform.position, Obj("Player").transform.position);
		Do("wait 5");
		// After 300 frames the oni is expected more than 5 units nearer the player than it was.
		Assert.True(Vector3.Distance(oni.transform.position, Obj("Player").transform.position) < far - 5);
		Put("enemy_oni", 0, -1.1f);
		Do("wait 0.05");
		Assert.Equal("GameOver", host.level);
	}

	[Fact]
	public void Oni_turns_from_a_wall_goes_after_240_s_and_a_second_On_stops_it ()
	{
		var pc = Stage(20, -40);
		var oni = Get<enemy_oni>("enemy_oni");
		oni.gameObject.SendMessage("On");
		Put("enemy_oni", 20, -28);
		oni.transform.rotation = Quaternion.Euler(0, 180, 0);
		Do("wait 0.017");
		// Set to face 180 at (20, -28), with the player at (20, -40), one frame is expected to
		// bring its yaw to 177.8.
		Assert.Equal(177.8f, oni.transform.eulerAngles.y, 1);
		oni.gameObject.SendMessage("On");
		Assert.False(oni.flag);
		oni.gameObject.SendMessage("On");
		oni.timer = 239.95f;
		// 0.1 s is 6 frames, 0.1 s of game time, which carries the timer from 239.95 to 240.05.
		Do("wait 0.1");
		Assert.Null(Obj("enemy_oni"));
		Assert.False(pc.oniFlag);
	}

	[Fact]
	public void Tunnel_enemy_finds_walks_after_five_seconds_and_catches ()
	{
		Stage();
		var t = Get<enemy_tonnel>("enemy_tonnel");
		t.gameObject.SendMessage("On");
		Assert.Equal("enemy_tonnel_find", Get<Animation>("enemy_tonnel").playing);
		Assert.True(Played("SE"));
		// 4.9 s is 294 frames and 5.1 s is 306, so the switch to walking is expected between them.
		Do("wait 4.9");
		Assert.False(t.flag);
		Do("wait 0.2");
		Assert.True(t.flag);
		Assert.Equal("enemy_tonnel_walk", Get<Animation>("enemy_tonnel").playing);
		Put("enemy_tonnel", 0, -0.75f);
		Do("wait 0.05");
		Assert.Equal("GameOver", host.level);
	}

	[Fact]
	public void Tunnel_enemy_wanders_when_stuck_and_goes_after_180_s ()
	{
		var pc = Stage(20, -40);
		var t = Get<enemy_tonnel>("enemy_tonnel");
		t.gameObject.SendMessage("On");
		Do("wait 5.1");
		t.speed = 0;
		Put("enemy_tonnel", 20, -28);
		// With speed 0 the tunnel enemy can't move, and 126 frames later it is expected to have
		// turned to wandering.
		Do("wait 2.1");
		Assert.True(t.RMflag);
		t.timer = 179.95f;
		Do("wait 0.1");
		Assert.Null(Obj("enemy_tonnel"));
		Assert.False(pc.tonnelFlag);
	}

	[Fact]
	public void Dog_human_dashes_finds_and_catches ()
	{
		Stage();
		var dog = Get<enemy_dog_human>("enemy_dog_human");
		dog.gameObject.SendMessage("On");
		// Vector3 has no Equals of its own, so the struct is compared field by field, exactly.
		Assert.Equal(new Vector3(12.6f, -12.3f, -42.9f), dog.transform.position);
		Do("wait 1.6");
		Assert.Equal(1, dog.mode);
		Assert.Equal("dash", Get<Animation>("enemy_dog_human").playing);
		Assert.True(Played("SE_run") && Played("SE_find"));
		Put("enemy_dog_human", 0, -1.3f);
		Do("wait 0.05");
		Assert.Equal("GameOver", host.level);
	}

	[Fact]
	public void Dog_human_spins_after_26_s_unseen_and_goes_after_300_s ()
	{
		var pc = Stage(20, -40);
		var dog = Get<enemy_dog_human>("enemy_dog_human");
		dog.gameObject.SendMessage("On");
		Do("wait 1.6");
		Put("enemy_dog_human", 20, -28);
		dog.RMtimer = 25.99f;
		// Three frames carry RMtimer from 25.99 to 26.04, past 26 s; the later 0.1 s carries the
		// timer from 299.95 to 300.05.
		Do("wait 0.05");
		Assert.Equal(2, dog.mode);
		Assert.Equal("rotation", Get<Animation>("enemy_dog_human").playing);
		dog.timer = 299.95f;
		Do("wait 0.1");
		Assert.Null(Obj("enemy_dog_human"));
		Assert.False(pc.dogHumanFlag);
	}

	[Fact]
	public void Face_appears_at_its_farthest_point_after_ten_seconds_and_catches ()
	{
		Stage();
		var face = Get<AI_cysarix>("enemy_face");
		// 594 frames, then 606: the face is expected to appear between 9.9 and 10.1 s.
		Do("wait 9.9");
		Assert.False(face.flag);
		Do("wait 0.2");
		Assert.True(face.flag);
		Assert.Equal(-44.8f, face.transform.position.x, 1);
		// Fallen below y = -24, it is put back at one of its four points, the last one too.
		var back = new System.Collections.Generic.List<float>();
		// The fall is repeated 60 times, one frame each, and -17.6 only has to turn up once among
		// the x values.
		for (var i = 0; i < 60; i++)
		{
			face.transform.position = new Vector3(0, -30, 60);
			Do("wait 0.017");
			back.Add(face.transform.position.x);
		}
		Assert.Contains(-17.6f, back);
		Put("enemy_face", 0, -1);
		face.transform.rotation = Quaternion.identity;
		Do("wait 0.3");
		Assert.Equal("GameOver", host.level);
	}

	[Fact]
	public void Face_moves_to_an_item_only_when_the_player_is_far ()
	{
		Stage();
		var face = Get<AI_cysarix>("enemy_face");
		face.flag = true;
		Put("enemy_face", 3, 3);
		Do("wait 0.05");
		// With the player at the origin and the face at (3, 3), SetPos is expected to leave it off
		// the item's spot; from (40, 40) it is expected to go exactly there.
		face.gameObject.SendMessage("SetPos", "oil");
		Assert.True(face.transform.position.z < 10);
		Assert.NotEqual(6.82f, face.transform.position.x);
		Put("enemy_face", 40, 40);
		Do("wait 0.05");
		face.gameObject.SendMessage("SetPos", "plug");
		Assert.Equal(new Vector3(8.2f, 11.75f, -36.48f), face.transform.position);
	}

	// Each stands 5 above the player and 15 off, nearer the world's origin than he is: the ray to him ends short of him, and no wall is between.
	[Fact]
	public void Enemies_see_the_player_when_the_ray_to_him_hits_nothing ()
	{
		Stage(0, 20);
		var chasers = new[] { "enemy_oni", "enemy_tonnel", "enemy_dog_human" };
		foreach (var name in chasers) Obj(name).SendMessage("On");
		// This is past the 5 s after On that the tunnel enemy needs before it walks, as the tunnel
		// test checks.
		Do("wait 5.1");
		foreach (var name in chasers)
		{
			Above(name);
			Do("wait 0.017");
			// Set to face 90, along +x, the player lies straight along +z at yaw 0, so a yaw below
			// 80 after one frame shows it turned toward him.
			Assert.True(Obj(name).transform.eulerAngles.y < 80, name);
			// It is sent far off so that it plays no part in the next enemy's check.
			Put(name, 70, 70);
		}
		var face = Get<AI_cysarix>("enemy_face");
		face.flag = face.rndmFlag = true;
		Above("enemy_face");
		Do("wait 0.25");
		// Fifteen frames with a clear ray are expected to end the face's random wandering.
		Assert.False(face.rndmFlag);
	}

	static void Above (string name)
	{
		Obj(name).transform.position = new Vector3(0, -7.5f, 5);
		Obj(name).transform.rotation = Quaternion.Euler(0, 90, 0);
	}

	[Fact]
	public void Culling_keeps_copies_only_near_the_player ()
	{
		Stage();
		Do("wait 0.017");
		// After one frame no copy exists yet; 18 more frames are expected to make 12, all at x 15.
		Assert.Empty(GameObject.FindGameObjectsWithTag("nearObj"));
		Do("wait 0.3");
		var near = GameObject.FindGameObjectsWithTag("nearObj");
		Assert.Equal(12, near.Length);
		Assert.All(near, o => Assert.True(o.name.EndsWith("(Clone)") && o.transform.position.x == 15));
		Put("Player", 100, 0);
		Do("wait 0.3");
		Assert.Empty(GameObject.FindGameObjectsWithTag("nearObj"));
	}

	[Fact]
	public void Culling_checker_shows_its_map_only_near_the_player ()
	{
		Stage();
		Do("wait 1.05");
		// 63 frames in, the map is expected to be off with the player at the origin, and on one
		// second after he moves to z -30.
		Assert.False(Obj("map").activeSelf);
		Put("Player", 0, -30);
		Do("wait 1");
		Assert.True(Obj("map").activeSelf);
	}
}
