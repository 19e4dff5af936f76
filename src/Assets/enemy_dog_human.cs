/*
 * Chases the player after On sets flag: mode 0 waits 1.5 seconds, then modes 1 and 2 move the body
 * through its CharacterController. When CheckRayHit finds the line to the player open, Look turns
 * toward the player. Otherwise mode 1 steers around walls with Move_AI, and after 26 accumulated
 * seconds out of sight it switches to mode 2, a spin with speed 0. Update caches the player and
 * enemy X/Z in px, py, mx, my before those calls use them, and nothing runs while
 * playerControl.pause is set.
 */
using UnityEngine;
[System.Serializable]
public class enemy_dog_human : MonoBehaviour
{
	public bool flag = false;
	public bool find = false;
	public GameObject target;
	public float speed;
	public int cnt = 0;
	public float Rot = 2.8f;
	public float Rot2;
	public int mode = 0;
	private float rot;
	private Vector3 moveDirection = Vector3.zero;
	private float rad;
	private float lx;
	private float px;
	private float py;
	private float mx;
	private float my;
	public AudioClip voice;
	public AudioClip SE_run;
	public AudioClip SE_find;
	public float timer = 0;
	public float RMtimer = 0;
	public float rand;
	
	public virtual void Start ()
	{
		target = GameObject.FindGameObjectWithTag ("Player");
		// voice becomes the default clip that On plays; mode 0 later swaps in the looping run
		// sound.
		gameObject.audio.clip = voice;
	}

// Update is called once per frame
	public virtual void Update ()
	{
		if (!playerControl.pause && flag) {
			if (mode == 0) {
				timer += Time.deltaTime;
				if (timer >= 1.5f) {
					// Resetting timer here makes the 300-second limit below count from the start
					// of the dash.
					timer = 0;
					mode = 1;
					animation.wrapMode = WrapMode.Loop;
					animation.Play ("dash");
					audio.clip = SE_run;
					audio.loop = true;
					audio.Play ();
				}
			}
			if (mode == 1 || mode == 2) {
				px = target.transform.position.x;
				py = target.transform.position.z;
				mx = transform.position.x;
				my = transform.position.z;
				timer += Time.deltaTime;
				if (timer >= 300) {
					target.SendMessage ("CheckEnemyFlag", "dogHuman");
					Destroy (gameObject);
				}
				var c = (CharacterController)GetComponent (typeof(CharacterController));
				if (c.isGrounded) {
					moveDirection = transform.TransformDirection (new Vector3 (rot, 0, 1));
					moveDirection *= speed;
				}
				// Horizontal velocity is only recomputed while grounded; in the air the old
				// velocity is kept and gravity keeps accumulating at 8 units per second squared.
				moveDirection.y -= 8 * Time.deltaTime;
				if (!CheckRayHit ()) {
					Look ();
					cnt = 0;
					if (!find) {
						audio.PlayOneShot (SE_find);
						find = true;
					}
				} else {
					RMtimer += Time.deltaTime;
					if (mode == 1) {
						Move_AI ();
						if (RMtimer >= 26f) {
							rand = Random.Range (1.8f, 3.4f);
							animation.Play ("rotation");
							RMtimer = 0;
							speed = 0;
							mode = 2;
						}
					}
					if (mode == 2) {
						transform.Rotate (0, Rot, 0);
						// With the increment above, RMtimer grows twice per frame here, so for
						// rand = 2.4 the spin ends after about 1.2 seconds unless the player comes
						// into view first.
						RMtimer += Time.deltaTime;
						if (!CheckRayHit ()) {
							mode = 1;
							animation.Play ("dash");
							speed = 3.7f;
							RMtimer = 0;
						}
						if (RMtimer >= rand) {
							mode = 1;
							animation.Play ("dash");
							speed = 3.7f;
							RMtimer = 0;
						}
					}
					if (find) {
						find = false;
					}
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
			flag = true;					
			gameObject.audio.Play ();
			gameObject.animation.Play ();
			gameObject.transform.position = new Vector3 (12.6f, -12.3f, -42.9f);
		}
	}

	public virtual void ReBoot ()
	{
		transform.position = new Vector3 (40.8f, 2, -20.4f);
		transform.eulerAngles = new Vector3 (0, 90, 0);
		gameObject.animation.Play ("dash");
		timer = 0;
	}
	
	public virtual void Look ()
	{
		// Yaw is mapped to -180..180 and then to radians; lx becomes the player's offset along
		// this object's right axis, so a player 2 units to the right turns it 2.8 degrees this
		// frame.
		rad = transform.eulerAngles.y;
		if (rad > 180) {
			rad -= 360;
		}
		rad = (rad / 180) * 3.1415925f;				
		lx = (px - mx) * Mathf.Cos (-rad) + (py - my) * Mathf.Sin (-rad);
		transform.Rotate (0, lx * 1.4f, 0);
	}
	
	public virtual void Move_AI ()
	{
		Ray ray = new Ray (transform.position, transform.forward);
		Ray rayl = new Ray (transform.position, -transform.right + transform.forward * 0.6f);
		Ray rayr = new Ray (transform.position, transform.right + transform.forward * 0.6f);
		RaycastHit hit = new RaycastHit ();
		bool hitFront;
		bool hitLeft;
		bool hitRight;
		if (Physics.Raycast (ray, out hit, 1.44f, 1)) {
			hitFront = true;
		} else {
			hitFront = false;
		}
		if (Physics.Raycast (rayl, out hit, 1.6f, 1)) {
			hitLeft = true;
		} else {
			hitLeft = false;
		}
		if (Physics.Raycast (rayr, out hit, 1.6f, 1)) {
			hitRight = true;
		} else {
			hitRight = false;
		}
		Debug.DrawRay (transform.position, transform.forward * 1.44f);
		Debug.DrawRay (transform.position, (-transform.right + transform.forward * 0.6f) * 1.6f);
		Debug.DrawRay (transform.position, (transform.right + transform.forward * 0.6f) * 1.6f);		
		if (hitFront) {
			if (hitLeft && !hitRight) {
				Rot2 = 2.8f;
				transform.Rotate (0, Rot2, 0);
			}
		}
		if (hitFront) {
			if (hitRight && !hitLeft) {
				Rot2 = -2.8f;
				transform.Rotate (0, Rot2, 0);
			}
		}
		// Both sides or neither blocked: turn by Rot and count; after 26 such frames Rot's sign
		// flips so the enemy stops circling one way.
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
		// With the front clear the last avoidance turn fades out: 2.8 becomes 2.24, 1.79 and so on
		// until it drops under 0.01 and is zeroed.
		if (!hitFront) {
			if (Rot2 > -0.01f && Rot2 < 0.01f) {
				Rot2 = 0;
			} else {
				Rot2 *= 0.8f;
			}
			transform.Rotate (0, Rot2, 0);
		}		
		if (cnt >= 26) {
			Rot *= -1;
			cnt = 0;
		}
	}
	
	public virtual bool CheckRayHit ()
	{
		Ray ray = new Ray (transform.position, target.transform.position - transform.position);
		float dist = Mathf.Sqrt ((px - mx) * (px - mx) + (py - my) * (py - my));
		// Horizontal distance within 1.37 together with a height difference under 0.8 counts as
		// contact and loads the GameOver scene.
		if (dist <= 1.37f) {
			if (Mathf.Sqrt ((target.transform.position.y - transform.position.y) * (target.transform.position.y - transform.position.y)) < 0.8f) {
				Application.LoadLevel ("GameOver");
			}
		}
		RaycastHit hit = new RaycastHit ();
		bool blocked;
		if (!Physics.Raycast (ray, out hit, dist)) return false;
		// gap is how far short of the player the hit lies horizontally: player 5 away and hit at
		// 4.6 gives 0.4, treated as open; hit at 3 gives 2, blocked.
		float gap = dist - Mathf.Sqrt ((mx - hit.point.x) * (mx - hit.point.x) + (my - hit.point.z) * (my - hit.point.z));
		if (gap >= 0.6f) {
			blocked = true;
		} else {
			blocked = false;
		}
		return blocked;
	}
}
