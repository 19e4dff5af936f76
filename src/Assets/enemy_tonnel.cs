/*
 * Chases the player once On teleports it and a 5-second reveal ends. While CheckRayHit reports a
 * clear line, Look turns toward the player; otherwise Move_AI steers around walls and StayCheck
 * detects being stuck, handing control to RandomMove's timed wiggle. RMtimer is shared: StayCheck
 * keeps a Time.time stamp in it and RandomMove counts elapsed seconds in it, each setting it to 0
 * on handover.
 */
using UnityEngine;
[System.Serializable]
public class enemy_tonnel : MonoBehaviour
{
	public bool flag = false;
	public float time = 0;
	public bool t_flag = false;
	public GameObject target;
	public float speed;
	public int cnt = 0;
	public float Rot = 2.3f;
	public float timer;
	public bool RMflag = false;
	private Vector3 moveDirection = Vector3.zero;
	private float RMtimer = 0;
	private float RMtime;
	public int CNT = 46;
	private float rad;
	private float lx;
	private float px;
	private float py;
	private float mx;
	private float my;
	private Vector3 oldPos = Vector3.zero;
	public AudioClip voice;
	public AudioClip SE;
	
	public virtual void Start ()
	{
		target = GameObject.FindGameObjectWithTag ("Player");
		gameObject.audio.clip = voice;				
		audio.loop = true;
		// RMtime, the length of one RandomMove episode, is drawn from 3 to 8.4 seconds; setting
		// CNT here overrides any inspector value.
		RMtime = Random.Range (3f, 8.4f);
		CNT = 46;
	}

// Update is called once per frame
	public virtual void Update ()
	{
		if (!playerControl.pause) {
			if (flag) {
				timer += Time.deltaTime;
			}
			// timer only grows while flag is set, so this limit counts 180 seconds of chasing.
			if (timer >= 180) {
				target.SendMessage ("CheckEnemyFlag", "tonnel");
				Destroy (gameObject);
			}
			if (t_flag) {
				time += Time.deltaTime;
				if (time >= 5) {
					t_flag = false;
					time = 0;
					flag = true;					
					gameObject.audio.Play ();
					animation.wrapMode = WrapMode.Loop;
					animation.Play ("enemy_tonnel_walk");
				}
			}
			if (flag) {
				px = target.transform.position.x;
				py = target.transform.position.z;
				mx = transform.position.x;
				my = transform.position.z;
				var c = (CharacterController)GetComponent (typeof(CharacterController));
				if (c.isGrounded) {
					moveDirection = transform.TransformDirection (0, 0, 1);
					moveDirection *= speed;
				}
				moveDirection.y -= 8 * Time.deltaTime;
				if (!CheckRayHit ()) {
					Look ();
					cnt = 0;
				} else if (!RMflag) {
					Move_AI ();
					StayCheck ();
				} else {
					RandomMove ();
				}

				c.Move (moveDirection * Time.deltaTime);				
			}
		}
	}

	public virtual void On ()
	{
		if (flag) {
			flag = false;
		} else {
			t_flag = true;
			transform.position = new Vector3 (-45.7f, 1.74f, 84.4f);
			oldPos = new Vector3 (-45.7f, 1.74f, 84.4f);
			animation.Play ("enemy_tonnel_find");
			audio.PlayOneShot (SE);
		}
	}
	
	public virtual void Look ()
	{
		rad = transform.eulerAngles.y;
		if (rad > 180) {
			rad -= 360;
		}
		rad = (rad / 180) * 3.1415925f;					
		lx = (px - mx) * Mathf.Cos (-rad) + (py - my) * Mathf.Sin (-rad);
		// lx is the player's offset along this object's right axis, used directly as degrees: a
		// player 3 units to the right turns it 3 degrees this frame.
		transform.Rotate (0, lx, 0);
	}
	
	public virtual void Move_AI ()
	{
		Ray ray = new Ray (transform.position, transform.forward);
		Ray rayl = new Ray (transform.position, -transform.right);
		Ray rayr = new Ray (transform.position, transform.right);
		RaycastHit hit = new RaycastHit ();
		bool hitFront;
		bool hitLeft;
		bool hitRight;
		if (Physics.Raycast (ray, out hit, 1.4f, 1)) {
			hitFront = true;
		} else {
			hitFront = false;
		}
		if (Physics.Raycast (rayl, out hit, 1.2f, 1)) {
			hitLeft = true;
		} else {
			hitLeft = false;
		}
		if (Physics.Raycast (rayr, out hit, 1.2f, 1)) {
			hitRight = true;
		} else {
			hitRight = false;
		}		
		if (hitFront) {
			if (hitLeft && !hitRight) {
				transform.Rotate (0, 2.2f, 0);
			}
		}
		if (hitFront) {
			if (hitRight && !hitLeft) {
				transform.Rotate (0, -2.2f, 0);
			}
		}
		if (hitFront && !hitLeft && !hitRight) {
			transform.Rotate (0, Rot, 0);
			cnt++;
		}
		if (hitFront) {
			if (hitRight) {
				if (hitLeft) {
					transform.Rotate (0, Rot, 0);
					cnt++;
				}
			}
		}
				
		// After CNT counted frames the turn direction flips and the next threshold is drawn from
		// 36 to 79.
		if (cnt >= CNT) {
			Rot *= -1;
			cnt = 0;
			CNT = Random.Range (36, 80);
		}
	}
	
	public virtual void RandomMove ()
	{
		RMtimer += Time.deltaTime;
		if (RMtimer >= RMtime) {
			RMflag = false;
			RMtimer = 0;
			RMtime = Random.Range (3f, 8.4f);
			return;
		} else {
			// Alternates the turn direction over fixed windows (0-1, 1-2.4, 2.4-4, 4-6, 6-7.2
			// seconds, then beyond); forward movement continues, and a frame landing exactly on a
			// boundary doesn't turn.
			if (RMtimer > 0 && RMtimer < 1.0f) {
				transform.Rotate (0, Rot, 0);
			}
			if (RMtimer > 1.0f && RMtimer < 2.4F) {
				transform.Rotate (0, -Rot, 0);
			}
			if (RMtimer > 2.4F && RMtimer < 4.0f) {
				transform.Rotate (0, Rot, 0);
			}
			if (RMtimer > 4.0f && RMtimer < 6.0f) {
				transform.Rotate (0, -Rot, 0);
			}
			if (RMtimer > 6.0f && RMtimer < 7.2f) {
				transform.Rotate (0, Rot, 0);
			}
			if (RMtimer > 7.2f) {
				transform.Rotate (0, -Rot, 0);
			}
		}
	}
	
	public virtual bool CheckRayHit ()
	{
		Ray ray = new Ray (transform.position, target.transform.position - transform.position);
		float dist = Mathf.Sqrt ((px - mx) * (px - mx) + (py - my) * (py - my));
		// Reaching within 0.82 horizontally and under 0.8 vertically loads GameOver and reports
		// the player as not blocked.
		if (dist <= 0.82f) {
			if (Mathf.Sqrt ((target.transform.position.y - transform.position.y) * (target.transform.position.y - transform.position.y)) < 0.8f) {
				Application.LoadLevel ("GameOver");
				return false;
			}
		}
		RaycastHit hit = new RaycastHit ();
		bool blocked;
		if (!Physics.Raycast (ray, out hit, dist)) return false;
		float gap = dist - Mathf.Sqrt ((mx - hit.point.x) * (mx - hit.point.x) + (my - hit.point.z) * (my - hit.point.z));
		// A hit at least 1.0 short of the player counts as blocked; player 6 away with a hit at
		// 5.5 gives a gap of 0.5, still open.
		if (gap >= 1.0f) {
			blocked = true;
		} else {
			blocked = false;
		}
		return blocked;
	}
	
	public virtual void StayCheck ()
	{
		// Runs once per second; oldPos advances only after real movement, so a stuck enemy keeps
		// being compared with the spot where it stalled.
		if (Time.time - RMtimer > 1f) {
			RMtimer = Time.time;
			float movedis = Mathf.Sqrt ((mx - oldPos.x) * (mx - oldPos.x) + (my - oldPos.z) * (my - oldPos.z));
			// Under 0.2 units in a second counts as stuck; RMtimer restarts at 0 so RandomMove can
			// time its episode.
			if (movedis < 0.2f) {
				RMflag = true;
				RMtimer = 0;
			} else {
				oldPos = transform.position;
			}
		}
	}
}
