/*
 * Once On(true) sets the flag and play is unpaused, the object turns toward the player for one
 * second, drives forward until six seconds, then reports "man" to the player and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_man : MonoBehaviour
{
	public GameObject player;

	public float time;

	public bool flag;

	public virtual void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		time = 0;
	}

	public virtual void Update()
	{
		if (!playerControl.pause && flag)
		{
			time += Time.deltaTime;
			if (time < 1)
			{
				transform.LookAt(player.transform.position);
			}
			if (time > 1)
			{
				transform.Translate(new Vector3(0, 0, 10) * Time.deltaTime);
			}
			if (time >= 6)
			{
				player.SendMessage("CheckEnemyFlag", "man");
				Destroy(gameObject);
			}
		}
	}

	public virtual void On(bool f)
	{
		flag = f;
	}
}
