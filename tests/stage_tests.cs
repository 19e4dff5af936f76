/*
 * Checks the player on the stage: walking, turning, steps, falls, pause, flashlight power, items,
 * doors, the bike, bonus finds saved in prefs, and the music zones. Each test places the player
 * with Stage, drives him with hold and press commands, and may set playerControl fields directly
 * to reach a state quickly. Assertions read transforms, flags, GUI text, clips started, prefs and
 * the loaded level.
 */
using UnityEngine;
using Xunit;

public class stage_tests : game
{
	[Fact]
	public void Walk_and_look_aim_the_light_walk_turn_and_step ()
	{
		var pc = Stage();
		// With the pointer at (1024, 384), 60 frames of W are expected to aim the light and to
		// leave the player between -4.1 and -3.5 on z.
		Do("mouse 1024 384", "hold W 1");
		Assert.Equal(45, Obj("Emp").transform.localEulerAngles.z, 1);
		Assert.Equal(350, Obj("PL").transform.eulerAngles.x, 1);
		Assert.InRange(Obj("Player").transform.position.z, -4.1f, -3.5f);
		Assert.True(Played("SE_conc"));
		Do("hold D 0.5");
		Assert.InRange(Obj("Player").transform.eulerAngles.y, 30, 90);
		// A and D held together are expected to cancel into no turn.
		Do("hold A+D 0.1");
		Assert.Equal(0, pc.rot_speed);
	}

	[Fact]
	public void Steps_take_the_floor_sound_and_a_fall_puts_the_player_back_up ()
	{
		var pc = Stage();
		// COL sets the floor's step sound before the walk.
		Obj("Player").SendMessage("COL", "SE_wood");
		Do("hold S 0.6");
		Assert.True(Played("SE_wood"));
		Put("Player", 150, 0);
		// Put at x 150 he falls; after 72 frames he is expected back up, between 30 and 38 high.
		Do("wait 1.2");
		Assert.InRange(Obj("Player").transform.position.y, 30, 38);
	}

	[Fact]
	public void Pause_stops_the_player_and_the_enemies ()
	{
		Stage();
		Obj("enemy_oni").SendMessage("On");
		// Half a second after the oni is woken, P pauses. A whole second of W must then move
		// neither the player nor the oni.
		Do("wait 0.5", "press P");
		var oni = Obj("enemy_oni").transform.position;
		Do("hold W 1");
		Assert.True(playerControl.pause);
		Assert.Equal(0, Obj("Player").transform.position.z, 2);
		Assert.Equal(oni, Obj("enemy_oni").transform.position);
		Do("press P", "hold W 0.5");
		Assert.False(playerControl.pause);
		Assert.True(Obj("Player").transform.position.z < -1);
	}

	[Fact]
	public void Power_falls_a_spare_refills_it_and_without_one_the_face_comes ()
	{
		var pc = Stage();
		// The face is removed so that it can't end the run early.
		Object.Destroy(Obj("enemy_face"));
		pc.power = 2;
		pc.battery = 1;
		Do("wait 0.1");
		Assert.True(Drawn("batteryTex (60, 8, 32, 32)"));
		// Two seconds are expected to drain power 2 and spend the one spare, which refills it to
		// 100.
		Do("wait 2");
		Assert.Equal(0, pc.battery);
		Assert.Equal(100, pc.power);
		pc.power = 1;
		Do("wait 1.1");
		Assert.False(Get<Light>("PL").enabled);
		// With the light out since 1.1 s, the face is expected by 23.1 s and game over by 24.6 s.
		Do("wait 21");
		Assert.Equal("stage", host.level);
		Do("wait 1");
		Assert.True(Drawn("faceTex"));
		Do("wait 1.5");
		Assert.Equal("GameOver", host.level);
	}

	[Fact]
	public void Power_icon_follows_the_power_band ()
	{
		var pc = Stage();
		// The icon is expected to change at 40 and 80: 39 gives the cell at (0, 0.5), 40 the cell
		// at (0.5, 0.5), and 80 the cell at (0, 0).
		pc.power = 39;
		Do("wait 0.017");
		Assert.True(Drawn("batteryTex (5, 5, 40, 40) coords (0, 0.5, 0.5, 0.5)"));
		pc.power = 40;
		Do("wait 0.017");
		Assert.True(Drawn("batteryTex (5, 5, 40, 40) coords (0.5, 0.5, 0.5, 0.5)"));
		pc.power = 80;
		Do("wait 0.017");
		Assert.True(Drawn("batteryTex (5, 5, 40, 40) coords (0, 0, 0.5, 0.5)"));
	}

	[Fact]
	public void A_battery_copy_found_in_the_dark_relights_the_flashlight ()
	{
		var pc = Stage();
		pc.power = 1;
		Do("wait 1.1");
		Assert.True(pc.death);
		// A copy is placed 2 units ahead, on his walking line toward -z.
		Object.Instantiate(Obj("item_battery"), new Vector3(0, -12.5f, -2), Quaternion.identity);
		Do("hold W 0.6");
		Assert.False(pc.death);
		Assert.True(Get<Light>("PL").enabled);
		Assert.Equal(1, pc.battery);
		Assert.Equal(1, pc.power);
	}

	[Fact]
	public void Items_are_taken_with_their_sound_and_call_the_enemies ()
	{
		var pc = Stage();
		Do("wait 0.1");
		// Four markers are expected before anything is taken; after 4.5 s of walking, none, with
		// four item icons in their place.
		Assert.Equal(4, GUI.drawn.FindAll(d => d.StartsWith("checkTex")).Count);
		Do("hold W 4.5");
		Assert.Equal(1, pc.battery);
		Assert.True(pc.plug && pc.oil && pc.gasoline && pc.tire);
		Assert.Null(Scene.objects.Find(o => o.tag == "item"));
		Assert.True(Get<enemy_oni>("enemy_oni").flag);
		Assert.True(Get<enemy_dog_human>("enemy_dog_human").flag);
		Assert.True(Played("SE_get_battery") && Played("SE_get_item"));
		Assert.Empty(GUI.drawn.FindAll(d => d.StartsWith("checkTex")));
		Assert.Equal(4, GUI.drawn.FindAll(d => d.StartsWith("itemsTex")).Count);
	}

	[Fact]
	public void The_bike_lists_the_parts_and_asks_for_the_fence_door ()
	{
		var pc = Stage(0, 12);
		Do("hold S 0.5");
		Assert.True(Drawn("・オイルが不足している"));
		Assert.False(Drawn("You don't still open a fence door!"));
		pc.oil = pc.gasoline = pc.plug = pc.tire = true;
		Do("wait 0.1");
		Assert.True(Drawn("・オイル充填完了！"));
		Assert.True(Drawn("You don't still open a fence door!"));
		// After 6 s the bike's part list is expected to be gone.
		Do("wait 6");
		Assert.False(Drawn("・オイル"));
	}

	[Fact]
	public void Escape_rides_the_bike_to_the_ending ()
	{
		var pc = Stage(0, 12);
		pc.oil = pc.gasoline = pc.plug = pc.tire = pc.exit = true;
		// 0.4 s of walking back reaches the bike, and 1.1 s more starts the ride. The ending is
		// expected after 5 s more but not at 5 s.
		Do("hold S 0.4", "wait 1.1");
		Assert.True(Obj("bike").activeSelf);
		Assert.Null(Obj("invisibleWall_tonnelA"));
		Assert.Null(Obj("enemy_face"));
		Assert.Null(Obj("enemy_oni"));
		Assert.False(Get<Camera>("PlayerCam").enabled);
		Assert.False(pc.enabled);
		Assert.True(Get<culling>("Player").bikemode);
		Do("wait 5");
		Assert.True(Obj("bike").transform.position.z > 40);
		Assert.Equal("stage", host.level);
		Do("wait 5");
		Assert.Equal("ending", host.level);
	}

	[Fact]
	public void Doors_open_as_plain_program_and_exit_doors ()
	{
		// Three doors in turn: one at (-4, 2) that opens and wakes the stalker, a program door at
		// (-8, 2) that leaves door_B in place, and the exit at (0, 8).
		var pc = Stage(-4, 2);
		Do("hold W 0.6");
		Assert.Equal("default", Get<Animation>("door_oil").playing);
		Assert.True(Played("SE_door1"));
		Assert.True(Get<enemy_man>("enemy_man").flag);
		Assert.Null(Obj("door_A"));
		Put("Player", -8, 2);
		Do("hold W 0.6");
		Assert.True(Get<door_program>("door_plugA").open);
		Assert.NotNull(Obj("door_B"));
		Put("Player", 0, 8);
		Do("hold S 0.6");
		Assert.True(pc.exit);
		Assert.Null(Obj("door_exit"));
		pc.SE("SE_door_locker");
		Assert.True(Played("SE_door_locker"));
	}

	[Fact]
	public void Program_door_opens_and_closes_once_the_player_is_away ()
	{
		Stage(-8, 2);
		Do("hold W 0.5", "wait 0.5");
		var door = Obj("door_plugA");
		Assert.Equal(90, door.transform.eulerAngles.y, 1);
		Assert.True(Played("SE_open"));
		Assert.False(Played("SE_close"));
		Do("hold S 0.6", "wait 0.5");
		Assert.True(Played("SE_close"));
		Assert.Equal(10, door.transform.eulerAngles.y, 1);
		Assert.False(Get<door_program>("door_plugA").flag);
		// Shut at 0, where the last step lands below 0 (on 358): it stops all the same.
		Get<door_program>("door_plugA").close_rot = 0;
		Do("hold W 0.6", "wait 0.5", "hold S 0.6", "wait 0.5");
		Assert.Equal(0, door.transform.eulerAngles.y, 1);
		Assert.False(Get<door_program>("door_plugA").flag);
		// Hung the other way (open below shut), it turns down to open and up to shut, a step a frame.
		var program = Get<door_program>("door_plugA");
		program.close_rot = 90;
		program.open_rot = 10;
		door.transform.eulerAngles = new Vector3(0, 90, 0);
		Put("Player", -8, 2);
		// W is held one frame at a time until the door starts opening, at most 60 tries; one frame
		// later it is expected a few degrees below 90.
		for (var i = 0; i < 60 && !program.open; i++) Do("hold W 0.017");
		Do("wait 0.017");
		Assert.InRange(door.transform.eulerAngles.y, 80, 87);
		Do("hold W 0.4", "wait 0.5");
		Assert.Equal(10, door.transform.eulerAngles.y, 1);
		// Likewise S until it starts to close; one frame in, it is expected a few degrees above
		// 10.
		for (var i = 0; i < 60 && !program.move; i++) Do("hold S 0.017");
		Do("wait 0.017");
		Assert.InRange(door.transform.eulerAngles.y, 13, 20);
		Do("wait 0.5");
		Assert.Equal(90, door.transform.eulerAngles.y, 1);
		Assert.False(program.flag);
	}

	[Fact]
	public void A_bonus_find_is_saved ()
	{
		var pc = Stage();
		Do("hold S 1");
		Assert.True(pc.omakeFlag[0]);
		// Thirteen flags, one character each; only the first find is set.
		Assert.Equal("1000000000000", PlayerPrefs.GetString("OMAKE"));
		Assert.True(Played("SE_omake"));
		Assert.Null(Obj("0"));
	}

	[Fact]
	public void Bonus_finds_last_across_stages_and_reach_the_gallery ()
	{
		Stage();
		Do("hold S 1");
		Stage(0, 5.5f);
		Do("hold S 0.5");
		Assert.Equal("1100000000000", PlayerPrefs.GetString("OMAKE"));
		// The title is expected to read the same prefs into its own flags.
		Load("title");
		Do("wait 0.1");
		var flags = Get<title_main>("title").omakeFlag;
		Assert.True(flags[0] && flags[1] && !flags[2]);
	}

	[Fact]
	public void Bgm_zones_follow_the_side_of_the_sensor_left ()
	{
		var pc = Stage(0, -55);
		var audio = Get<AudioSource>("Player");
		Do("hold W 1");
		Assert.Equal(1, pc.Smode);
		// Volume is expected to be (68 + z) / 11, so z -62.5 gives 0.5 and z -57 gives 1.
		Assert.Equal((68 + Obj("Player").transform.position.z) / 11, audio.volume, 1);
		Do("hold W 2.5");
		Assert.Equal(2, pc.Smode);
		Assert.Equal("BGM_cave", audio.clip.name);
		Do("hold S 3.5");
		Assert.Equal(0, pc.Smode);
		Assert.Equal("BGM_forest", audio.clip.name);
		Assert.Equal(1, audio.volume);
	}

	[Fact]
	public void The_dog_human_reboots_only_with_the_tire_and_from_far ()
	{
		var pc = Stage(4, 0);
		Do("wait 0.1", "hold W 1");
		Assert.NotNull(Obj("monster_Dog_human_AddBOX"));
		pc.tire = true;
		Put("enemy_dog_human", 4, -10);
		Put("Player", 4, 0);
		// With the tire but the dog only 10 away, its box is expected to stay; from (80, 70) it is
		// expected to go and the dog to be moved to x 40.8.
		Do("wait 0.1", "hold W 1");
		Assert.NotNull(Obj("monster_Dog_human_AddBOX"));
		Put("enemy_dog_human", 80, 70);
		Put("Player", 4, 0);
		Do("wait 0.1", "hold W 1");
		Assert.Null(Obj("monster_Dog_human_AddBOX"));
		Assert.Equal(40.8f, Obj("enemy_dog_human").transform.position.x, 2);
	}
}
