/*
 * Runs a 5-second cutscene: Open hands the view to the event camera, sets the player's mode to 0
 * and sends On to enemy; Update then restores the player camera and mode 1 and destroys this
 * object.
 */
using System;
using UnityEngine;
[System.Serializable]
public class event_tonnel : MonoBehaviour
{
	public bool flag = false;
	public Camera mainCam;
	public Camera eventCam;
	public GameObject player;
	public GameObject enemy;
	public playerControl other;
	public float time = 0;
	
	public virtual void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		mainCam = (Camera)GameObject.Find ("PlayerCam").GetComponent (typeof(Camera));
		eventCam = (Camera)GameObject.Find ("event_cam_tonnel").GetComponent (typeof(Camera));
		other = (playerControl)player.GetComponent (typeof(playerControl));
	}
	
	public virtual void Open ()
	{
		other.mode = 0;
		flag = true;
		mainCam.enabled = false;
		eventCam.enabled = true;
		enemy.SendMessage ("On");
	}

// Update is called once per frame
	public virtual void Update ()
	{
		if (flag) {
			time += Time.deltaTime;
			if (time >= 5) {
				mainCam.enabled = true;
				eventCam.enabled = false;
				// Destroy is deferred to the end of the frame, so the mode restore below still
				// runs.
				Destroy (gameObject);
				other.mode = 1;
			}
		}
	}
}
