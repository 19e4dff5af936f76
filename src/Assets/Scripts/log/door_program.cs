/*
 * Swings an object's yaw 4 degrees per frame between close_rot and open_rot. On starts an opening
 * swing with a sound; at open_rot it holds until the player is over 1.8 units away horizontally,
 * then plays the close sound, swings back and clears flag so Update idles. With ones set, flag
 * clears after opening and the door stays open.
 */
using UnityEngine;

public class door_program : MonoBehaviour {
	public bool open;
	public bool move;
	public float open_rot;
	public float close_rot;

	public GameObject player;

	public bool flag;
	public bool ones;

	public AudioClip SE_open;
	public AudioClip SE_close;
	// Use this for initialization
	void Start () {
		open = false;
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(flag==true){
			if(open==true){
				if(move==true){
					// Steps down when the raw euler y is at or above the target, up otherwise.
					if(transform.eulerAngles.y >= open_rot){
						//減算
						float y = transform.eulerAngles.y - 4;
						Vector3 rot = transform.eulerAngles;
						rot.y = y;
						transform.eulerAngles = rot;
					}else{
						//加算
						float y = transform.eulerAngles.y + 4;
						Vector3 rot = transform.eulerAngles;
						rot.y = y;
						transform.eulerAngles = rot;
					}
					// Stops once within 1 degree of or past the target, then snaps: with closed 0
					// and open 90, the steps go 88 then 92, where DeltaAngle gives -2 and the door
					// snaps to 90.
					if(Mathf.DeltaAngle(transform.eulerAngles.y, open_rot) * Mathf.Sign(open_rot - close_rot) <= 1.0f){
						move = false;
						open = false;
						float y = open_rot;
						Vector3 rot = transform.eulerAngles;
						rot.y = y;
						transform.eulerAngles = rot;
						if(ones==true)flag = false;
					}
				}
			}else{
				if(GetDist() <= 1.8f){

				}else{
					if(move==false){
					audio.PlayOneShot(SE_close);
						move = true;
					}
				}
				
				if(move==true){
					if(transform.eulerAngles.y >= close_rot){
						//減算
						float y = transform.eulerAngles.y - 4;
						Vector3 rot = transform.eulerAngles;
						rot.y = y;
						transform.eulerAngles = rot;
					}else{
						//加算
						float y = transform.eulerAngles.y + 4;
						Vector3 rot = transform.eulerAngles;
						rot.y = y;
						transform.eulerAngles = rot;
					}
					// Same rule toward close_rot: from 2 a step lands on 358, DeltaAngle(0, 358)
					// is -2, and the door snaps to 0.
					if(Mathf.DeltaAngle(close_rot, transform.eulerAngles.y) * Mathf.Sign(open_rot - close_rot) <= 1.0f){
						move = false;
						float y = close_rot;
						Vector3 rot = transform.eulerAngles;
						rot.y = y;
						transform.eulerAngles = rot;

						
						flag = false;
					}
				}
			}

		}
	}
	public void On(){
		open = true;
		move = true;
		flag = true;
		
		audio.PlayOneShot(SE_open);
	}
	public float GetDist(){
		float dist = 0.0f;
		dist = Mathf.Sqrt((transform.position.x-player.transform.position.x)*(transform.position.x-player.transform.position.x)+(transform.position.z-player.transform.position.z)*(transform.position.z-player.transform.position.z));
		
		return dist;
	}

}
