/*
 * Runs the player: mouse-aimed light and camera, W/S movement and A/D turning on a
 * CharacterController, footsteps, a light power supply drained over time and refilled from
 * collected batteries, item pickups, zone-based music and the HUD. mode sequences the states: 1 is
 * normal play, 2 is a one-frame switch to darkness, 4 is the face zoom before GameOver, and 3
 * hands control to the bike, then sets 0 and disables this component. Other objects reach it
 * through SendMessage calls such as COL, DoorCheck, OpenExit and CheckEnemyFlag, and the static
 * pause flag is read by enemy_man and enemy_oni.
 */
using System;
using UnityEngine;

[Serializable]
public class playerControl : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every script; P toggles it, and the enemies skip their
	/// updates while it is set.
	/// </summary>
	[NonSerialized]
	public static bool pause;

	public int mode;

	/// <summary>
	/// Set when power and spare batteries run out; the light stays off, and after 22 seconds the
	/// face sequence starts unless a battery is picked up first.
	/// </summary>
	public bool death;

	public GameObject PL;

	public GameObject CAM;

	public GameObject Emp;

	/// <summary>
	/// Collectible flags, saved as a string of '0' and '1' characters under the OMAKE preference
	/// key.
	/// </summary>
	public bool[] omakeFlag;

	public GameObject enemy_face;

	public bool faceFlag;

	public GameObject enemy_man;

	public bool manFlag;

	public GameObject enemy_oni;

	public bool oniFlag;

	public GameObject enemy_tonnel;

	public bool tonnelFlag;

	public GameObject enemy_dog_human;

	public bool dogHumanFlag;

	public GameObject bike;

	public GameObject bikeObj;

	/// <summary>
	/// Light charge, reduced by one per second of play; powerMAX is the value restored when a spare
	/// battery is used.
	/// </summary>
	public int power;

	public int powerMAX;

	public int battery;

	public float speed;

	public float rot_speed;

	public float gravity;

	public float x;

	public float y;

	public int SH;

	public int SW;

	public float stepTime;

	public float timer;

	public string floorType;

	public float TIME;

	public float time;

	/// <summary>
	/// Seconds left to show the bike checklist: set to 6 by touching the bike trigger and counted
	/// down to 0 in Update.
	/// </summary>
	public float b_time;

	public bool oil;

	public bool gasoline;

	public bool plug;

	public bool tire;

	public bool exit;

	public AudioClip SE_conc;

	public AudioClip SE_glass;

	public AudioClip SE_wood;

	public AudioClip SE_get_battery;

	public AudioClip SE_get_item;

	public AudioClip SE_door1;

	public AudioClip SE_door_plug1;

	public AudioClip SE_door_locker;

	public AudioClip BGM_forest;

	public AudioClip BGM_cave;

	public AudioClip BGM_waterLand;

	public AudioClip SE_omake;

	public float volume;

	/// <summary>
	/// Music zone index, chosen by OnTriggerExit from the sensor left and the player's position,
	/// and read by BGM each frame.
	/// </summary>
	public int Smode;

	public GUIStyle moji;

	public Texture batteryTex;

	public Texture faceTex;

	public Texture itemsTex;

	public Texture checkTex;

	private Vector3 moveDirection = Vector3.zero;

	public virtual void Start()
	{
		// Each character of the saved string sets the flag at its index, with '1' meaning
		// collected; a missing key returns an empty string, so the inspector values stay.
		var flags = PlayerPrefs.GetString("OMAKE");
		for (int i = 0; i < flags.Length; i++)
		{
			omakeFlag[i] = flags[i] == '1';
		}
	}

	public virtual void Update()
	{
		if (!pause)
		{
			if (Input.GetKeyDown(KeyCode.P)) pause = true;
			BGM();
			if (mode == 1)
			{
				TIME += Time.deltaTime;
				x = Input.mousePosition.x;
				y = Input.mousePosition.y;
				// Yaw is atan((x - SW) / SW) in degrees, e.g. x = 0 gives -45° and x = SW gives 0;
				// pitch is atan((SH - y) / SH), so y = 0 gives 45°.
				var yaw = Mathf.Atan((x - SW) / SW);
				var pitch = Mathf.Atan((SH - y) / SH);
				yaw = yaw * 180 / 3.1415925f;
				pitch = pitch * 180 / 3.1415925f;
				// Emp turns by yaw about its local z, the light takes pitch minus 10°, and the
				// camera takes 80% of pitch.
				Emp.transform.localEulerAngles = new Vector3(0, 0, yaw);
				var lightAngles = PL.transform.eulerAngles;
				lightAngles.x = pitch - 10;
				PL.transform.eulerAngles = lightAngles;
				var camAngles = CAM.transform.eulerAngles;
				camAngles.x = pitch * 0.8f;
				CAM.transform.eulerAngles = camAngles;
				var controller = GetComponent(typeof(CharacterController)) as CharacterController;
				if (controller.isGrounded)
				{
					// Input goes on local y because the player turns about local z at the rotation
					// step; it is only recomputed while grounded, so horizontal motion is kept in
					// the air.
					moveDirection = new Vector3(0, Input.GetAxis("Vertical"), 0);
					moveDirection = transform.TransformDirection(moveDirection);
					moveDirection *= speed;
				}
				if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S))
				{
					// While W or S is held, a footstep plays every stepTime seconds, using the
					// sound named by floorType.
					timer += Time.deltaTime;
					if (timer >= stepTime)
					{
						timer = 0;
						SE(floorType);
					}
				}
				// Turning speed ramps by 6 per second toward about ±2 degrees per frame, drops to
				// 0 when reversing, stops when both keys are held, and loses 20% per frame when
				// neither is held.
				if (Input.GetKey(KeyCode.A) && rot_speed > -2)
				{
					if (rot_speed > 0)
					{
						rot_speed = 0;
					}
					rot_speed -= 6 * Time.deltaTime;
				}
				if (Input.GetKey(KeyCode.D) && rot_speed < 2)
				{
					if (rot_speed < 0)
					{
						rot_speed = 0;
					}
					rot_speed += 6 * Time.deltaTime;
				}
				if (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.D)) rot_speed = 0;
				if (!Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D)) rot_speed *= 0.8f;
				transform.Rotate(0, 0, rot_speed);
				moveDirection.y -= gravity * Time.deltaTime;
				// Below y = -24 the player is put back at y = 38 with the same x and z and no
				// vertical speed, and the rest of this Update is skipped.
				if (transform.position.y < -24)
				{
					var respawn = transform.position;
					respawn.y = 38;
					transform.position = respawn;
					moveDirection.y = 0;
					return;
				}
				controller.Move(moveDirection * Time.deltaTime);
				time += Time.deltaTime;
				if (!death)
				{
					// Once the one-second tick brings power to 0, a spare battery refills it to
					// powerMAX; otherwise mode 2 turns the light off further down in this same
					// Update.
					if (time >= 1)
					{
						power--;
						time = 0;
					}
					if (power == 0)
					{
						if (battery != 0)
						{
							battery--;
							power = powerMAX;
							time = 0;
						}
						else
						{
							mode = 2;
							time = 0;
						}
					}
				}
				else
				{
					// timer is reused as the face's shrinking gap and starts at SH * 2.
					if (time >= 22)
					{
						mode = 4;
						time = 0;
						timer = SH * 2;
					}
				}
			}
			// The countdown clamps at zero, because OnGUI shows the checklist while b_time != 0.
			if (b_time > 0) b_time -= Time.deltaTime;
			else b_time = 0;
		}
		else if (Input.GetKeyDown(KeyCode.P)) pause = false;
		// Mode 2 lasts one frame: it puts out the light, marks death and returns to play, and
		// because time was reset to 0 the 22-second dark countdown starts from here.
		if (mode == 2)
		{
			PL.gameObject.light.enabled = false;
			mode = 1;
			death = true;
		}
		if (mode == 4)
		{
			time += Time.deltaTime;
			// timer falls by SH * 2 every 0.5 s, so the face, drawn with side SH * 2 - timer,
			// reaches SH * 2 at 0.5 s and keeps growing until GameOver loads at 0.8 s.
			timer -= (SH * 2) * (Time.deltaTime / 0.5f);
			if (time >= 0.8f)
			{
				Application.LoadLevel("GameOver");
			}
		}
		if (mode == 3)
		{
			// One second into the hand-off, the bike is switched on, the tunnel wall and two
			// enemies are removed, culling enters bike mode, this camera stops, player and bike
			// are moved to fixed heights and music stops; mode 0 and enabled = false keep this
			// play logic from running again.
			time += Time.deltaTime;
			if (time >= 1)
			{
				bike.SetActive(true);
				bike.SendMessage("On");
				var wall = GameObject.Find("invisibleWall_tonnelA");
				Destroy(wall);
				Destroy(enemy_face);
				Destroy(enemy_oni);
				oniFlag = false;
				faceFlag = false;
				var cull = GetComponent(typeof(culling)) as culling;
				cull.bikemode = true;
				CAM.camera.enabled = false;
				mode = 0;
				var playerPos = transform.position;
				playerPos.y = 6;
				transform.position = playerPos;
				var bikePos = bikeObj.transform.position;
				bikePos.y = -2;
				bikeObj.transform.position = bikePos;
				audio.Stop();
				enabled = false;
			}
		}
	}

	/// <summary>
	/// Plays a named clip once at its own volume; any other name, including an unknown floorType,
	/// plays nothing.
	/// </summary>
	public virtual void SE(string name)
	{
		switch(name)
		{
			case "SE_conc":
					gameObject.audio.PlayOneShot(SE_conc, 0.2f);
					break;
			case "SE_wood":
					gameObject.audio.PlayOneShot(SE_wood, 0.4f);
					break;
			case "SE_glass":
					gameObject.audio.PlayOneShot(SE_glass, 0.2f);
					break;
			case "SE_get_battery":
					gameObject.audio.PlayOneShot(SE_get_battery, 0.5f);
					break;
			case "SE_get_item":
					gameObject.audio.PlayOneShot(SE_get_item, 0.5f);
					break;
			case "SE_door1":
					gameObject.audio.PlayOneShot(SE_door1, 0.8f);
					break;
			case "SE_door_plug1":
					gameObject.audio.PlayOneShot(SE_door_plug1, 0.4f);
					break;
			case "SE_door_locker":
					gameObject.audio.PlayOneShot(SE_door_locker, 0.6f);
					break;
		}
	}

	/// <summary>
	/// The stored name must match a case in SE for footsteps to be heard.
	/// </summary>
	public virtual void COL(string name)
	{
		floorType = name;
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		switch(col.tag)
		{
			case "item":
					// A battery, including a spawned clone, adds a spare; if the light had died it
					// relights with power 1, so the next one-second tick uses that spare and
					// refills to powerMAX.
					if (col.gameObject.name == "item_battery" || col.gameObject.name == "item_battery(Clone)")
					{
						battery += 1;
						if (death)
						{
							death = false;
							PL.gameObject.light.enabled = true;
							power = 1;
						}
						Destroy(col.gameObject);
						SE("SE_get_battery");
					}
					if (col.gameObject.name == "item_plug")
					{
						plug = true;
						Destroy(col.gameObject);
						// Plug and oil pickups send enemy_face a position key; tire and gasoline
						// switch on the dog-human and the oni, and enemy_oni's On toggles, so each
						// call flips it.
						enemy_face.SendMessage("SetPos", "plug");
						SE("SE_get_item");
					}
					if (col.gameObject.name == "item_tire")
					{
						tire = true;
						Destroy(col.gameObject);
						SE("SE_get_item");
						enemy_dog_human.SendMessage("On");
					}
					if (col.gameObject.name == "item_OIL")
					{
						oil = true;
						Destroy(col.gameObject);
						enemy_face.SendMessage("SetPos", "oil");
						SE("SE_get_item");
					}
					if (col.gameObject.name == "item_gasoline")
					{
						gasoline = true;
						Destroy(col.gameObject);
						enemy_oni.SendMessage("On");
						SE("SE_get_item");
					}
					break;
			case "bike":
					b_time = 6;
					break;
			case "door":
					col.gameObject.SendMessage("Open");
					break;
			case "omake":
					// Collectible objects must be named by an index from 0 to 12, because
					// int.Parse rejects other text. All 13 flags are then rewritten, and appending
					// to a null string works as if it were empty.
					var index = int.Parse(col.gameObject.name);
					omakeFlag[index] = true;
					string flags = null;
					for (int i = 0; i < 13; i++)
					{
						if (!omakeFlag[i]) flags += "0";
						else flags += "1";
					}
					PlayerPrefs.SetString("OMAKE", flags);
					Debug.Log(PlayerPrefs.GetString("OMAKE"));
					Destroy(col.gameObject);
					audio.PlayOneShot(SE_omake);
					break;
		}
	}

	public virtual void OnTriggerExit(Collider c)
	{
		// Zones change on leaving a sensor, and the side of a fixed boundary picks the new zone,
		// e.g. leaving Maize_In_Out at z = -60 gives zone 1 and at z = -50 gives zone 0.
		if (c.tag == "sensor")
		{
			var sensorName = c.gameObject.name;
			switch(sensorName)
			{
				case "Maize_In_Out":
						if (transform.position.z > -57) Smode = 0;
						else Smode = 1;
						break;
				case "Maize_Sound_In":
						if (transform.position.z > -68) Smode = 1;
						else Smode = 2;
						break;
				case "Water_In_Out":
						if (transform.position.x > -54) Smode = 0;
						else Smode = 3;
						break;
				case "Water_Sound_In":
						if (transform.position.z < 64) Smode = 3;
						else Smode = 4;
						break;
				case "Water_Sound_Out":
						if (transform.position.x > 0.2f) Smode = 0;
						else Smode = 4;
						break;
				case "monster_Dog_human_AddBOX":
						// The dog-human reboots only after the tire was taken, while it is still
						// active and more than 20 units away; destroying the sensor stops it
						// firing again.
						if (tire && dogHumanFlag)
						{
							var distance = Vector3.Distance(transform.position, enemy_dog_human.transform.position);
							if (distance > 20)
							{
								enemy_dog_human.SendMessage("ReBoot");
								Destroy(c.gameObject);
							}
						}
						break;
			}
		}
	}

	/// <summary>
	/// Zones 0, 2 and 4 restart music only when the clip changes; zones 1 and 3 keep the forest
	/// clip and set its volume from position every frame, e.g. zone 1 uses (68 + z) / 11, which is
	/// 1 at z = -57 and 0 at z = -68, and zone 3 uses (64 - z) / 40, which is 1 at z = 24 and 0 at
	/// z = 64.
	/// </summary>
	public virtual void BGM()
	{
		if (Smode == 0)
		{
			if (audio.clip != BGM_forest)
			{
				audio.clip = BGM_forest;
				audio.volume = 1;
				audio.Play();
			}
		}
		else
		{
			if (Smode == 1)
			{
				if (audio.clip != BGM_forest)
				{
					audio.clip = BGM_forest;
					audio.Play();
				}
				volume = (68 + transform.position.z) / 11;
				audio.volume = volume;
			}
			if (Smode == 2 && audio.clip != BGM_cave)
			{
				audio.clip = BGM_cave;
				audio.volume = 0.8f;
				audio.Play();
			}
			if (Smode == 3)
			{
				if (audio.clip != BGM_forest)
				{
					audio.clip = BGM_forest;
					audio.Play();
				}
				volume = (64 - transform.position.z) / 40;
				audio.volume = volume;
			}
			if (Smode == 4 && audio.clip != BGM_waterLand)
			{
				audio.clip = BGM_waterLand;
				audio.volume = 1;
				audio.Play();
			}
		}
	}

	/// <summary>
	/// Both plug doors share one clip, and other door names play nothing.
	/// </summary>
	public virtual void DoorCheck(string nam)
	{
		switch(nam)
		{
			case "door_oil":
					SE("SE_door1");
					break;
			case "door_plugA":
					SE("SE_door_plug1");
					break;
			case "door_plugB":
					SE("SE_door_plug1");
					break;
		}
	}

	public virtual void OnGUI()
	{
		if (mode == 1)
		{
			// Item slots follow the order tire, gasoline, oil, plug, each using a quarter of
			// itemsTex, and a missing item gets checkTex drawn over its slot.
			bool[] owned = new []{tire, gasoline, oil, plug};
			float[] offsets = new float[]{0, 0.25f, 0.5f, 0.75f};
			for (int i = 0; i < 4; i++)
			{
				if (owned[i]) GUI.DrawTextureWithTexCoords(new Rect(10 + i * SH * 0.2f, SH * 1.8f, SH * 0.2f, SH * 0.2f), itemsTex, new Rect(offsets[i], 0, 0.25f, 1));
				if (!owned[i])
				{
					GUI.DrawTextureWithTexCoords(new Rect(10 + i * SH * 0.2f, SH * 1.8f, SH * 0.2f, SH * 0.2f), itemsTex, new Rect(offsets[i], 0, 0.25f, 1));
					GUI.DrawTexture(new Rect(10 + i * SH * 0.2f, SH * 1.8f, SH * 0.2f, SH * 0.2f), checkTex);
				}
			}
		}
		// The power icon shows one quarter of batteryTex for each band: below 40, 40 to 79, and 80
		// or more; each spare battery adds a 32-pixel icon to the right.
		if (power < 40)
		{
			GUI.DrawTextureWithTexCoords(new Rect(5, 5, 40, 40), batteryTex, new Rect(0, 0.5f, 0.5f, 0.5f));
		}
		if (power >= 40 && power < 80)
		{
			GUI.DrawTextureWithTexCoords(new Rect(5, 5, 40, 40), batteryTex, new Rect(0.5f, 0.5f, 0.5f, 0.5f));
		}
		if (power >= 80)
		{
			GUI.DrawTextureWithTexCoords(new Rect(5, 5, 40, 40), batteryTex, new Rect(0, 0, 0.5f, 0.5f));
		}
		if (battery != 0)
		{
			for (int i = 0; i < battery; i++)
			{
				GUI.DrawTextureWithTexCoords(new Rect(60 + i * 32, 8, 32, 32), batteryTex, new Rect(0.5f, 0, 0.5f, 0.5f));
			}
		}
		if (b_time != 0)
		{
			if (!oil) GUI.Label(new Rect(5, 50, 300, 16), "・オイルが不足している -Oil is insufficient", moji);
			else GUI.Label(new Rect(5, 50, 300, 16), "・オイル充填完了！ -Oil is OK!", moji);
			if (!gasoline) GUI.Label(new Rect(5, 70, 300, 16), "・ガソリンも無い... -gasoline is empty...:(", moji);
			else GUI.Label(new Rect(5, 70, 300, 16), "・レギュラー満タン、入りました！ -gasoline is full!", moji);
			if (!plug) GUI.Label(new Rect(5, 90, 300, 16), "・スパークプラグがイカレてる！ -spark plug is broken...", moji);
			else GUI.Label(new Rect(5, 90, 300, 16), "・取換え完了！ -Replaced it!", moji);
			if (!tire) GUI.Label(new Rect(5, 110, 300, 16), "・タイヤがパンクしている！！ -Tire is punctured!!taiyaha  ", moji);
			else GUI.Label(new Rect(5, 110, 300, 16), "・訳の分からないタイヤと交換した -I have replaced the tire.", moji);
			// With all four parts and the exit open, mode 3 starts the bike hand-off and zeroing
			// b_time closes the list; without the exit, the shared style is enlarged for the
			// warning and set back to 16 for the other labels.
			if (oil && gasoline && plug && tire)
			{
				if (!exit)
				{
					moji.fontSize = 32;
					GUI.Label(new Rect(200, 380, 400, 40), "まだ脱出ルートを確保していない！", moji);
					GUI.Label(new Rect(200, 420, 400, 40), "You don't still open a fence door!", moji);
					moji.fontSize = 16;
				}
				else
				{
					mode = 3;
					b_time = 0;
					time = 0;
				}
			}
		}
		if (mode == 4)
		{
			// A square of side SH * 2 - timer, with its top at timer * 0.6 and centred on x = SW,
			// grows as Update lowers timer.
			GUI.DrawTexture(new Rect(SW - (SH * 2 - timer) / 2, timer * 0.6f, SH * 2 - timer, SH * 2 - timer), faceTex);
		}
	}

	/// <summary>
	/// The bike checklist needs this flag before it starts mode 3.
	/// </summary>
	public virtual void OpenExit()
	{
		exit = true;
	}

	/// <summary>
	/// Clears the active flag of the enemy that reports its name; enemy_man sends "man" and
	/// enemy_oni sends "oni" when they expire.
	/// </summary>
	public virtual void CheckEnemyFlag(string nam)
	{
		switch(nam)
		{
			case "oni":
					oniFlag = false;
					break;
			case "face":
					faceFlag = false;
					break;
			case "tonnel":
					tonnelFlag = false;
					break;
			case "man":
					manFlag = false;
					break;
			case "dogHuman":
					dogHumanFlag = false;
					break;
		}
	}
}
