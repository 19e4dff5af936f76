/*
 * Handles a door trigger's Open: a program door sends "On" to b and may open the exit and remove
 * itself, while any other plays b's animation, reports b's name to the player, optionally wakes
 * the enemy, and destroys this object.
 */
using UnityEngine;

public class door : MonoBehaviour {

	public GameObject b;
	public GameObject Player;
	public GameObject enemy;//150313 追記
	public bool flag;		//150313 追記
	public bool program;	//150319 追記　回転する用
	public bool openExit;	//150320 追記　出口開けるフラグ
	public bool prog_destroy;	//150320 追記　壊されたとき用
	void Start () {
		Player = GameObject.FindGameObjectWithTag("Player");
		}
	
	public void Open(){

	if(program==true)
	{
		b.SendMessage("On");
		if(prog_destroy==true){
			if(openExit==true)
				Player.SendMessage("OpenExit");
			Destroy(gameObject);
		}

		
	}else{
		
		
		b.gameObject.animation.Play ();
		Player.gameObject.SendMessage("DoorCheck",b.name);
		if(flag==true)enemy.SendMessage("On",true);//150313 enemy追記
		Destroy(gameObject);
		}
	}
}
