/*
 * Runs a title screen as a small state machine held in mode. Update advances the state and reads
 * mouse hover and clicks, and OnGUI draws whatever the current mode shows. Mode 0 slides the menu
 * text in, and mode 1 is the menu itself. Modes 8 and 9 are fade transitions into and out of the
 * extras screen. Mode 3 is the extras entry screen and mode 4 is the picture viewer. The fade
 * field is shared by Update, OnGUI and Fade: it drives both the black overlay and the music
 * volume.
 */
using UnityEngine;

[System.Serializable]
public class title_main : MonoBehaviour {
	public GUIStyle moji2;
	public GUIStyle moji;
	/// <summary>
	/// Shared by the intro slide and all three menu button animations, so it is reset whenever a
	/// step fires.
	/// </summary>
	private float time = 0.0f;						//時間処理

	//タイトル表示など
	private float textPos = 0;						//テキスト座標
	private float texCoordStPos = 0.0f;				//テキストの位置
	private float texCoordEnPos = 0.0f;				//テキストの位置
	private float texCoordOmPos = 0.0f;				//テキストの位置
	public int mposX;								//マウスの位置X
	public int mposY;								//マウスの位置Y

	//シーン
	public int SW, SH;								//画面の全体のサイズ

	//その他
	public float fade = 0;							//フェード
	public float Lfade;								//左ボタン
	public float Rfade;								//右ボタン
	public bool returnKey = false;					//セレクト時の動作
	public bool enterKey = false;					//決定キー

	//モード管理
	private int mode = 0;							//遷移モード管理

	//音楽
	public AudioClip bgm;							//タイトルBGM
	public AudioClip BGM_caffe;						//カフェBGM

	//画像読み込み
	public Texture titleTex;						//タイトル画面
	public Texture faceTex;							//タイトル画面
	public Texture startTex;						//テキスト画面
	public Texture endTex;							//終了テキスト画面
	public Texture omakeTex;						//おまけテキスト画面
	public Texture fadeTex;							//フェード用
	public Texture selectTex;						//セレクト用
	public Texture buttonTex;						//表示関係
	public Texture Pictures;						//おまけ表示
	public AudioClip SE_enter;						//決定キー
	public AudioClip SE_return;						//取り消し及びキャンセルキー
	/// <summary>
	/// Indexed by selectNum, which wraps over 0 to 12, so it needs at least 13 entries.
	/// </summary>
	public bool[] omakeFlag;						//おまけフラグ
	public int selectNum;							//おまけ番号

	void Start () {
		// Each character of the saved string unlocks one picture when it is '1'. An empty string
		// leaves the flags as they were set on the component.
		string flags = PlayerPrefs.GetString("OMAKE");
		for(int i = 0; i < flags.Length; i++) omakeFlag[i] = flags[i] == '1';
	}

	// Update is called once per frame
	public virtual void  Update (){
		if(mode == 0)
		{
			fade = 0;
			time += Time.deltaTime;
			// Moves the text SW/8 in 0.5 s. For example, with SW=800 it moves 200 px per second
			// and stops at 100.
			textPos += (SW/8)*(Time.deltaTime/0.5f);
			if(time >= 0.5f)
			{
				time = 0;
				mode = 1;
				// Snaps the text to the final position so any frame-time overshoot is removed.
				textPos = SW/8;
				gameObject.audio.Play();
			}
		}

		if(mode == 1)
		{mposX = (int)Input.mousePosition.x;
			// Input puts y at the bottom of the screen while GUI puts it at the top, so y is
			// flipped before the hit tests.
			mposY = Screen.height-(int)Input.mousePosition.y;
			if(mposX > SW/8 && mposX <= SW/8 + 200 && mposY > SH*0.7f && mposY < SH*0.7f + 40)
			{
				time += Time.deltaTime;
				// While hovered, the frame offset steps by 0.2 every 0.1 s and wraps back to 0
				// after passing 0.6. Row 0.8 is the idle frame shown when the pointer is away.
				if(texCoordStPos > 0.6f)texCoordStPos = 0;
				if(time >= 0.1f)
				{
					texCoordStPos += 0.20f;
					time = 0;
				}
				if(Input.GetMouseButtonDown(0))
				{
					time = 0;
					Application.LoadLevel("stage");
					return;
				}
			}
			else texCoordStPos = 0.8f;
			if(mposX > SW/8 && mposX <= SW/8 + 200 && mposY > SH*0.8f && mposY < SH*0.8f + 40)
			{
				time += Time.deltaTime;
				if(texCoordEnPos > 0.6f)texCoordEnPos = 0;
				if(time >= 0.1f)
				{
					texCoordEnPos += 0.20f;
					time = 0;
				}
				if(Input.GetMouseButtonDown(0))
				{
					time = 0;
					Application.Quit();
				}
			}
			else texCoordEnPos = 0.8f;
			if(mposX > SW/8 && mposX <= SW/8 + 200 && mposY > SH*0.9f && mposY < SH*0.9f + 40)
			{
				time += Time.deltaTime;
				// This button animates in reverse, stepping down from 0.6 and wrapping when it
				// goes below 0.
				if(texCoordOmPos < 0)texCoordOmPos = 0.6f;
				if(time >= 0.1f)
				{
					texCoordOmPos -= 0.20f;
					time = 0;
				}
				if(Input.GetMouseButtonDown(0))
				{
					time = 0;
					// Mode 8 keeps the title drawn while Fade darkens the screen and then switches
					// to mode 3 with the cafe music.
					mode = 8;
					return;
				}
			}
			else texCoordOmPos = 0.8f;
		}
		if(mode == 3)
		{
			// Because mode already equals 3, this call only fades the overlay back out after the
			// switch.
			Fade (3, null);
			mposX = (int)Input.mousePosition.x;
			mposY = Screen.height-(int)Input.mousePosition.y;
			if(mposX < SW/6 && mposY < SH/20)
			{
				returnKey = true;
				if(Input.GetMouseButtonDown(0))
				{
					mode = 9;
					fade = 0;
					time = 0;
					// Mode 9 fades back to mode 0, and textPos is cleared so the menu slides in
					// again.
					textPos = 0;
					audio.PlayOneShot(SE_return);
				}
				
			}
			else returnKey = false;
			if(mposX > SW/8 && mposX <= SW/8 + SW/6 && mposY > SH*0.8f && mposY < SH*0.8f + SH/20)
			{
				enterKey = true;
				if(Input.GetMouseButtonDown(0))
				{
					mode = 4;
					moji.fontSize = SW/20;
					audio.PlayOneShot(SE_enter);
					fade = 0;
					// Locked entries show a shared placeholder picture. Unlocked entry n loads
					// picture n+1, so entry 0 loads picture 1.
					if(omakeFlag[selectNum] == true)
					{
						string path = "texture/picture/"+(selectNum+1);
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load(path, typeof(Texture)) as Texture;
					}
					else
					{
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load("texture/non_picture", typeof(Texture)) as Texture;
					}
				}

			}
			else enterKey = false;
		}
		if(mode == 4)
		{
			mposX = (int)Input.mousePosition.x;
			mposY = Screen.height-(int)Input.mousePosition.y;
			if(mposX < SW/6 && mposY < SH/20)
			{
				returnKey = true;
				if(Input.GetMouseButtonDown(0))
				{
					// Returns to mode 3 directly, with fade at 0 so there is no fade.
					mode = 3;
					fade = 0;
					audio.PlayOneShot(SE_enter);
				}
				
			}
			else returnKey = false;
			if(mposX < SW/16 && mposY > SH/2-SH/8 && mposY < SH/2+SH/8)
			{
				Lfade = 1.0f;
				if(Input.GetMouseButtonDown(0))
				{
					audio.PlayOneShot(SE_enter);
					// Wraps from the first entry back to entry 12, the last one.
					if(selectNum == 0)selectNum = 12;
					else selectNum--;
					if(omakeFlag[selectNum] == true)
					{
						string path = "texture/picture/"+(selectNum+1);
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load(path, typeof(Texture)) as Texture;
					}
					else
					{
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load("texture/non_picture", typeof(Texture)) as Texture;
					}
				}
			}
			else Lfade = 0.5f;
			if(mposX > SW-SW/16 && mposY > SH/2-SH/8 && mposY < SH/2+SH/8)
			{
				Rfade = 1.0f;
				if(Input.GetMouseButtonDown(0))
				{
					audio.PlayOneShot(SE_enter);
					if(selectNum == 12)selectNum = 0;
					else selectNum++;
					if(omakeFlag[selectNum] == true)
					{
						string path = "texture/picture/"+(selectNum+1);
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load(path, typeof(Texture)) as Texture;
					}
					else
					{
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load("texture/non_picture", typeof(Texture)) as Texture;
					}
				}
			}
			else Rfade = 0.5f;
		}
		if(mode == 8)Fade(3, BGM_caffe);
		if(mode == 9)Fade(0, bgm);
		// This runs after Fade every frame, so the final volume is always 1-fade.
		audio.volume = 1-fade;
	}

	public virtual void  OnGUI (){
		// Mode 8 is included so the title stays visible under the darkening overlay.
		if(mode == 0 || mode == 1 || mode == 8)
		{
			GUI.DrawTexture(new Rect(0,0,SW,SH), titleTex);		//画像を表示
			GUI.DrawTextureWithTexCoords(new Rect(textPos, SH*0.7f, 200, 40), startTex,new Rect(0,texCoordStPos,1,0.2f));
			GUI.DrawTextureWithTexCoords(new Rect(textPos, SH*0.8f, 200, 40), endTex,new Rect(0,texCoordEnPos,1,0.2f));
			GUI.DrawTextureWithTexCoords(new Rect(textPos, SH*0.9f, 200, 40), omakeTex,new Rect(0,texCoordOmPos,1,0.2f));
		}


		if(mode == 3)
		{
			//ファイル選択画面読み込み
			GUI.Label(new Rect(SW*0.6f, SH*0.95f, SW/2, SH), "music by http://dova-s.jp/", moji2);
			
			if(returnKey==true)GUI.DrawTexture(new Rect(0,0,SW/6, SH/20), selectTex);
			if(enterKey==true)GUI.DrawTexture(new Rect(SW/8,SH*0.8f,SW/6, SH/20), selectTex);
			GUI.Label (new Rect(SW/80, 0, SW/8, SH/10), "return title",moji2);
			GUI.Label (new Rect(SW/8, SH*0.8f, SW/6, SH/20), "OPEN FILE",moji2);
		}

		if(mode == 4)
		{
			GUI.DrawTexture(new Rect(0,0,SW, SH), Pictures);
			// Shows the zero-based index.
			GUI.Label(new Rect(SW/10, 0, SW/10, SH/20), "No,"+selectNum, moji);
			if(returnKey==true)GUI.DrawTexture(new Rect(0,0,SW/10, SH/20), selectTex);
			GUI.Label (new Rect(SW/80, 0, SW/8, SH/10), "close",moji2);
			GUI.color = new Vector4(1,1,1,Lfade);
			// The left arrow uses the left half of buttonTex and the right arrow uses the right
			// half. Each half is drawn at alpha 1 while hovered and 0.5 otherwise.
			GUI.DrawTextureWithTexCoords(new Rect(0,SH/2-SH/8,SW/16, SH/4), buttonTex, new Rect(0,0,0.5f,1));
			GUI.color = new Vector4(1,1,1,1);
			GUI.color = new Vector4(1,1,1,Rfade);
			GUI.DrawTextureWithTexCoords(new Rect(SW-SW/16,SH/2-SH/8,SW/16, SH/4), buttonTex,new Rect(0.5f,0,0.5f,1));
			GUI.color = new Vector4(1,1,1,1);
		}

		// Drawn last so the black overlay covers everything, with alpha equal to fade.
		GUI.color = new Vector4(0,0,0,fade);
		GUI.DrawTexture(new Rect(0,0,SW, SH), fadeTex);
		GUI.color = new Vector4(0,0,0,1);
	}
	/// <summary>
	/// Fades the overlay in over about one second while mode differs from go. At full black it
	/// swaps in the BGM clip, plays it, and sets mode to go. Later calls with mode equal to go fade
	/// the overlay back out to 0.
	/// </summary>
	public virtual void Fade ( int go ,  AudioClip BGM  ){
		if(mode != go)
		{
			if(fade < 1.0f)
			{
				fade = fade + Time.deltaTime ;
				audio.volume = 1-fade;
				if(fade >= 1.0f)
				{
					fade = 1.0f;
					audio.clip = BGM;
					audio.Play();
					mode = go;
				}
			}
		}
		else
		{
			if(fade > 0)
			{
				fade = fade - Time.deltaTime ;
				audio.volume = fade;
				if(fade <= 0)fade = 0;
			}
		}
	}
}
