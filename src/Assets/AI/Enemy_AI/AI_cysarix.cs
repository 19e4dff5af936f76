/*
 * Drives an enemy that idles for ten seconds, then jumps to whichever of four preset points lies
 * farthest from the player and starts chasing. During the chase, while the game isn't paused,
 * Update stores the player's and its own x/z in px, py, mx and my each frame. Look, CheckPos,
 * CheckRayHit, DistInPlayer and SetPos read those fields, so they see the positions from the
 * latest Update. Within 30 units the enemy steers with Look or, once stuck, wanders with
 * RandomMove; farther away it uses Look.
 */
using UnityEngine;

public class AI_cysarix : MonoBehaviour {

public float		T;
public bool			flag;
public GameObject	player;
public float		speed;	//前後の移動量をspeedで設定
public float		x_speed;	//左右の移動量をspeedで設定
public float		rot_speed;
public float		gravity;
/// <summary>
/// Rebuilt only on grounded frames; between them it keeps its x/z and gathers gravity in y.
/// </summary>
private Vector3		moveDirection = Vector3.zero;

public float
	px,		py,
	mx,		my,
	lx;

public float rad;				// プレイヤーの方向
public bool rndmFlag	= false;//ランダムフラグ
public bool left		= false;//ランダムで左に向くかフラグ
public Vector3[] RPOS;	//ランダム座標
public float timer_chkPos;		//座標チェック時間
public Vector3 old_pos;			//前回の座標更新
public float timer_rndm;		//間違った方向に進む方法
public float rndm_time = 1;			//ランダム移動の交差間隔

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		old_pos = transform.position;

		RPOS = new Vector3[4];
		RPOS[0] = new Vector3(  6.9f,  2.8f, -13.7f);
		RPOS[1] = new Vector3(  2.8f,  3.5f,  42.0f);
		RPOS[2] = new Vector3(-44.8f,  1.7f,  44.8f);
		RPOS[3] = new Vector3(-17.6f, 13.3f,   9.0f);
	}
	void Update () {

// 150313 ON-LINE START
		if(flag==false)
		{
			timer_rndm += Time.deltaTime;
			
			if(timer_rndm >= 10)
			{
				// CloseDis ends as the largest distance, since the loop keeps any value above the
				// current one, starting from 0.
				float CloseDis = 0;
				for(int i=0;i<RPOS.Length;i++)
				{
					if(Vector3.Distance(RPOS[i],player.transform.position) <= CloseDis)
						{ /*無視*/ }
					else
						CloseDis = Vector3.Distance(RPOS[i],player.transform.position);
				}
				// Teleports to the first point at that maximum distance; flag then stays true, so
				// this start-up step runs once.
				for(int i=0;i<RPOS.Length;i++)
				{
					if(Vector3.Distance(RPOS[i],player.transform.position) == CloseDis)
					{
						transform.position = RPOS[i];
						flag = true;
						break;
					}
				}
			}
		}
// 150313 ON-LINE END

	else{
		if (playerControl.pause==false) {
		//150313 1行追加
		
		// 現在座標格納
		px = player.transform.position.x;
		py = player.transform.position.z;
		mx = transform.position.x;
		my = transform.position.z;

		CharacterController controller;

		controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (controller.isGrounded)
		{
			// The vector is scaled by speed a second time: with speed 2 and x_speed 0.6 the move
			// is (1.2, 0, 4) per second in local axes.
			moveDirection = new Vector3(x_speed, 0, speed);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
		}


// 座標更新タイマー
		TimerPos();

// ダイナマイト範囲内チェック
		if(DistInPlayer()==true){
// 座標チェック
				 CheckPos();
					
				if(rndmFlag==false)Look();
				if(rndmFlag==true)RandomMove();

			}else{
					
					Look();
			}

		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);

		// Random.Range with ints excludes the upper bound, so the respawn index is 0 to 3.
		if(	transform.position.y < -24 ) {
				transform.position = RPOS[Random.Range(0, RPOS.Length)];
					}//if
		}
	}//if
}//update

// 敵の方向計算関数
public void Look()
{
	rad = transform.eulerAngles.y;
	if(rad > 180) rad -= 360;
	rad = rad / 180 * 3.1415925f;

	// lx is the player's offset along the enemy's local right axis, so the turn grows with how far
	// to the side the player is: facing yaw 0 with the player 5 units right and 10 ahead, lx is 5
	// and the enemy turns 4 degrees this frame.
	lx = (px - mx) * Mathf.Cos(-rad) + (py - my) * Mathf.Sin(-rad);
	transform.Rotate(0, lx * 0.8f, 0);
}


public void TimerPos(){
		// T only grows in CheckPos while the enemy is stuck; reaching 5 teleports it to a random
		// preset point and restarts the count.
		if(T >= 5){
				transform.position = RPOS[Random.Range(0, RPOS.Length)];
				T = 0;
		}
}

public void CheckPos(){
	timer_chkPos += Time.deltaTime;
	if(timer_chkPos >= 0.2){

		float d = Mathf.Sqrt( (old_pos.x - mx) * (old_pos.x - mx) + (old_pos.z - my) * (old_pos.z - my) );
				timer_chkPos = 0;
		Debug.Log(d);
		Debug.DrawLine(old_pos,new Vector3(old_pos.x,old_pos.y+1,old_pos.z));

		// With no wall found between enemy and player, wandering stops and the sideways drift and
		// swap interval reset.
		if(!CheckRayHit()){

			//ランダムフラグ
			rndmFlag = false;
			
			timer_rndm = 0;
			rndm_time = 2;

			x_speed = 0;
		}

		// Under 0.4 units of horizontal travel in 0.2 seconds counts as stuck; old_pos is then
		// kept, so later checks still measure from the last spot where it moved.
		if(d < 0.4){
			rndmFlag = true;
				T += Time.deltaTime;
		}else{
			old_pos = transform.position;
						}
	}
}


/// <summary>
/// A known name moves the enemy to a fixed spot only when the player is over 30 units away; other
/// names do nothing.
/// </summary>
public void SetPos(string name){
	// ダイナマイト範囲内チェック
// ダイナマイト範囲内チェック
		float d = Mathf.Sqrt( (px-mx) * (px-mx) + (py-my) * (py-my) );
		if(d > 30)
		{
			switch(name){
			case "gasoline":
				transform.position = new Vector3(13.86f, 4f, 48.16f);
				break;
			case "oil":
				transform.position = new Vector3(6.82f, 1.99f, -41.84f);
				break;
			case "plug":
				transform.position = new Vector3(8.2f, 11.75f, -36.48f);
				break;
			}
		}
}//function

public void RandomMove()
{

// ランダム交差時間更新 
	timer_rndm += Time.deltaTime;
	// Each swap lengthens the next wait by 2 seconds: after a reset to 2 the side flips after 2,
	// then 4, then 6 seconds.
	if(timer_rndm >= rndm_time){
				rndm_time += 2;
			timer_rndm = 0;
		if(left==true)left = false;
		else left = true;
		}

// rayHit

	Ray 		ray = new Ray( transform.position, transform.forward );
	RaycastHit	hit;

	if( Physics.Raycast( ray, out hit, 2 ) ) {
		if(left==true)transform.Rotate(0, 0.8f, 0);
		else transform.Rotate(0, -0.8f, 0);

				}
			if(left==true)x_speed = -0.6f;
			else x_speed = 0.6f;

}

public bool CheckRayHit(){
	
Ray ray = new Ray(transform.position, player.transform.position - transform.position);

	//敵とプレイヤー距離
	float dist = Mathf.Sqrt( (px-mx) * (px-mx) + (py-my) * (py-my) );
	
// Within 1.08 units horizontally and 0.79 vertically the player is caught: the GameOver scene
// loads and false is returned.
if(dist <= 1.08f){
	float heightGap = Mathf.Sqrt((player.transform.position.y - transform.position.y) * (player.transform.position.y - transform.position.y));
	if(heightGap<0.79f){
		Application.LoadLevel("GameOver");
		return false;
	}

}

RaycastHit hit = new RaycastHit();
bool result;

if(!Physics.Raycast(ray, out hit, dist)) return false;

// Rayが壁に当たった時の長さ
float gap = dist - Mathf.Sqrt( (mx - hit.point.x) * (mx - hit.point.x) + (my - hit.point.z) * (my - hit.point.z) );
// 壁の手前にいるならtrue
if(gap >= 1) result = true;
else result = false;

// True only when the hit lies at least 1 horizontal unit short of the player: at dist 10, a hit
// 8.5 units away gives gap 1.5.
return result;
}

public bool DistInPlayer(){
bool result;

// ダイナマイト範囲内チェック
		float d = Mathf.Sqrt( (px-mx) * (px-mx) + (py-my) * (py-my) );
		// Beyond 30 units the wander state is cleared too, so wandering starts fresh when the
		// player comes back in range.
		if(d > 30)
		{
rndmFlag = false;
rndm_time = 2;
	result = false;
		}else result = true;

return result;
}


}
