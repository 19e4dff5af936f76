/*
 * Drives a chasing enemy on a CharacterController: each unpaused frame while flagged it walks
 * forward at speed, falls at 8 units per second squared, and either steers toward the player when
 * the line to them is clear or follows walls with three short raycasts when it is blocked. Update
 * first caches the player's and its own x and z into px, py, mx and my, which CheckRayHit, Look
 * and Move_AI all read. The chase ends after 240 seconds, or when a close contact loads GameOver.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_oni : MonoBehaviour
{
	public bool flag;

	public GameObject target;

	public float speed;

	public int cnt;

	public float Rot = -2.2f;

	public int CNT;

	private Vector3 moveDirection = Vector3.zero;

	private float rad;

	private float lx;

	private float px;

	private float py;

	private float mx;

	private float my;

	public AudioClip voice;

	public float timer;

	public virtual void Start()
	{
		target = GameObject.FindGameObjectWithTag("Player");
		gameObject.audio.clip = voice;
		CNT = 20;
	}

	public virtual void Update()
	{
		if (!playerControl.pause && flag)
		{
			px = target.transform.position.x;
			py = target.transform.position.z;
			mx = transform.position.x;
			my = transform.position.z;
			timer += Time.deltaTime;
			if (timer >= 240)
			{
				target.SendMessage("CheckEnemyFlag", "oni");
				Destroy(gameObject);
			}
			var controller = GetComponent(typeof(CharacterController)) as CharacterController;
			if (controller.isGrounded)
			{
				moveDirection = transform.TransformDirection(new Vector3(0, 0, 1));
				moveDirection *= speed;
			}
			moveDirection.y -= 8 * Time.deltaTime;
			// A false result means the line to the player is open, or blocked only within the last
			// unit before them, so it turns toward the player and resets the wall-follow counter.
			if (!CheckRayHit())
			{
				Look();
				cnt = 0;
			}
			else
			{
				Move_AI();
			}
			controller.Move(moveDirection * Time.deltaTime);
		}
	}

	public virtual void On()
	{
		// Calling On while active only stops it; each switch-on restarts the sound and animation
		// and teleports it to a fixed spawn point.
		if (flag)
		{
			flag = false;
		}
		else
		{
			flag = true;
			gameObject.audio.Play();
			animation.Play();
			gameObject.transform.position = new Vector3(-59.8f, 8.4f, 66.7f);
		}
	}

	public virtual void Look()
	{
		rad = transform.eulerAngles.y;
		if (rad > 180)
		{
			rad -= 360;
		}
		// The yaw becomes radians in -π..π; the next line projects the offset to the player onto
		// the local right axis, and that sideways distance is used directly as degrees of turn,
		// e.g. a player 3 units to the right turns it 3° this frame.
		rad = rad / 180 * 3.1415925f;
		lx = (px - mx) * Mathf.Cos(-rad) + (py - my) * Mathf.Sin(-rad);
		transform.Rotate(0, lx, 0);
	}

	public virtual void Move_AI()
	{
		var forwardRay = new Ray(transform.position, transform.forward);
		var leftRay = new Ray(transform.position, -transform.right);
		var rightRay = new Ray(transform.position, transform.right);
		var hit = new RaycastHit();
		bool hitFront;
		bool hitLeft;
		bool hitRight;
		// Mask 1 limits these rays to layer 0.
		var layerMask = 1;
		if (Physics.Raycast(forwardRay, out hit, 2, layerMask))
		{
			hitFront = true;
		}
		else
		{
			hitFront = false;
		}
		if (Physics.Raycast(leftRay, out hit, 1.4f, layerMask))
		{
			hitLeft = true;
		}
		else
		{
			hitLeft = false;
		}
		if (Physics.Raycast(rightRay, out hit, 1.4f, layerMask))
		{
			hitRight = true;
		}
		else
		{
			hitRight = false;
		}
		// With the front blocked and only one side blocked, it turns 2.2° away from that side;
		// with the front blocked and both or neither side blocked, it turns by Rot and counts
		// those frames in cnt.
		if (hitFront)
		{
			if (hitLeft && !hitRight)
			{
				transform.Rotate(0, 2.2f, 0);
			}
		}
		if (hitFront)
		{
			if (hitRight && !hitLeft)
			{
				transform.Rotate(0, -2.2f, 0);
			}
		}
		if (hitFront && !hitLeft && !hitRight)
		{
			transform.Rotate(0, Rot, 0);
			cnt++;
		}
		if (hitFront)
		{
			if (hitRight)
			{
				if (hitLeft)
				{
					transform.Rotate(0, Rot, 0);
					cnt++;
				}
			}
		}
		// After CNT such frames the turn direction flips, and a new limit from 20 to 69 is drawn,
		// since Random.Range excludes the upper int bound.
		if (cnt >= CNT)
		{
			Rot *= -1;
			cnt = 0;
			CNT = UnityEngine.Random.Range(20, 70);
		}
	}

	public virtual bool CheckRayHit()
	{
		var ray = new Ray(transform.position, target.transform.position - transform.position);
		var distance = Mathf.Sqrt((px - mx) * (px - mx) + (py - my) * (py - my));
		// Contact is within 1.15 units horizontally and 0.8 vertically.
		if (distance <= 1.15f)
		{
			if (Mathf.Sqrt((target.transform.position.y - transform.position.y) * (target.transform.position.y - transform.position.y)) < 0.8f)
			{
				Application.LoadLevel("GameOver");
				return false;
			}
		}
		var hit = new RaycastHit();
		bool blocked;
		if (!Physics.Raycast(ray, out hit, distance)) return false;
		// gap is how far past the hit point the player still is, e.g. player 10 away and a hit 9.5
		// away give a gap of 0.5, which counts as not blocked.
		var gap = distance - Mathf.Sqrt((mx - hit.point.x) * (mx - hit.point.x) + (my - hit.point.z) * (my - hit.point.z));
		if (gap < 1)
		{
			blocked = false;
		}
		else
		{
			blocked = true;
		}
		return blocked;
	}
}
