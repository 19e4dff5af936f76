// The game's scenes, built in code with the objects that the scripts look up and the inspector values they need.
using System;
using UnityEngine;

public static class scenes
{
	/// <summary>
	/// Level names are matched case-sensitively, so "GameOver" must keep its capitals; an unknown
	/// name builds nothing and returns false.
	/// </summary>
	public static bool Build (string level)
	{
		switch (level)
		{
			case "title": Title(); return true;
			case "stage": Stage(); return true;
			case "GameOver": GameOver(); return true;
			case "ending": Ending(); return true;
			case "clear": Clear(); return true;
		}
		return false;
	}

	/// <summary>
	/// Every object made here joins Scene.objects in the GameObject constructor, so scripts can
	/// find it by name or tag.
	/// </summary>
	static GameObject Obj (string name, float x, float y, float z, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Also used with CharacterController, which is a Collider here; the box is centred on the
	/// object's position.
	/// </summary>
	static T Box<T> (GameObject go, float sx, float sy, float sz, bool trigger = false) where T : Collider, new()
	{
		var box = go.AddComponent<T>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return box;
	}

	// A script with its textures, clips and styles: blank placeholders named after their fields.
	static T Script<T> (GameObject go) where T : MonoBehaviour, new()
	{
		var script = go.AddComponent<T>();
		// Only public fields whose type is exactly Texture, AudioClip or GUIStyle are filled;
		// arrays and other types keep their defaults for the callers to set.
		foreach (var f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(Texture)) f.SetValue(script, new Texture { name = f.Name });
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle { fontSize = 16 });
		}
		return script;
	}

	static AudioSource Audio (GameObject go, string clip)
	{
		var audio = go.AddComponent<AudioSource>();
		if (clip != null) audio.clip = new AudioClip { name = clip };
		return audio;
	}

	static void Title ()
	{
		var go = Obj("title", 0, 0, 0);
		var title = Script<title_main>(go);
		title.SW = 1024;
		title.SH = 768;
		title.omakeFlag = new bool[13];
		// Read after Script has filled title's fields, so the source gets whatever bgm now holds.
		Audio(go, null).clip = title.bgm;
	}

	static void GameOver ()
	{
		var go = Obj("gameOver", 0, 0, 0);
		Script<gameOver>(go);
		Audio(go, "BGM_gameOver").Play();
	}

	static void Ending ()
	{
		// The camera, the getPos script and the end-roll music share the one object named Main
		// Camera.
		var go = Obj("Main Camera", 0, 0, 0);
		go.AddComponent<Camera>();
		Script<getPos>(go).pauseTime = 2;
		Audio(go, "BGM_endroll").Play();
	}

	static void Clear ()
	{
		var go = Obj("clear", 0, 0, 0);
		Script<clear>(go);
		Audio(go, null);
	}

	// The player starts at (0, -12.5, 0) facing -Z: W walks to -Z, S to +Z, D turns right (to -X), A left (to +X).
	static void Stage ()
	{
		// The floor spans y -15 to -13, so the player's controller, centred at -12.5 with height
		// 1, rests with its bottom exactly on the floor top.
		Box<Collider>(Obj("floor", 0, -14, 20), 240, 2, 240);
		Box<Collider>(Obj("wall_A", 20, -12, -30), 8, 4, 1);
		Box<Collider>(Obj("wall_B", -20, -12, 30), 1, 4, 8);
		Box<Collider>(Obj("invisibleWall_tonnelA", -50, -12, 90), 4, 4, 1);

		// The four enemies from Enemy stand in a row at z 70, at x 70, 74, 78 and 82.
		var face = Enemy("enemy_face", 70);
		var control = Script<AI_cysarix>(face);
		control.speed = 1.5f;
		control.gravity = 8;
		var oni = Enemy("enemy_oni", 74);
		Script<enemy_oni>(oni).speed = 3;
		var tonnel = Enemy("enemy_tonnel", 78);
		Script<enemy_tonnel>(tonnel).speed = 3;
		var dog = Enemy("enemy_dog_human", 82);
		Script<enemy_dog_human>(dog).speed = 3.7f;
		// Made without Enemy, this one has no controller, audio source or animation.
		var man = Obj("enemy_man", -6, -12.5f, -6);
		Script<enemy_man>(man);

		var player = Obj("Player", 0, -12.5f, 0, "Player");
		player.transform.rotation = Quaternion.Euler(270, 0, 0);
		Box<CharacterController>(player, 0.5f, 1, 0.5f);
		Audio(player, null);
		var pc = Script<playerControl>(player);
		pc.mode = 1;
		pc.power = pc.powerMAX = 100;
		pc.speed = 4;
		pc.gravity = 20;
		pc.stepTime = 0.5f;
		pc.floorType = "SE_conc";
		pc.SW = 512;
		pc.SH = 384;
		pc.omakeFlag = new bool[13];
		pc.faceFlag = pc.manFlag = pc.oniFlag = pc.tonnelFlag = pc.dogHumanFlag = true;
		pc.PL = Obj("PL", 0, -12, 0);
		pc.PL.AddComponent<Light>();
		pc.CAM = Obj("PlayerCam", 0, -12, 0);
		pc.CAM.AddComponent<Camera>();
		pc.Emp = Obj("Emp", 0, -12, 0);
		pc.enemy_face = face;
		pc.enemy_man = man;
		pc.enemy_oni = oni;
		pc.enemy_tonnel = tonnel;
		pc.enemy_dog_human = dog;
		pc.bike = Obj("bike", 0, -12.5f, 16);
		Script<bike_run>(pc.bike).speed = 8;
		Audio(pc.bike, "SE_bike");
		// Deactivated after setup, so name and tag lookups and collider tests skip the bike until
		// it is switched on; bike_run.On plays the SE_bike source added above.
		pc.bike.SetActive(false);
		// The player walks into this separate trigger, tagged bike, which stands two units nearer
		// the start than the bike.
		pc.bikeObj = Obj("bikeObj", 0, -12.5f, 14, "bike");
		Box<Collider>(pc.bikeObj, 2, 2, 2, true);

		// Ahead (-Z), one after another: the battery and the four parts.
		var items = new[] { "item_battery", "item_plug", "item_OIL", "item_gasoline", "item_tire" };
		// Item i sits at z -4 - 3i, giving -4, -7, -10, -13 and -16.
		for (var i = 0; i < items.Length; i++) Box<Collider>(Obj(items[i], 0, -12.5f, -4 - 3 * i, "item"), 1, 2, 1, true);
		// Behind (+Z): two bonuses, the exit door, then the bike.
		Box<Collider>(Obj("0", 0, -12.5f, 4, "omake"), 1, 2, 1, true);
		Box<Collider>(Obj("1", 0, -12.5f, 7, "omake"), 1, 2, 1, true);
		// The exit door and its fence program stand at the same spot, (0, 10).
		var exit = Door("door_exit", 0, 10, Program("fence_door", 0, 10));
		exit.prog_destroy = exit.openExit = true;
		// Right (-X): the plain door with the stalker behind it, the program door, then the tunnel event.
		var oil = Obj("door_oil", -4, -12.5f, 0);
		oil.AddComponent<Animation>();
		var plain = Door("door_A", -4, 0, oil);
		plain.program = false;
		plain.flag = true;
		plain.enemy = man;
		Door("door_B", -8, 0, Program("door_plugA", -8, 0));
		var ev = Obj("event_tonnel", -12, -12.5f, 0, "door");
		Box<Collider>(ev, 1, 2, 2, true);
		Script<event_tonnel>(ev).enemy = tonnel;
		Obj("event_cam_tonnel", -45, -10, 80).AddComponent<Camera>().enabled = false;

		// Left (+X): the sensor that reboots the dog-human; the BGM sensors stand at the borders they test.
		Sensor("monster_Dog_human_AddBOX", 4, 0, 1, 4);
		Sensor("Maize_In_Out", 0, -57, 20, 1);
		Sensor("Maize_Sound_In", 0, -68, 20, 1);
		Sensor("Water_In_Out", -54, 50, 1, 10);
		Sensor("Water_Sound_In", -60, 64, 10, 1);
		Sensor("Water_Sound_Out", 0.2f, 70, 1, 10);

		var checker = Script<culling_checker>(Obj("culling_checker", 0, -12.5f, -40));
		checker.map = Obj("map", 0, -12.5f, -40);
		checker.MAX_DIST = 30;

		var cull = player.AddComponent<culling>();
		cull.flag = true;
		cull.MAX_DIST = 30;
		cull.bike = pc.bike;
		// Parallel arrays of equal length: kinds gives the object names, fields the matching
		// culling field names.
		var kinds = new[] { "shrubA", "shrubB", "shrubC", "shrubD", "shrubE", "shrubF", "banbooA", "banbooB", "BG_treeA", "BG_treeB", "susuki", "tree_sugi_hi" };
		var fields = new[] { "shrubA", "shrubB", "shrubC", "shrubD", "shrubE", "shrubF", "BanA", "BanB", "BG_treeA", "BG_treeB", "susuki", "tree" };
		for (var k = 0; k < kinds.Length; k++)
		{
			// Two scene copies per kind: at x 15 with z from -12 to 10, and at x 60 with z from 0
			// to 22, two apart.
			Obj(kinds[k], 15, -12.5f, k * 2 - 12, "nearObj");
			Obj(kinds[k], 60, -12.5f, k * 2, "nearObj");
			var prefab = Obj(kinds[k], 0, 0, 0, "nearObj");
			// The template is taken out of the scene, so lookups and collider tests never see it.
			Scene.objects.Remove(prefab);
			// culling must have public fields inst_X, X and X_flag for each name, or GetField
			// returns null and SetValue throws; each slot array holds four.
			typeof(culling).GetField("inst_" + fields[k]).SetValue(cull, prefab);
			typeof(culling).GetField(fields[k]).SetValue(cull, new Vector3[4]);
			typeof(culling).GetField(fields[k] + "_flag").SetValue(cull, new bool[4]);
		}
		// Four rotations each, matching the four slots of BanA and BanB.
		cull.BanARot = new Quaternion[4];
		cull.BanBRot = new Quaternion[4];
	}

	static GameObject Enemy (string name, float x)
	{
		var go = Obj(name, x, -12.5f, 70);
		Box<CharacterController>(go, 0.5f, 1, 0.5f);
		Audio(go, null);
		go.AddComponent<Animation>();
		return go;
	}

	static GameObject Program (string name, float x, float z)
	{
		var go = Obj(name, x, -12.5f, z);
		// Starts turned 10 degrees about Y, matching close_rot.
		go.transform.eulerAngles = new Vector3(0, 10, 0);
		var prog = Script<door_program>(go);
		prog.open_rot = 90;
		prog.close_rot = 10;
		Audio(go, null);
		return go;
	}

	static door Door (string name, float x, float z, GameObject b)
	{
		// Each door is a 1 by 2 by 1 trigger tagged door, with program on by default; Stage
		// switches it off for door_A.
		var go = Obj(name, x, -12.5f, z, "door");
		Box<Collider>(go, 1, 2, 1, true);
		var d = go.AddComponent<door>();
		d.b = b;
		d.program = true;
		return d;
	}

	static void Sensor (string name, float x, float z, float sx, float sz)
	{
		// The box is 4 high, spanning y -14 to -10 around the player's height, with an sx by sz
		// footprint.
		Box<Collider>(Obj(name, x, -12, z, "sensor"), sx, 4, sz, true);
	}
}
