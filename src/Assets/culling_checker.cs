/*
 * Every 60 frames, activates map when the player is closer than MAX_DIST to where this object
 * stood at Start, and deactivates it otherwise.
 */
using UnityEngine;
[System.Serializable]
public class culling_checker : MonoBehaviour
{
	public GameObject map;
	public GameObject Player;
	public bool flag = false;
	public int cnt = 0;
	public Vector3 pos;
	public float MAX_DIST;
	
	public virtual void Start ()
	{
		Player = GameObject.FindGameObjectWithTag ("Player");
		// Captured once, so later movement of this object is ignored by the distance check.
		pos = transform.position;
	}
	
	public virtual void Update ()
	{
		cnt++;
		if (cnt >= 60) {
			cnt = 0;
			if (GetDist () < MAX_DIST) {
				map.SetActive (true);
			} else {
				map.SetActive (false);
			}
		}
	}
	
	public virtual float GetDist ()
	{
		return Vector3.Distance (pos, Player.transform.position);
	}
}
