/*
 * Once On is called, moves the bike forward at speed each unpaused frame and loads "ending" after
 * ten unpaused seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class bike_run : MonoBehaviour
{
	public bool flag;

	public float speed;

	public float timer;

	public virtual void Update()
	{
		if (!playerControl.pause && flag)
		{
			timer += Time.deltaTime;
			transform.Translate(new Vector3(0, 0, speed) * Time.deltaTime);
			if (timer >= 10)
			{
				Application.LoadLevel("ending");
			}
		}
	}

	public virtual void On()
	{
		flag = true;
		gameObject.audio.Play();
	}
}
