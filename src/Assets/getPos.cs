/*
 * Plays the ending: the object travels through 14 position and rotation keyframes in mode 0,
 * stopping at six of them to show one cast line in mode 100, then scrolls eleven staff lines up
 * the screen in mode 1 and loads the title scene. Num is the keyframe index in mode 0 and is
 * reused as the scroll's pixel offset in mode 1. Once Num exceeds 3 a skip image appears and the G
 * key returns to the title.
 */
using System;
using UnityEngine;
[System.Serializable]
public class getPos : MonoBehaviour
{
	public int SH;
	public int SW;
	public GUIStyle moji;
	public float Num = 0;
	/// <summary>
	/// Starts at -1 so the first pause shows castList[0].
	/// </summary>
	public int CastNum = -1;
	public float Mtimer = 0f;
	public float timer;
	public int mode = 0;
	/// <summary>
	/// Seconds each cast pause lasts; the code never assigns it.
	/// </summary>
	public float pauseTime;
	public bool skip = false;
	public Vector3[] posList;
	public Quaternion[] rotList;
	public float[] timeList;
	public string[] castList;
	public string[] telopList;
	public Texture skipTex;
	
	public virtual void Start ()
	{
		posList = new Vector3[13 + 1];
		rotList = new Quaternion[13 + 1];
		timeList = new float[13 + 1];
		castList = new string[5 + 1];
		telopList = new string[10 + 1];
		SH = Screen.height;
		SW = Screen.width;
		// Font scales with screen width: on a 1280-wide screen it is 32 px here, 160 for the first
		// cast line and 40 from the third keyframe on.
		moji.fontSize = SW / 40;
		moji.normal.textColor = Color.red;
		posList[0] = new Vector3 (-2.4f, -5.4f, 0.6f);
		posList[1] = new Vector3 (-2.7f, -1.5f, 1.1f);
		posList[2] = new Vector3 (4.8f, -5.7f, -0.1f);
		posList[3] = new Vector3 (4.8f, 0.2f, 0.3f);
		posList[4] = new Vector3 (11.1f, 0.2f, -3.1f);
		posList[5] = new Vector3 (12.1f, 0.3f, -9.8f);
		posList[6] = new Vector3 (15.7f, 0.3f, -8f);
		posList[7] = new Vector3 (18.7f, -3.1f, -11.1f);
		posList[8] = new Vector3 (22.8f, -3.1f, -14f);
		posList[9] = new Vector3 (27.3f, 0.2f, -20.3f);
		posList[10] = new Vector3 (19.5f, -0.1f, -19.9f);
		posList[11] = new Vector3 (19.5f, -0.1f, -19.9f);
		posList[12] = new Vector3 (19.52f, 0f, -19.89f);
		posList[13] = new Vector3 (21.1f, 0f, -20f);
		rotList[0] = new Quaternion (0f, -0.3f, 0f, 0.9f);
		rotList[1] = new Quaternion (0f, -0.3f, 0f, 0.9f);
		rotList[2] = new Quaternion (0f, 0.1f, 0f, 1f);
		rotList[3] = new Quaternion (0.1f, 0.1f, 0f, 1f);
		rotList[4] = new Quaternion (0.1f, 0.1f, 0f, 1f);
		rotList[5] = new Quaternion (0f, 0.2f, 0f, 1f);
		rotList[6] = new Quaternion (-0.1f, 0.2f, 0f, 1f);
		rotList[7] = new Quaternion (-0.1f, 0.5f, -0.1f, 0.8f);
		rotList[8] = new Quaternion (0.1f, 0f, 0.1f, 1f);
		rotList[9] = new Quaternion (-0.2f, 0.6f, -0.1f, 0.8f);
		rotList[10] = new Quaternion (0f, 0.6f, 0f, 0.8f);
		rotList[11] = new Quaternion (0f, 1f, 0f, 0f);
		rotList[12] = new Quaternion (-0.7f, 0.7f, 0f, 0f);
		rotList[13] = new Quaternion (-0.7f, 0.7f, 0f, 0f);
		timeList[0] = 2f;
		timeList[1] = 3f;
		timeList[2] = 3f;
		timeList[3] = 2f;
		timeList[4] = 2f;
		timeList[5] = 2f;
		timeList[6] = 2f;
		timeList[7] = 3f;
		timeList[8] = 2f;
		timeList[9] = 3f;
		timeList[10] = 1f;
		timeList[11] = 0.8f;
		timeList[12] = 2f;
		timeList[13] = 2f;
		castList[0] = "CAST";
		castList[1] = "Stalker : 山田太郎";
		castList[2] = "Stranger : 中村翔";
		castList[3] = "Yoshida : 田中美咲";
		castList[4] = "UMA : 未知の生命体";
		castList[5] = "Cysarix : 小林和子";
		telopList[0] = "Planning : Renvavo";
		telopList[1] = "Graphic : Renvavo";
		telopList[2] = "3DCG modeling : Renvavo";
		telopList[3] = "3DCG design : Renvavo";
		telopList[4] = "sound : Renvavo";
		telopList[5] = "cysarix BGM : MusMus http://musmus.man.jp/";
		telopList[6] = "endroll BGM : from http://dova-s.jp/";
		telopList[7] = "programming : Renvavo";
		telopList[8] = "Other work : Unity";
		telopList[9] = "Thank you for playing!!";
		telopList[10] = "copylight(c)2014 Renvavo inc. All RightsReserved.";
		gameObject.transform.position = posList[0];
	}
	
	public virtual void Update ()
	{
		if (mode == 0) {	
			timer += Time.deltaTime;
			// The first keyframe only waits 2 seconds in place before the path starts.
			if (Num == 0 && timer >= timeList[0]) {
				Num += 1;
				timer = 0;
				moji.fontSize = SW / 8;
			}
			if (Num > 0) {
				if (timer >= timeList[(int)Num]) {
					Num += 1;
					timer = 0;
					// Each keyframe snaps to the stored end of the segment just finished,
					// discarding drift from the per-frame steps.
					transform.position = posList[(int)Num - 1];
					transform.rotation = rotList[(int)Num - 1];
					if (Num == 3) {
						moji.fontSize = SW / 32;
					}
					// Pauses fall after keyframes 2, 4, 6, 8, 10 and 13, six in all, matching
					// castList's six entries; timer stays at 0 during a pause because the mode 0
					// block doesn't run.
					if (Num == 2) {
						mode = 100;
						transform.position = posList[(int)Num - 1];
						transform.rotation = rotList[(int)Num - 1];						
						if (CastNum < 5) {
							CastNum ++;
						}
						return;
					}
					if (Num == 4) {
						mode = 100;
						transform.position = posList[(int)Num - 1];
						transform.rotation = rotList[(int)Num - 1];
						if (CastNum < 5) {
							CastNum ++;
						}
						return;
					}
					if (Num == 6) {
						mode = 100;
						transform.position = posList[(int)Num - 1];
						transform.rotation = rotList[(int)Num - 1];						
						if (CastNum < 5) {
							CastNum ++;
						}
						return;
					}
					if (Num == 8) {
						mode = 100;
						transform.position = posList[(int)Num - 1];
						transform.rotation = rotList[(int)Num - 1];						
						if (CastNum < 5) {
							CastNum ++;
						}
						return;
					}
					if (Num == 10) {
						mode = 100;
						transform.position = posList[(int)Num - 1];
						transform.rotation = rotList[(int)Num - 1];						
						if (CastNum < 5) {
							CastNum ++;
						}						
						return;
					}
					if (Num == 13) {
						mode = 100;
						transform.position = posList[(int)Num - 1];
						transform.rotation = rotList[(int)Num - 1];						
						if (CastNum < 5) {
							CastNum ++;
						}
						return;
					}
					// Returning here keeps the segment code below from reading posList[14], past
					// the end; Num becomes the scroll start at the screen bottom.
					if (Num == 14) {
						mode = 1;
						Num = SH;
						CastNum = 0;
						timer = 0;
						return;
					}

				}
				SetPositionSlerp (posList[(int)Num], timeList[(int)Num]);
				SetRotationSlerp (rotList[(int)Num], timeList[(int)Num]);
			}

		}	
		if (mode == 1) {
			timer += Time.deltaTime;			
			if (timer < 47f) {
				// SH / 20 is integer division: with SH = 720 the lines rise 36 px per second, 1692
				// px over the 47 seconds.
				Num -= SH / 20 * Time.deltaTime;
			} else {
				if (audio.volume != 0) {
					// Music fades by 0.1 per second for the last 8 seconds before the title loads.
					audio.volume -= 0.1f * Time.deltaTime;
				}
				if (timer >= 55) {
					Application.LoadLevel ("title");
					return;
				}
			}
		}
		if(mode == 100) {
			Mtimer += Time.deltaTime;
			if(Mtimer >= pauseTime) {
				mode = 0;
				Mtimer = 0f;
			}
		}

		// skip func
		if (Num > 3 || skip) {
			// Latching skip keeps the image and the G key active after the scroll drives Num below
			// 3.
			skip = true;
			if (Input.GetKeyDown ("g")) {
				Application.LoadLevel ("title");
			}
		}
	}
	
	public virtual void SetPositionSlerp (Vector3 to, float time)
	{
		// Each axis moves by the full segment difference times deltaTime/time, a linear step; from
		// posList[1] to posList[2] over 3 seconds, x gains 2.5 units per second.
		float x = transform.position.x - (posList[(int)Num - 1].x - to.x) * (Time.deltaTime / time);
		Vector3 p = transform.position;
		p.x = x;
		transform.position = p;
		float y = transform.position.y - (posList[(int)Num - 1].y - to.y) * (Time.deltaTime / time);
		p = transform.position;
		p.y = y;
		transform.position = p;
		float z = transform.position.z - (posList[(int)Num - 1].z - to.z) * (Time.deltaTime / time);
		p = transform.position;
		p.z = z;
		transform.position = p;
	}
	
	public virtual void SetRotationSlerp (Quaternion to, float time)
	{
		// Components are stepped toward the target as plain component-wise linear steps, like
		// position; the next keyframe snap restores the exact stored value.
		float x = transform.rotation.x + (to.x - rotList[(int)Num - 1].x) * (Time.deltaTime / time);
		float y = transform.rotation.y + (to.y - rotList[(int)Num - 1].y) * (Time.deltaTime / time);
		float z = transform.rotation.z + (to.z - rotList[(int)Num - 1].z) * (Time.deltaTime / time);
		float w = transform.rotation.w + (to.w - rotList[(int)Num - 1].w) * (Time.deltaTime / time);
		transform.rotation = new Quaternion (x, y, z, w);
	}
	
	public virtual void OnGUI ()
	{
		if (mode == 100) {
			// Cast line is centred in an 800-pixel box at mid-height.
			GUI.Label (new Rect (SW / 2 - 400, SH / 2, 800, 80), castList[CastNum], moji);
		}
		if(mode == 1) {
			for (int i = 0; i < 11; i++) {
				// Line i sits SW/10 pixels below line i-1, starting at the scroll offset Num.
				GUI.Label (new Rect (SW / 2 - 400, Num + i * (SW / 10), 800, 80), telopList[i], moji);
			}
		}
		if (skip) {
			int width = SW / 4;
			// Skip image fills the bottom-right corner: a quarter of the width wide and an eighth
			// of the width tall.
			int x = SW - width;
			int y = SH - SW / 8;
			int height = SW / 8;
			GUI.DrawTexture (new Rect (x, y, width, height), skipTex);
		}
	}
}
